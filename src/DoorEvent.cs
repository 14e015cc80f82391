/*
 * Runs the door-breach event. StartTheDoor shows staged UI and enables enemy spawning, and Update
 * moves the single active target to a random slot every maxTime seconds. TakeDamage lowers the
 * door's health and plays an impact effect at the current target. When health reaches zero, the
 * door fractures and spawning and targets stop. Three seconds later, CleanUp starts
 * PlayerManager.ThirdMission.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DinoFracture;

public class DoorEvent : MonoBehaviour {

    [Header("TheDootItself")]

    public GameObject[] targets;
    public GameObject door1;
    public GameObject door2;
    public float maxTime;
    public int currentTarget;
    public float DoorHealthMax;
    public float currentHealth;
    public GameObject impactParticle;
    public bool DoorActive;

    [Header("UIStuff")]
    public GameObject[] UIElements;
    public Slider HealthBar;

    [Header("SpawningStuff")]
    public GameObject SpawnPointContainer;
    private GameObject[] spawnPoints;
    public GameObject[] enemies;
    bool canSpawn;
    public int maxEnemies;
    public int spawnedEnemies;
    public float maxSpawnDelay;
    private float spawnDelay = 3f;

    public AudioSource DoorExplode;
    public AudioSource DoorRubble;

    private float timer = 5f;


    void Start()
    {
        currentHealth = DoorHealthMax;
        HealthBar.maxValue = currentHealth;
        HealthBar.value = currentHealth;
        HealthBar.gameObject.transform.parent.gameObject.SetActive(false);
    }

    public IEnumerator StartTheDoor()
    {
        DoorActive = true;
        // UIElements[0] shows for the first 3 s and [1] for the next 3 s, while [2] stays until
        // the door breaks.
        UIElements[0].SetActive(true);
        UIElements[2].SetActive(true);
        yield return new WaitForSeconds(3f);
        UIElements[0].SetActive(false);
        UIElements[1].SetActive(true);
        yield return new WaitForSeconds(3f);
        UIElements[1].SetActive(false);
        StartTheSpawns();
    }

    void Update()
    {
        timer -= Time.deltaTime;
        spawnDelay -= Time.deltaTime;
        HealthBar.value = currentHealth;

        // The timer runs from scene start, so the first move can happen on the first frame
        // DoorActive is true. The new index is drawn from all targets and can equal the old one.
        if(timer < 0 && DoorActive)
        {
            targets[currentTarget].SetActive(false);
            currentTarget = UnityEngine.Random.Range(0, targets.Length);
            targets[currentTarget].SetActive(true);
            timer = maxTime;
        }

        if(currentHealth <= 0 && DoorActive)
        {
            // Clearing DoorActive first makes the breach run once. UIElements[3] stays up for the
            // 3 s that CleanUp waits.
            DoorActive = false;
            StartCoroutine(CleanUp());
            UIElements[2].SetActive(false);
            UIElements[3].SetActive(true);
            Fracture();
        }

        if (spawnedEnemies < maxEnemies && spawnDelay <= 0 && canSpawn)
        {
            Instantiate(enemies[UnityEngine.Random.Range(0, enemies.Length)], spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)].transform);
            spawnedEnemies += 1;
            spawnDelay = maxSpawnDelay;
        }



    }

    private void Fracture()
    {
        // Turning canSpawn off stops new spawns, while enemies already spawned remain.
        canSpawn = false;

        for(int x = 0; x < targets.Length; x++)
        {
            targets[x].SetActive(false);
        }

        DoorExplode.Play();
        // The rubble sound starts half a second after the explosion.
        DoorRubble.PlayDelayed(0.5f);
        door1.GetComponent<FractureGeometry>().Fracture();
        door2.GetComponent<FractureGeometry>().Fracture();
    }

    public void TakeDamage(float damage)
    {
        currentHealth -= damage;
        // The effect clone is removed after 1.5 s.
        Destroy(Instantiate(impactParticle, targets[currentTarget].transform.position, Quaternion.identity), 1.5f);
    }

    public void StartTheSpawns()
    {
        SpawnPointContainer.SetActive(true);
        spawnPoints = GameObject.FindGameObjectsWithTag("DoorSpawn");
        canSpawn = true;
    }

    private IEnumerator CleanUp()
    {
        yield return new WaitForSeconds(3f);
        UIElements[3].SetActive(false);
        StartCoroutine(GameObject.Find("Player").GetComponent<PlayerManager>().ThirdMission());
    }
}
