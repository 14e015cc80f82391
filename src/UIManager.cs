/*
 * Runs the menu UI as one object that persists across scene loads. The integer GameState picks
 * which canvas is shown, and Update applies that choice every frame, so other code only needs to
 * change the number. LoadGame starts a coroutine that shows the loading screen and loads scene 1
 * asynchronously while Update copies its progress to a slider. The coroutine then fades a canvas
 * group out and switches to the state that hides every canvas. ChangeSkin separately leaves only
 * the chosen skin object active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Valid values are 0 to 7, matching the FASE list below. A value outside that range matches no
    /// case in Update, so the canvases keep whatever state they last had.
    /// </summary>
    public int GameState;

    public Canvas BG;
     
    public Canvas TitleScreen;
    public Canvas MainMenu;
    public Canvas MissionSelect;
    public Canvas LockerScreen;
    public Canvas WeaponSelect;
    public Canvas BuildingScreen;
    public Canvas LoadingScreen;
    public Slider loadingSlider;
    public CanvasGroup canvasGroup;
    public GameObject[] Skins; 
    public int skinNumber;

    private AsyncOperation loadingOperation;
    /// <summary>
    /// Once set, this makes Update read loadingOperation every frame, so the operation must be
    /// assigned before or together with this flag.
    /// </summary>
    private bool loading;


    private void Awake()
    {
        SetUpSingleton();
    }

    //Sets this object as a singleton.
    private void SetUpSingleton()
    {
        // If another instance already exists, this copy destroys itself and returns early so that
        // only the first instance is kept across scenes.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
    }


    // FASE0 = titelScreen.
    // FASE1  = Hoofd Menu.
    // FASE2 = Mission Select.
    // FASE3 = Locker Screen.
    // FASE4 = Wapen Selecteer Screen.
    // FASE5 = Task Gebouw Screen.
    // FASE6 = In het spel, alles uit.
    // FASE7 = Laad Screen.

    // Use this for initialization
    void Start()
    {
        // Every canvas starts hidden. Update turns the state 0 canvases back on in the first
        // frame, and this assignment overrides any GameState value set in the Inspector.
        BG.enabled = false;
        TitleScreen.enabled = false; 
        MainMenu.enabled = false;
        MissionSelect.enabled = false;
        LockerScreen.enabled = false;
        WeaponSelect.enabled = false;
        BuildingScreen.enabled = false;
        LoadingScreen.enabled = false;
        GameState = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (loading)
        {
            // Unity reports async load progress only up to 0.9 until the scene activates, so
            // dividing by 0.9 stretches that range to 0–1. For example, progress 0.45 gives 0.5
            // and 0.9 gives 1.
            loadingSlider.value = Mathf.Clamp01(loadingOperation.progress / 0.9f);
        }

        // Every case except 6 shows BG plus exactly one screen. Case 6 hides everything, which is
        // the in-game view.
        switch (GameState)
        {
            case 0:
                 
                BG.enabled = true;
                TitleScreen.enabled = true;                
                MainMenu.enabled = false;
                MissionSelect.enabled = false;
                LockerScreen.enabled = false;
                WeaponSelect.enabled = false;
                BuildingScreen.enabled = false;
                LoadingScreen.enabled = false;
                break;

            case 1:

                BG.enabled = true;
                TitleScreen.enabled = false;
                MainMenu.enabled = true;
                MissionSelect.enabled = false;
                LockerScreen.enabled = false;
                WeaponSelect.enabled = false;
                BuildingScreen.enabled = false;
                LoadingScreen.enabled = false;
                break;

            case 2:

                BG.enabled = true;
                TitleScreen.enabled = false;
                MainMenu.enabled = false;
                MissionSelect.enabled = true;
                LockerScreen.enabled = false;
                WeaponSelect.enabled = false;
                BuildingScreen.enabled = false;
                LoadingScreen.enabled = false;
                break;

            case 3:

                BG.enabled = true;
                TitleScreen.enabled = false;
                MainMenu.enabled = false;
                MissionSelect.enabled = false;
                LockerScreen.enabled = true;
                WeaponSelect.enabled = false;
                BuildingScreen.enabled = false;
                LoadingScreen.enabled = false;
                break;

            case 4:

                BG.enabled = true;
                TitleScreen.enabled = false;
                MainMenu.enabled = false;
                MissionSelect.enabled = false;
                LockerScreen.enabled = false;
                WeaponSelect.enabled = true;
                BuildingScreen.enabled = false;
                LoadingScreen.enabled = false;
                break;

            case 5:

                BG.enabled = true;
                TitleScreen.enabled = false;
                MainMenu.enabled = false;
                MissionSelect.enabled = false;
                LockerScreen.enabled = false;
                WeaponSelect.enabled = false;
                BuildingScreen.enabled = true;
                LoadingScreen.enabled = false;
                break;

            case 6:

                BG.enabled = false;
                TitleScreen.enabled = false;
                MainMenu.enabled = false;
                MissionSelect.enabled = false;
                LockerScreen.enabled = false;
                WeaponSelect.enabled = false;
                BuildingScreen.enabled = false;
                LoadingScreen.enabled = false;
                break;

            case 7:

                BG.enabled = true;
                TitleScreen.enabled = false;
                MainMenu.enabled = false;
                MissionSelect.enabled = false;
                LockerScreen.enabled = false;
                WeaponSelect.enabled = false;
                BuildingScreen.enabled = false;
                LoadingScreen.enabled = true;
                break;
        }
    }

    public void ChangeGameState(int newState)
    {
        // Nothing changes on screen here; the new state takes effect on the next Update.
        GameState = newState;
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void LoadGame()
    {
        StartCoroutine(LoadGameScene());

    }
    public IEnumerator LoadGameScene()
    {
        // State 7 shows the loading screen while scene build index 1 loads.
        GameState = 7;

        loading = true;
        loadingOperation = SceneManager.LoadSceneAsync(1);
        while (!loadingOperation.isDone)
        {
            yield return null;
        }

        // Waits for the one-second fade to finish, then hides all canvases and sets alpha back to
        // 1 so the group is visible again the next time it is shown.
        yield return StartCoroutine(FadeLoadingScreen(0, 1));
        GameState = 6;

        canvasGroup.alpha = 1;

    }
    IEnumerator FadeLoadingScreen(float targetValue, float duration)
    {
        // The fade starts from the current alpha. With start 1, target 0 and duration 1, a time of
        // 0.25 gives alpha 0.75.
        float startValue = canvasGroup.alpha;
        float time = 0;

        while (time < duration)
        {
            canvasGroup.alpha = Mathf.Lerp(startValue, targetValue, time / duration);
            time += Time.deltaTime;
            yield return null;
        }
        // The loop stops before time reaches duration, so this sets the exact target. A duration
        // of 0 skips the loop and jumps straight to the target.
        canvasGroup.alpha = targetValue;
    }

    public void ChangeSkin (int sknNumber)
    {
        // Every skin is hidden before the chosen one is shown. An index outside Skins throws after
        // this loop, leaving no skin active.
        for (int x = 0; x < Skins.Length; x++)
        { 
            Skins[x].SetActive(false);
        }
        skinNumber = sknNumber;
        Skins[sknNumber].SetActive(true);

    }
}
