/*
 * Moves a flying enemy to the nearest target point and fires at it once it arrives. Awake collects
 * every object tagged "EnemyTargetPoint". Start then picks the closest one, turns on one randomly
 * chosen model and gives that model and the target to the weapon component. Update steers the
 * NavMeshAgent and turns the weapon on when the enemy has stopped. DeathEffect is a coroutine
 * started from outside. It turns the agent off, so Update returns early, drops pickups and
 * destroys the object.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.AI;

public class FlyingEnemyBuilding : MonoBehaviour
{
    NavMeshAgent agent;
    public GameObject[] targets;
    public List<Transform> targetTransforms = new List<Transform>();
    public Transform targetTransform;
    private float timer;
    public float maxDistance;
    public float maxTime;

    public GameObject deathParticle;

    AiFlyingWeaponBuilding flyingWeapon;
    public GameObject[] models;
    public GameObject minimapIcon;
    public int tempModel;

    Transform firePoint;

    public GameObject healthpack;
    public GameObject cogPickup;

    public AudioSource deathFX;
    public AudioClip[] deathSplodes;

    private bool CanShoot;

    void Awake()
    {
        targets = GameObject.FindGameObjectsWithTag("EnemyTargetPoint");
        foreach (GameObject go in targets)
        {
            targetTransforms.Add(go.GetComponent<Transform>());
        }
    }
    void Start()
    {
        // Awake has already filled targetTransforms; if no tagged points exist, targetTransform
        // stays null.
        GetClosestTarget(targetTransforms);

        agent = GetComponent<NavMeshAgent>();
        // The int overload excludes the upper bound, so 3 models give index 0, 1 or 2.
        tempModel = Random.Range(0, models.Length);
        models[tempModel].SetActive(true);
        // The model's first child serves as the fire point.
        firePoint = models[tempModel].transform.GetChild(0);

        flyingWeapon = GetComponent<AiFlyingWeaponBuilding>();

        flyingWeapon.FindWeapon(models[tempModel]);

        //player isn't active, gets reference from gameobject in enemy when attached
        //Sets the player target for raycastDestination
        models[tempModel]
            .transform
            .GetChild(0)
            .gameObject
            .transform
            .GetChild(0)
            .GetComponent<BuildingWeapon>()
            .RaycastDestination = targetTransform;
    }

    /// <summary>
    /// Squared distances sort in the same order as real distances without a square root; on a tie
    /// the earlier point wins. The result is also stored in targetTransform.
    /// </summary>
    Transform GetClosestTarget(List<Transform> points)
    {
        Transform tMin = null;
        float minDist = Mathf.Infinity;
        Vector3 currentPos = transform.position;

        foreach (Transform t in points)
        {
            var dist = (t.position - currentPos).sqrMagnitude;

            if (dist < minDist)
            {
                minDist = dist;
                tMin = t;
            }
        }

        targetTransform = tMin;
        return tMin;
    }
    void Update()
    {
        if (!agent.enabled)
        {
            return;
        }

        // timer starts at 0, so the first Update already runs the periodic re-path check.
        timer -= Time.deltaTime;

        if (!agent.hasPath)
        {
            agent.destination = targetTransform.position;
        }

        //Move to next target after every amount of time

        if (timer < 0.0f)
        {
            // Height is zeroed so only horizontal drift counts; with maxDistance 2, a drift of 3
            // gives 9 > 4 and the destination is reset.
            var delta = targetTransform.position - agent.destination;
            delta.y = 0;
            if (delta.sqrMagnitude > maxDistance * maxDistance && agent.pathStatus != NavMeshPathStatus.PathPartial)
                agent.destination = targetTransform.position;
            timer = maxTime;
        }

        // Check if somewhat near the destination and start shooting

        if (agent.pathPending)
        {
            // While a path is computing, the weapon is off and CanShoot is cleared so it can turn
            // on again on arrival.
            flyingWeapon.DeactivateWeapon();
            CanShoot = false;
            return;
        }

        // Counts as arrived when the enemy is within stopping distance and has either no path or
        // no velocity; the CanShoot guard makes ActivateWeapon run once per arrival.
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
        // Scene objects are looked up by name, and their spawn counters drop only while that event
        // is active.
        if (GameObject.Find("TheDoor").GetComponent<DoorEvent>().DoorActive == true)
        {
            GameObject.Find("TheDoor").GetComponent<DoorEvent>().spawnedEnemies -= 1;
        }

        if (GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().BuildingActive == true)
        {
            GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().spawnedEnemies -= 1;
        }

        // From here on, Update returns at its first check.
        agent.enabled = false;

        deathFX.clip = deathSplodes[Random.Range(0, deathSplodes.Length)];
        deathFX.Play();

        GameObject.Find("Player").GetComponent<PlayerManager>().damageBoostAmount++;

        CanShoot = false;

        flyingWeapon.DeactivateWeapon();
        minimapIcon.SetActive(false);

        deathParticle.SetActive(true);
        GetComponentInChildren<Canvas>().enabled = false;

        var randomNumber = Random.Range(0f, 1f);
        // The pickup is created relative to the model, then moved under the pickups container, so
        // it keeps its world position after the model is hidden and the enemy destroyed.
        var pickup = Instantiate(cogPickup, models[tempModel].transform);
        pickup.transform.parent = GameObject.Find("---PickUps----------------------").transform;

        // The cog always drops; the healthpack drops when the roll is above 0.6, about 40% of
        // deaths.
        if (randomNumber > 0.6f)
        {
            var pickup2 = Instantiate(healthpack, models[tempModel].transform);
            pickup2.transform.parent = GameObject.Find("---PickUps----------------------").transform;
        }

        models[tempModel].SetActive(false);
        // The four-second wait lets the death sound and particles play before the object is
        // removed.
        yield return new WaitForSeconds(4.0f);
        Destroy(gameObject);
    }
}
