/*
 * On start, creates one prefab picked at random from spawnParticles as a child of this object.
 */
using UnityEngine;
using Random = UnityEngine.Random;

public class SpawnParticle : MonoBehaviour
{
    public GameObject[] spawnParticles;

    void Start()
    {
        var randIndex = Random.Range(0, spawnParticles.Length);

        Instantiate(spawnParticles[randIndex], transform);
    }

    void Update()
    {
        
    }
}
