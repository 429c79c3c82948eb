/*
 * Checks the rules beneath the menu and round: crash damage, prize tables, map locks, upgrade
 * slider totals, AI target picking, recovery of flipped or stalled cars, and game-over pay. Duel
 * and Place set up exact collisions by fixing each car's position, heading and speed, while the AI
 * car's own input is off. Tests read the AI's private target through Game.Field, and seed Random
 * so that hundreds of picks can be counted repeatably.
 */
using System.Linq;
using EVP;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: damage, prizes, map locks, the upgrade sliders and the AI's picks.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// A running round against one AI car whose own driving is switched off.
    /// </summary>
    private static Game Duel()
    {
        // The AI car's input is disabled so it stays where Place puts it, with only the set
        // velocity moving it.
        var game = Game.Duel();
        Game.Cars[0].GetComponent<AiCarInput>().isActive = false;
        return game;
    }

    private static void Place(GameObject go, float x, float z, float heading, float speed)
    {
        // Heading is in degrees about Y, and velocity runs along the car's forward. So heading 0
        // at speed 10 moves 10 units per second along +z.
        go.transform.position = new Vector3(x, 0, z);
        go.transform.rotation = Quaternion.Euler(0, heading, 0);
        go.GetComponent<Rigidbody>().velocity = go.transform.forward * speed;
    }

    [Fact]
    public void CrashDamageFallsOnBothInAHeadOnHitOnTheRammedCarOnlyAndNotOnSlowPackOrWreckHits()
    {
        var game = Duel();
        CarHealth player = Game.Player.GetComponent<CarHealth>(), car = Game.Cars[0].GetComponent<CarHealth>();
        // Head-on: the player is at z 0 heading +z and the AI is at z 3.2 heading back, both at
        // 10. The player loses 18 to 20 and the AI loses that amount divided by 1.25, so 20
        // becomes 16. A TirePop is created.
        Place(Game.Player, 0, 0, 0, 10);
        Place(Game.Cars[0], 0, 3.2f, 180, 10);
        var log = game.Run("wait 0.02");
        Assert.InRange(635 - player.carHealth, 18, 20);
        Assert.Equal((635 - player.carHealth) / 1.25f, 635 - car.carHealth, 2);
        Assert.Contains("created TirePop(Clone)", log);

        game = Duel();
        player = Game.Player.GetComponent<CarHealth>();
        car = Game.Cars[0].GetComponent<CarHealth>();
        // A side ram at 10 into a stationary car damages only the rammed car, by 7 to 8, and makes
        // no TirePop.
        Place(Game.Player, 0, 0, 90, 10);
        Place(Game.Cars[0], 3.1f, 0, 0, 0);
        log = game.Run("wait 0.02");
        Assert.Equal(635, player.carHealth);
        Assert.InRange(635 - car.carHealth, 7, 8);
        Assert.DoesNotContain("TirePop", log);

        // The AI is moved away for a frame before the next hit. The total damage then stays within
        // 7 to 8, which shows that a ram at speed 4 creates a Crash effect but deals no further
        // damage.
        Place(Game.Cars[0], 10, -10, 0, 0);
        game.Run("wait 0.02");
        Place(Game.Player, 0, -10, 90, 4);
        Place(Game.Cars[0], 3.05f, -10, 0, 0);
        Assert.Contains("created Crash(Clone)", game.Run("wait 0.02"));
        Assert.Equal(635, player.carHealth);
        Assert.InRange(635 - car.carHealth, 7, 8);

        // Driving into a pack creates no Crash and deals no damage.
        Object.Instantiate(Game.Script<ItemSpawnManager>().packs[0], new Vector3(-2.1f, 0, 10), Quaternion.identity);
        Place(Game.Player, -4.2f, 10, 90, 10);
        Assert.DoesNotContain("Crash", game.Run("wait 0.02"));
        Assert.Equal(635, player.carHealth);

        // The AI starts out targeting Center. Hitting a wreck leaves its health unchanged and
        // creates no Crash, yet after that frame its target is the player.
        var ai = Game.Cars[0].GetComponent<CarAi>();
        Assert.Same(Game.Object("Center"), Game.Field(ai, "enemy"));
        Object.Instantiate(car.destroyedCarPrefab, new Vector3(10, 0, 3.1f), Quaternion.identity);
        Place(Game.Cars[0], 10, 0, 0, 10);
        var before = car.carHealth;
        Assert.DoesNotContain("Crash", game.Run("wait 0.02"));
        Assert.Equal(before, car.carHealth);
        Assert.Same(Game.Player, Game.Field(ai, "enemy"));
    }

    [Fact]
    public void PrizesFollowTheModeAndDifficultyBonusesAndArePassedToTheRound()
    {
        var game = new Game();
        game.Load("Menu");
        game.Run("ToGameModes");
        // Expected first, second, third and other prizes for each mode and difficulty pair. For
        // example, mode 1 gives 1050/750/450/150 at difficulty 0 and 2250/1500/1050/450 at
        // difficulty 2.
        foreach (var (mode, diff, prizes) in new[]
                 {
                     (0, 1, new[] { "3300", "2250", "1650", "600" }),
                     (1, 0, new[] { "1050", "750", "450", "150" }),
                     (1, 2, new[] { "2250", "1500", "1050", "450" })
                 })
        {
            game.Select("Mode", 2, mode, "NextMode");
            game.Select("Diff", 3, diff, "PrevDiff");
            Assert.Equal(prizes, new[] { "firstprizeText", "secondprizeText", "thirdprizeText", "elseprizeText" }.Select(Game.Text));
        }
    }

    [Fact]
    public void LockedMapsBlockPlayAndOnlyTheNextOneCanBeBought()
    {
        var game = new Game(("Coin", 10000));
        game.Load("Menu");
        game.Run("ToGameModes");
        game.Select("Map", 8, 0, "NextMap");
        // Check walks all eight maps from map 0 with NextMap. Unlocked maps hide the lock and
        // enable Play. Locked maps disable Play, and only the first locked map, at index unlocked,
        // has a clickable lock.
        void Check(int unlocked)
        {
            for (var map = 0; map < 8; map++)
            {
                var lockObject = Game.Object("Map" + map).transform.FindChild("Lock").gameObject;
                Assert.Equal(map >= unlocked, lockObject.activeInHierarchy);
                Assert.Equal(map < unlocked, Game.Object("playButton").GetComponent<UnityEngine.UI.Button>().interactable);
                if (map >= unlocked)
                {
                    Assert.Equal(map == unlocked, lockObject.GetComponent<UnityEngine.UI.Button>().interactable);
                }
                game.Run("NextMap");
            }
        }
        // Two maps are unlocked by default. Eight NextMap steps return to map 0, one PrevMap shows
        // map 7, and five more reach map 2, the first locked map, which is then bought for 2500.
        Check(2);
        game.Run("PrevMap");
        Assert.Equal(7, Game.Shown("Map", 8));
        game.Run("PrevMap", "PrevMap", "PrevMap", "PrevMap", "PrevMap");
        game.Run("BuyMap 2500", "YesForMapBuy");
        game.Select("Map", 8, 0, "NextMap");
        Check(3);

        // The third unlocked map is still unlocked after a reload.
        game.Load("Menu");
        game.Run("ToGameModes");
        game.Select("Map", 8, 0, "NextMap");
        Check(3);
    }

    [Fact]
    public void StepsThroughTiersKeepTheSlidersAtTheTotalsOfTheEquippedParts()
    {
        // A million coins makes every tier affordable. Equipped buys the previewed tier, reselects
        // the category and reads the three sliders.
        var game = new Game(("Coin", 1000000));
        game.Load("Menu");
        game.Run("ToUpgrade");
        float[] Sliders() => new[] { "speedSlider", "strengthSlider", "armorSlider" }.Select(Game.Slider).ToArray();
        float[] Equipped(int category)
        {
            game.Run("BuyUpgradeToolsButton", "UpgradeTools " + category);
            return Sliders();
        }
        // In each of categories 1 to 8, previewing a tier shows the same totals as equipping it.
        // Tier 3 disables NextTool, and PrevTool steps back through the tiers to tier 0. Once
        // every category is at tier 3, the sliders total 98, 100 and 100.
        for (var category = 1; category <= 8; category++)
        {
            game.Run("UpgradeTools " + category);
            var none = Sliders();
            var tier1 = Equipped(category);
            Assert.NotEqual(none, tier1);
            game.Run("NextTool");
            var next2 = Sliders();
            var tier2 = Equipped(category);
            Assert.Equal(tier2, next2);
            game.Run("NextTool");
            var next3 = Sliders();
            var tier3 = Equipped(category);
            Assert.Equal(tier3, next3);
            Assert.False(Game.Object("nextToolButton").GetComponent<UnityEngine.UI.Button>().interactable);
            game.Run("PrevTool");
            Assert.Equal(tier2, Sliders());
            game.Run("PrevTool");
            Assert.Equal(tier1, Sliders());
            game.Run("PrevTool");
            Assert.Equal(none, Sliders());
            game.Run("NextTool");
            Assert.Equal(tier1, Sliders());
            game.Run("NextTool", "NextTool");
            Assert.Equal(tier3, Sliders());
        }
        Assert.Equal(new float[] { 98, 100, 100 }, Sliders());
    }

    [Fact]
    public void AiCarsPickThePlayerMoreOftenOnHarderDifficultiesAndNeverThemselves()
    {
        var share = new float[4];
        for (var diff = 0; diff <= 3; diff++)
        {
            // Mode 0 with 6 enemies, run once for each difficulty from 0 to 3.
            var game = new Game(("Mode", 0), ("Enemy", 6), ("Diff", diff));
            game.Load("DayTime");
            game.Run("StartGame", "wait 1.1");
            var ai = Game.Cars[0].GetComponent<CarAi>();
            // Seeding Random makes the 400 FindEnemy picks repeatable. The share that are the
            // player must rise with difficulty: about 20%, 50% and 60% for difficulties 1 to 3. At
            // difficulty 0 every pick is Center, and no car ever picks itself.
            Random.InitState(11);
            var picks = Enumerable.Range(0, 400).Select(_ =>
            {
                ai.FindEnemy();
                return (GameObject) Game.Field(ai, "enemy");
            }).ToList();
            Assert.DoesNotContain(Game.Cars[0], picks);
            share[diff] = picks.Count(pick => pick == Game.Player) / 400f;
            if (diff == 0)
            {
                Assert.All(picks, pick => Assert.Same(Game.Object("Center"), pick));
            }
        }
        Assert.InRange(share[1], 0.12f, 0.28f);
        Assert.InRange(share[2], 0.42f, 0.58f);
        Assert.InRange(share[3], 0.52f, 0.68f);
    }

    [Fact]
    public void AiCarsAreRightedAfterFiveSecondsUpsideDownAndStalledOnesAreSentAcross()
    {
        var game = new Game(("Mode", 1), ("Enemy", 2));
        game.Load("DayTime");
        game.Run("StartGame", "wait 0.5");
        var car = Game.Cars[0];
        // Rolled 180 degrees, the car is still upside down after 4.9 seconds, and it is upright
        // again by 8.9 seconds.
        car.transform.rotation = Quaternion.Euler(0, 30, 180);
        game.Run("wait 4.9");
        Assert.True(car.transform.up.y < 0);
        game.Run("wait 4");
        Assert.Equal(1, car.transform.up.y, 3);

        game = new Game(("Mode", 1), ("Enemy", 2), ("Diff", 0));
        game.Load("DayTime");
        game.Run("StartGame");
        car = Game.Cars[0];
        car.transform.rotation = Quaternion.Euler(0, 10, 0);
        void Stall(float seconds)
        {
            // Zeroing velocity every 0.02-second step keeps the car stalled, so 4.9 seconds is 245
            // steps.
            for (var frame = 0; frame < seconds / 0.02f; frame++)
            {
                car.GetComponent<Rigidbody>().velocity = Vector3.zero;
                game.Run("wait 0.02");
            }
        }
        // Still stalled at 4.9 seconds, the car stays at z below 0. Just past 5 seconds it is
        // moved across to z 10 to 18 and x -5 to 0.
        Stall(4.9f);
        Assert.True(car.transform.position.z < 0);
        Stall(0.2f);
        Assert.InRange(car.transform.position.z, 10, 18);
        Assert.InRange(car.transform.position.x, -5, 0);
    }

    [Fact]
    public void EdgeTriggersAndFiveSecondsStuckNearTheTargetMakeACarPickANewOneAndTheCenterMarksTheCarsInIt()
    {
        var game = Duel();
        var ai = Game.Cars[0].GetComponent<CarAi>();
        // Near the origin the car sets centerPos and targets Center. Moved onto EdgeTrigger2, it
        // clears centerPos and targets the player.
        Place(Game.Cars[0], 0, 1, 0, 0);
        game.Run("wait 0.02");
        Assert.True(ai.centerPos);
        Assert.Same(Game.Object("Center"), Game.Field(ai, "enemy"));
        Place(Game.Cars[0], Game.Object("EdgeTrigger2").transform.position.x, Game.Object("EdgeTrigger2").transform.position.z, 0, 0);
        game.Run("wait 0.02");
        Assert.False(ai.centerPos);
        Assert.Same(Game.Player, Game.Field(ai, "enemy"));

        game.Run("wait 1.1");
        Object.Instantiate(Game.Script<ItemSpawnManager>().packs[0], new Vector3(-10, 0, 0), Quaternion.identity);
        var pack = GameObject.FindGameObjectWithTag("Pack");
        // WhoCanGrabPack is called until the AI's target is the pack.
        while (!ReferenceEquals(Game.Field(ai, "enemy"), pack))
        {
            ai.WhoCanGrabPack();
        }
        // Parked 3 units from the pack, the car keeps the pack as its target for 4.9 seconds. Just
        // past 5 seconds it switches to the player.
        Place(Game.Cars[0], pack.transform.position.x + 3, pack.transform.position.z, 0, 0);
        game.Run("wait 4.9");
        Assert.Same(pack, Game.Field(ai, "enemy"));
        game.Run("wait 0.2");
        Assert.Same(Game.Player, Game.Field(ai, "enemy"));
    }

    [Fact]
    public void GameOverPaysThePlacePrize()
    {
        // The more AI cars are wrecked, the higher the player places. Wrecking 3 pays the 3rd
        // prize of 300, and wrecking 4 pays the 2nd prize of 200. Either prize is added to the
        // 1000 coins, both shown and saved.
        foreach (var (wrecked, prize) in new[] { (3, 300), (4, 200) })
        {
            var game = new Game(("Mode", 1), ("Coin", 1000), ("2nd", 200), ("3rd", 300), ("4-6", 40));
            game.Load("DayTime");
            game.Run("StartGame");
            foreach (var car in Game.Cars.Take(wrecked))
            {
                car.GetComponent<CarHealth>().carHealth = 0;
            }
            game.Run("wait 0.04", "GameOverFinal");
            Assert.True(Game.Shown("gameOverPanel"));
            Assert.Equal(prize.ToString(), Game.Text("posRewSText"));
            Assert.Equal((1000 + prize).ToString(), Game.Text("totalCoinsText"));
            Assert.Equal(1000 + prize, Game.Coins);
        }
    }
}
