/*
 * Exercises the arena scenes end to end through the Game helper: each test builds a fresh store
 * from the given saved values, loads a scene, sends player commands and simulated waits, and
 * asserts on shown objects, component fields, prefs and the printed log. Game.Run fails a test as
 * soon as any script reports an error, so each command sequence must also run cleanly. Game.Duel
 * gives a started round in mode 1 with one AI car, which most tests use as their baseline. Tests
 * share static Unity state (time scale, volume, prefs), which the Game constructor resets before
 * each run.
 */
using System.Linq;
using EVP;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 19-30: the arena scenes and the cars in them.
/// </summary>
public class ArenaTests
{
    /// <summary>
    /// Yaw in degrees as Unity reports it, in the range 0 to 360, so turning direction shows as the
    /// value moving up or down rather than changing sign.
    /// </summary>
    private static float Heading(GameObject go) => go.transform.rotation.eulerAngles.y;

    [Fact]
    public void RoundSetUpPlacesArenaCarsPartsSkinAndDriveForceFrozenBehindTapToStart()
    {
        // Map 2 with mode 0 must give the closed football arena, body skin 3 and motor part 2,
        // with Enemy 6 meaning five AI cars plus the player ("Alive : 6").
        var game = new Game(("Map", 2), ("Mode", 0), ("Enemy", 6), ("Skin", 3), ("Motor", 2), ("Music", 1),
            ("speedslider", 10));
        game.Load("DayTime");
        Assert.True(Game.Shown("mapFootball") && Game.Shown("mapFootballClose") && Game.Shown("mapFootballFloor"));
        Assert.False(Game.Shown("mapFootballFence") || Game.Shown("mapJunkyard"));
        // The player takes Spawn0 and the AI cars are matched in order with Spawn1 to Spawn5.
        Assert.Equal(Game.Object("Spawn0").transform.position, Game.Player.transform.position);
        var spawns = Enumerable.Range(1, 5).Select(i => Game.Object("Spawn" + i).transform.position).ToList();
        Assert.Equal(spawns, Game.Cars.Select(car => car.transform.position).ToList());
        Assert.True(Game.Shown("carPanelSimple"));
        Assert.False(Game.Player.GetComponent<MobileInput>().accelerationControl);
        Assert.True(Camera.main.GetComponent<AudioSource>().isPlaying);
        Assert.True(Game.Shown("ugMotor2"));
        Assert.False(Game.Shown("ugMotor1"));
        Assert.True(Game.Shown("Body3"));
        Assert.False(Game.Shown("Body0"));
        Assert.Equal(84000, Game.Player.GetComponent<VehicleController>().maxDriveForce);
        Assert.Equal(5, Game.Slider("nitroSlider"));
        Assert.Equal("Alive : 6", Game.Text("aliveText"));
        Assert.True(Game.Shown("taptostartPanel"));
        // Until the tap-to-start panel is dismissed time is frozen, so one simulated second must
        // leave the player exactly on its spawn.
        Assert.Equal(0, Time.timeScale);
        game.Run("wait 1");
        Assert.Equal(Game.Object("Spawn0").transform.position, Game.Player.transform.position);

        // Map 6 in mode 1 switches to the fenced variant and the OpenSpawn points, and control
        // mode 1 turns on acceleration control with its own panel.
        game = new Game(("Map", 6), ("Mode", 1), ("Control", 1));
        game.Load("DayTime");
        Assert.True(Game.Shown("mapFootballFence"));
        Assert.False(Game.Shown("mapFootballClose"));
        Assert.Equal(Game.Object("OpenSpawn0").transform.position, Game.Player.transform.position);
        spawns = Enumerable.Range(1, 5).Select(i => Game.Object("OpenSpawn" + i).transform.position).ToList();
        Assert.Equal(spawns, Game.Cars.Select(car => car.transform.position).ToList());
        Assert.True(Game.Shown("carPanelAccel"));
        Assert.True(Game.Player.GetComponent<MobileInput>().accelerationControl);
    }

    [Fact]
    public void StartGameRunsTimeAndShowsTheControls()
    {
        // PlayScene starts behind the tap screen, so the game panel stays hidden until StartGame
        // sets time running at scale 1.
        var game = new Game(("Control", 1));
        game.Load("PlayScene");
        Assert.False(Game.Shown("gamePanel"));
        game.Run("StartGame");
        Assert.False(Game.Shown("taptostartPanel"));
        Assert.True(Game.Shown("gamePanel") && Game.Shown("carPanelAccel"));
        Assert.False(Game.Shown("carPanelSimple"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ButtonsAndTiltDriveThePlayerAndImmobiliserRightsIt()
    {
        var game = Game.Duel();
        var player = Game.Player;
        // Starting near z 18, half a second of forward drive must cover more than 3 units toward
        // negative z and exceed 5 units per second.
        game.Run("MoveForwardOn", "wait 0.5");
        Assert.True(player.transform.position.z < 18 - 3);
        Assert.True(player.GetComponent<Rigidbody>().velocity.magnitude > 5);
        game.Run("MoveLeftOn", "wait 0.3", "MoveLeftOff");
        // A left turn brings the yaw below 180 while staying above 100; the right turn must then
        // raise it by more than 10 degrees from that value.
        Assert.InRange(Heading(player), 100, 175);
        var heading = Heading(player);
        game.Run("MoveRightOn", "wait 0.3", "MoveRightOff");
        Assert.True(Heading(player) > heading + 10);
        var speed = player.GetComponent<Rigidbody>().velocity.magnitude;
        // The hand brake must take more than 6 units per second off the speed in half a second;
        // the following two-second wait lets the car settle before reversing.
        game.Run("MoveForwardOff", "HandBrakeOn", "wait 0.5", "HandBrakeOff");
        Assert.True(player.GetComponent<Rigidbody>().velocity.magnitude < speed - 6);
        game.Run("wait 2");
        game.Run("MoveBackOn", "wait 0.3", "MoveBackOff");
        // A negative dot product of velocity and the car's forward axis means the car is moving
        // backwards.
        Assert.True(Vector3.Dot(player.GetComponent<Rigidbody>().velocity, player.transform.forward) < -1);

        // Upside down with yaw 90; a single 0.02 second step after Immobiliser must right the car
        // while keeping that yaw.
        player.transform.rotation = Quaternion.Euler(0, 90, 180);
        game.Run("Immobiliser", "wait 0.02");
        Assert.Equal(1, player.transform.up.y, 3);
        Assert.Equal(90, Heading(player), 1);
        Assert.False(Game.Script<CanvasController>().ignitionKeyPressed);

        game.Run("ResetTheCarOn");
        Assert.True(Game.Shown("resetCarButton"));
        game.Run("ResetTheCarOff");
        Assert.False(Game.Shown("resetCarButton"));

        game = Game.Duel(("Control", 1));
        // In control mode 1 a tilt of 0.5 must carry the yaw above 185 within half a second even
        // while MoveLeftOn is held.
        game.Run("tilt 0.5", "MoveForwardOn", "MoveLeftOn", "wait 0.5");
        Assert.True(Heading(Game.Player) > 185);
    }

    [Fact]
    public void NitroPushesTheCarAndDrainsTheTankWhichAnAdOrAPackRefills()
    {
        var game = Game.Duel();
        var controller = Game.Script<GameController>();
        game.Run("NitroOn", "wait 1");
        // The tank starts at 5, so one second of nitro leaving 4 means it drains one unit per
        // second, mirrored by the slider.
        Assert.Equal(4, controller.nitroTime, 1);
        Assert.Equal(4, Game.Slider("nitroSlider"), 1);
        Assert.True(controller.nitroSound.isPlaying);
        Assert.True(controller.nitroEffect.isPlaying && controller.nitroEffect2.isPlaying);
        Assert.True(Game.Player.GetComponent<Rigidbody>().velocity.magnitude > 2);
        game.Run("NitroOff", "wait 0.1");
        Assert.False(controller.nitroSound.isPlaying || controller.nitroEffect.isPlaying);

        var left = controller.nitroTime;
        // The N key takes exactly one 0.02 step of nitro from the tank.
        game.Run("key N");
        Assert.Equal(left - 0.02f, controller.nitroTime, 3);
        game.Run("NitroOn", "wait 2");
        // Worked trace: about 3.98 left, two seconds on leaves about 1.98, and a pack adds 2 to
        // give 3.98.
        game.Run("NitroPicked");
        Assert.Equal(3.98f, controller.nitroTime, 1);
        // A second pack would give 5.98 but the tank is capped at 5.
        game.Run("NitroPicked");
        Assert.Equal(5, controller.nitroTime);
        // Five and a half seconds of nitro empties the tank, which brings up the refill ad button;
        // watching the ad refills to 5.
        game.Run("wait 5.5");
        Assert.True(Game.Shown("nitroRefillAdButton"));
        Assert.Contains("Ad: video", game.Run("NitroOff", "WatchAdForNitro"));
        Assert.Equal(5, controller.nitroTime);
        game.Run("wait 0.1");
        Assert.False(Game.Shown("nitroRefillAdButton"));
    }

    [Fact]
    public void AiCarsAimAtTheCenterThenAtACarOrThePlayerAndSomeGoAfterAPack()
    {
        var game = new Game(("Mode", 0), ("Enemy", 6), ("Diff", 3));
        game.Load("DayTime");
        var center = Game.Object("Center");
        // Before the round starts every AI car's private enemy field points at the Center object.
        Assert.All(Game.Cars, car => Assert.Same(center, Game.Field(car.GetComponent<CarAi>(), "enemy")));
        // After 1.1 seconds each AI car must have switched to another car or the player, never
        // itself.
        game.Run("StartGame", "wait 1.1");
        foreach (var car in Game.Cars)
        {
            var enemy = (GameObject) Game.Field(car.GetComponent<CarAi>(), "enemy");
            Assert.True(enemy.tag == "Car" || enemy.tag == "Player");
            Assert.NotSame(car, enemy);
        }

        // With intensity 0 the loop waits step by step until a pack appears.
        Game.Script<ItemSpawnManager>().intensity = 0;
        while (GameObject.FindGameObjectWithTag("Pack") == null)
        {
            game.Run("wait 0.02");
        }
        // Seeding Unity's random generator fixes which cars PackGrounded sends after the pack, so
        // at least one AI car's target is the pack itself.
        Random.InitState(3);
        game.Run("PackGrounded");
        var pack = GameObject.FindGameObjectWithTag("Pack");
        Assert.Contains(Game.Cars, car => Game.Field(car.GetComponent<CarAi>(), "enemy") == pack);

        // In mode 0 a fast car with the center behind it eases off, and drives on at full
        // throttle once the center is ahead.
        game = new Game(("Mode", 0), ("Enemy", 2));
        game.Load("DayTime");
        game.Run("StartGame");
        var boss = Game.Cars[0];
        // Each tuple is (offset from center along z, speed along the car's forward axis, expected
        // throttle); identity rotation faces +z, so z 10 puts the center behind and z -10 puts it
        // ahead.
        foreach (var (z, speed, throttle) in new[] { (10f, 10f, 0.2f), (-10f, 0f, 1f) })
        {
            boss.transform.position = Game.Object("Center").transform.position + new Vector3(0, 0, z);
            boss.transform.rotation = Quaternion.identity;
            boss.GetComponent<Rigidbody>().velocity = boss.transform.forward * speed;
            game.Run("wait 0.3");
            Assert.Equal(throttle, boss.GetComponent<CarAi>().motorInput, 3);
        }
    }

    [Fact]
    public void CrashesDamageTheCarsAndAWreckedAiCarLeavesAWreck()
    {
        var game = Game.Duel();
        var car = Game.Cars[0];
        var health = car.GetComponent<CarHealth>();
        // The AI car is switched off and turned sideways at the origin, so the player drives
        // straight into it.
        car.GetComponent<AiCarInput>().isActive = false;
        car.transform.position = Vector3.zero;
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        var speed = 0f;
        game.Run("MoveForwardOn");
        // Steps of 0.02 seconds run until the AI car's health first drops from its starting 635,
        // giving up after 200 steps; speed holds the player's speed from the step before impact.
        for (var frame = 0; frame < 200 && health.carHealth == 635; frame++)
        {
            speed = Game.Player.GetComponent<Rigidbody>().velocity.magnitude;
            game.Run("wait 0.02");
        }
        Assert.Equal(635, Game.Player.GetComponent<CarHealth>().carHealth);
        // Damage must be about 0.8 of impact speed: at speed 20 the loss is around 16, and 16 ×
        // 1.25 = 20 lies within [20, 21.5].
        Assert.InRange((635 - health.carHealth) * 1.25f, speed, speed + 1.5f);

        // Health 90 is low enough to start white smoke; at 0 the car is destroyed and a Wreck
        // clone appears at its last position.
        health.carHealth = 90;
        game.Run("wait 0.04");
        Assert.True(health.whiteSmoke.isPlaying);
        var place = car.transform.position;
        health.carHealth = 0;
        var log = game.Run("wait 0.04");
        Assert.True(car == null);
        Assert.Contains("created Wreck(Clone)", log);
        Assert.Equal(place, Game.Object("Wreck(Clone)").transform.position);
        Assert.Equal("Alive : 1", Game.Text("aliveText"));
    }

    [Fact]
    public void WinningPaysTheFirstPrizeAndCountsTheWin()
    {
        // Winning adds the first prize to the balance, 500 + 3000 = 3500, shown as before, reward
        // and total; Wins goes from 1 to 2 and Winsnumber from 0 to 1 on the cleared store.
        var game = Game.Duel(("Coin", 500), ("1st", 3000), ("Wins", 1));
        Game.Cars[0].GetComponent<CarHealth>().carHealth = 0;
        game.Run("wait 0.04");
        // A long frame on a slow device runs many physics steps before the due calls.
        World.Frame(1);
        Assert.True(Game.Shown("winPanel"));
        Assert.False(Game.Shown("gamePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(3500, Game.Coins);
        Assert.Equal("500", Game.Text("coinsBefore2Text"));
        Assert.Equal("3000", Game.Text("posRewS2Text"));
        Assert.Equal("3500", Game.Text("totalCoins2Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("Winsnumber"));
        Assert.Equal(2, PlayerPrefs.GetInt("Wins"));
    }

    [Fact]
    public void LosingOffersTheLastChanceOnlyInModeZeroThenEndsTheGame()
    {
        // In mode 0 the first death pauses on the last-chance panel; accepting plays a video ad,
        // restores 50 health and resumes time.
        var game = new Game(("Coin", 100), ("4-6", 40), ("Mode", 0), ("Enemy", 6));
        game.Load("DayTime");
        game.Run("StartGame");
        var health = Game.Player.GetComponent<CarHealth>();
        health.carHealth = 0;
        game.Run("wait 0.04");
        Assert.True(Game.Shown("lastChancePanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Ad: video", game.Run("YesForLastChance"));
        Assert.False(Game.Shown("lastChancePanel"));
        Assert.Equal(50, health.carHealth, 0);
        Assert.Equal(1, Time.timeScale);

        // A second death explodes without offering the panel again.
        health.carHealth = 0;
        Assert.Contains("created Explosion(Clone)", game.Run("wait 0.04"));
        Assert.False(Game.Shown("lastChancePanel"));
        // One long frame, as on a slow device.
        World.Frame(1.1f);
        Assert.True(Game.Shown("gameOverPanel"));
        // Game over adds the places 4-6 reward to the balance, 100 + 40 = 140.
        Assert.Equal(140, Game.Coins);
        Assert.Equal("40", Game.Text("posRewSText"));

        game = new Game(("Mode", 0));
        game.Load("DayTime");
        game.Run("StartGame");
        Game.Player.GetComponent<CarHealth>().carHealth = 0;
        // Declining the last chance goes straight to game over with time stopped.
        game.Run("wait 0.04", "NoForLastChance");
        Assert.False(Game.Shown("lastChancePanel"));
        Assert.True(Game.Shown("gameOverPanel"));
        Assert.Equal(0, Time.timeScale);

        // In mode 1 no last chance is offered and game over follows within 1.1 seconds.
        game = Game.Duel();
        Game.Player.GetComponent<CarHealth>().carHealth = 0;
        game.Run("wait 0.04");
        Assert.False(Game.Shown("lastChancePanel"));
        game.Run("wait 1.1");
        Assert.True(Game.Shown("gameOverPanel"));
    }

    [Fact]
    public void PauseShowsThePlaceAndResumeGoesOn()
    {
        var game = new Game(("Mode", 0), ("Enemy", 6));
        game.Load("DayTime");
        // Pausing stops time and silences all audio, and alivePauseText shows the six cars still
        // alive.
        game.Run("StartGame", "Pause");
        Assert.True(Game.Shown("pausePanel"));
        Assert.False(Game.Shown("gamePanel"));
        Assert.Equal("6", Game.Text("alivePauseText"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        game.Run("Resume");
        Assert.False(Game.Shown("pausePanel"));
        Assert.True(Game.Shown("gamePanel") && Game.Shown("carPanelSimple"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void RestartAndBackToMenuShowTheAdUnlessBought()
    {
        var game = Game.Duel();
        // Restart prints a bottom banner and an interstitial before reloading DayTime, which comes
        // up behind the tap screen again.
        var log = game.Run("RestartMap");
        Assert.Contains("Ad: banner at BOTTOM_CENTER", log);
        Assert.Contains("Ad: interstitial", log);
        Assert.Contains("Scene DayTime", log);
        Assert.True(Game.Shown("taptostartPanel"));
        game.Run("Pause");
        // Leaving for the menu from pause also shows an interstitial and leaves time running at
        // scale 1.
        log = game.Run("BackToMenu");
        Assert.Contains("Ad: interstitial", log);
        Assert.Equal("Menu", World.LoadedScene);
        Assert.Equal(1, Time.timeScale);

        game = Game.Duel();
        // Once no_ads is marked purchased, neither restart nor return to the menu prints any ad
        // line.
        SIS.DBManager.SetPurchased("no_ads");
        Assert.DoesNotContain("Ad:", game.Run("RestartMap", "BackToMenu"));
        Assert.Equal("Menu", World.LoadedScene);
    }

    [Fact]
    public void PacksDropAtThePackSpawns()
    {
        var game = Game.Duel();
        Game.Script<ItemSpawnManager>().intensity = 0;
        GameObject pack;
        while ((pack = GameObject.FindGameObjectWithTag("Pack")) == null)
        {
            game.Run("wait 0.02");
        }
        // The first pack to appear must sit within 0.1 units of one of the manager's pack spawn
        // points.
        var spawns = Game.Script<ItemSpawnManager>().packSpawns;
        Assert.Contains(spawns, spawn => Vector3.Distance(spawn.position, pack.transform.position) < 0.1f);
    }

    [Fact]
    public void AchievementTextIsClearedTwoSecondsLater()
    {
        var game = Game.Duel();
        Game.Object("achievementText").GetComponent<UnityEngine.UI.Text>().text = "5 wins!";
        // The text must survive 1.9 seconds and be replaced by a single space by 2.1 seconds.
        game.Run("InvokeAchievementOff", "wait 1.9");
        Assert.Equal("5 wins!", Game.Text("achievementText"));
        game.Run("wait 0.2");
        Assert.Equal(" ", Game.Text("achievementText"));
    }
}
