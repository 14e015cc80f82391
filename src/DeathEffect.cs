/*
 * Runs an enemy's death sequence once: die starts the coroutine only on its first call, and later
 * calls are ignored. The coroutine lowers the enemy counts on the door and building events while
 * those events are active, raises the player's damage boost and hides the minimap icon. After four
 * seconds it drops pickups and destroys the enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeathEffect : MonoBehaviour
{
    public GameObject healthpack;
    public GameObject cogPickup;
    public GameObject minimapIcon;
    bool deadAlready;
    public void die()
    {
        if(!deadAlready)
        {
            deadAlready = true;
            StartCoroutine(DoDeath());
        }
    }
    IEnumerator DoDeath() //handles deathpickup spawn and removing minimap icon and deleting game object
    {
        if (GameObject.Find("TheDoor").GetComponent<DoorEvent>().DoorActive)
        {
            GameObject.Find("TheDoor").GetComponent<DoorEvent>().spawnedEnemies -= 1;
        }
        if (GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().BuildingActive)
        {
            GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().spawnedEnemies -= 1;
        }
        GameObject.Find("Player").GetComponent<PlayerManager>().damageBoostAmount += 1;
        minimapIcon.SetActive(false);
        yield return new WaitForSeconds(4);
        // Value from 0 to 1, compared with 0.6 below, so a health pack drops about 40 percent of
        // the time.
        float randomNumber = Random.Range(0.0f, 1.0f);
        // Pickups are placed at the weapon child's x and z, at a fixed height of 1.
        Vector3 enemyPos = new Vector3(gameObject.GetComponentInChildren<EnemyWeapon>().gameObject.transform.position.x, 1, gameObject.GetComponentInChildren<EnemyWeapon>().gameObject.transform.position.z);
        // The cog pickup always drops, parented under the pickups container object.
        Instantiate(cogPickup, enemyPos, Quaternion.identity).transform.parent = GameObject.Find("---PickUps----------------------").transform;
        if(randomNumber > 0.6f)
        {
            Instantiate(healthpack, enemyPos + new Vector3(0, 0),Quaternion.identity).transform.parent = GameObject.Find("---PickUps----------------------").transform;
        }
        Destroy(this.gameObject);
    }
}
