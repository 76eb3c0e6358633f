/*
 * Checks that each menu and level-select button loads its scene, and that the music button flips
 * the "audio" setting and the button's "playing" flag. It also checks that a frame's Update
 * applies the setting to the volume. Each test starts from a freshly loaded mainMenu, but the
 * settings and the volume are static and carry over between tests.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in keeps the scene, input, time and settings in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    private readonly MenuLogic menu;

    public MenuTests()
    {
        SceneManager.LoadScene("mainMenu");
        menu = new GameObject("menu").AddComponent<MenuLogic>();
    }

    private static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void MainMenuButtonsLoadTheirScenes()
    {
        // Direct calls still reach the menu after the first load destroys its object, because only
        // sent messages check that.
        menu.StartGame();
        Assert.Equal("levelSelect", Scene);
        menu.GoToCredits();
        Assert.Equal("credits", Scene);
        menu.GoToOptions();
        Assert.Equal("options", Scene);
        menu.GoToHowTo();
        Assert.Equal("howToPlay", Scene);
        menu.GoToMainMenu();
        Assert.Equal("mainMenu", Scene);
        menu.Exit();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MusicButtonFlipsTheSettingAndUpdateAppliesIt()
    {
        menu.button = new GameObject("button").AddComponent<Animator>();
        menu.ChangeMusicSetup();
        Assert.Equal(1, PlayerPrefs.GetInt("audio"));
        Assert.True(menu.button.GetBool("playing"));
        menu.ChangeMusicSetup();
        Assert.Equal(0, PlayerPrefs.GetInt("audio"));
        Assert.False(menu.button.GetBool("playing"));

        PlayerPrefs.SetInt("audio", 1);
        // Race.Frame sends Update to every active object, the menu among them.
        Race.Frame();
        Assert.Equal(1, AudioListener.volume);
        Assert.True(menu.button.GetBool("playing"));
    }

    [Fact]
    public void MenuWithoutButtonStillSetsVolume()
    {
        PlayerPrefs.SetInt("audio", 0);
        // The volume starts at 1, so reading 0 shows that Update set it even with no button
        // assigned.
        AudioListener.volume = 1;
        Race.Frame();
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void LevelSelectButtonsLoadTheirScenes()
    {
        LevelSelectScript levelSelect = new GameObject("levelSelect").AddComponent<LevelSelectScript>();
        levelSelect.GoToTutorial();
        Assert.Equal("tutorial", Scene);
        levelSelect.GoToFase1();
        Assert.Equal("fase1", Scene);
        levelSelect.GoToFase2();
        Assert.Equal("fase2", Scene);
        levelSelect.GoToFase3();
        Assert.Equal("fase3", Scene);
    }
}
