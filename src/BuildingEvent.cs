/*
 * Runs the defend-the-building event. A coroutine shows the intro UI, then starts enemy spawning
 * and the armory build. Update then spawns enemies on a timer and mirrors health and completed
 * parts into two sliders. TakeDamage and the public completedParts and EventEnded fields are how
 * other objects feed in progress. The event ends when health reaches zero or when EventEnded is
 * set, and either ending hands control to PlayerManager.EndTheGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildingEvent : MonoBehaviour {

    [Header("TheBuildingItself")]
    public float BuildingHealthMax;
    public float currentHealth;
    public bool BuildingActive;
    public bool EventEnded;
    public GameObject nukeParticle;
    public GameObject scaffoldObject;

    [Header("UIStuff")]
    public GameObject[] UIElements;
    public Slider HealthBar;
    public Slider BuildingBar;
    public int completedParts;
    public GameObject gameComplete;
    public GameObject missionFailed;

    [Header("SpawningStuff")]
    public GameObject SpawnPointContainer;
    private GameObject[] spawnPoints;
    public GameObject[] enemies;
    public bool canSpawn;
    public int maxEnemies;
    public int spawnedEnemies;
    public float maxSpawnDelay;
    private float spawnDelay = 3f;

    public ParticleSystem DustCloud;

    public AudioSource scaffoldNoise;
    public AudioSource buildingExplode;

    void Start()
    {
        currentHealth = BuildingHealthMax;
        HealthBar.maxValue = currentHealth;
        HealthBar.value = currentHealth;
        // The health bar's parent panel starts hidden.
        HealthBar.gameObject.transform.parent.gameObject.SetActive(false);

        DustCloud.Stop();
    }

    public IEnumerator StartTheBuilding()
    {
        BuildingActive = true;
        scaffoldNoise.Play();
        scaffoldObject.SetActive(true);
        UIElements[0].SetActive(true);
        // UIElements[0] shows for the first 3 s and [1] for the next 3 s, while [2] stays up until
        // the event ends.
        yield return new WaitForSeconds(3f);
        UIElements[0].SetActive(false);
        UIElements[1].SetActive(true);
        UIElements[2].SetActive(true);
        // The progress bar's range is the armory's part count, so completedParts is shown against
        // numParts.
        BuildingBar.maxValue = GameObject.Find("Armory").GetComponent<BuildArmory>().numParts;
        yield return new WaitForSeconds(3f);
        UIElements[1].SetActive(false);
        StartTheSpawns();
        GameObject.Find("Armory").GetComponent<BuildArmory>().startBuilding = true;
    }

    void Update()
    {
        // The delay counts down even before spawning is enabled. If 3 s have already passed, the
        // first enemy appears on the first frame canSpawn is true, and after that one appears
        // every maxSpawnDelay seconds until maxEnemies have been spawned in total. For example,
        // maxSpawnDelay 2 and maxEnemies 5 give five enemies 2 s apart.
        spawnDelay -= Time.deltaTime;
        HealthBar.value = currentHealth;
        BuildingBar.value = completedParts;

        if (spawnedEnemies < maxEnemies && spawnDelay <= 0 && canSpawn)
        {
            // Each enemy is created as a child of a randomly chosen spawn point's transform.
            Instantiate(enemies[UnityEngine.Random.Range(0, enemies.Length)], spawnPoints[UnityEngine.Random.Range(0, spawnPoints.Length)].transform);
            spawnedEnemies += 1;
            spawnDelay = maxSpawnDelay;
        }

        // Clearing BuildingActive first makes this block and the end of the game run only once.
        if (currentHealth <= 0 && BuildingActive)
        {
            // Failure is checked before success, so if health reaches zero in the same frame
            // EventEnded is set, the mission fails.
            BuildingActive = false;
            buildingExplode.Play();
            nukeParticle.SetActive(true);
            missionFailed.SetActive(true);
            UIElements[2].SetActive(false);
            StartCoroutine(GameObject.Find("Player").GetComponent<PlayerManager>().EndTheGame());
        }

        // Set from ScaffoldLerp once the scaffold has finished lowering, and on every frame after.
        if (EventEnded && BuildingActive)
        {
            BuildingActive = false;
            UIElements[2].SetActive(false);
            gameComplete.SetActive(true);

            StartCoroutine(GameObject.Find("Player").GetComponent<PlayerManager>().EndTheGame());
        }
    }

    public void StartTheSpawns()
    {
        SpawnPointContainer.SetActive(true);
        // FindGameObjectsWithTag returns only active objects, so the container is enabled first,
        // and canSpawn is set last so Update never indexes an empty spawnPoints.
        spawnPoints = GameObject.FindGameObjectsWithTag("BuildingSpawn");
        canSpawn = true;
    }

    public void TakeDamage(float damage)
    {
        // Health is not clamped and can go below zero, which the <= 0 check in Update still
        // catches.
        currentHealth -= damage;
    }
}
