/*
 * Runs one arena match for the player's car, reading its settings from PlayerPrefs. Awake must
 * find the "Player"-tagged object before SelectMap, CheckExtras and the control setup use it; it
 * then places the player, spawns opponents and applies upgrades. Start loads the coin balance and
 * sets Time.timeScale to 0, so no FixedUpdate runs until StartGame sets it to 1. Each physics step
 * recounts the "Car"-tagged opponents, schedules Win when none remain, and applies nitro. A match
 * ends in Win or GameOverFinal; both add a placing reward from PlayerPrefs and store the new
 * balance through SIS.DBManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{

    /// <summary>
    /// HUD and result labels: the plain names fill the game-over panel and the names ending in 2
    /// fill the win panel with the same figures.
    /// </summary>
    public Text aliveText, alivePauseText, achievementText, posText, coinsBeforeText,
    posRewSText, bonusCoinsText, totalCoinsText, coinsBefore2Text, posRewS2Text,
        bonusCoins2Text, totalCoins2Text;

    public GameObject gameOverPanel, taptostartPanel, loadingToMenuPanel, winPanel, pausePanel, gamePanel, carPanelSimple, carPanelAccel,
        nitroRefillAdButton, lastChancePanel,
        resetCarButton;

    public Slider nitroSlider;
    public GameObject playerPrefab;
    GameObject player;
    /// <summary>
    /// cars holds the live "Car"-tagged opponents and is rebuilt by every count. carsPrefab is read
    /// at indices 1 to 5, and bosses at Map % 4, so bosses needs four entries.
    /// </summary>
    public GameObject[] carsPrefab, cars, bosses, packs;
    public Transform[] packSpawns;
    /// <summary>
    /// carSpawns serves Mode 0 and carSpawnsOpened serves Mode 1. Index 0 places the player,
    /// indices 1 to 5 place opponents, and carSpawnsOpened[3] holds the single spawn used when
    /// "Enemy" is 2.
    /// </summary>
    [SerializeField] GameObject[] carSpawns, carSpawnsOpened;
    public GameObject mapColosseum, mapColosseumClose, mapColosseumFloor, mapColosseumFence;
    public GameObject mapFootball, mapFootballClose, mapFootballFloor, mapFootballFence;
    public GameObject mapJunkyard, mapJunkyardClose, mapJunkyardFloor, mapJunkyardFence;
    public GameObject mapUnderContst, mapUnderContstClose, mapUnderContstFloor, mapUnderContstFence;
    /// <summary>
    /// Each upgraded part has three variant objects; CheckExtras shows at most one of them, chosen
    /// by that part's PlayerPrefs level.
    /// </summary>
    public GameObject ugBackArmor1;
    public GameObject ugFrontArmor1;
    public GameObject ugBack1;
    public GameObject ugBackBumper1;
    public GameObject ugFrontBumper1;
    public GameObject ugMotor1;
    public GameObject ugSpoiler1;
    public GameObject ugSuspension1;
    public GameObject ugBackArmor2;
    public GameObject ugFrontArmor2;
    public GameObject ugBack2;
    public GameObject ugBackBumper2;
    public GameObject ugFrontBumper2;
    public GameObject ugMotor2;
    public GameObject ugSpoiler2;
    public GameObject ugSuspension2;
    public GameObject ugBackArmor3;
    public GameObject ugFrontArmor3;
    public GameObject ugBack3;
    public GameObject ugBackBumper3;
    public GameObject ugFrontBumper3;
    public GameObject ugMotor3;
    public GameObject ugSpoiler3;
    public GameObject ugSuspension3;
    /// <summary>
    /// Indexed by the "Skin" pref in Start, so every stored skin value must be a valid index.
    /// </summary>
    public GameObject[] skinnedBodies;
    public bool respawn;
    CanvasController canvasController;

    /// <summary>
    /// coin begins as the stored balance and gains the placing reward at the end. bonusCoin is
    /// never merged into coin; it is added only when the totals are shown and saved.
    /// </summary>
    public int coin, bonusCoin;
    int coinsBefore, speedForce;
    float time;
    public AudioSource nitroSound;
    public ParticleSystem nitroEffect, nitroEffect2;
    /// <summary>
    /// Seconds of boost left. Start adds the stored "Nitro" bonus to this 5-second base and sizes
    /// the slider to match.
    /// </summary>
    public float nitroTime = 5f;

    /// <summary>
    /// Awake sets it to true in Mode 0 and false in Mode 1, and YesForLastChance clears it.
    /// </summary>
    public bool lastChance = true;


    void Awake()
    {
        taptostartPanel.SetActive(true);

        // SelectMap and the control setup below both dereference player, so this lookup has to
        // come first.
        player = GameObject.FindGameObjectWithTag("Player");

        ResetTheCarOff();
        SelectMap();

        // A missing "Control" key counts as 0, which selects the simple panel without acceleration
        // control.
        if (PlayerPrefs.GetInt("Control", 0) == 0)
        {
            carPanelSimple.SetActive(true);
            carPanelAccel.SetActive(false);
            player.GetComponent<EVP.MobileInput>().accelerationControl = false;
        }
        else
        {
            carPanelSimple.SetActive(false);
            carPanelAccel.SetActive(true);
            player.GetComponent<EVP.MobileInput>().accelerationControl = true;
        }

        if (PlayerPrefs.GetInt("Music") == 1)
        {
            Camera.main.GetComponent<AudioSource>().Play();

        }
        else
        {
            Camera.main.GetComponent<AudioSource>().Stop();

        }

        // Listener volume is 0 when "Sound" is 1 and 1 otherwise; Resume repeats this rule.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }


        if (PlayerPrefs.GetInt("Mode") == 0)
        {

            if (PlayerPrefs.GetInt("Enemy") == 2)
            {
                // Maps 0 to 7 cycle through four arenas, so Map % 4 picks the boss; for example,
                // Map 6 uses bosses[2]. In both modes the single enemy is placed at
                // carSpawnsOpened[3].
                GameObject go = Instantiate(bosses[PlayerPrefs.GetInt("Map") % 4],
                carSpawnsOpened[3].transform.position, carSpawnsOpened[3].transform.rotation) as GameObject;
            }
            else
            {
                // Spawns five opponents from carsPrefab[1..5] at carSpawns[1..5]; index 0 of the
                // spawn arrays belongs to the player.
                for (int i = 1; i < 6; i++)
                {
                    GameObject go = Instantiate(carsPrefab[i], carSpawns[i].transform.position, carSpawns[i].transform.rotation) as GameObject;
                }
            }
            lastChance = true;
        }
        else if (PlayerPrefs.GetInt("Mode") == 1)
        {
            if (PlayerPrefs.GetInt("Enemy") == 2)
            {
                GameObject go = Instantiate(carsPrefab[1],
                carSpawnsOpened[3].transform.position, carSpawnsOpened[3].transform.rotation) as GameObject;
            }
            else
            {
                for (int i = 1; i < 6; i++)
                {

                    GameObject go = Instantiate(carsPrefab[i], carSpawnsOpened[i].transform.position, carSpawnsOpened[i].transform.rotation) as GameObject;
                }
            }
            lastChance = false;
        }

        // Runs after the player lookup, because it ends by writing the player's VehicleController.
        CheckExtras();
    }

    void Start()
    {
        // Hides every body and then shows only the one chosen by "Skin"; a missing key falls back
        // to index 0.
        foreach (var item in skinnedBodies)
        {
            item.SetActive(false);
        }

        skinnedBodies[PlayerPrefs.GetInt("Skin")].SetActive(true);

        if (PlayerPrefs.GetInt("Skin", 0) != 0)
        {
            skinnedBodies[0].SetActive(false);
        }

        // With the time scale at 0, Unity stops calling FixedUpdate, so win checks and nitro wait
        // for StartGame.
        Time.timeScale = 0;
        // The object is looked up by the name "CanvasCotroller" exactly as written; its nitro flag
        // drives the boost in FixedUpdate.
        canvasController = GameObject.Find("CanvasCotroller").GetComponent<CanvasController>();

        coin = SIS.DBManager.GetFunds("Coin");
        // Snapshot of the balance at the start; the end screens subtract it from coin to show only
        // this match's placing reward.
        coinsBefore = coin;

        // The stored bonus extends both the fuel and the slider range; a "Nitro" value of 2.5
        // gives 7.5 seconds.
        nitroTime = nitroTime + PlayerPrefs.GetFloat("Nitro", 0f);
        nitroSlider.maxValue = nitroTime;
        nitroSlider.value = nitroTime;

        cars = GameObject.FindGameObjectsWithTag("Car");
        // The +1 counts the player, who is tagged "Player" rather than "Car"; with five opponents
        // the label reads "Alive : 6".
        aliveText.text = "Alive : " + (cars.Length + 1);

    }

    void FixedUpdate()
    {

        FindCars();
        // With no tagged enemies left, Win is scheduled once, half a second later.
        if (cars.Length == 0 && !IsInvoking("Win"))
        {
            Invoke("Win", .5f);

        }


        // The refill button appears once less than 0.1 seconds of nitro remain.
        if (nitroTime < .1f)
        {
            nitroRefillAdButton.SetActive(true);
        }
        else
        {
            nitroRefillAdButton.SetActive(false);
        }

        // Boost needs the N key or the canvas nitro flag, and it only applies while fuel is above
        // 0.
        if ((Input.GetKey(KeyCode.N) || canvasController.nitro) && nitroTime > 0)
        {
            Vector3 engineForceDir = player.transform.forward;

            // Adds 0.25 to the velocity along the car's facing on every physics step, directly and
            // regardless of mass.
            player.GetComponent<Rigidbody>().velocity += engineForceDir * .25f;

            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so fuel drains by physics
            // seconds.
            nitroTime -= Time.deltaTime;
            nitroSlider.value = nitroTime;

            if (!nitroSound.isPlaying)
            {
                nitroSound.Play();
            }
            // Eases volume toward 1; with a 0.02-second step, each step closes a fifth of the
            // remaining gap.
            nitroSound.volume = Mathf.Lerp(nitroSound.volume, 1f, Time.deltaTime * 10f);


            // Only the first effect is checked, and both effects are started together so they stay
            // paired.
            if (!nitroEffect.isPlaying)
            {
                nitroEffect.Play();
                nitroEffect2.Play();
            }
        }
        else
        {
            if (nitroSound.isPlaying)
            {
                nitroSound.Stop();
            }
            if (nitroEffect.isPlaying)
            {
                nitroEffect.Stop();
                nitroEffect2.Stop();
            }


        }

    }

    public void StartGame()
    {
        taptostartPanel.SetActive(false);
        gamePanel.SetActive(true);
        if (PlayerPrefs.GetInt("Control", 0) == 0)
        {
            carPanelSimple.SetActive(true);
            carPanelAccel.SetActive(false);
        }
        else
        {
            carPanelSimple.SetActive(false);
            carPanelAccel.SetActive(true);
        }
        // Restoring the time scale is what starts physics, the win check and nitro.
        Time.timeScale = 1;

    }

    public void NitroPicked()
    {
        // Adds 2 seconds at 3 or below; any higher value, even one above 5 from the stored bonus,
        // is set to 5. For example, 2.5 becomes 4.5 and 3.4 becomes 5.
        if (nitroTime <= 3)
        {
            nitroTime += 2;
        }
        else
        {
            nitroTime = 5;
        }
        nitroSlider.value = nitroTime;
    }

    /// <summary>
    /// Called every physics step and from PackGrounded; it refreshes both the opponent list and the
    /// alive label.
    /// </summary>
    public void FindCars()
    {
        cars = GameObject.FindGameObjectsWithTag("Car");
        aliveText.text = "Alive : " + (cars.Length + 1);
    }
    /// <summary>
    /// Freezes time and sound and shows the panel; play stays halted until YesForLastChance or
    /// NoForLastChance is chosen.
    /// </summary>
    public void LastChance()
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;
        lastChancePanel.SetActive(true);

    }

    public void YesForLastChance()
    {
        Ads.GetInstance().ShowVideoFirst();
        lastChancePanel.SetActive(false);
        // The 50 health is added right after the video call, and Resume then restores time, audio
        // and the control panels.
        player.GetComponent<CarHealth>().carHealth += 50;
        lastChance = false;
        Resume();

    }

    public void NoForLastChance()
    {
        Time.timeScale = 1;
        lastChancePanel.SetActive(false);
        // Goes straight to the result screen without the one-second delay that GameOver uses.
        GameOverFinal();


    }

    /// <summary>
    /// The 1-second delay lets the wreck play out before the game-over screen. CarHealth calls this
    /// every physics step, and GameOverFinal is scheduled once.
    /// </summary>
    public void GameOver()
    {
        if (!IsInvoking("GameOverFinal"))
        {
            Invoke("GameOverFinal", 1f);
        }
    }

    public void GameOverFinal()
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;

        // Counts the survivors again at this moment, because the placing comes from the opponents
        // still alive.
        cars = GameObject.FindGameObjectsWithTag("Car");
        aliveText.gameObject.SetActive(false);
        carPanelSimple.SetActive(false);
        carPanelAccel.SetActive(false);
        gamePanel.SetActive(false);
        gameOverPanel.SetActive(true);
        coinsBeforeText.text = coinsBefore.ToString();

        // Placing equals surviving opponents plus the player; two survivors give 3 and the "3rd"
        // reward. A placing of 1 adds nothing here, and a missing key adds 0.
        int positionD = cars.Length + 1;

        if (positionD == 3)
        {
            coin += PlayerPrefs.GetInt("3rd");

        }

        else if (positionD == 2)
        {
            coin += PlayerPrefs.GetInt("2nd");

        }

        else if (positionD > 3)
        {
            coin += PlayerPrefs.GetInt("4-6");

        }

        // Because coin began equal to coinsBefore, this difference is just the placing reward.
        posRewSText.text = (coin - coinsBefore).ToString();

        bonusCoinsText.text = bonusCoin.ToString();
        totalCoinsText.text = (coin + bonusCoin).ToString();

        // The stored balance becomes the start balance plus the reward plus bonusCoin. For
        // example, 100 + 30 + 10 is shown and saved as 140.
        SIS.DBManager.SetFunds("Coin", coin + bonusCoin);
    }



    /// <summary>
    /// Reached only through Invoke from FixedUpdate once no "Car"-tagged object remains.
    /// </summary>
    void Win()
    {
        // Two counters are kept: "Winsnumber" here and "Wins" at the end, and each rises by one
        // per win.
        int coun = PlayerPrefs.GetInt("Winsnumber", 0);
        coun++;
        PlayerPrefs.SetInt("Winsnumber", coun);


        Time.timeScale = 0;
        AudioListener.volume = 0;

        aliveText.gameObject.SetActive(false);
        carPanelSimple.SetActive(false);
        carPanelAccel.SetActive(false);
        gamePanel.SetActive(false);
        winPanel.SetActive(true);

        // First place always earns the "1st" reward, which is then saved with bonusCoin exactly as
        // in GameOverFinal.
        coin += PlayerPrefs.GetInt("1st");

        coinsBefore2Text.text = coinsBefore.ToString();
        posRewS2Text.text = (coin - coinsBefore).ToString();
        bonusCoins2Text.text = bonusCoin.ToString();
        totalCoins2Text.text = (coin + bonusCoin).ToString();

        SIS.DBManager.SetFunds("Coin", coin + bonusCoin);
        PlayerPrefs.SetInt("Wins", PlayerPrefs.GetInt("Wins", 0) + 1);


    }

    public void Resume()
    {
        // Restores the time scale first so physics and scheduled invokes run again, then reapplies
        // the sound and control settings.
        Time.timeScale = 1;

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }

        if (PlayerPrefs.GetInt("Control", 0) == 0)
        {
            carPanelSimple.SetActive(true);
            carPanelAccel.SetActive(false);
        }
        else
        {
            carPanelSimple.SetActive(false);
            carPanelAccel.SetActive(true);
        }

        gamePanel.SetActive(true);
        pausePanel.SetActive(false);

    }

    public void Pause()
    {
        Time.timeScale = 0;
        AudioListener.volume = 0;

        cars = GameObject.FindGameObjectsWithTag("Car");
        carPanelSimple.SetActive(false);
        carPanelAccel.SetActive(false);
        gamePanel.SetActive(false);
        pausePanel.SetActive(true);
        // Shows the current placing, which is surviving opponents plus one.
        int positionD = cars.Length + 1;
        alivePauseText.text = positionD.ToString();

    }

    public void RestartMap()
    {
        // Players without the "no_ads" purchase get the banner moved and an interstitial before
        // the scene loads.
        if (!SIS.DBManager.isPurchased("no_ads"))
        {
            Ads.GetInstance().ChangeBannerPosition(1);
            
            Ads.GetInstance().ShowInterstitial();
        }

        loadingToMenuPanel.SetActive(true);

        // Reloads the current scene by build index, so a new Awake reads every pref again. The new
        // Start sets the time scale to 0 whatever it was.
        SceneManager.LoadScene(Application.loadedLevel);

    }

    public void BackToMenu()
    {
        if (!SIS.DBManager.isPurchased("no_ads"))
        {
            Ads.GetInstance().ChangeBannerPosition(1);

            Ads.GetInstance().ShowInterstitial();
        }

        loadingToMenuPanel.SetActive(true);

        // LoadScene finishes on a later frame, so the next line still runs, and the restored time
        // scale carries into the menu.
        SceneManager.LoadScene("Menu");
        Time.timeScale = 1;
    }

    public void WatchAdForNitro()
    {
        Ads.GetInstance().ShowVideoFirst();
        // Refills to a flat 5 seconds, not to the slider maximum that includes the stored bonus.
        nitroTime = 5;
        nitroSlider.value = nitroTime;

    }

    public void PackGrounded()
    {
        // The list is refreshed before the loop, so opponents destroyed since the last step are
        // skipped. Every "Car" object must carry CarAi, or GetComponent returns null and the call
        // throws.
        FindCars();

        foreach (GameObject child in cars)
        {
            child.GetComponent<CarAi>().WhoCanGrabPack();
        }
    }

    public void ResetTheCarOn()
    {
        resetCarButton.SetActive(true);
    }
    public void ResetTheCarOff()
    {
        resetCarButton.SetActive(false);
    }

    #region Achievement Text Off
    public void InvokeAchievementOff()
    {
        // Each call schedules one more clear. The two-second delay uses scaled time, so it does
        // not fire while time is frozen.
        Invoke("AchievementTextOff", 2f);
    }

    void AchievementTextOff()
    {
        achievementText.text = " ";
    }
    #endregion

    void CheckExtras()
    {
        #region FrontBumper
        // Every part follows the same rule: level 0 hides all three variants and level n shows
        // only variant n. A level outside 0 to 3 leaves the scene's own states in place.
        if (PlayerPrefs.GetInt("FrontBumper", 0) == 0)
        {
            ugFrontBumper1.SetActive(false);
            ugFrontBumper2.SetActive(false);
            ugFrontBumper3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("FrontBumper", 0) == 1)
        {
            ugFrontBumper1.SetActive(true);
            ugFrontBumper2.SetActive(false);
            ugFrontBumper3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("FrontBumper", 0) == 2)
        {
            ugFrontBumper1.SetActive(false);
            ugFrontBumper2.SetActive(true);
            ugFrontBumper3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("FrontBumper", 0) == 3)
        {
            ugFrontBumper1.SetActive(false);
            ugFrontBumper2.SetActive(false);
            ugFrontBumper3.SetActive(true);
        }

        #endregion

        #region BackBumper
        if (PlayerPrefs.GetInt("BackBumper", 0) == 0)
        {
            ugBackBumper1.SetActive(false);
            ugBackBumper2.SetActive(false);
            ugBackBumper3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("BackBumper", 0) == 1)
        {
            ugBackBumper1.SetActive(true);
            ugBackBumper2.SetActive(false);
            ugBackBumper3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("BackBumper", 0) == 2)
        {
            ugBackBumper1.SetActive(false);
            ugBackBumper2.SetActive(true);
            ugBackBumper3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("BackBumper", 0) == 3)
        {
            ugBackBumper1.SetActive(false);
            ugBackBumper2.SetActive(false);
            ugBackBumper3.SetActive(true);
        }

        #endregion

        #region FrontArmor
        if (PlayerPrefs.GetInt("FrontArmor", 0) == 0)
        {
            ugFrontArmor1.SetActive(false);
            ugFrontArmor2.SetActive(false);
            ugFrontArmor3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("FrontArmor", 0) == 1)
        {
            ugFrontArmor1.SetActive(true);
            ugFrontArmor2.SetActive(false);
            ugFrontArmor3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("FrontArmor", 0) == 2)
        {
            ugFrontArmor1.SetActive(false);
            ugFrontArmor2.SetActive(true);
            ugFrontArmor3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("FrontArmor", 0) == 3)
        {
            ugFrontArmor1.SetActive(false);
            ugFrontArmor2.SetActive(false);
            ugFrontArmor3.SetActive(true);
        }

        #endregion

        #region BackArmor
        if (PlayerPrefs.GetInt("BackArmor", 0) == 0)
        {
            ugBackArmor1.SetActive(false);
            ugBackArmor2.SetActive(false);
            ugBackArmor3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("BackArmor", 0) == 1)
        {
            ugBackArmor1.SetActive(true);
            ugBackArmor2.SetActive(false);
            ugBackArmor3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("BackArmor", 0) == 2)
        {
            ugBackArmor1.SetActive(false);
            ugBackArmor2.SetActive(true);
            ugBackArmor3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("BackArmor", 0) == 3)
        {
            ugBackArmor1.SetActive(false);
            ugBackArmor2.SetActive(false);
            ugBackArmor3.SetActive(true);
        }

        #endregion

        #region Spoiler
        if (PlayerPrefs.GetInt("Spoiler", 0) == 0)
        {
            ugSpoiler1.SetActive(false);
            ugSpoiler2.SetActive(false);
            ugSpoiler3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Spoiler", 0) == 1)
        {
            ugSpoiler1.SetActive(true);
            ugSpoiler2.SetActive(false);
            ugSpoiler3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Spoiler", 0) == 2)
        {
            ugSpoiler1.SetActive(false);
            ugSpoiler2.SetActive(true);
            ugSpoiler3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Spoiler", 0) == 3)
        {
            ugSpoiler1.SetActive(false);
            ugSpoiler2.SetActive(false);
            ugSpoiler3.SetActive(true);
        }

        #endregion

        #region Suspension
        if (PlayerPrefs.GetInt("Suspension", 0) == 0)
        {
            ugSuspension1.SetActive(false);
            ugSuspension2.SetActive(false);
            ugSuspension3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Suspension", 0) == 1)
        {
            ugSuspension1.SetActive(true);
            ugSuspension2.SetActive(false);
            ugSuspension3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Suspension", 0) == 2)
        {
            ugSuspension1.SetActive(false);
            ugSuspension2.SetActive(true);
            ugSuspension3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Suspension", 0) == 3)
        {
            ugSuspension1.SetActive(false);
            ugSuspension2.SetActive(false);
            ugSuspension3.SetActive(true);
        }

        #endregion

        #region Motor
        if (PlayerPrefs.GetInt("Motor", 0) == 0)
        {
            ugMotor1.SetActive(false);
            ugMotor2.SetActive(false);
            ugMotor3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Motor", 0) == 1)
        {
            ugMotor1.SetActive(true);
            ugMotor2.SetActive(false);
            ugMotor3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Motor", 0) == 2)
        {
            ugMotor1.SetActive(false);
            ugMotor2.SetActive(true);
            ugMotor3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Motor", 0) == 3)
        {
            ugMotor1.SetActive(false);
            ugMotor2.SetActive(false);
            ugMotor3.SetActive(true);
        }


        #endregion

        #region Back
        if (PlayerPrefs.GetInt("Back", 0) == 0)
        {
            ugBack1.SetActive(false);
            ugBack2.SetActive(false);
            ugBack3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Back", 0) == 1)
        {
            ugBack1.SetActive(true);
            ugBack2.SetActive(false);
            ugBack3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Back", 0) == 2)
        {
            ugBack1.SetActive(false);
            ugBack2.SetActive(true);
            ugBack3.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Back", 0) == 3)
        {
            ugBack1.SetActive(false);
            ugBack2.SetActive(false);
            ugBack3.SetActive(true);
        }



        #endregion

        speedForce = PlayerPrefs.GetInt("speedslider");
        // Drive force grows by 400 per slider step; a "speedslider" value of 25 gives 80000 +
        // 10000 = 90000.
        player.GetComponent<EVP.VehicleController>().maxDriveForce = 80000 + (speedForce * 400);

    }

    void SelectMap()
    {
        // Maps 0 and 4 use the Junkyard, 1 and 5 Under Construction, 2 and 6 Football, and 3 and 7
        // the Colosseum; that is the same Map % 4 cycle used for bosses. Only the chosen arena's
        // root is left active.
        if (PlayerPrefs.GetInt("Map") == 0)
        {
            mapJunkyard.SetActive(true);
            mapUnderContst.SetActive(false);
            mapFootball.SetActive(false);
            mapColosseum.SetActive(false);

            // Mode 0 uses the Close and Floor parts and carSpawns[0]; Mode 1 uses the Fence and
            // carSpawnsOpened[0]. Any other Mode leaves the parts as they are and does not move
            // the player.
            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                mapJunkyardClose.SetActive(true);
                mapJunkyardFence.SetActive(false);
                mapJunkyardFloor.SetActive(true);

                player.transform.position = carSpawns[0].transform.position;
                player.transform.rotation = carSpawns[0].transform.rotation;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                mapJunkyardClose.SetActive(false);
                mapJunkyardFence.SetActive(true);
                mapJunkyardFloor.SetActive(false);

                player.transform.position = carSpawnsOpened[0].transform.position;
                player.transform.rotation = carSpawnsOpened[0].transform.rotation;
            }


        }
        else if (PlayerPrefs.GetInt("Map") == 1)
        {
            mapJunkyard.SetActive(false);
            mapUnderContst.SetActive(true);
            mapFootball.SetActive(false);
            mapColosseum.SetActive(false);

            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                mapUnderContstClose.SetActive(true);
                mapUnderContstFence.SetActive(false);
                mapUnderContstFloor.SetActive(true);

                player.transform.position = carSpawns[0].transform.position;
                player.transform.rotation = carSpawns[0].transform.rotation;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                mapUnderContstClose.SetActive(false);
                mapUnderContstFence.SetActive(true);
                mapUnderContstFloor.SetActive(false);

                player.transform.position = carSpawnsOpened[0].transform.position;
                player.transform.rotation = carSpawnsOpened[0].transform.rotation;
            }

        }
        else if (PlayerPrefs.GetInt("Map") == 2)
        {
            mapJunkyard.SetActive(false);
            mapUnderContst.SetActive(false);
            mapFootball.SetActive(true);
            mapColosseum.SetActive(false);

            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                mapFootballClose.SetActive(true);
                mapFootballFence.SetActive(false);
                mapFootballFloor.SetActive(true);

                player.transform.position = carSpawns[0].transform.position;
                player.transform.rotation = carSpawns[0].transform.rotation;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                mapFootballClose.SetActive(false);
                mapFootballFence.SetActive(true);
                mapFootballFloor.SetActive(false);

                player.transform.position = carSpawnsOpened[0].transform.position;
                player.transform.rotation = carSpawnsOpened[0].transform.rotation;
            }


        }
        else if (PlayerPrefs.GetInt("Map") == 3)
        {
            mapJunkyard.SetActive(false);
            mapUnderContst.SetActive(false);
            mapFootball.SetActive(false);
            mapColosseum.SetActive(true);

            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                mapColosseumClose.SetActive(true);
                mapColosseumFence.SetActive(false);
                mapColosseumFloor.SetActive(true);

                player.transform.position = carSpawns[0].transform.position;
                player.transform.rotation = carSpawns[0].transform.rotation;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                mapColosseumClose.SetActive(false);
                mapColosseumFence.SetActive(true);
                mapColosseumFloor.SetActive(false);

                player.transform.position = carSpawnsOpened[0].transform.position;
                player.transform.rotation = carSpawnsOpened[0].transform.rotation;
            }


        }
        else if (PlayerPrefs.GetInt("Map") == 4)
        {
            mapJunkyard.SetActive(true);
            mapUnderContst.SetActive(false);
            mapFootball.SetActive(false);
            mapColosseum.SetActive(false);

            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                mapJunkyardClose.SetActive(true);
                mapJunkyardFence.SetActive(false);
                mapJunkyardFloor.SetActive(true);

                player.transform.position = carSpawns[0].transform.position;
                player.transform.rotation = carSpawns[0].transform.rotation;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                mapJunkyardClose.SetActive(false);
                mapJunkyardFence.SetActive(true);
                mapJunkyardFloor.SetActive(false);

                player.transform.position = carSpawnsOpened[0].transform.position;
                player.transform.rotation = carSpawnsOpened[0].transform.rotation;
            }


        }
        else if (PlayerPrefs.GetInt("Map") == 5)
        {
            mapJunkyard.SetActive(false);
            mapUnderContst.SetActive(true);
            mapFootball.SetActive(false);
            mapColosseum.SetActive(false);

            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                mapUnderContstClose.SetActive(true);
                mapUnderContstFence.SetActive(false);
                mapUnderContstFloor.SetActive(true);

                player.transform.position = carSpawns[0].transform.position;
                player.transform.rotation = carSpawns[0].transform.rotation;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                mapUnderContstClose.SetActive(false);
                mapUnderContstFence.SetActive(true);
                mapUnderContstFloor.SetActive(false);

                player.transform.position = carSpawnsOpened[0].transform.position;
                player.transform.rotation = carSpawnsOpened[0].transform.rotation;
            }

        }
        else if (PlayerPrefs.GetInt("Map") == 6)
        {
            mapJunkyard.SetActive(false);
            mapUnderContst.SetActive(false);
            mapFootball.SetActive(true);
            mapColosseum.SetActive(false);

            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                mapFootballClose.SetActive(true);
                mapFootballFence.SetActive(false);
                mapFootballFloor.SetActive(true);

                player.transform.position = carSpawns[0].transform.position;
                player.transform.rotation = carSpawns[0].transform.rotation;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                mapFootballClose.SetActive(false);
                mapFootballFence.SetActive(true);
                mapFootballFloor.SetActive(false);

                player.transform.position = carSpawnsOpened[0].transform.position;
                player.transform.rotation = carSpawnsOpened[0].transform.rotation;
            }


        }
        else if (PlayerPrefs.GetInt("Map") == 7)
        {
            mapJunkyard.SetActive(false);
            mapUnderContst.SetActive(false);
            mapFootball.SetActive(false);
            mapColosseum.SetActive(true);

            if (PlayerPrefs.GetInt("Mode") == 0)
            {
                mapColosseumClose.SetActive(true);
                mapColosseumFence.SetActive(false);
                mapColosseumFloor.SetActive(true);

                player.transform.position = carSpawns[0].transform.position;
                player.transform.rotation = carSpawns[0].transform.rotation;
            }
            else if (PlayerPrefs.GetInt("Mode") == 1)
            {
                mapColosseumClose.SetActive(false);
                mapColosseumFence.SetActive(true);
                mapColosseumFloor.SetActive(false);

                player.transform.position = carSpawnsOpened[0].transform.position;
                player.transform.rotation = carSpawnsOpened[0].transform.rotation;
            }


        }
    }

}
