/*
 * Runs the main menu of a car game: it switches UI panels, lets the player preview, buy and equip
 * car parts and body skins, picks map, mode and difficulty, computes prize money and passes the
 * setup to the game scene through PlayerPrefs. Each part keeps per-level owned keys such as
 * "Motor2" and an equipped level under "Motor", while coins live in SIS.DBManager funds under
 * "Coin". Start restores this state through CheckExtras and ResetToMyCar. UpgradeTools picks a
 * category, PrevTool and NextTool step through its levels, BuyUpgradeToolsButton saves what is
 * shown, and Play stores the selection and loads a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using UnityEngine.Purchasing;
using GooglePlayGames.BasicApi;
using UnityEngine.Advertisements;

/// <summary>
/// The public fields are scene references assigned in the inspector. Awake and Start use many of
/// them directly, and the part, slider and button fields are used by nearly every method below, so
/// each must be assigned before the scene runs. All saved state lives in PlayerPrefs and the
/// SIS.DBManager funds, so the private fields here are only caches rebuilt on every menu load.
/// </summary>
public class MenuManager : MonoBehaviour
{
    //Main and other panels
    public GameObject mainPanel;
    /// <summary>
    /// Update checks the active flags of these panels in a fixed order (shop, settings, game modes,
    /// upgrade) to decide what Escape closes, so which panels are active is the menu's navigation
    /// state.
    /// </summary>
    public GameObject upgradePanel;
    public GameObject settingsPanel;
    public GameObject movePanel;
    public GameObject gameModesPanel;
    public GameObject loadingPanel;
    public GameObject shopPanel;
    public GameObject upPanel;
    public GameObject instPanel1;
    public GameObject instPanel2;
    public GameObject instPanel3;
    public GameObject buyMapPanel;
    /// <summary>
    /// ToUpgrade shows toGameMode and hides beatTheBoss, while ToUpgradeBeforeBoss does the
    /// opposite, so the upgrade screen shows exactly one of the two depending on how it was opened.
    /// </summary>
    public GameObject toGameMode;
    public GameObject beatTheBoss;

    //Maps arrows
    public GameObject[] maps;

    //Modes arrows
    public GameObject[] modes;

    //Diffs arrows
    public GameObject[] diff;

    //Upgrade tools
    bool frontBumper;
    /// <summary>
    /// Category flags for the upgrade screen. UpgradeTools sets exactly one of the nine to true and
    /// clears the rest, and PrevTool and NextTool act on the first true flag in their else-if
    /// chains, so the order front bumper, back bumper, front armor, back armor, spoiler,
    /// suspension, motor, back, skin decides what a stray second flag would do.
    /// </summary>
    bool backBumper;
    bool frontArmor;
    bool backArmor;
    bool spoiler;
    bool suspension;
    bool motor;
    bool back;
    bool skin;
    //Are owned...
    bool frontBumper1;
    /// <summary>
    /// Per-level ownership flags. CheckExtras sets one when its key such as "FrontBumper2" equals
    /// 1, and BuyUpgradeToolsButton sets it after a purchase. Owning a level is separate from
    /// wearing it: the equipped level lives in the plain key such as "FrontBumper", so a player can
    /// own levels 1 and 2 yet have level 1 equipped.
    /// </summary>
    bool frontBumper2;
    bool frontBumper3;
    bool backBumper1;
    bool backBumper2;
    bool backBumper3;
    bool frontArmor1;
    bool frontArmor2;
    bool frontArmor3;
    bool backArmor1;
    bool backArmor2;
    bool backArmor3;
    bool spoiler1;
    bool spoiler2;
    bool spoiler3;
    bool suspension1;
    bool suspension2;
    bool suspension3;
    bool motor1;
    bool motor2;
    bool motor3;
    bool back1;
    bool back2;
    bool back3;
    /// <summary>
    /// Skin ownership by body index. Awake fills ten entries, with index 0 owned by default, and
    /// PrevTool and NextTool index it by currentbody, which ranges over skinnedBodies;
    /// BuyUpgradeToolsButton checks skinnedBodies[0] to [9], so both arrays line up at ten entries.
    /// </summary>
    bool[] skins;

    //Gameobjects
    public GameObject[] buyableItems;
    /// <summary>
    /// Three visual variants per part group, levels 1 to 3. The active variant in each group is
    /// what the player sees and what BuyUpgradeToolsButton saves as the equipped level, and
    /// ResetToMyCar leaves at most one active per group.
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
    /// Car bodies by skin index. After ResetToMyCar only the body at the stored "Skin" index is
    /// active, and in the skin category PrevTool and NextTool move the active body with
    /// currentbody.
    /// </summary>
    public GameObject[] skinnedBodies;
    /// <summary>
    /// Category toggles in UpgradeTools order: toggles[num - 1] is switched on for category num, so
    /// element 0 belongs to the front bumper and element 8 to the skins.
    /// </summary>
    public GameObject[] toggles;

    //UI Objects
    public Button prevToolButton;
    /// <summary>
    /// Level arrows. PrevTool disables prevToolButton when it reaches the no-part state and
    /// NextTool disables nextToolButton when it reaches level 3, each re-enabling the opposite
    /// arrow when it leaves that end; UpgradeTools sets both for the equipped level.
    /// </summary>
    public Button nextToolButton;
    /// <summary>
    /// Enabled in Start only with three or more stored wins; LetsBoss then spends three of them.
    /// </summary>
    public Button bossButton;
    /// <summary>
    /// Enabled only when the shown map is unlocked; ToGameModes, PrevMap, NextMap and YesForMapBuy
    /// keep it in step with the map lock.
    /// </summary>
    public Button playButton;
    public Toggle frontToggle;
    public Toggle backToggle;
    public Toggle armorToggle;
    public Toggle motorToggle;
    public Text buyText;
    /// <summary>
    /// Filled by BuyMap with the price being confirmed.
    /// </summary>
    public Text buyMapText;
    /// <summary>
    /// Shows the price of the previewed item, or "Owned" when price is 0 because the level is
    /// already owned; totalCoinText shows the balance.
    /// </summary>
    public Text coinText;
    public Text totalCoinText;
    public Text bossText;
    /// <summary>
    /// RewardSystem writes the four prize values into these labels each time map, mode or
    /// difficulty changes.
    /// </summary>
    public Text firstprizeText;
    public Text secondprizeText;
    public Text thirdprizeText;
    public Text elseprizeText;
    /// <summary>
    /// Set to a fixed title in Awake and to any text by SetTitleText.
    /// </summary>
    public Text titleText;
    /// <summary>
    /// Stat bars for the previewed car. ResetToMyCar rebuilds them from the equipped parts,
    /// PrevTool and NextTool add or subtract the gap between level totals, and Play saves them
    /// truncated to int.
    /// </summary>
    public Slider speedSlider;
    public Slider strengthSlider;
    public Slider armorSlider;
    public Button buyButton;
    /// <summary>
    /// buySprite marks an item that costs coins; ownedSprite marks one with price 0, equipped or
    /// not.
    /// </summary>
    public Sprite ownedSprite;
    public Sprite buySprite;

    //Settings Objects
    public GameObject[] mapPanels;
    public Toggle music;
    public Toggle sound;
    /// <summary>
    /// Radio-style quality toggles; GraphicSettings turns on exactly one of them for levels 1 to 3.
    /// </summary>
    public Toggle lowGraph;
    public Toggle midGraph;
    public Toggle fullGraph;
    public Toggle easyDiff;
    public Toggle medDiff;
    public Toggle hardDiff;
    /// <summary>
    /// Two exclusive control choices, kept in step by ControlButton and restored from "Control" in
    /// CheckExtras.
    /// </summary>
    public Toggle control1;
    public Toggle control2;

    //Current values
    int currentMap = 1;
    /// <summary>
    /// Maps with an index below this count are playable. CheckExtras replaces this initial 6 with
    /// the stored "UnlockedMaps", defaulting to 2, and YesForMapBuy raises it by one per purchase.
    /// </summary>
    int unlockedMaps = 6;
    /// <summary>
    /// Set by BuyMap and spent by YesForMapBuy, so a purchase uses the last price shown in the
    /// confirmation.
    /// </summary>
    int mapPrice;
    /// <summary>
    /// Indices into modes and diff. RewardSystem turns mode 0 to 3 and difficulty 0 to 2 into
    /// bonuses, and Play stores the raw indices in "Mode" and "Diff".
    /// </summary>
    int currentMode = 1;
    int currentDiff = 1;
    /// <summary>
    /// Cached balance. BuyUpgradeToolsButton compares price against this cache, and RefreshCoin
    /// re-reads it from the funds store after every change.
    /// </summary>
    int coin;
    /// <summary>
    /// Index of the body shown in the skin category. UpgradeTools(9) sets it to the worn skin, and
    /// PrevTool and NextTool cycle it with wrap-around.
    /// </summary>
    int currentbody = 1;
    /// <summary>
    /// Cost of the previewed item, 0 for an owned level. BuyUpgradeToolsButton subtracts it, and
    /// ResetToMyCar and UpgradeTools reset it.
    /// </summary>
    int price;
    /// <summary>
    /// Factor in the prize formula next to modeBonus and diffBonus; no method in this class assigns
    /// it, so it stays 1 and leaves prizes unscaled.
    /// </summary>
    float mapBonus = 1f;
    float modeBonus = 1f;
    float diffBonus = 1f;

    //Prize multiples values
    int firstPos = 10;
    /// <summary>
    /// Prize values for first, second, third and all other places. The initial 10, 7, 5 and 2 stand
    /// until RewardSystem or LetsBoss replaces them, and Play writes them to "1st", "2nd", "3rd"
    /// and "4-6".
    /// </summary>
    int secondPos = 7;
    int thirdPos = 5;
    int elsePos = 2;

    static System.Action<bool> sa;
    static System.Action<bool> sb;
    static System.Action<bool> sc;
    static System.Action<bool> sd;
    static System.Action<bool> se;
    static System.Action<bool> sf;
    static System.Action<bool> sg;

    /// <summary>
    /// Loaded from "Winsnumber" in Start and sent as achievement progress and leaderboard score.
    /// </summary>
    int winNumber;

    /// <summary>
    /// Runs before Start, so the coin label and skin ownership are ready before the upgrade screen
    /// can be opened.
    /// </summary>
    void Awake()
    {
        RefreshCoin();
        titleText.text = "Arena Derby";
        // Uses HasKey, so any stored value under "Skins" + (i + 1), even 0, counts as owned. Index
        // 0 needs no key; index 1 reads "Skins2", matching the keys BuyUpgradeToolsButton writes
        // for body i.
        skins = new bool[]
        {
            true, PlayerPrefs.HasKey("Skins2"), PlayerPrefs.HasKey("Skins3"), PlayerPrefs.HasKey("Skins4")
            , PlayerPrefs.HasKey("Skins5"), PlayerPrefs.HasKey("Skins6"), PlayerPrefs.HasKey("Skins7"), PlayerPrefs.HasKey("Skins8")
            , PlayerPrefs.HasKey("Skins9"), PlayerPrefs.HasKey("Skins10")
        };
    }
    void Start()
    {
        winNumber = PlayerPrefs.GetInt("Winsnumber", 0);
        
            // Without the "no_ads" purchase the banner sits at the top in the menu; Play moves it
            // to the bottom before the game scene.
            if (!SIS.DBManager.isPurchased("no_ads"))
            {
            Ads.GetInstance().ChangeBannerPosition(Ads.BannerPosition.TOP_CENTER);
            }


          // Makes Google Play Games the target of the Social API before any Social call.
          // Achievements and score are sent only if the user is already signed in; otherwise
          // SignIn starts authentication and nothing is reported during this Start.
          PlayGamesPlatform.Activate();
          if (Social.localUser.authenticated)
        {
            CheckAchievement();
            CheckLeaderboard();
        }
          else
        {
            SignIn();
        }

        //Instructions
        if (PlayerPrefs.GetInt("Inst1", 0) == 0)
        {
            // "Inst1" reads 0 until ExitInstructions1 stores 1, so the first instruction panel
            // replaces the move panel only until the player dismisses it once.
            instPanel1.SetActive(true);
            movePanel.SetActive(false);
        }
        else
        {
            movePanel.SetActive(true);
            instPanel1.SetActive(false);
        }


        //Find items
        buyableItems = GameObject.FindGameObjectsWithTag("BuyableItem");
        // buyableItems was just filled by FindGameObjectsWithTag, which finds only active objects,
        // so every tagged part must start active for ResetToMyCar to hide it later. CheckExtras
        // then loads ownership flags, audio, control and quality settings, the unlocked map count
        // and the coin balance.
        CheckExtras();
        

        // Rebuilds the visible car and the sliders from the equipped levels; this replaces the
        // slider values CheckExtras loaded from the stats Play saved.
        ResetToMyCar();

        mainPanel.SetActive(true);
        upPanel.SetActive(true);
        // The boss button needs three stored wins. With 1 win the label reads "you need 2 more
        // win(s)", from 3 - 1; a missing key counts as 0 and asks for 3.
        if (PlayerPrefs.GetInt("Wins", 0) >= 3)
        {
            bossButton.interactable = true;
        }
        else
        {
            bossButton.interactable = false;
            bossText.text = "you need " + (3 - PlayerPrefs.GetInt("Wins", 0)).ToString() + " more win(s)";
        }
    }

    /// <summary>
    /// Reads the balance fresh from the funds store each time, so any method that changes funds
    /// calls this afterwards to bring both the coin cache and totalCoinText in line.
    /// </summary>
    public void RefreshCoin()
    {
        coin = SIS.DBManager.GetFunds("Coin");
        totalCoinText.text = coin.ToString();
    }

    /// <summary>
    /// Escape closes the top-most screen. The else-if order sets the priority: with the shop open
    /// over the upgrade screen only the shop closes, the game modes panel goes back to upgrade,
    /// settings and upgrade go back to the main screen, and with nothing else open the application
    /// quits.
    /// </summary>
    void Update()
    {
        if (shopPanel.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                shopPanel.SetActive(false);
            }
        }
        else if (settingsPanel.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                BackButton();
            }
        }
        else if (gameModesPanel.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                BackToUpgradeButton();
            }
        }
        else if (upgradePanel.activeSelf)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                BackButton();
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }

    /// <summary>
    /// Stores the chosen map, mode and difficulty and the four prize values under the keys the game
    /// scene reads, shows the loading panel, then loads a scene chosen by map index.
    /// </summary>
    public void Play()
    {
        PlayerPrefs.SetInt("Map", currentMap);
        PlayerPrefs.SetInt("Mode", currentMode);
        PlayerPrefs.SetInt("Diff", currentDiff);
        loadingPanel.SetActive(true);
        // Mutes all audio while the next scene loads. The stored "Sound" setting is left as is, so
        // CheckExtras sets the volume from it again when the menu loads next time.
        AudioListener.volume = 0;
        PlayerPrefs.SetInt("1st", firstPos);
        PlayerPrefs.SetInt("2nd", secondPos);
        PlayerPrefs.SetInt("3rd", thirdPos);
        PlayerPrefs.SetInt("4-6", elsePos);
        // Slider values are truncated to int and passed on as the car's stats. ToGameModes and
        // LetsBoss call ResetToMyCar first, so the values are those of the equipped parts, not of
        // a preview.
        PlayerPrefs.SetInt("STRslider", (int)strengthSlider.value);
        PlayerPrefs.SetInt("armorSlider", (int)armorSlider.value);
        PlayerPrefs.SetInt("speedslider", (int)speedSlider.value);
        // Map indices 0 to 3 load "DayTime" and 4 and up load "NightTime"; the index itself
        // travels in the "Map" key written above.
        if (currentMap <= 3)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("DayTime");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("NightTime");
        }
        // LoadScene finishes loading on the next frame, so these lines still run: without the
        // "no_ads" purchase the banner moves to the bottom and an interstitial is shown over the
        // loading panel.
        if (!SIS.DBManager.isPurchased("no_ads"))
        {
            Ads.GetInstance().ChangeBannerPosition(Ads.BannerPosition.BOTTOM_CENTER);
            Ads.GetInstance().ShowInterstitial();
        }
    }

    /// <summary>
    /// Opens the upgrade screen in normal mode and starts on the skin category through
    /// UpgradeTools(9), which also resets the preview to the equipped car.
    /// </summary>
    public void ToUpgrade()
    {
        mainPanel.SetActive(false);
        beatTheBoss.SetActive(false);
        if (PlayerPrefs.GetInt("Inst2", 0) == 0)
        {
            // Shown until ExitInstructions2 stores "Inst2"; ToUpgradeBeforeBoss shares the same
            // flag, so dismissing it on either path hides it on both.
            instPanel2.SetActive(true);
            movePanel.SetActive(false);
        }
        else
        {
            instPanel2.SetActive(false);
            movePanel.SetActive(true);
        }
        toGameMode.SetActive(true);
        UpgradeTools(9);
        upgradePanel.SetActive(true);
    }

    /// <summary>
    /// Same as ToUpgrade except that beatTheBoss is shown and toGameMode hidden, so this screen
    /// offers the beatTheBoss object instead of toGameMode.
    /// </summary>
    public void ToUpgradeBeforeBoss()
    {
        mainPanel.SetActive(false);
        beatTheBoss.SetActive(true);
        if (PlayerPrefs.GetInt("Inst2", 0) == 0)
        {
            instPanel2.SetActive(true);
            movePanel.SetActive(false);
        }
        else
        {
            instPanel2.SetActive(false);
            movePanel.SetActive(true);
        }
        toGameMode.SetActive(false);
        UpgradeTools(9);
        upgradePanel.SetActive(true);
    }

    /// <summary>
    /// Hides the main and move panels only; no other panel is activated here.
    /// </summary>
    public void ToMapSelect()
    {
        mainPanel.SetActive(false);
        movePanel.SetActive(false);
    }
    public void SetTitleText(string tmpText)
    {
        titleText.text = tmpText;
    }

    /// <summary>
    /// Discards any part preview, hides the upgrade screen, then picks a random unlocked map, a
    /// random mode and a random difficulty, shows only their arrow objects, refreshes the prizes
    /// and opens the game modes panel with Play enabled.
    /// </summary>
    public void ToGameModes()
    {
        ResetToMyCar();
        movePanel.SetActive(false);
        upgradePanel.SetActive(false);
        // Instruction panel 3 shows until ExitInstructions3 stores "Inst3".
        if (PlayerPrefs.GetInt("Inst3", 0) == 0)
        {
            instPanel3.SetActive(true);
        }
        else
        {
            instPanel3.SetActive(false);
        }
        // Int Random.Range excludes its maximum: with unlockedMaps 2 the pick is 0 or 1, so the
        // chosen map is playable and its lock is hidden below.
        currentMap = Random.Range(0, unlockedMaps);
        foreach (GameObject map in maps)
        {
            map.SetActive(false);
        }
        maps[currentMap].SetActive(true);
        // The same exclusive range over all modes and all difficulties; each arrow array has one
        // object per choice, and only the picked one stays active.
        currentMode = Random.Range(0, modes.Length);
        foreach (GameObject mode in modes)
        {
            mode.SetActive(false);
        }
        modes[currentMode].SetActive(true);
        currentDiff = Random.Range(0, diff.Length);
        foreach (GameObject diffi in diff)
        {
            diffi.SetActive(false);
        }
        diff[currentDiff].SetActive(true);
        gameModesPanel.SetActive(true);
        RewardSystem();

        // Written for the game scene: 6 here, while LetsBoss writes 2.
        PlayerPrefs.SetInt("Enemy", 6);

        maps[currentMap].transform.FindChild("Lock").gameObject.SetActive(false);
        playButton.interactable = true;
    }

    /// <summary>
    /// Starts a boss match directly, without the mode picker: a random unlocked map, difficulty
    /// index 3 and mode 0, three wins spent and the first and second prizes replaced before Play.
    /// RewardSystem is not called, so the third and other prizes keep their last values.
    /// </summary>
    public void LetsBoss()
    {
        // Drops unbought previews, so Play saves the equipped stats.
        ResetToMyCar();
        currentMap = Random.Range(0, unlockedMaps);
        currentDiff = 3;
        // Int Random.Range(0, 1) returns only 0, so the boss match uses mode 0.
        currentMode = Random.Range(0, 1);
        PlayerPrefs.SetInt("Enemy", 2);
        // Spends the three wins Start requires for the boss button; with 4 stored wins, 1 remains.
        PlayerPrefs.SetInt("Wins", PlayerPrefs.GetInt("Wins") - 3);
        // Prizes grow with the map index: map 2 gives 7500 + 2 * 500 = 8500 for first and 2000 + 2
        // * 500 = 3000 for second.
        firstPos = 7500 + currentMap * 500;
        secondPos = 2000 + currentMap * 500;
        Play();
    }

    public void ToSettings()
    {
        mainPanel.SetActive(false);
        movePanel.SetActive(false);
        settingsPanel.SetActive(true);
    }
    /// <summary>
    /// Returns to the main screen from settings or upgrade and drops any unbought preview by
    /// resetting to the equipped car.
    /// </summary>
    public void BackButton()
    {
        upgradePanel.SetActive(false);
        settingsPanel.SetActive(false);
        movePanel.SetActive(true);
        mainPanel.SetActive(true);
        ResetToMyCar();
    }
    /// <summary>
    /// Leaves the mode picker for the upgrade screen without resetting the preview or the category;
    /// ToGameModes already reset the car to its equipped parts.
    /// </summary>
    public void BackToUpgradeButton()
    {
        gameModesPanel.SetActive(false);
        upgradePanel.SetActive(true);
        upPanel.SetActive(true);
    }

    /// <summary>
    /// Toggles the shop panel; BuyUpgradeToolsButton also opens it when the balance is too low.
    /// </summary>
    public void ToShop()
    {
        if (shopPanel.activeSelf)
        {
            shopPanel.SetActive(false);
        }
        else
        {
            shopPanel.SetActive(true);
        }
    }
    public void BackFromShop()
    {
        shopPanel.SetActive(false);
    }

    /// <summary>
    /// Marks the first instructions as seen in "Inst1" so Start skips them next time, and brings
    /// back the move panel they replaced.
    /// </summary>
    public void ExitInstructions1()
    {
        instPanel1.SetActive(false);
        PlayerPrefs.SetInt("Inst1", 1);
        movePanel.SetActive(true);
    }
    public void ExitInstructions2()
    {
        instPanel2.SetActive(false);
        PlayerPrefs.SetInt("Inst2", 1);
        movePanel.SetActive(true);
    }
    /// <summary>
    /// Leaves the move panel as it is; ToGameModes already hid it, and the game modes panel stays
    /// open.
    /// </summary>
    public void ExitInstructions3()
    {
        instPanel3.SetActive(false);
        PlayerPrefs.SetInt("Inst3", 1);
    }

    /// <summary>
    /// Opens the confirmation and remembers the price; coins move only in YesForMapBuy, and
    /// NoForMapBuy just closes the panel.
    /// </summary>
    public void BuyMap(int num)
    {
        buyMapPanel.SetActive(true);
        buyMapText.text = "Would you like to buy this map for " + num + " coins? ";
        mapPrice = num;
    }

    public void NoForMapBuy()
    {
        buyMapPanel.SetActive(false);
    }
    /// <summary>
    /// Raising unlockedMaps by one unlocks the shown map, because PrevMap and NextMap make the lock
    /// clickable only when currentMap equals unlockedMaps. Funds are read fresh, reduced by
    /// mapPrice and written back, then the new count is stored in "UnlockedMaps": 5000 coins and a
    /// 3000 price leave 2000.
    /// </summary>
    public void YesForMapBuy()
    {
        buyMapPanel.SetActive(false);
        unlockedMaps++;
        coin = SIS.DBManager.GetFunds("Coin");
        coin -= mapPrice;
        SIS.DBManager.SetFunds("Coin", coin);
        RefreshCoin();
        PlayerPrefs.SetInt("UnlockedMaps", unlockedMaps);
        maps[currentMap].transform.FindChild("Lock").gameObject.SetActive(false);
        playButton.interactable = true;
    }

    /// <summary>
    /// Steps to the previous map, wrapping from 0 to the last one. Maps below unlockedMaps are
    /// playable with the lock hidden; the map at index unlockedMaps shows a clickable lock so it
    /// can be bought; later maps show a disabled lock, so maps are bought in order. With
    /// unlockedMaps 2: maps 0 and 1 play, map 2 can be bought, map 3 cannot.
    /// </summary>
    public void PrevMap()
    {
        maps[currentMap].SetActive(false);
        if (currentMap > 0)
        {
            maps[currentMap - 1].SetActive(true);
            currentMap--;
        }
        else
        {
            maps[maps.Length - 1].SetActive(true);
            currentMap = maps.Length - 1;
        }
        // Prizes are recomputed after every change of map, mode or difficulty, so the labels
        // always match the shown choice.
        RewardSystem();
        if (currentMap < unlockedMaps)
        {
            maps[currentMap].transform.FindChild("Lock").gameObject.SetActive(false);
            playButton.interactable = true;
        }
        else
        {
            maps[currentMap].transform.FindChild("Lock").gameObject.SetActive(true);
            playButton.interactable = false;
            
            if (currentMap == unlockedMaps)
            {
                maps[currentMap].transform.FindChild("Lock").gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
            }
            else
            {
                maps[currentMap].transform.FindChild("Lock").gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
            }

        }
    }
    /// <summary>
    /// Mirror of PrevMap: wraps from the last map back to 0 and applies the same three lock states.
    /// </summary>
    public void NextMap()
    {

        maps[currentMap].SetActive(false);
        if (currentMap < maps.Length - 1)
        {
            maps[currentMap + 1].SetActive(true);
            currentMap++;
        }
        else
        {
            maps[0].SetActive(true);
            currentMap = 0;
        }
        RewardSystem();
        if (currentMap < unlockedMaps)
        {
            maps[currentMap].transform.FindChild("Lock").gameObject.SetActive(false);
            playButton.interactable = true;
        }
        else
        {
            maps[currentMap].transform.FindChild("Lock").gameObject.SetActive(true);
            playButton.interactable = false;

            if (currentMap == unlockedMaps)
            {
                maps[currentMap].transform.FindChild("Lock").gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true;
            }
            else
            {
                maps[currentMap].transform.FindChild("Lock").gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false;
            }
        }
    }
    /// <summary>
    /// Cycles backwards through the mode arrows with wrap-around and refreshes the prizes;
    /// NextMode, PrevDiff and NextDiff do the same for their arrays and directions.
    /// </summary>
    public void PrevMode()
    {
        modes[currentMode].SetActive(false);
        if (currentMode > 0)
        {
            modes[currentMode - 1].SetActive(true);
            currentMode--;
        }
        else
        {
            modes[modes.Length - 1].SetActive(true);
            currentMode = modes.Length - 1;
        }
        RewardSystem();
    }
    public void NextMode()
    {
        modes[currentMode].SetActive(false);
        if (currentMode < modes.Length - 1)
        {
            modes[currentMode + 1].SetActive(true);
            currentMode++;
        }
        else
        {
            modes[0].SetActive(true);
            currentMode = 0;
        }
        RewardSystem();
    }
    public void PrevDiff()
    {
        diff[currentDiff].SetActive(false);
        if (currentDiff > 0)
        {
            diff[currentDiff - 1].SetActive(true);
            currentDiff--;
        }
        else
        {
            diff[diff.Length - 1].SetActive(true);
            currentDiff = diff.Length - 1;
        }
        RewardSystem();
    }
    /// <summary>
    /// Wraps from the last difficulty back to 0 and refreshes the prizes.
    /// </summary>
    public void NextDiff()
    {
        diff[currentDiff].SetActive(false);
        if (currentDiff < diff.Length - 1)
        {
            diff[currentDiff + 1].SetActive(true);
            currentDiff++;
        }
        else
        {
            diff[0].SetActive(true);
            currentDiff = 0;
        }
        RewardSystem();
    }

    /// <summary>
    /// Turns mode and difficulty into bonuses, multiplies the base place values 10, 7, 5 and 2 by
    /// modeBonus, mapBonus and diffBonus, truncates to int, scales by 150 and shows the four
    /// prizes. Mode 0 on difficulty 2: 10 * 1.5 * 2 = 30 gives 4500, then 21, 15 and 6 give 3150,
    /// 2250 and 900.
    /// </summary>
    void RewardSystem()
    {
        if (currentMode == 0)
        {
            modeBonus = 1.5f;
        }
        else if (currentMode == 1)
        {
            modeBonus = 0.75f;
        }
        else if (currentMode == 2)
        {
            modeBonus = 1.2f;
        }
        else if (currentMode == 3)
        {
            modeBonus = 1.25f;
        }
        

        // A mode outside 0 to 3 or a difficulty outside 0 to 2 matches no branch and keeps the
        // bonus from the previous call.
        if (currentDiff == 0)
        {
            diffBonus = 1f;
        }
        else if (currentDiff == 1)
        {
            diffBonus = 1.5f;
        }
        else if (currentDiff == 2)
        {
            diffBonus = 2f;
        }

        // The cast applies before * 150, so fractions are dropped first: mode 1 (0.75) on
        // difficulty 0 gives (int)7.5 = 7, so 1050, then (int)5.25 = 5 gives 750, (int)3.75 = 3
        // gives 450 and (int)1.5 = 1 gives 150.
        firstPos = (int)((10 * modeBonus) * mapBonus * diffBonus) * 150;
        secondPos = (int)((7 * modeBonus) * mapBonus * diffBonus) * 150;
        thirdPos = (int)((5 * modeBonus) * mapBonus * diffBonus) * 150;
        elsePos = (int)((2 * modeBonus) * mapBonus * diffBonus) * 150;
        firstprizeText.text = firstPos.ToString();
        secondprizeText.text = secondPos.ToString();
        thirdprizeText.text = thirdPos.ToString();
        elseprizeText.text = elsePos.ToString();
    }

    /// <summary>
    /// Follows the toggle's new state: "Music" stores 1 for on and 0 for off, and the main camera's
    /// AudioSource plays or stops to match. CheckExtras applies the same key at startup, with off
    /// as the default.
    /// </summary>
    public void MusicButton()
    {
        if (music.isOn)
        {
            PlayerPrefs.SetInt("Music", 1);
            Camera.main.GetComponent<AudioSource>().Play();
            music.isOn = true;
            Debug.Log("music ON");
        }
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            Camera.main.GetComponent<AudioSource>().Stop();
            music.isOn = false;
            Debug.Log("music OFF");
        }
    }
    /// <summary>
    /// The "Sound" key is stored inverted: 0 means sound on at volume 1 and 1 means muted at volume
    /// 0. CheckExtras reads it the same way, so a missing key means sound on.
    /// </summary>
    public void SoundButton()
    {
        if (sound.isOn)
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("Sound", 0);
            sound.isOn = true;
            Debug.Log("suond ON");
        }
        else
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt("Sound", 1);
            sound.isOn = false;
            Debug.Log("suond OFF");
        }
    }
    /// <summary>
    /// Keeps the two control toggles exclusive and stores the choice in "Control"; any num other
    /// than 0 or 1 changes nothing.
    /// </summary>
    public void ControlButton(int num)
    {
        if (num == 0)
        {
            control1.isOn = true;
            control2.isOn = false;
            PlayerPrefs.SetInt("Control", 0);
        }
        else if (num == 1)
        {
            control1.isOn = false;
            control2.isOn = true;
            PlayerPrefs.SetInt("Control", 1);
        }
    }
    /// <summary>
    /// Stores num in "Quality" first, then for 1 to 3 turns on the matching toggle and sets the
    /// Unity quality level of the same index. Other values are saved but apply nothing and leave
    /// the toggles as they were. CheckExtras calls this at startup with a default of 1.
    /// </summary>
    public void GraphicSettings(int num)
    {
        PlayerPrefs.SetInt("Quality", num);
        if (num == 1)
        {
            lowGraph.isOn = true;
            midGraph.isOn = false;
            fullGraph.isOn = false;
            QualitySettings.SetQualityLevel(1);
        }
        else if (num == 2)
        {
            lowGraph.isOn = false;
            midGraph.isOn = true;
            fullGraph.isOn = false;
            QualitySettings.SetQualityLevel(2);
        }
        else if (num == 3)
        {
            lowGraph.isOn = false;
            midGraph.isOn = false;
            fullGraph.isOn = true;
            QualitySettings.SetQualityLevel(3);
        }
    }

    /// <summary>
    /// Activates every map panel and then hides the one at num, so only the selected panel is
    /// hidden, and stores num in "Map"; Play later overwrites "Map" with currentMap. num must be a
    /// valid index into mapPanels.
    /// </summary>
    public void SelectMapButton(int num)
    {
        foreach (GameObject mapPanel in mapPanels)
        {
            mapPanel.SetActive(true);
        }
        mapPanels[num].SetActive(false);
        PlayerPrefs.SetInt("Map", num);
    }

    /// <summary>
    /// If the cached balance covers price, saves the whole visible car, not just the selected
    /// category: for each group the active variant's level becomes the equipped value and its owned
    /// flag is set, and a group with nothing active is stored as 0. An owned but unequipped level
    /// has price 0, so buying it equips it for free; stepping to no part and buying removes the
    /// part.
    /// </summary>
    public void BuyUpgradeToolsButton()
    {
        if (coin >= price)
        {
            // Within a group the checks run from level 1 upward, so the first active variant
            // decides the stored level.
            if (ugFrontBumper1.activeSelf)
            {
                PlayerPrefs.SetInt("FrontBumper1", 1);
                PlayerPrefs.SetInt("FrontBumper", 1);
                frontBumper1 = true;
            }
            else if (ugFrontBumper2.activeSelf)
            {
                PlayerPrefs.SetInt("FrontBumper2", 1);
                PlayerPrefs.SetInt("FrontBumper", 2);
                frontBumper2 = true;
            }
            else if (ugFrontBumper3.activeSelf)
            {
                PlayerPrefs.SetInt("FrontBumper3", 1);
                PlayerPrefs.SetInt("FrontBumper", 3);
                frontBumper3 = true;
            }
            else
            {
                // No variant shown means PrevTool stepped below level 1, so the part is stored as
                // unequipped.
                PlayerPrefs.SetInt("FrontBumper", 0);
            }
            // The back bumper, armor, spoiler, suspension, motor and back groups repeat the same
            // pattern with their own keys; groups outside the selected category are rewritten with
            // whatever ResetToMyCar showed for them.
            if (ugBackBumper1.activeSelf)
            {
                PlayerPrefs.SetInt("BackBumper1", 1);
                PlayerPrefs.SetInt("BackBumper", 1);
                backBumper1 = true;
            }
            else if (ugBackBumper2.activeSelf)
            {
                PlayerPrefs.SetInt("BackBumper2", 1);
                PlayerPrefs.SetInt("BackBumper", 2);
                backBumper2 = true;
            }
            else if (ugBackBumper3.activeSelf)
            {
                PlayerPrefs.SetInt("BackBumper", 3);
                PlayerPrefs.SetInt("BackBumper3", 1);
                backBumper3 = true;
            }
            else
            {
                PlayerPrefs.SetInt("BackBumper", 0);
            }
            if (ugFrontArmor1.activeSelf)
            {
                PlayerPrefs.SetInt("FrontArmor1", 1);
                PlayerPrefs.SetInt("FrontArmor", 1);
                frontArmor1 = true;
            }
            else if (ugFrontArmor2.activeSelf)
            {
                PlayerPrefs.SetInt("FrontArmor", 2);
                PlayerPrefs.SetInt("FrontArmor2", 1);
                frontArmor2 = true;
            }
            else if (ugFrontArmor3.activeSelf)
            {
                PlayerPrefs.SetInt("FrontArmor", 3);
                PlayerPrefs.SetInt("FrontArmor3", 1);
                frontArmor3 = true;
            }
            else
            {
                PlayerPrefs.SetInt("FrontArmor", 0);
            }
            if (ugBackArmor1.activeSelf)
            {
                PlayerPrefs.SetInt("BackArmor1", 1);
                PlayerPrefs.SetInt("BackArmor", 1);
                backArmor1 = true;
            }
            else if (ugBackArmor2.activeSelf)
            {
                PlayerPrefs.SetInt("BackArmor", 2);
                PlayerPrefs.SetInt("BackArmor2", 1);
                backArmor2 = true;
            }
            else if (ugBackArmor3.activeSelf)
            {
                PlayerPrefs.SetInt("BackArmor", 3);
                PlayerPrefs.SetInt("BackArmor3", 1);
                backArmor3 = true;
            }
            else
            {
                PlayerPrefs.SetInt("BackArmor", 0);
            }
            if (ugSpoiler1.activeSelf)
            {
                PlayerPrefs.SetInt("Spoiler1", 1);
                PlayerPrefs.SetInt("Spoiler", 1);
                spoiler1 = true;
            }
            else if (ugSpoiler2.activeSelf)
            {
                PlayerPrefs.SetInt("Spoiler", 2);
                PlayerPrefs.SetInt("Spoiler2", 1);
                spoiler2 = true;
            }
            else if (ugSpoiler3.activeSelf)
            {
                PlayerPrefs.SetInt("Spoiler", 3);
                PlayerPrefs.SetInt("Spoiler3", 1);
                spoiler3 = true;
            }
            else
            {
                PlayerPrefs.SetInt("Spoiler", 0);
            }
            if (ugSuspension1.activeSelf)
            {
                PlayerPrefs.SetInt("Suspension1", 1);
                PlayerPrefs.SetInt("Suspension", 1);
                suspension1 = true;
            }
            else if (ugSuspension2.activeSelf)
            {
                PlayerPrefs.SetInt("Suspension", 2);
                PlayerPrefs.SetInt("Suspension2", 1);
                suspension2 = true;
            }
            else if (ugSuspension3.activeSelf)
            {
                PlayerPrefs.SetInt("Suspension3", 1);
                PlayerPrefs.SetInt("Suspension", 3);
                suspension3 = true;
            }
            else
            {
                PlayerPrefs.SetInt("Suspension", 0);
            }
            if (ugMotor1.activeSelf)
            {
                PlayerPrefs.SetInt("Motor1", 1);
                PlayerPrefs.SetInt("Motor", 1);
                motor1 = true;
            }
            else if (ugMotor2.activeSelf)
            {
                PlayerPrefs.SetInt("Motor", 2);
                PlayerPrefs.SetInt("Motor2", 1);
                motor2 = true;
            }
            else if (ugMotor3.activeSelf)
            {
                PlayerPrefs.SetInt("Motor", 3);
                PlayerPrefs.SetInt("Motor3", 1);
                motor3 = true;
            }
            else
            {
                PlayerPrefs.SetInt("Motor", 0);
            }
            if (ugBack1.activeSelf)
            {
                PlayerPrefs.SetInt("Back", 1);
                PlayerPrefs.SetInt("Back1", 1);
                back1 = true;
            }
            else if (ugBack2.activeSelf)
            {
                PlayerPrefs.SetInt("Back", 2);
                PlayerPrefs.SetInt("Back2", 1);
                back2 = true;
            }
            else if (ugBack3.activeSelf)
            {
                PlayerPrefs.SetInt("Back3", 1);
                PlayerPrefs.SetInt("Back", 3);
                back3 = true;
            }
            else
            {
                PlayerPrefs.SetInt("Back", 0);
            }
            // Skins use the same scheme with an index: body i writes "Skin" = i and "Skins" + (i +
            // 1), the key Awake reads with HasKey. If no body is active the skin keys are left
            // unchanged.
            if (skinnedBodies[0].activeSelf)
            {
                PlayerPrefs.SetInt("Skin", 0);
                PlayerPrefs.SetInt("Skins1", 1);
                skins[0] = true;
            }
            else if (skinnedBodies[1].activeSelf)
            {
                PlayerPrefs.SetInt("Skin", 1);
                PlayerPrefs.SetInt("Skins2", 1);
                skins[1] = true;
            }
            else if (skinnedBodies[2].activeSelf)
            {
                PlayerPrefs.SetInt("Skin", 2);
                PlayerPrefs.SetInt("Skins3", 1);
                skins[2] = true;
            }
            else if (skinnedBodies[3].activeSelf)
            {
                PlayerPrefs.SetInt("Skin", 3);
                PlayerPrefs.SetInt("Skins4", 1);
                skins[3] = true;
            }
            else if (skinnedBodies[4].activeSelf)
            {
                PlayerPrefs.SetInt("Skin", 4);
                PlayerPrefs.SetInt("Skins5", 1);
                skins[4] = true;
            }
            else if (skinnedBodies[5].activeSelf)
            {
                PlayerPrefs.SetInt("Skin", 5);
                PlayerPrefs.SetInt("Skins6", 1);
                skins[5] = true;
            }
            else if (skinnedBodies[6].activeSelf)
            {
                PlayerPrefs.SetInt("Skin", 6);
                PlayerPrefs.SetInt("Skins7", 1);
                skins[6] = true;
            }
            else if (skinnedBodies[7].activeSelf)
            {
                PlayerPrefs.SetInt("Skin", 7);
                PlayerPrefs.SetInt("Skins8", 1);
                skins[7] = true;
            }
            else if (skinnedBodies[8].activeSelf)
            {
                PlayerPrefs.SetInt("Skin", 8);
                PlayerPrefs.SetInt("Skins9", 1);
                skins[8] = true;
            }
            else if (skinnedBodies[9].activeSelf)
            {
                PlayerPrefs.SetInt("Skin", 9);
                PlayerPrefs.SetInt("Skins10", 1);
                skins[9] = true;
            }
            // Reads funds fresh before subtracting, writes them back and refreshes the labels;
            // price is zeroed and the button disabled because the shown item is now owned and
            // equipped. Buying a 10000 level with 12000 coins leaves 2000.
            coin = SIS.DBManager.GetFunds("Coin");
            coin -= price;
            coinText.text = "Owned";
            buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
            SIS.DBManager.SetFunds("Coin", coin);
            RefreshCoin();
            price = 0;
            buyButton.interactable = false;
        }
        else
        {
            // Not enough coins: the shop panel opens instead and nothing is saved or spent.
            shopPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds the preview from saved data: hides every tagged buyable item, zeroes price and the
    /// three sliders, then for each group activates the equipped variant and adds its stats, and
    /// finally shows only the worn body. Totals per level are bumpers 7/14/23 strength, armor
    /// 15/30/50, spoiler 8/18/32 speed, suspension 8/16/26 speed plus 9/18/30 strength, motor
    /// 12/25/40 speed and back 8/16/24 strength.
    /// </summary>
    void ResetToMyCar()
    {
        // Starts from a bare car so that no preview left active by PrevTool or NextTool survives
        // the reset.
        foreach (GameObject bo in buyableItems)
        {
            bo.SetActive(false);
        }
        price = 0;
        speedSlider.value = 0;
        strengthSlider.value = 0;
        armorSlider.value = 0;

        // Each group reads its plain key, default 0; a stored value outside 0 to 3 matches no
        // branch, so that group gets no SetActive calls and adds no stats.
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
            // Strength sums across groups: front bumper 3, back bumper 1, suspension 2 and back 1
            // give 23 + 7 + 18 + 8 = 56.
            strengthSlider.value += 7;
        }
        else if (PlayerPrefs.GetInt("FrontBumper", 0) == 2)
        {
            ugFrontBumper1.SetActive(false);
            ugFrontBumper2.SetActive(true);
            ugFrontBumper3.SetActive(false);
            strengthSlider.value += 14;
        }
        else if (PlayerPrefs.GetInt("FrontBumper", 0) == 3)
        {
            ugFrontBumper1.SetActive(false);
            ugFrontBumper2.SetActive(false);
            ugFrontBumper3.SetActive(true);
            strengthSlider.value += 23;
        }
        // The back bumper uses the same 7/14/23 strength steps as the front bumper.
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
            strengthSlider.value += 7;
        }
        else if (PlayerPrefs.GetInt("BackBumper", 0) == 2)
        {
            ugBackBumper1.SetActive(false);
            ugBackBumper2.SetActive(true);
            ugBackBumper3.SetActive(false);
            strengthSlider.value += 14;
        }
        else if (PlayerPrefs.GetInt("BackBumper", 0) == 3)
        {
            ugBackBumper1.SetActive(false);
            ugBackBumper2.SetActive(false);
            ugBackBumper3.SetActive(true);
            strengthSlider.value += 23;
        }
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
            // Armor comes only from the two armor groups: front armor 3 and back armor 2 give 50 +
            // 30 = 80.
            armorSlider.value += 15;
        }
        else if (PlayerPrefs.GetInt("FrontArmor", 0) == 2)
        {
            ugFrontArmor1.SetActive(false);
            ugFrontArmor2.SetActive(true);
            ugFrontArmor3.SetActive(false);
            armorSlider.value += 30;
        }
        else if (PlayerPrefs.GetInt("FrontArmor", 0) == 3)
        {
            ugFrontArmor1.SetActive(false);
            ugFrontArmor2.SetActive(false);
            ugFrontArmor3.SetActive(true);
            armorSlider.value += 50;
        }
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
            armorSlider.value += 15;
        }
        else if (PlayerPrefs.GetInt("BackArmor", 0) == 2)
        {
            ugBackArmor1.SetActive(false);
            ugBackArmor2.SetActive(true);
            ugBackArmor3.SetActive(false);
            armorSlider.value += 30;
        }
        else if (PlayerPrefs.GetInt("BackArmor", 0) == 3)
        {
            ugBackArmor1.SetActive(false);
            ugBackArmor2.SetActive(false);
            ugBackArmor3.SetActive(true);
            armorSlider.value += 50;
        }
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
            // Speed comes from spoiler, suspension and motor: spoiler 2, suspension 2 and motor 3
            // give 18 + 16 + 40 = 74.
            speedSlider.value += 8;
        }
        else if (PlayerPrefs.GetInt("Spoiler", 0) == 2)
        {
            ugSpoiler1.SetActive(false);
            ugSpoiler2.SetActive(true);
            ugSpoiler3.SetActive(false);
            speedSlider.value += 18;
        }
        else if (PlayerPrefs.GetInt("Spoiler", 0) == 3)
        {
            ugSpoiler1.SetActive(false);
            ugSpoiler2.SetActive(false);
            ugSpoiler3.SetActive(true);
            speedSlider.value += 32;
        }
        // Suspension is the only part that raises two stats, speed and strength.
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
            speedSlider.value += 8;
            strengthSlider.value += 9;
        }
        else if (PlayerPrefs.GetInt("Suspension", 0) == 2)
        {
            ugSuspension1.SetActive(false);
            ugSuspension2.SetActive(true);
            ugSuspension3.SetActive(false);
            speedSlider.value += 16;
            strengthSlider.value += 18;
        }
        else if (PlayerPrefs.GetInt("Suspension", 0) == 3)
        {
            ugSuspension1.SetActive(false);
            ugSuspension2.SetActive(false);
            ugSuspension3.SetActive(true);
            speedSlider.value += 26;
            strengthSlider.value += 30;
        }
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
            speedSlider.value += 12;
        }
        else if (PlayerPrefs.GetInt("Motor", 0) == 2)
        {
            ugMotor1.SetActive(false);
            ugMotor2.SetActive(true);
            ugMotor3.SetActive(false);
            speedSlider.value += 25;
        }
        else if (PlayerPrefs.GetInt("Motor", 0) == 3)
        {
            ugMotor1.SetActive(false);
            ugMotor2.SetActive(false);
            ugMotor3.SetActive(true);
            speedSlider.value += 40;
        }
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
            strengthSlider.value += 8;
        }
        else if (PlayerPrefs.GetInt("Back", 0) == 2)
        {
            ugBack1.SetActive(false);
            ugBack2.SetActive(true);
            ugBack3.SetActive(false);
            strengthSlider.value += 16;
        }
        else if (PlayerPrefs.GetInt("Back", 0) == 3)
        {
            ugBack1.SetActive(false);
            ugBack2.SetActive(false);
            ugBack3.SetActive(true);
            strengthSlider.value += 24;
        }
        // Hides every body and shows the one at the stored "Skin" index, default 0; that index
        // must lie within skinnedBodies.
        for (int i = 0; i < skinnedBodies.Length; i++)
        {
            skinnedBodies[i].SetActive(false);
        }
        skinnedBodies[PlayerPrefs.GetInt("Skin", 0)].SetActive(true);
    }

    /// <summary>
    /// Steps the selected category one level down and updates preview, sliders, price label and buy
    /// button. Level 3 goes to 2 and re-enables the next arrow, 2 goes to 1, and 1 goes to no part
    /// with the previous arrow disabled. The button follows one rule: the equipped level shows
    /// "Owned" disabled, another owned level shows "Owned" enabled for a free equip, and an unowned
    /// level shows its price, 5000 for level 1 and 10000 for level 2.
    /// </summary>
    public void PrevTool()
    {
        if (frontBumper)
        {
            if (ugFrontBumper1.activeSelf)
            {
                ugFrontBumper1.SetActive(false);
                prevToolButton.interactable = false;
                strengthSlider.value -= 7;
                price = 0;
                coinText.text = "Owned";
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                // Stepping to no part: if nothing is equipped the button stays off; if a level is
                // equipped, buying at price 0 stores 0 and removes the part.
                if (PlayerPrefs.GetInt("FrontBumper") == 0)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = false;
                }
                else
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = true;
                }
            }
            else if (ugFrontBumper2.activeSelf)
            {
                ugFrontBumper2.SetActive(false);
                ugFrontBumper1.SetActive(true);
                strengthSlider.value -= 7;

                // Ownership of the target level comes from the flag CheckExtras loaded or a
                // purchase set; the equipped check reads the plain key.
                if (frontBumper1)
                {
                    if (PlayerPrefs.GetInt("FrontBumper") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
            }
            else if (ugFrontBumper3.activeSelf)
            {
                nextToolButton.interactable = true;
                ugFrontBumper3.SetActive(false);
                ugFrontBumper2.SetActive(true);
                ugFrontBumper1.SetActive(false);
                // 23 - 14 = 9, the strength gap between front bumper levels 3 and 2; the back
                // bumper uses the same steps.
                strengthSlider.value -= 9;
                if (frontBumper2)
                {
                    if (PlayerPrefs.GetInt("FrontBumper") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }

            }
        }
        else if (backBumper)
        {
            if (ugBackBumper1.activeSelf)
            {
                ugBackBumper1.SetActive(false);
                prevToolButton.interactable = false;
                price = 0;
                coinText.text = "Owned";
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                strengthSlider.value -= 7;
                if (PlayerPrefs.GetInt("BackBumper") == 0)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = false;
                }
                else
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = true;
                }
            }
            else if (ugBackBumper2.activeSelf)
            {
                ugBackBumper2.SetActive(false);
                ugBackBumper1.SetActive(true);
                strengthSlider.value -= 7;
                if (backBumper1)
                {
                    if (PlayerPrefs.GetInt("BackBumper") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugBackBumper3.activeSelf)
            {
                nextToolButton.interactable = true;
                ugBackBumper3.SetActive(false);
                ugBackBumper2.SetActive(true);
                ugBackBumper1.SetActive(false);
                strengthSlider.value -= 9;
                if (backBumper2)
                {
                    if (PlayerPrefs.GetInt("BackBumper") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
            }
        }
        else if (frontArmor)
        {
            if (ugFrontArmor1.activeSelf)
            {
                ugFrontArmor1.SetActive(false);
                prevToolButton.interactable = false;
                price = 0;
                coinText.text = "Owned";
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                armorSlider.value -= 15;
                if (PlayerPrefs.GetInt("FrontArmor") == 0)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = false;
                }
                else
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = true;
                }
            }
            else if (ugFrontArmor2.activeSelf)
            {
                ugFrontArmor2.SetActive(false);
                ugFrontArmor1.SetActive(true);
                armorSlider.value -= 15;
                if (frontArmor1)
                {
                    if (PlayerPrefs.GetInt("FrontArmor") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugFrontArmor3.activeSelf)
            {
                nextToolButton.interactable = true;
                ugFrontArmor3.SetActive(false);
                ugFrontArmor2.SetActive(true);
                ugFrontArmor1.SetActive(false);
                // 50 - 30 = 20, the armor gap between levels 3 and 2; levels 2 to 1 and 1 to none
                // each remove 15.
                armorSlider.value -= 20;
                if (frontArmor2)
                {
                    if (PlayerPrefs.GetInt("FrontArmor") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (backArmor)
        {
            if (ugBackArmor1.activeSelf)
            {
                ugBackArmor1.SetActive(false);
                prevToolButton.interactable = false;
                price = 0;
                coinText.text = "Owned";
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                armorSlider.value -= 15;
                if (PlayerPrefs.GetInt("BackArmor") == 0)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = false;
                }
                else
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = true;
                }
            }
            else if (ugBackArmor2.activeSelf)
            {
                ugBackArmor2.SetActive(false);
                ugBackArmor1.SetActive(true);
                armorSlider.value -= 15;
                if (backArmor1)
                {
                    if (PlayerPrefs.GetInt("BackArmor") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugBackArmor3.activeSelf)
            {
                nextToolButton.interactable = true;
                ugBackArmor3.SetActive(false);
                ugBackArmor2.SetActive(true);
                ugBackArmor1.SetActive(false);
                armorSlider.value -= 20;
                if (backArmor2)
                {
                    if (PlayerPrefs.GetInt("BackArmor") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
            }
        }
        else if (spoiler)
        {
            if (ugSpoiler1.activeSelf)
            {
                ugSpoiler1.SetActive(false);
                prevToolButton.interactable = false;
                price = 0;
                coinText.text = "Owned";
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                speedSlider.value -= 8;
                if (PlayerPrefs.GetInt("Spoiler") == 0)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = false;
                }
                else
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = true;
                }
            }
            else if (ugSpoiler2.activeSelf)
            {
                ugSpoiler2.SetActive(false);
                ugSpoiler1.SetActive(true);
                // 18 - 8 = 10, the speed gap between spoiler levels 2 and 1.
                speedSlider.value -= 10;
                if (spoiler1)
                {
                    if (PlayerPrefs.GetInt("Spoiler") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugSpoiler3.activeSelf)
            {
                nextToolButton.interactable = true;
                ugSpoiler3.SetActive(false);
                ugSpoiler2.SetActive(true);
                ugSpoiler1.SetActive(false);
                // 32 - 18 = 14 for spoiler level 3 to 2.
                speedSlider.value -= 14;
                if (spoiler2)
                {
                    if (PlayerPrefs.GetInt("Spoiler") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (suspension)
        {
            if (ugSuspension1.activeSelf)
            {
                ugSuspension1.SetActive(false);
                prevToolButton.interactable = false;
                price = 0;
                coinText.text = "Owned";
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                speedSlider.value -= 8;
                strengthSlider.value -= 9;
                if (PlayerPrefs.GetInt("Suspension") == 0)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = false;
                }
                else
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = true;
                }
            }
            else if (ugSuspension2.activeSelf)
            {
                ugSuspension2.SetActive(false);
                ugSuspension1.SetActive(true);
                speedSlider.value -= 8;
                strengthSlider.value -= 9;
                if (suspension1)
                {
                    if (PlayerPrefs.GetInt("Suspension") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugSuspension3.activeSelf)
            {
                nextToolButton.interactable = true;
                ugSuspension3.SetActive(false);
                ugSuspension2.SetActive(true);
                ugSuspension1.SetActive(false);
                // Suspension level 3 to 2 removes 26 - 16 = 10 speed and 30 - 18 = 12 strength.
                speedSlider.value -= 10;
                strengthSlider.value -= 12;
                if (suspension2)
                {
                    if (PlayerPrefs.GetInt("Suspension") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (motor)
        {
            if (ugMotor1.activeSelf)
            {
                ugMotor1.SetActive(false);
                prevToolButton.interactable = false;
                price = 0;
                coinText.text = "Owned";
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                speedSlider.value -= 12;
                if (PlayerPrefs.GetInt("Motor") == 0)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = false;
                }
                else
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = true;
                }
            }
            else if (ugMotor2.activeSelf)
            {
                ugMotor2.SetActive(false);
                ugMotor1.SetActive(true);
                // 25 - 12 = 13 speed for motor level 2 to 1.
                speedSlider.value -= 13;
                if (motor1)
                {
                    if (PlayerPrefs.GetInt("Motor") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugMotor3.activeSelf)
            {
                nextToolButton.interactable = true;
                ugMotor3.SetActive(false);
                ugMotor2.SetActive(true);
                ugMotor1.SetActive(false);
                // 40 - 25 = 15 speed for motor level 3 to 2.
                speedSlider.value -= 15;
                if (motor2)
                {
                    if (PlayerPrefs.GetInt("Motor") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (back)
        {
            if (ugBack1.activeSelf)
            {
                ugBack1.SetActive(false);
                prevToolButton.interactable = false;
                price = 0;
                // The label shows 0 only until the branch below sets it to "Owned".
                coinText.text = price.ToString();
                strengthSlider.value -= 8;
                if (PlayerPrefs.GetInt("Back") == 0)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = false;
                }
                else
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    buyButton.interactable = true;
                }
            }
            else if (ugBack2.activeSelf)
            {
                ugBack2.SetActive(false);
                ugBack1.SetActive(true);
                strengthSlider.value -= 8;
                if (back1)
                {
                    if (PlayerPrefs.GetInt("Back") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugBack3.activeSelf)
            {
                nextToolButton.interactable = true;
                ugBack3.SetActive(false);
                ugBack2.SetActive(true);
                ugBack1.SetActive(false);
                // The back part climbs in even steps of 8 strength, so every level change here
                // moves the slider by 8.
                strengthSlider.value -= 8;
                if (back2)
                {
                    if (PlayerPrefs.GetInt("Back") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (skin)
        {
            // Skins cycle with wrap-around instead of stopping at an end: from body 0 the previous
            // body is the last one.
            skinnedBodies[currentbody].SetActive(false);
            if (currentbody >= 1)
            {
                skinnedBodies[currentbody - 1].SetActive(true);
                currentbody--;
            }
            else
            {
                skinnedBodies[skinnedBodies.Length - 1].SetActive(true);
                currentbody = skinnedBodies.Length - 1;
            }

            // Owned bodies cost 0, unowned bodies above index 4 cost 7500 and the rest 4000, so
            // body 7 unowned shows 7500 and body 3 shows 4000. The check below then overrides this
            // for the worn body, disabling the button.
            if (skins[currentbody])
            {
                price = 0;
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                coinText.text = "Owned";
            }
            else if (currentbody > 4)
            {
                price = 7500;
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                coinText.text = price.ToString();
            }
            else
            {
                price = 4000;
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                coinText.text = price.ToString();
            }
            if (PlayerPrefs.GetInt("Skin", 0) == currentbody)
            {
                price = 0;
                coinText.text = "Owned";
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                buyButton.interactable = false;
            }
            else
            {
                buyButton.interactable = true;
            }
        }
    }
    /// <summary>
    /// Opens the Social achievements UI for the signed-in user; ShowLeaderboard does the same for
    /// leaderboards.
    /// </summary>
    public void ShowAchievement()
    {
        Social.ShowAchievementsUI();
    }
    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
    /// <summary>
    /// Reports 100% progress for every threshold reached, not only the highest: 12 wins report the
    /// 10, 5 and 1 win achievements. The empty callbacks ignore the result, and Start sends the
    /// reports again on each menu load while signed in.
    /// </summary>
    public void CheckAchievement()
    {
        if (winNumber >= 50)
        {
            Social.ReportProgress("<achievement-id-50-wins>", 100.0f, (bool success) => { });
        }
        if (winNumber >= 25)
        {
            Social.ReportProgress("<achievement-id-25-wins>", 100.0f, (bool success) => { });
        }
        if (winNumber >= 10)
        {
            Social.ReportProgress("<achievement-id-10-wins>", 100.0f, (bool success) => { });
        }
        if (winNumber >= 5)
        {
            Social.ReportProgress("<achievement-id-5-wins>", 100.0f, (bool success) => { });
        }
        if (winNumber >= 1)
        {
            Social.ReportProgress("<achievement-id-1-win>", 100.0f, (bool success) => { });
        }

    }
    /// <summary>
    /// Submits the stored win count as the leaderboard score; the result is ignored.
    /// </summary>
    public void CheckLeaderboard()
    {
        Social.ReportScore(winNumber, "<leaderboard-id-wins>", (bool success) => { });
    }
    /// <summary>
    /// Starts authentication; the callback logs the same message for either result and sends
    /// neither achievements nor score, so those go out on a later Start once the user is
    /// authenticated.
    /// </summary>
    public void SignIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            Debug.Log("Succes Login");
        });
    }
    /// <summary>
    /// Steps the selected category one level up: level 1 goes to 2, level 2 goes to 3 with the next
    /// arrow disabled because 3 is the top, and the final branch shows level 1 and re-enables the
    /// previous arrow. Sliders rise by the same gaps PrevTool subtracts, unowned levels cost 5000,
    /// 10000 and 25000 for levels 1, 2 and 3, and the buy button follows the same equipped, owned
    /// and unowned rule.
    /// </summary>
    public void NextTool()
    {
        if (frontBumper)
        {
            if (ugFrontBumper1.activeSelf)
            {
                ugFrontBumper1.SetActive(false);
                ugFrontBumper2.SetActive(true);
                strengthSlider.value += 7;
                if (frontBumper2)
                {
                    if (PlayerPrefs.GetInt("FrontBumper") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugFrontBumper2.activeSelf)
            {
                ugFrontBumper2.SetActive(false);
                ugFrontBumper3.SetActive(true);
                nextToolButton.interactable = false;
                // 23 - 14 = 9 strength for front bumper level 2 to 3, matching what PrevTool
                // removes.
                strengthSlider.value += 9;
                if (frontBumper3)
                {
                    if (PlayerPrefs.GetInt("FrontBumper") == 3)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 25000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else
            {
                // Taken whenever neither level 1 nor level 2 is shown, which includes the no-part
                // state PrevTool reaches from level 1; it shows level 1 and adds its 7 strength.
                prevToolButton.interactable = true;
                ugFrontBumper3.SetActive(false);
                ugFrontBumper2.SetActive(false);
                ugFrontBumper1.SetActive(true);
                strengthSlider.value += 7;
                if (frontBumper1)
                {
                    if (PlayerPrefs.GetInt("FrontBumper") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (backBumper)
        {
            if (ugBackBumper1.activeSelf)
            {
                ugBackBumper1.SetActive(false);
                ugBackBumper2.SetActive(true);
                strengthSlider.value += 7;
                if (backBumper2)
                {
                    if (PlayerPrefs.GetInt("BackBumper") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugBackBumper2.activeSelf)
            {
                ugBackBumper2.SetActive(false);
                ugBackBumper3.SetActive(true);
                nextToolButton.interactable = false;
                strengthSlider.value += 9;
                if (backBumper3)
                {
                    if (PlayerPrefs.GetInt("BackBumper") == 3)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 25000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else
            {
                prevToolButton.interactable = true;
                ugBackBumper3.SetActive(false);
                ugBackBumper2.SetActive(false);
                ugBackBumper1.SetActive(true);
                strengthSlider.value += 7;
                if (backBumper1)
                {
                    if (PlayerPrefs.GetInt("BackBumper") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (frontArmor)
        {
            if (ugFrontArmor1.activeSelf)
            {
                ugFrontArmor1.SetActive(false);
                ugFrontArmor2.SetActive(true);
                armorSlider.value += 15;
                if (frontArmor2)
                {
                    if (PlayerPrefs.GetInt("FrontArmor") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugFrontArmor2.activeSelf)
            {
                ugFrontArmor2.SetActive(false);
                ugFrontArmor3.SetActive(true);
                nextToolButton.interactable = false;
                // 50 - 30 = 20 armor for level 2 to 3.
                armorSlider.value += 20;
                if (frontArmor3)
                {
                    if (PlayerPrefs.GetInt("FrontArmor") == 3)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 25000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else
            {
                prevToolButton.interactable = true;
                ugFrontArmor3.SetActive(false);
                ugFrontArmor2.SetActive(false);
                ugFrontArmor1.SetActive(true);
                armorSlider.value += 15;
                if (frontArmor1)
                {
                    if (PlayerPrefs.GetInt("FrontArmor") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
            }
        }
        else if (backArmor)
        {
            if (ugBackArmor1.activeSelf)
            {
                ugBackArmor1.SetActive(false);
                ugBackArmor2.SetActive(true);
                armorSlider.value += 15;
                if (backArmor2)
                {
                    if (PlayerPrefs.GetInt("BackArmor") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugBackArmor2.activeSelf)
            {
                ugBackArmor2.SetActive(false);
                ugBackArmor3.SetActive(true);
                nextToolButton.interactable = false;
                armorSlider.value += 20;
                if (backArmor3)
                {
                    if (PlayerPrefs.GetInt("BackArmor") == 3)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 25000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else
            {
                prevToolButton.interactable = true;
                ugBackArmor3.SetActive(false);
                ugBackArmor2.SetActive(false);
                ugBackArmor1.SetActive(true);
                armorSlider.value += 15;
                if (backArmor1)
                {
                    if (PlayerPrefs.GetInt("BackArmor") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (spoiler)
        {
            if (ugSpoiler1.activeSelf)
            {
                ugSpoiler1.SetActive(false);
                ugSpoiler2.SetActive(true);
                // 18 - 8 = 10 speed for spoiler level 1 to 2.
                speedSlider.value += 10;
                if (spoiler2)
                {
                    if (PlayerPrefs.GetInt("Spoiler") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugSpoiler2.activeSelf)
            {
                ugSpoiler2.SetActive(false);
                ugSpoiler3.SetActive(true);
                nextToolButton.interactable = false;
                speedSlider.value += 14;
                if (spoiler3)
                {
                    if (PlayerPrefs.GetInt("Spoiler") == 3)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 25000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else
            {
                prevToolButton.interactable = true;
                ugSpoiler3.SetActive(false);
                ugSpoiler2.SetActive(false);
                ugSpoiler1.SetActive(true);
                speedSlider.value += 8;
                if (spoiler1)
                {
                    if (PlayerPrefs.GetInt("Spoiler") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (suspension)
        {
            if (ugSuspension1.activeSelf)
            {
                ugSuspension1.SetActive(false);
                ugSuspension2.SetActive(true);
                speedSlider.value += 8;
                strengthSlider.value += 9;
                if (suspension2)
                {
                    if (PlayerPrefs.GetInt("Suspension") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugSuspension2.activeSelf)
            {
                ugSuspension2.SetActive(false);
                ugSuspension3.SetActive(true);
                nextToolButton.interactable = false;
                // Suspension level 2 to 3 adds 26 - 16 = 10 speed and 30 - 18 = 12 strength.
                speedSlider.value += 10;
                strengthSlider.value += 12;
                if (suspension3)
                {
                    if (PlayerPrefs.GetInt("Suspension") == 3)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 25000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else
            {
                prevToolButton.interactable = true;
                ugSuspension3.SetActive(false);
                ugSuspension2.SetActive(false);
                ugSuspension1.SetActive(true);
                speedSlider.value += 8;
                strengthSlider.value += 9;
                if (suspension1)
                {
                    if (PlayerPrefs.GetInt("Suspension") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (motor)
        {
            if (ugMotor1.activeSelf)
            {
                ugMotor1.SetActive(false);
                ugMotor2.SetActive(true);
                // 25 - 12 = 13 speed for motor level 1 to 2.
                speedSlider.value += 13;
                if (motor2)
                {
                    if (PlayerPrefs.GetInt("Motor") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugMotor2.activeSelf)
            {
                ugMotor2.SetActive(false);
                ugMotor3.SetActive(true);
                nextToolButton.interactable = false;
                // 40 - 25 = 15 speed for motor level 2 to 3.
                speedSlider.value += 15;
                if (motor3)
                {
                    if (PlayerPrefs.GetInt("Motor") == 3)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 25000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
            }
            else
            {
                prevToolButton.interactable = true;
                ugMotor3.SetActive(false);
                ugMotor2.SetActive(false);
                ugMotor1.SetActive(true);
                speedSlider.value += 12;
                if (motor1)
                {
                    if (PlayerPrefs.GetInt("Motor") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (back)
        {
            if (ugBack1.activeSelf)
            {
                ugBack1.SetActive(false);
                ugBack2.SetActive(true);
                strengthSlider.value += 8;
                if (back2)
                {
                    if (PlayerPrefs.GetInt("Back") == 2)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 10000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else if (ugBack2.activeSelf)
            {
                ugBack2.SetActive(false);
                ugBack3.SetActive(true);
                nextToolButton.interactable = false;
                strengthSlider.value += 8;
                if (back3)
                {
                    if (PlayerPrefs.GetInt("Back") == 3)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 25000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
            else
            {
                prevToolButton.interactable = true;
                ugBack3.SetActive(false);
                ugBack2.SetActive(false);
                ugBack1.SetActive(true);
                strengthSlider.value += 8;
                if (back1)
                {
                    if (PlayerPrefs.GetInt("Back") == 1)
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = false;
                    }
                    else
                    {
                        price = 0;
                        coinText.text = "Owned";
                        buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                        buyButton.interactable = true;
                    }
                }
                else
                {
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    buyButton.interactable = true;
                    coinText.text = price.ToString();
                }
            }
        }
        else if (skin)
        {
            // Wraps from the last body back to body 0.
            skinnedBodies[currentbody].SetActive(false);
            if (currentbody < skinnedBodies.Length - 1)
            {
                skinnedBodies[currentbody + 1].SetActive(true);
                currentbody++;
            }
            else
            {
                skinnedBodies[0].SetActive(true);
                currentbody = 0;
            }

            if (skins[currentbody])
            {
                price = 0;
                coinText.text = "Owned";
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
            }
            else if (currentbody > 4)
            {
                price = 7500;
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                coinText.text = price.ToString();
            }
            else
            {
                price = 4000;
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                coinText.text = price.ToString();
            }
            // The worn body cannot be bought again, so its button is disabled; any other body,
            // owned or not, can be pressed.
            if (PlayerPrefs.GetInt("Skin", 0) == currentbody)
            {
                price = 0;
                coinText.text = "Owned";
                buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                buyButton.interactable = false;
            }
            else
            {
                buyButton.interactable = true;
            }
            Debug.Log(currentbody);
        }
    }
    /// <summary>
    /// Selects category num (1 front bumper, 2 back bumper, 3 front armor, 4 back armor, 5 spoiler,
    /// 6 suspension, 7 motor, 8 back, 9 skin): resets the preview, turns on only toggles[num - 1],
    /// raises one category flag and clears the rest, then sets arrows and price from the equipped
    /// level. num must lie from 1 to toggles.Length; a value above 9 still updates a toggle but
    /// matches no case.
    /// </summary>
    public void UpgradeTools(int num)
    {
        ResetToMyCar();
        foreach (GameObject tool in toggles)
        {
            tool.GetComponent<Toggle>().isOn = false;
        }
        toggles[num - 1].GetComponent<Toggle>().isOn = true;
        // The buy button starts disabled; only the no-part case below and the arrows enable it, so
        // the equipped state opens with nothing to buy.
        buyButton.interactable = false;

        switch (num)
        {
            case 1:
                frontBumper = true;
                backBumper = false;
                frontArmor = false;
                backArmor = false;
                spoiler = false;
                suspension = false;
                motor = false;
                back = false;
                skin = false;
                // With nothing equipped, level 1 is shown as a priced preview with buy enabled, so
                // the player can buy it right away.
                if (PlayerPrefs.GetInt("FrontBumper", 0) == 0)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    ugFrontBumper1.SetActive(true);
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
                else if (PlayerPrefs.GetInt("FrontBumper", 0) == 1)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("FrontBumper", 0) == 2)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("FrontBumper", 0) == 3)
                {
                    // At equipped level 3 there is no higher level, so only the previous arrow
                    // stays enabled.
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = false;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                break;
            case 2:
                frontBumper = false;
                backBumper = true;
                frontArmor = false;
                backArmor = false;
                spoiler = false;
                suspension = false;
                motor = false;
                back = false;
                skin = false;
                if (PlayerPrefs.GetInt("BackBumper", 0) == 0)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    ugBackBumper1.SetActive(true);
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
                else if (PlayerPrefs.GetInt("BackBumper", 0) == 1)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("BackBumper", 0) == 2)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("BackBumper", 0) == 3)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = false;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                break;
            case 3:
                frontBumper = false;
                backBumper = false;
                frontArmor = true;
                backArmor = false;
                spoiler = false;
                suspension = false;
                motor = false;
                skin = false;
                back = false;
                if (PlayerPrefs.GetInt("FrontArmor", 0) == 0)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    ugFrontArmor1.SetActive(true);
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
                else if (PlayerPrefs.GetInt("FrontArmor", 0) == 1)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("FrontArmor", 0) == 2)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("FrontArmor", 0) == 3)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = false;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                break;
            case 4:
                frontBumper = false;
                backBumper = false;
                frontArmor = false;
                backArmor = true;
                spoiler = false;
                suspension = false;
                motor = false;
                back = false;
                skin = false;
                if (PlayerPrefs.GetInt("BackArmor", 0) == 0)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    ugBackArmor1.SetActive(true);
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
                else if (PlayerPrefs.GetInt("BackArmor", 0) == 1)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("BackArmor", 0) == 2)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("BackArmor", 0) == 3)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = false;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                break;
            case 5:
                frontBumper = false;
                backBumper = false;
                frontArmor = false;
                backArmor = false;
                spoiler = true;
                suspension = false;
                motor = false;
                back = false;
                skin = false;
                if (PlayerPrefs.GetInt("Spoiler", 0) == 0)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    ugSpoiler1.SetActive(true);
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
                else if (PlayerPrefs.GetInt("Spoiler", 0) == 1)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Spoiler", 0) == 2)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Spoiler", 0) == 3)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = false;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                break;
            case 6:
                frontBumper = false;
                backBumper = false;
                frontArmor = false;
                backArmor = false;
                spoiler = false;
                suspension = true;
                motor = false;
                back = false;
                skin = false;
                if (PlayerPrefs.GetInt("Suspension", 0) == 0)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    ugSuspension1.SetActive(true);
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
                else if (PlayerPrefs.GetInt("Suspension", 0) == 1)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Suspension", 0) == 2)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Suspension", 0) == 3)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = false;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                break;
            case 7:
                frontBumper = false;
                backBumper = false;
                frontArmor = false;
                backArmor = false;
                spoiler = false;
                suspension = false;
                motor = true;
                back = false;
                skin = false;
                if (PlayerPrefs.GetInt("Motor", 0) == 0)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    ugMotor1.SetActive(true);
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
                else if (PlayerPrefs.GetInt("Motor", 0) == 1)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Motor", 0) == 2)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Motor", 0) == 3)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = false;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                break;
            case 8:
                frontBumper = false;
                backBumper = false;
                frontArmor = false;
                backArmor = false;
                spoiler = false;
                suspension = false;
                motor = false;
                back = true;
                skin = false;
                if (PlayerPrefs.GetInt("Back", 0) == 0)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    ugBack1.SetActive(true);
                    price = 5000;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = buySprite;
                    coinText.text = price.ToString();
                    buyButton.interactable = true;
                }
                else if (PlayerPrefs.GetInt("Back", 0) == 1)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Back", 0) == 2)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = true;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Back", 0) == 3)
                {
                    prevToolButton.interactable = true;
                    nextToolButton.interactable = false;
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                break;
            case 9:
                frontBumper = false;
                backBumper = false;
                frontArmor = false;
                backArmor = false;
                spoiler = false;
                suspension = false;
                motor = false;
                back = false;
                skin = true;

                prevToolButton.interactable = true;
                nextToolButton.interactable = true;
                // The skin cursor starts at the worn body; that body shows "Owned", and buy stays
                // disabled from the line above the switch.
                currentbody = PlayerPrefs.GetInt("Skin", 0);
                if (PlayerPrefs.GetInt("Skin", 0) == 0)
                {
                    price = 0;
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                    coinText.text = "Owned";
                    buyButton.interactable = false;
                }
                else if (PlayerPrefs.GetInt("Skin", 0) == 1)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Skin", 0) == 2)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Skin", 0) == 3)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Skin", 0) == 4)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Skin", 0) == 5)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Skin", 0) == 6)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Skin", 0) == 7)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Skin", 0) == 8)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                else if (PlayerPrefs.GetInt("Skin", 0) == 9)
                {
                    price = 0;
                    coinText.text = "Owned";
                    buyButton.gameObject.GetComponent<UnityEngine.UI.Image>().sprite = ownedSprite;
                }
                break;
        }
    }
    /// <summary>
    /// Loads saved state at startup: owned flags from each level key equal to 1, the stat sliders,
    /// music, sound, controls and quality, the unlocked map count and the coin balance. A missing
    /// key reads as 0, so a level never bought stays false.
    /// </summary>
    void CheckExtras()
    {
        if (PlayerPrefs.GetInt("FrontBumper1") == 1)
        {
            frontBumper1 = true;
        }
        if (PlayerPrefs.GetInt("FrontBumper2") == 1)
        {
            frontBumper2 = true;
        }
        if (PlayerPrefs.GetInt("FrontBumper3") == 1)
        {
            frontBumper3 = true;
        }
        if (PlayerPrefs.GetInt("BackBumper1") == 1)
        {
            backBumper1 = true;
        }
        if (PlayerPrefs.GetInt("BackBumper2") == 1)
        {
            backBumper2 = true;
        }
        if (PlayerPrefs.GetInt("BackBumper3") == 1)
        {
            backBumper3 = true;
        }
        if (PlayerPrefs.GetInt("FrontArmor1") == 1)
        {
            frontArmor1 = true;
        }
        if (PlayerPrefs.GetInt("FrontArmor2") == 1)
        {
            frontArmor2 = true;
        }
        if (PlayerPrefs.GetInt("FrontArmor3") == 1)
        {
            frontArmor3 = true;
        }
        if (PlayerPrefs.GetInt("BackArmor1") == 1)
        {
            backArmor1 = true;
        }
        if (PlayerPrefs.GetInt("BackArmor2") == 1)
        {
            backArmor2 = true;
        }
        if (PlayerPrefs.GetInt("BackArmor3") == 1)
        {
            backArmor3 = true;
        }
        if (PlayerPrefs.GetInt("Motor1") == 1)
        {
            motor1 = true;
        }
        if (PlayerPrefs.GetInt("Motor2") == 1)
        {
            motor2 = true;
        }
        if (PlayerPrefs.GetInt("Motor3") == 1)
        {
            motor3 = true;
        }
        if (PlayerPrefs.GetInt("Spoiler1") == 1)
        {
            spoiler1 = true;
        }
        if (PlayerPrefs.GetInt("Spoiler2") == 1)
        {
            spoiler2 = true;
        }
        if (PlayerPrefs.GetInt("Spoiler3") == 1)
        {
            spoiler3 = true;
        }
        if (PlayerPrefs.GetInt("Suspension1") == 1)
        {
            suspension1 = true;
        }
        if (PlayerPrefs.GetInt("Suspension2") == 1)
        {
            suspension2 = true;
        }
        if (PlayerPrefs.GetInt("Suspension3") == 1)
        {
            suspension3 = true;
        }
        if (PlayerPrefs.GetInt("Back1") == 1)
        {
            back1 = true;
        }
        if (PlayerPrefs.GetInt("Back2") == 1)
        {
            back2 = true;
        }
        if (PlayerPrefs.GetInt("Back3") == 1)
        {
            back3 = true;
        }

        // Restores the stats Play saved; Start calls ResetToMyCar right after, which recomputes
        // them from the equipped parts.
        armorSlider.value = PlayerPrefs.GetInt("armorSlider");
        strengthSlider.value = PlayerPrefs.GetInt("STRslider");
        speedSlider.value = PlayerPrefs.GetInt("speedslider");
        if (PlayerPrefs.GetInt("Music", 0) == 1)
        {
            Camera.main.GetComponent<AudioSource>().Play();
            music.isOn = true;
        }
        else
        {
            Camera.main.GetComponent<AudioSource>().Stop();
            music.isOn = false;
        }
        if (PlayerPrefs.GetInt("Sound", 0) == 1)
        {
            AudioListener.volume = 0;
            sound.isOn = false;
        }
        else
        {
            AudioListener.volume = 1;
            sound.isOn = true;
        }
        // A stored "Control" other than 0 or 1 matches neither branch and leaves both toggles as
        // set in the scene.
        if (PlayerPrefs.GetInt("Control", 0) == 0)
        {
            control1.isOn = true;
            control2.isOn = false;
        }
        else if (PlayerPrefs.GetInt("Control", 0) == 1)
        {
            control1.isOn = false;
            control2.isOn = true;
        }
        // Applies quality through GraphicSettings, which also writes the value back to "Quality".
        GraphicSettings(PlayerPrefs.GetInt("Quality", 1));
        // Replaces the initial unlockedMaps of 6 with the stored count; without a stored count
        // maps 0 and 1 are playable and map 2 is the first for sale.
        unlockedMaps = PlayerPrefs.GetInt("UnlockedMaps", 2);
        // RefreshCoin reads the same balance again and updates the total coin label.
        coin = SIS.DBManager.GetFunds("Coin");
        RefreshCoin();
        
        
    }
}
