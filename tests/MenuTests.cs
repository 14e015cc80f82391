/*
 * Drives the menu through the host's text commands and checks the UIManager's canvases, skin
 * choice, loading fade, quit request and cursor state. CanvasesOn turns the enabled canvases into
 * one string in a fixed order, so each check compares one line of names. Each test begins from a
 * fresh host started by the Play base class.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// The order of the array sets the order of names, and no enabled canvas gives an empty string.
    /// </summary>
    static string CanvasesOn(UIManager ui) => string.Join(" ", new[] { ui.BG, ui.TitleScreen, ui.MainMenu, ui.MissionSelect,
        ui.LockerScreen, ui.WeaponSelect, ui.BuildingScreen, ui.LoadingScreen }.Where(c => c.enabled).Select(c => c.name));

    [Fact]
    public void Each_state_shows_its_canvases()
    {
        var ui = Get<UIManager>("UIManager");
        Assert.Equal("BG TitleScreen", CanvasesOn(ui));
        // Indexed by state number. State 6 shows no canvas at all, and state 7 is the loading
        // screen.
        var expected = new[] { "BG TitleScreen", "BG MainMenu", "BG MissionSelect", "BG LockerScreen", "BG WeaponSelect", "BG BuildingScreen", "", "BG LoadingScreen" };
        for (int n = 7; n >= 0; n--)
        {
            Run("click ChangeGameState " + n);
            Assert.Equal(expected[n], CanvasesOn(ui));
        }
    }

    [Fact]
    public void Locker_skin_is_worn_in_the_game()
    {
        // State 3 is the locker screen. Skin 2 is the third entry in both the skin list and the
        // player model list.
        Run("click ChangeGameState 3", "click ChangeSkin 2");
        var ui = Get<UIManager>("UIManager");
        Assert.Equal(new[] { false, false, true }, ui.Skins.Select(s => s.activeSelf));
        InGame();
        Assert.Equal(new[] { false, false, true }, Player.models.Select(m => m.activeSelf));
    }

    [Fact]
    public void LoadGame_fades_into_the_game_keeping_one_UIManager()
    {
        var ui = Get<UIManager>("UIManager");
        Run("click LoadGame");
        Assert.Equal(7, ui.GameState);
        Assert.True(ui.LoadingScreen.enabled);
        Run("wait 0.02");
        // About 0.02 seconds in, the slider should be partway, not empty or full.
        Assert.InRange(ui.loadingSlider.value, 0.3f, 0.7f);
        Run("wait 0.5");
        // By about 0.52 seconds scene 1 is loaded and the slider is full, but the fade is still
        // running and the state stays 7.
        Assert.Equal(1, Engine.sceneIndex);
        Assert.Equal(1f, ui.loadingSlider.value);
        Assert.InRange(ui.canvasGroup.alpha, 0.3f, 0.8f);
        Assert.Equal(7, ui.GameState);
        Run("wait 0.6");
        // Around 1.1 seconds the fade ends and state 6 (in game) hides every canvas.
        Assert.Equal(6, ui.GameState);
        Assert.Equal("", CanvasesOn(ui));
        Assert.Equal(1f, ui.canvasGroup.alpha);

        Player.StartCoroutine(Player.EndTheGame());
        Run("wait 3.1");
        Assert.Equal(0, Engine.sceneIndex);
        // After the return to scene 0 there must be exactly one UIManager, and it must be the
        // first one.
        Assert.Same(ui, All<UIManager>().Single());
        Assert.Equal("BG MainMenu", CanvasesOn(ui));
    }

    [Fact]
    public void QuitGame_ends_the_run()
    {
        Assert.False(Host.Run("click QuitGame", System.IO.TextWriter.Null));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void GameManager_unlocks_the_cursor()
    {
        // The cursor is locked first so the check shows that starting the host unlocked it.
        Cursor.lockState = CursorLockMode.Locked;
        Host.Start();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
    }
}
