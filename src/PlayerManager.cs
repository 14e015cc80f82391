/*
 * Drives the player's mission chain and pickups. Start shows the opening message and the chosen
 * character model. Trigger contacts, dispatched by tag, start the door and building events,
 * collect cogs, swap weapons and begin the second mission. Timed coroutines reveal each mission's
 * prompt. DoorEvent calls ThirdMission when the door breaks, and BuildingEvent calls EndTheGame,
 * which, like KillThePlayer, returns to scene 0 after 3 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Cinemachine;

public class PlayerManager : MonoBehaviour {

    [Header("General Stuff")]
    public Text cogAmountText;
    public int cogAmount;

    [Header("Door Event")]
    public GameObject PreEnemies;

    [Header("BuildingEvent")]
    public GameObject BuildingPrefab;

    [Header("UI Stuff")]
    public GameObject[] UIElements;
    public GameObject[] MissionUIElements;
    public GameObject deathUI;
    public GameObject Pistol;
    public GameObject Rifle;
    public Text damageBoost;
    public int damageBoostAmount;


    [Header("Mission Stuff")]
    public GameObject Mission2Enemies;
    public GameObject PrepareTheDoor;
    public GameObject DoorStartTrigger;
    public GameObject PostDoorAttack;

    [Header("Character Stuff")]
    public GameObject[] models;
    

    void Start()
    {
        MissionUIElements[0].SetActive(true);
        // Timed messages are destroyed after 5 s, so each such index can be shown only once.
        Destroy(MissionUIElements[0], 5f);
        StartCoroutine(FirstMission());

        for(int x = 0; x < models.Length; x++)
        {
            models[x].SetActive(false);
        }
        // Every model is hidden first so that only the one at UIManager's skinNumber stays active.
        models[GameObject.Find("UIManager").GetComponent<UIManager>().skinNumber].SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "DoorEventPrep")
        {
            PreEnemies.SetActive(true);
        }

        if (other.tag == "DoorEvent")
        {
            StartCoroutine(GameObject.Find("TheDoor").GetComponent<DoorEvent>().StartTheDoor());
            MissionUIElements[4].SetActive(false);
            // Destroying the trigger keeps the door event from starting twice.
            Destroy(other.gameObject);
        }

        if(other.tag == "CogPickup")
        {
            // Integer Random.Range excludes its maximum, so each pickup adds 10 to 29 cogs.
            cogAmount += UnityEngine.Random.Range(10, 30);
            cogAmountText.text = "Cogs: " + cogAmount.ToString();
            Destroy(other.gameObject);
        }

        if(other.tag == "BuildingEventStart")
        {
            MissionUIElements[6].SetActive(false);
            StartCoroutine(GameObject.Find("BuildingContainer").GetComponent<BuildingEvent>().StartTheBuilding());
            Destroy(other.gameObject);
        }

        if(other.tag == "BuildingPlans")
        {
            Destroy(other.gameObject);
            StartCoroutine(SecondMission());
        }

        if(other.tag == "Pistol")
        {
            UIElements[2].SetActive(true);
            Pistol.SetActive(true);
            Rifle.SetActive(false);
        }
        else if(other.tag == "Rifle")
        {
            UIElements[2].SetActive(true);
            Pistol.SetActive(false);
            Rifle.SetActive(true);
        }
        // This runs on every trigger entry, whatever the tag.
        damageBoost.text = damageBoostAmount.ToString() + "%";
    }

    public IEnumerator KillThePlayer()
    {
        for(int x = 0; x < UIElements.Length; x++)
        {
            UIElements[x].SetActive(false);
        }
        deathUI.SetActive(true);
        yield return new WaitForSeconds(3f);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        // GameState 1 is written to UIManager before the scene at build index 0 loads.
        GameObject.Find("UIManager").GetComponent<UIManager>().GameState = 1;
        SceneManager.LoadScene(0);
        
    }

    public IEnumerator EndTheGame()
    {
        for (int x = 0; x < UIElements.Length; x++)
        {
            UIElements[x].SetActive(false);
        }
        yield return new WaitForSeconds(3f);
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        GameObject.Find("UIManager").GetComponent<UIManager>().GameState = 1;
        SceneManager.LoadScene(0);
    }

    public void ShowUIMessage(int messageNumber)
    {
        MissionUIElements[messageNumber].SetActive(true);
        Destroy(MissionUIElements[messageNumber], 5f);
    }

    private IEnumerator FirstMission()
    {
        // Message 1 appears 6 s after Start, and prompt [2] appears at 11 s and stays until the
        // plans are picked up.
        yield return new WaitForSeconds(6f);
        ShowUIMessage(1);
        yield return new WaitForSeconds(5f);
        MissionUIElements[2].SetActive(true);
    }

    private IEnumerator SecondMission()
    {
        // Prompt [2] gives way to message 3, the mission 2 enemies and door triggers are enabled,
        // and prompt [4] follows 5 s later until the door trigger is entered.
        MissionUIElements[2].SetActive(false);
        ShowUIMessage(3);
        Mission2Enemies.SetActive(true);
        PrepareTheDoor.SetActive(true);
        DoorStartTrigger.SetActive(true);
        yield return new WaitForSeconds(5f);
        MissionUIElements[4].SetActive(true);
    }

    public IEnumerator ThirdMission()
    {
        // Five seconds after the door cleanup, this shows message 5 and the post-door attack, then
        // prompt [6], which stays until the building trigger is entered.
        yield return new WaitForSeconds(5f);
        ShowUIMessage(5);
        PostDoorAttack.SetActive(true);
        yield return new WaitForSeconds(5f);
        MissionUIElements[6].SetActive(true);
    }
}
