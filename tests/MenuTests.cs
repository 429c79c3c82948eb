/*
 * Tests the main menu by seeding saved prefs in the Game constructor, loading the "Menu" scene and
 * issuing named commands through Run and Select. Each test then checks shown objects, texts,
 * sliders, coins, PlayerPrefs and the log that Load and Run return. Loading "Menu" a second time
 * on the same Game is how the tests show that state carries over to the next start, such as
 * sign-in, closed instructions, bought parts, unlocked maps and settings. Commands within one Run
 * act in order, so each step depends on the panel that the previous one left open.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 1-12: the main menu scene "Menu".
/// </summary>
public class MenuTests
{
    [Fact]
    public void StartShowsCoinsTitleInstructionsLockedBossAndSignsInOrReportsWinsWhenSignedIn()
    {
        // One saved win leaves the boss locked, and the text asks for 2 more, matching the boss
        // test below, where 4 wins drop to 1. Winsnumber 5 is the count the achievement and
        // leaderboard reports use on the second load.
        var game = new Game(("Coin", 1234), ("Wins", 1), ("Winsnumber", 5));
        var log = game.Load("Menu");
        Assert.Equal("1234", Game.Text("totalCoinText"));
        Assert.Equal("Arena Derby", Game.Text("titleText"));
        Assert.True(Game.Shown("instPanel1"));
        Assert.False(Game.Object("bossButton").GetComponent<Button>().interactable);
        Assert.Equal("you need 2 more win(s)", Game.Text("bossText"));
        Assert.Contains("Ad: banner at TOP_CENTER", log);
        Assert.Contains("Succes Login", log);
        Assert.DoesNotContain("Achievement", log);
        Assert.True(Social.localUser.authenticated);

        // On the second load the user is already authenticated, so no login message appears.
        // Instead progress is reported: 5 wins completes the 5-win achievement but not the 10-win
        // one, and 5 is posted to the leaderboard.
        log = game.Load("Menu");
        Assert.DoesNotContain("Succes Login", log);
        Assert.Contains("Achievement <achievement-id-5-wins>: 100%", log);
        Assert.DoesNotContain("<achievement-id-10-wins>", log);
        Assert.Contains("Leaderboard <leaderboard-id-wins>: 5", log);
    }

    [Fact]
    public void InstructionsClosedOnceAreNotShownAgain()
    {
        // With no seeded prefs, all three instruction panels are still unclosed.
        var game = new Game();
        game.Load("Menu");
        // Each instruction panel belongs to one screen. Closing panel 1 and opening Upgrade shows
        // panel 2, and closing that and opening game modes shows panel 3.
        game.Run("ExitInstructions1", "ToUpgrade");
        Assert.True(Game.Shown("instPanel2"));
        game.Run("ExitInstructions2", "ToGameModes");
        Assert.True(Game.Shown("instPanel3"));
        game.Run("ExitInstructions3");

        // After the reload, none of the closed panels come back, and movePanel shows where
        // instPanel1 was.
        game.Load("Menu");
        Assert.False(Game.Shown("instPanel1"));
        Assert.True(Game.Shown("movePanel"));
        game.Run("ToUpgrade");
        Assert.False(Game.Shown("instPanel2"));
        game.Run("ToGameModes");
        Assert.False(Game.Shown("instPanel3"));
    }

    [Fact]
    public void UpgradeScreenPreviewsTiersAndSkinsWithPricesAndSliders()
    {
        // Motor and Motor1 mark motor tier 1 as owned. So category 7, whose objects are the
        // ugMotor tiers, opens on tier 1 showing "Owned" and a speed of 12.
        var game = new Game(("Motor", 1), ("Motor1", 1));
        game.Load("Menu");
        game.Run("ToUpgrade", "UpgradeTools 7");
        Assert.True(Game.Shown("ugMotor1"));
        Assert.Equal("Owned", Game.Text("coinText"));
        Assert.Equal(12, Game.Slider("speedSlider"));

        // NextTool only previews tier 2, with its 10000 price, a speed of 25 and the buy sprite.
        // PrevTool brings back the owned tier's 12 and "Owned".
        game.Run("NextTool");
        Assert.True(Game.Shown("ugMotor2"));
        Assert.False(Game.Shown("ugMotor1"));
        Assert.Equal("10000", Game.Text("coinText"));
        Assert.Equal(25, Game.Slider("speedSlider"));
        Assert.Equal("buySprite", Game.Object("buyButton").GetComponent<Image>().sprite.name);

        game.Run("PrevTool");
        Assert.Equal(12, Game.Slider("speedSlider"));
        Assert.Equal("Owned", Game.Text("coinText"));

        // Category 9 steps through the Body skins. From Body0, NextTool shows Body1 at 4000. Two
        // PrevTool steps go Body1, Body0, then wrap to Body9 at 7500.
        game.Run("UpgradeTools 9", "NextTool");
        Assert.True(Game.Shown("Body1"));
        Assert.False(Game.Shown("Body0"));
        Assert.Equal("4000", Game.Text("coinText"));
        game.Run("PrevTool", "PrevTool");
        Assert.True(Game.Shown("Body9"));
        Assert.Equal("7500", Game.Text("coinText"));

        // The boss route opens the same upgrade screen, with beatTheBoss in place of toGameMode,
        // and the preview reset to the equipped Body0.
        game.Run("ToUpgradeBeforeBoss");
        Assert.True(Game.Shown("beatTheBoss"));
        Assert.False(Game.Shown("toGameMode"));
        Assert.True(Game.Shown("Body0"));
    }

    [Fact]
    public void BuyingTakesTheCoinsAndSavesThePartOrOpensTheShop()
    {
        // Seeded with 10000 coins and motor tiers 1 and 2 owned. Front bumper tier 1 (category 1)
        // costs 5000, leaving 5000. It saves both FrontBumper and FrontBumper1 and greys out the
        // buy button.
        var game = new Game(("Coin", 10000), ("Motor", 1), ("Motor1", 1), ("Motor2", 1));
        game.Load("Menu");
        game.Run("ToUpgrade", "UpgradeTools 1", "BuyUpgradeToolsButton");
        Assert.Equal(5000, Game.Coins);
        Assert.Equal("5000", Game.Text("totalCoinText"));
        Assert.Equal(1, PlayerPrefs.GetInt("FrontBumper"));
        Assert.Equal(1, PlayerPrefs.GetInt("FrontBumper1"));
        Assert.Equal("Owned", Game.Text("coinText"));
        Assert.False(Game.Object("buyButton").GetComponent<Button>().interactable);

        // Skin 1 costs 4000, leaving 1000. It sets Skin to 1 and creates the Skins2 key.
        game.Run("UpgradeTools 9", "NextTool", "BuyUpgradeToolsButton");
        Assert.Equal(1000, Game.Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Skin"));
        Assert.True(PlayerPrefs.HasKey("Skins2"));
        Assert.Equal("Owned", Game.Text("coinText"));

        // Motor tier 2 is already owned, so it shows "Owned", and buying only equips it: Motor
        // becomes 2 while coins stay at 1000.
        game.Run("UpgradeTools 7", "NextTool");
        Assert.Equal("Owned", Game.Text("coinText"));
        game.Run("BuyUpgradeToolsButton");
        Assert.Equal(1000, Game.Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("Motor"));

        // With 1000 coins left, buying front bumper tier 2 opens shopPanel instead. Coins and
        // FrontBumper stay unchanged.
        game.Run("UpgradeTools 1", "NextTool", "BuyUpgradeToolsButton");
        Assert.True(Game.Shown("shopPanel"));
        Assert.Equal(1000, Game.Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("FrontBumper"));

        // On the next start the equipped parts are shown, and the strength slider reads their
        // total of 7.
        game.Load("Menu");
        Assert.True(Game.Shown("ugFrontBumper1") && Game.Shown("ugMotor2") && Game.Shown("Body1"));
        Assert.Equal(7, Game.Slider("strengthSlider"));
    }

    [Fact]
    public void GameModesPickAnUnlockedMapAModeAndADifficultyAndStepThem()
    {
        // By default only maps 0 and 1 are unlocked, so the shown map is one of those. Modes cycle
        // over 2 indices and difficulties over 3.
        var game = new Game();
        game.Load("Menu");
        game.Run("ToGameModes");
        Assert.True(Game.Shown("gameModesPanel"));
        var map = Game.Shown("Map", 8);
        Assert.InRange(map, 0, 1);
        var mode = Game.Shown("Mode", 2);
        var diff = Game.Shown("Diff", 3);
        var first = Game.Text("firstprizeText");

        // NextMode wraps modulo 2 and changes the prize texts. PrevDiff wraps backwards, so
        // difficulty 0 becomes (0+2)%3 = 2, and NextDiff brings back both the old difficulty and
        // the old first prize.
        game.Run("NextMode");
        Assert.Equal((mode + 1) % 2, Game.Shown("Mode", 2));
        Assert.NotEqual(first, Game.Text("firstprizeText"));
        game.Run("PrevMode", "PrevDiff");
        Assert.Equal((diff + 2) % 3, Game.Shown("Diff", 3));
        game.Run("NextDiff");
        Assert.Equal(diff, Game.Shown("Diff", 3));
        Assert.Equal(first, Game.Text("firstprizeText"));

        // Three PrevMap steps wrap modulo 8. From map 0 they go 7, 6, 5, and from map 1 they go 0,
        // 7, 6, so the result is map+5 either way.
        game.Run("PrevMap", "PrevMap", "PrevMap");
        Assert.Equal(map + 5, Game.Shown("Map", 8));
    }

    [Fact]
    public void BuyingTheNextMapTakesTheCoinsAndUnlocksItForGood()
    {
        // Map 2 is the first locked map, and its Lock child is the buy button that should
        // disappear once the map is bought.
        var game = new Game(("Coin", 5000));
        game.Load("Menu");
        game.Run("ToGameModes");
        game.Select("Map", 8, 2, "NextMap");
        var lockButton = Game.Object("Map2").transform.FindChild("Lock").gameObject;

        // BuyMap only opens a confirmation quoting the price. Answering No closes it without
        // charging anything.
        game.Run("BuyMap 3000");
        Assert.True(Game.Shown("buyMapPanel"));
        Assert.Equal("Would you like to buy this map for 3000 coins? ", Game.Text("buyMapText"));
        game.Run("NoForMapBuy");
        Assert.False(Game.Shown("buyMapPanel"));
        Assert.Equal(5000, Game.Coins);

        // Yes charges 3000 (5000 to 2000), raises UnlockedMaps to 3, hides the lock and enables
        // Play.
        game.Run("BuyMap 3000", "YesForMapBuy");
        Assert.Equal(2000, Game.Coins);
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedMaps"));
        Assert.False(lockButton.activeSelf);
        Assert.True(Game.Object("playButton").GetComponent<Button>().interactable);
    }

    [Fact]
    public void PlaySavesTheChoicesAndLoadsTheDayOrNightArenaWithAnAdUnlessBought()
    {
        // All eight maps are unlocked. FrontArmor 2 is the part that makes the armorSlider saved
        // on Play equal 30.
        var game = new Game(("UnlockedMaps", 8), ("FrontArmor", 2));
        game.Load("Menu");
        game.Run("ToGameModes");
        game.Select("Map", 8, 1, "NextMap");
        var mode = Game.Shown("Mode", 2);
        var diff = Game.Shown("Diff", 3);
        var first = int.Parse(Game.Text("firstprizeText"));
        // Play on map 1 loads DayTime, shows an interstitial ad, and saves the chosen map, mode,
        // difficulty and first prize for the round.
        var log = game.Run("Play");
        Assert.Equal("DayTime", World.LoadedScene);
        Assert.Contains("Ad: interstitial", log);
        Assert.Equal(1, PlayerPrefs.GetInt("Map"));
        Assert.Equal(mode, PlayerPrefs.GetInt("Mode"));
        Assert.Equal(diff, PlayerPrefs.GetInt("Diff"));
        Assert.Equal(first, PlayerPrefs.GetInt("1st"));
        Assert.Equal(30, PlayerPrefs.GetInt("armorSlider"));

        // Once no_ads is marked purchased, Play on map 5 loads NightTime and logs no ad at all.
        SIS.DBManager.SetPurchased("no_ads");
        game.Load("Menu");
        game.Run("ToGameModes");
        game.Select("Map", 8, 5, "NextMap");
        log = game.Run("Play");
        Assert.Equal("NightTime", World.LoadedScene);
        Assert.DoesNotContain("Ad:", log);
    }

    [Fact]
    public void BossFightSpendsThreeWinsAndPutsOneBossInTheRound()
    {
        // With 4 wins the boss button is enabled. Fighting the boss spends three wins, leaving 1.
        var game = new Game(("Wins", 4));
        game.Load("Menu");
        Assert.True(Game.Object("bossButton").GetComponent<Button>().interactable);
        // Category 3 tier 1 is only previewed here, and the saved armorSlider is 0, so the preview
        // is not what gets saved.
        game.Run("ToUpgradeBeforeBoss", "UpgradeTools 3", "NextTool", "LetsBoss");
        Assert.Equal(0, PlayerPrefs.GetInt("armorSlider"));
        Assert.Equal(1, PlayerPrefs.GetInt("Wins"));
        Assert.Equal(2, PlayerPrefs.GetInt("Enemy"));
        Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
        // The boss map is read back rather than set. Prizes grow by 500 per map: map 2, for
        // example, gives a 1st prize of 8500, a 2nd of 3000 and the car Boss2(Clone). The round
        // holds exactly that one boss, and aliveText reads 2.
        var map = PlayerPrefs.GetInt("Map");
        Assert.Equal(7500 + map * 500, PlayerPrefs.GetInt("1st"));
        Assert.Equal(2000 + map * 500, PlayerPrefs.GetInt("2nd"));
        Assert.Equal("Boss" + map % 4 + "(Clone)", Assert.Single(Game.Cars).name);
        Assert.Equal("Alive : 2", Game.Text("aliveText"));
    }

    [Fact]
    public void SettingsAreSavedAndAppliedOnTheNextStart()
    {
        var game = new Game();
        game.Load("Menu");
        game.Run("ToSettings");
        Assert.True(Game.Shown("settingsPanel"));
        // Music on is stored as 1 and plays the camera's AudioSource. Sound off is also stored as
        // 1 and sets the listener volume to 0.
        game.Run("set music on", "MusicButton", "set sound off", "SoundButton", "ControlButton 1", "GraphicSettings 3",
            "SelectMapButton 2");
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Control"));
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        // SelectMapButton 2 saves Map as 2, hides MapPanel2 and shows MapPanel1.
        Assert.False(Game.Shown("MapPanel2"));
        Assert.True(Game.Shown("MapPanel1"));
        Assert.Equal(2, PlayerPrefs.GetInt("Map"));
        game.Run("BackButton");
        Assert.True(Game.Shown("mainPanel"));
        Assert.False(Game.Shown("settingsPanel"));

        // Volume and quality are reset by hand so that the reload has to reapply them from the
        // saved prefs, and the toggles have to match.
        AudioListener.volume = 1;
        QualitySettings.SetQualityLevel(0);
        game.Load("Menu");
        Assert.True(Game.Object("music").GetComponent<Toggle>().isOn);
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        Assert.False(Game.Object("sound").GetComponent<Toggle>().isOn);
        Assert.Equal(0, AudioListener.volume);
        Assert.True(Game.Object("control2").GetComponent<Toggle>().isOn);
        Assert.True(Game.Object("fullGraph").GetComponent<Toggle>().isOn);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void ShopPanelAndEscapeCloseTheTopPanelOrQuit()
    {
        // ToShop toggles the shop panel, and BackFromShop also closes it.
        var game = new Game();
        game.Load("Menu");
        game.Run("ToShop");
        Assert.True(Game.Shown("shopPanel"));
        game.Run("ToShop");
        Assert.False(Game.Shown("shopPanel"));
        game.Run("ToShop", "BackFromShop");
        Assert.False(Game.Shown("shopPanel"));

        // Escape closes only the top panel. From game modes it goes back to upgrade, then to main.
        // With the shop opened over settings, the shop closes first. Escape on the main panel
        // alone requests quit.
        game.Run("ToUpgrade", "ToGameModes", "key Escape");
        Assert.False(Game.Shown("gameModesPanel"));
        Assert.True(Game.Shown("upgradePanel"));
        game.Run("key Escape");
        Assert.False(Game.Shown("upgradePanel"));
        Assert.True(Game.Shown("mainPanel"));

        game.Run("ToSettings", "ToShop", "key Escape");
        Assert.False(Game.Shown("shopPanel"));
        Assert.True(Game.Shown("settingsPanel"));
        game.Run("key Escape");
        Assert.False(Game.Shown("settingsPanel"));
        Assert.True(Game.Shown("mainPanel"));
        Assert.False(World.QuitRequested);
        game.Run("key Escape");
        Assert.True(World.QuitRequested);
    }

    [Fact]
    public void AchievementsLeaderboardSignInTitleAndMapSelect()
    {
        // With 12 wins, the 1-win and 10-win achievements reach 100% but the 25-win one does not,
        // and 12 goes to the leaderboard.
        var game = new Game(("Winsnumber", 12));
        game.Load("Menu");
        var log = game.Run("CheckAchievement", "CheckLeaderboard");
        Assert.Contains("<achievement-id-10-wins>: 100%", log);
        Assert.Contains("<achievement-id-1-win>: 100%", log);
        Assert.DoesNotContain("<achievement-id-25-wins>: 100%", log);
        Assert.Contains("Leaderboard <leaderboard-id-wins>: 12", log);
        Assert.Matches("Achievements: .*<achievement-id-10-wins>", game.Run("ShowAchievement"));
        Assert.Contains("Leaderboard <leaderboard-id-wins>: 12", game.Run("ShowLeaderboard"));
        Assert.Contains("Succes Login", game.Run("SignIn"));

        // SetTitleText takes the rest of the command as the new title. ToMapSelect hides both the
        // main and move panels.
        game.Run("SetTitleText Derby Night", "ToMapSelect");
        Assert.Equal("Derby Night", Game.Text("titleText"));
        Assert.False(Game.Shown("mainPanel"));
        Assert.False(Game.Shown("movePanel"));
    }

    [Fact]
    public void ShowroomCameraOrbitsTheCarAndFollowsADragWhenAllowed()
    {
        var game = new Game();
        game.Load("Menu");
        var camera = Camera.main.transform;
        var car = Game.Object("ShowroomCar").transform.position;
        // Turn returns the y part of the cross product of the camera's offset from the car before
        // and after the commands. Its sign gives the direction of the orbit about the vertical
        // axis.
        float Turn(params string[] commands)
        {
            var before = camera.position - car;
            game.Run(commands);
            return Vector3.Cross(before, camera.position - car).y;
        }
        // With no input the camera orbits on its own. A drag does not steer or zoom it (field of
        // view stays 60) until canMoveOn. After that, the same drag reverses the turn and narrows
        // the view.
        Assert.True(Turn("wait 1") > 0);

        Assert.True(Turn("drag -40") > 0);
        Assert.Equal(60, Camera.main.fieldOfView, 3);
        Assert.True(Turn("canMoveOn", "drag -40") < 0);
        Assert.True(Camera.main.fieldOfView < 60);
    }
}
