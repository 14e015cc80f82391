/*
 * Builds a structure in three tiers by switching part objects on one at a time from a coroutine,
 * with each tier's particle system playing only while that tier builds. Setting startBuilding from
 * outside starts the coroutine on the next Update, and the coroutine clears the flag before its
 * first wait, so one request starts one run. Each part shown adds one to completedParts on the
 * BuildingContainer's BuildingEvent. When all tiers are done it tells the Scaffold object to
 * remove the scaffold and turns off spawning on the BuildingEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildArmory : MonoBehaviour
{
    //2 speeds no time to just do code to check if current part is detail, too time consumming
    public GameObject LowerParticle;
    public GameObject MiddleParticle;
    public GameObject TopParticle;
    //lowerparts build in slow speed so it looks like an effect
    public GameObject [] LowerParts;
    //detail parts that build fasrter
    public GameObject[] LowerPartsDetail;
    public GameObject[] MiddleParts;
    public GameObject[] MiddlePartsDetail;
    public GameObject[] TopParts;
    public GameObject[] TopPartsDetail;

    public float buildspeed;

    public float quickbuild;

    public bool startBuilding;

    public int numParts;
    void Start()
    {
        // Particles start stopped so each plays only during its own tier.
        LowerParticle.GetComponent<ParticleSystem>().Stop();
        MiddleParticle.GetComponent<ParticleSystem>().Stop();
        TopParticle.GetComponent<ParticleSystem>().Stop();

        // Total of all six arrays, e.g. 4+2+3+1+2+2 gives 14, the same number of completedParts
        // increments one full build makes.
        numParts = LowerParts.Length + LowerPartsDetail.Length + MiddleParts.Length + MiddlePartsDetail.Length + TopParts.Length + TopPartsDetail.Length;
        
    }

    void Update()
    {
        if(startBuilding)//waits for event to finish
        {
            StartCoroutine(Build());
        }
    }
    IEnumerator Build()//goes through parts and adds to complete quantity
    {
        // Cleared inside StartCoroutine, before the first yield, so the next Update does not start
        // a second build.
        startBuilding = false;

        LowerParticle.GetComponent<ParticleSystem>().Play();
        for(int i = 0; i<LowerParts.Length;i++)
        {
            LowerParts[i].SetActive(true);
            // The part appears first and is counted only after the wait, so completedParts trails
            // each shown part by buildspeed seconds.
            yield return new WaitForSeconds(buildspeed);
            // Looks the container up by name on every part, so an object named BuildingContainer
            // with a BuildingEvent must exist for the whole build.
            GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().completedParts += 1;
        }
        for (int i = 0; i < LowerPartsDetail.Length; i++)
        {
            LowerPartsDetail[i].SetActive(true);
            // Detail parts wait quickbuild seconds instead of buildspeed.
            yield return new WaitForSeconds(quickbuild);
            GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().completedParts += 1;
        }
        // Stopping one tier's particles and starting the next marks the hand-off between tiers.
        LowerParticle.GetComponent<ParticleSystem>().Stop();
        MiddleParticle.GetComponent<ParticleSystem>().Play();
        for (int i = 0; i < MiddleParts.Length; i++)
        {
            MiddleParts[i].SetActive(true);
            yield return new WaitForSeconds(buildspeed);
            GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().completedParts += 1;
        }
        for (int i = 0; i < MiddlePartsDetail.Length; i++)
        {
            MiddlePartsDetail[i].SetActive(true);
            yield return new WaitForSeconds(quickbuild);
            GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().completedParts += 1;
        }
        MiddleParticle.GetComponent<ParticleSystem>().Stop();
        TopParticle.GetComponent<ParticleSystem>().Play();
        for (int i = 0; i < TopParts.Length; i++)
        {
            TopParts[i].SetActive(true);
            yield return new WaitForSeconds(buildspeed);
            GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().completedParts += 1;
        }
        for (int i = 0; i < TopPartsDetail.Length; i++)
        {
            TopPartsDetail[i].SetActive(true);
            yield return new WaitForSeconds(quickbuild);
            GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().completedParts += 1;
        }
        TopParticle.GetComponent<ParticleSystem>().Stop();

        // Reached only after every tier has finished.
        GameObject.Find("Scaffold").GetComponent<ScaffoldLerp>().removeScaffold = true;

        GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().canSpawn = false;
    }
}
