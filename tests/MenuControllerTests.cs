/*
 * Checks the MenuController scene: saved quality, sound, music and control settings applied on
 * start, navigation between panels, the two mode buttons that save Mode and load a play scene,
 * settings buttons that apply and save their values, and the data reset, store link, rewarded
 * video and exit buttons. Every test starts from a fresh store holding only the values passed to
 * Game and checks results through prefs, component state, the loaded scene or printed log lines.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 13-18: the second menu scene "MenuController".
/// </summary>
public class MenuControllerTests
{
    /// <summary>
    /// Looked up through FindObjectOfType on each read, so it always refers to the MenuController
    /// in the scene currently loaded.
    /// </summary>
    private static MenuController.SettingsPanel Settings => Game.Script<MenuController>().settingsPanel;

    [Fact]
    public void StartAppliesTheSavedQualitySoundMusicAndControl()
    {
        // A saved 1 for AudioActive and MusicActive means off: the sound toggle is cleared,
        // listener volume is 0 and the camera's music is muted.
        var game = new Game(("QualitySettings", 3), ("AudioActive", 1), ("MusicActive", 1), ("ControlMode", 1));
        game.Load("MenuController");
        Assert.Equal(3, Settings.qualitySlider.value);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.False(Settings.soundOn.isOn);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Settings.musicOn.isOn);
        Assert.True(Camera.main.GetComponent<AudioSource>().mute);
        Assert.Equal(1, PlayerPrefs.GetInt("ControlMode"));
        Assert.True(Game.Shown("mainPanel"));
    }

    [Fact]
    public void PanelButtonsMoveBetweenThePanels()
    {
        var game = new Game();
        game.Load("MenuController");
        game.Run("StartButton");
        Assert.True(Game.Shown("selectPanel"));
        Assert.False(Game.Shown("mainPanel"));
        game.Run("BackFromStartButton");
        Assert.False(Game.Shown("selectPanel"));
        Assert.True(Game.Shown("mainPanel"));
        game.Run("SettingsPanelButton");
        Assert.True(Game.Shown("SettingPanelprefab"));
        game.Run("BackButton", "ResultsPanelButton");
        Assert.False(Game.Shown("SettingPanelprefab"));
        Assert.True(Game.Shown("resultsPanel"));
        game.Run("BackButton", "RewardButton");
        Assert.False(Game.Shown("resultsPanel"));
        Assert.True(Game.Shown("rewardPanel"));
        // The back button of the car choice panel returns to the main panel.
        game.Run("TimeMode", "BackFromCarSelectButton");
        Assert.False(Game.Shown("challengeCarPanel"));
        Assert.True(Game.Shown("mainPanel"));
    }

    [Fact]
    public void ScoreModeSavesModeZeroAndLoadsThePlayScene()
    {
        var game = new Game(("Mode", 1));
        game.Load("MenuController");
        game.Run("ScoreModeMode");
        Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
        Assert.Equal("PlayScene", World.LoadedScene);
        // Five AI cars are found in PlayScene even though the fresh store holds no Enemy value.
        Assert.Equal(5, Game.Cars.Length);
    }

    [Fact]
    public void TimeModeOpensTheCarChoiceAndPlaysTheChallengeScene()
    {
        var game = new Game(("ChoosedCar", 4));
        game.Load("MenuController");
        game.Run("TimeMode");
        Assert.True(Game.Shown("challengeCarPanel"));
        Assert.True(Game.Shown("chooseAndStartButton"));
        Assert.Equal(1, PlayerPrefs.GetInt("Mode"));
        // Starting time mode resets the chosen car from 4 to 0 and loads ChallengeScene with the
        // player at full health of 635.
        game.Run("PlayTimeMode");
        Assert.Equal(0, PlayerPrefs.GetInt("ChoosedCar"));
        Assert.Equal("ChallengeScene", World.LoadedScene);
        Assert.Equal(635, Game.Player.GetComponent<CarHealth>().carHealth);
    }

    [Fact]
    public void SettingsButtonsApplyAndSaveQualitySoundMusicAndControl()
    {
        var game = new Game(("QualitySettings", 2));
        game.Load("MenuController");
        // A slider value of 0 is raised to 1 before it is applied.
        game.Run("set qualitySlider 0", "SetQuality");
        Assert.Equal(1, Settings.qualitySlider.value);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        game.Run("set qualitySlider 4", "SetQuality");
        Assert.Equal(4, PlayerPrefs.GetInt("QualitySettings"));
        Assert.Equal(4, QualitySettings.GetQualityLevel());

        // Turning sound off saves 1 under AudioActive, and turning music off saves 1 under
        // MusicActive.
        game.Run("set soundOn off", "EnableSoundButton", "set musicOn off", "EnableMusicButton");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("AudioActive"));
        Assert.True(Camera.main.GetComponent<AudioSource>().mute);
        Assert.Equal(1, PlayerPrefs.GetInt("MusicActive"));
        game.Run("set musicOn on", "EnableMusicButton");
        Assert.False(Camera.main.GetComponent<AudioSource>().mute);

        // The tilt and simple control toggles exclude each other: choosing one saves its
        // ControlMode value (1 for tilt, 0 for simple) and clears the other toggle.
        game.Run("set simpleControl on", "set tiltControl on", "SetTiltControl");
        Assert.Equal(1, PlayerPrefs.GetInt("ControlMode"));
        Assert.False(Settings.simpleControl.isOn);
        game.Run("set simpleControl on", "SetSimpleButtonControl");
        Assert.Equal(0, PlayerPrefs.GetInt("ControlMode"));
        Assert.False(Settings.tiltControl.isOn);
    }

    [Fact]
    public void ResetDataMoreGamesRewardedVideoAndExit()
    {
        var game = new Game(("Winsnumber", 3));
        game.Load("MenuController");
        game.Run("ResetData");
        Assert.False(PlayerPrefs.HasKey("Winsnumber"));
        // More Games prints a market search link and Exit asks the application to quit.
        Assert.Contains("Open URL: market://search?q=pub:", game.Run("ClickMoreButton"));
        Assert.Contains("Ad: video", game.Run("ShowVideoRewarded"));
        game.Run("ExitButton");
        Assert.True(World.QuitRequested);
    }
}
