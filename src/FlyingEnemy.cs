/*
 * Drives one door-event flyer. Start picks one of its models at random, shows it, hands that model
 * to the AiFlyingWeapon and makes the player its target. While the NavMeshAgent is enabled, Update
 * re-aims the agent at the player when it has no path. Every maxTime seconds it also re-aims when
 * the player has drifted more than maxDistance from the destination. It turns the weapon on once
 * the agent has arrived and stopped. The DeathEffect coroutine lowers the door's and the
 * building's live-enemy counts, disables the agent, which makes Update return early from then on,
 * raises the player's damage boost, drops pickups and destroys the object after four seconds.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;
using UnityEngine.AI;

public class FlyingEnemy : MonoBehaviour //door event enemy that flies after the player, FlyingEnemyBuilding is its copy
{
    NavMeshAgent agent;
    public Transform playerTransform;
    private float timer;
    public float maxDistance;
    public float maxTime;

    public GameObject deathParticle;

    AiFlyingWeapon flyingWeapon;
    public GameObject[] models;
    public GameObject minimapIcon;
    public int tempModel;

    public GameObject healthpack;
    public GameObject cogPickup;

    public AudioSource deathFX;
    public AudioClip[] deathSplodes;

    private bool CanShoot;

    void Start()
    {
        playerTransform = GameObject.Find("Player").transform;

        agent = GetComponent<NavMeshAgent>();
        tempModel = Random.Range(0, models.Length);
        models[tempModel].SetActive(true);

        flyingWeapon = GetComponent<AiFlyingWeapon>();
        flyingWeapon.FindWeapon(models[tempModel]);
        flyingWeapon.SetTarget(playerTransform);
    }

    void Update()
    {
        if (!agent.enabled)
        {
            return;
        }

        timer -= Time.deltaTime;

        if (!agent.hasPath)
        {
            agent.destination = playerTransform.position;
        }

        if (timer < 0.0f)
        {
            // Height is ignored. For example, with maxDistance 1, a player 0.8 units from the
            // destination gives 0.64, which is not above 1, so the current path is kept.
            var delta = playerTransform.position - agent.destination;
            delta.y = 0;
            if (delta.sqrMagnitude > maxDistance * maxDistance && agent.pathStatus != NavMeshPathStatus.PathPartial)
                agent.destination = playerTransform.position;
            timer = maxTime;
        }

        if (agent.pathPending)
        {
            flyingWeapon.DeactivateWeapon();
            CanShoot = false;
            return;
        }

        // CanShoot limits ActivateWeapon to one call per arrival. A pending path clears it, so the
        // weapon is switched on again after the next arrival.
        if (agent.remainingDistance <= agent.stoppingDistance &&
            (!agent.hasPath || agent.velocity.sqrMagnitude == 0f) &&
            !CanShoot)
        {
            flyingWeapon.ActivateWeapon();
            CanShoot = true;
        }
    }

    public IEnumerator DeathEffect()
    {
        if (GameObject.Find("TheDoor").GetComponent<DoorEvent>().DoorActive == true)
        {
            GameObject.Find("TheDoor").GetComponent<DoorEvent>().spawnedEnemies -= 1;
        }

        if (GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().BuildingActive == true)
        {
            GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().spawnedEnemies -= 1;
        }

        agent.enabled = false;

        deathFX.clip = deathSplodes[Random.Range(0, deathSplodes.Length)];
        deathFX.Play();

        GameObject.Find("Player").GetComponent<PlayerManager>().damageBoostAmount++;

        CanShoot = false;

        flyingWeapon.DeactivateWeapon();
        minimapIcon.SetActive(false);

        deathParticle.SetActive(true);
        GetComponentInChildren<Canvas>().enabled = false;

        // A cog always drops. A health pack drops only when randomNumber is above 0.6, roughly two
        // deaths in five.
        var randomNumber = Random.Range(0f, 1f);
        var pickup = Instantiate(cogPickup, models[tempModel].transform);
        pickup.transform.parent = GameObject.Find("---PickUps----------------------").transform;

        if (randomNumber > 0.6f)
        {
            var pickup2 = Instantiate(healthpack, models[tempModel].transform);
            pickup2.transform.parent = GameObject.Find("---PickUps----------------------").transform;
        }

        models[tempModel].SetActive(false);
        yield return new WaitForSeconds(4.0f);
        Destroy(gameObject);
    }
}
