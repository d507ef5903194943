/*
 * Runs the menu flow of a game's NGUI interface. It lives on a single object that survives scene
 * loads and moves between containers in a list indexed by the Containers values. Start copies
 * inspector references into static fields for other code to reach. It then waits for the game
 * manager's initialization before filling the labels and picking the opening screen. The
 * game-start, in-game, storage, pause and home paths load levels and switch containers. While a
 * transition runs they lower the shared Statics.GUI_Controllable counter and raise it again
 * afterwards, and Escape is handled only when that counter is zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class GUI_Control : MonoBehaviour
{
    /// <summary>
    /// When true, StartGame, MonsterReady, Storage and Home skip their level loads and set up the
    /// in-game view in the current scene; MonsterReady also leaves the GUI lock untouched.
    /// </summary>
    public bool testingUI = false;
    public int HDresLimit;
    public UIAtlas referenceAtlas;
    public UIPlayTween dimmer;
    /// <summary>
    /// Indexed by casting Containers values to int, so the list order must match that enum.
    /// </summary>
    public List<GameObject> menuContainers = new List<GameObject>();
    /// <summary>
    /// Awake seeds this list with the main menu index.
    /// </summary>
    public List<int> menuIndexSequence = new List<int>();
    public int currentContainerIndex = 1;
    public int switchingToContainerIndex = -1;
    public GameObject backgroundContainer;
    public UILabel rusrLabel;
    public GUI_ButtonEvent rusrYes;
    public GUI_ButtonEvent rusrNo;
    /// <summary>
    /// Set in Start to this object so static code can reach the GUI.
    /// </summary>
    [NonSerialized]
    public static GameObject self;

    public GameObject itemCarousel;
    public GameObject skins_Carousel;
    public GameObject color_1_Carousel;
    public GameObject color_2_Carousel;
    public GameObject color_3_Carousel;
    public GameObject color_Eye_Carousel;
    public GameObject[] acsrsCarousels;
    
    public GameObject storageIcon;
    public ParticleSystem storageParticles;
    public GameObject noCoinsSprt;
    public GameObject noCoinsLbl;
    public GameObject noCoinsDimmer;

    private HideAndSeek hideAndSeek;
    public int guiBugsInRow = 3;
    public float guiBugRelativeSize = 0.8f;
    public float guiBugRowOffset = 0.1f;
    public int hiddenBugsInRow = 20;
    public float hiddenBugRelativeSize = 0.8f;
    public float hiddenBugRowOffset = 0.1f;

    public Transform hiddenBugsHolder;

    private List<GameObject> guiBugLabels = new List<GameObject>();
    private bool cancelBugSorting = false;
    [NonSerialized]
    public static Vector2 guiPlaygroundSize;
    [NonSerialized]
    public static Vector3 pgBottomLeft;
    [NonSerialized]
    public static Vector3 pgBottomRight;
    [NonSerialized]
    public static Vector3 pgTopLeft;
    [NonSerialized]
    public static Vector3 pgTopRight;

    public GUI_CoinGainEffect coinGainEffect;

    public GameObject finishedScoreParent;
    public GUI_Star[] finishedStars;
    public UILabel caughtBugsLabel;
    public GUI_TimeCounter timeCounter;
    public GUI_BestScore bestScore;
    public GameObject caughtBugsSpawner;
    public Transform storageAtFinished;
    public GameObject[] finishButtons;
    public Transform finishedPanel;
    public float awardedBugRelativeSize;
    public GameObject[] bugRejectersFinished;

    public Transform guiBugsLookAt;
    public Transform guiBugsHolder;
    /// <summary>
    /// Holder y position recorded in Storage after the scroll view is reset.
    /// </summary>
    float bugsHolderOriginalPos;
    public GameObject bugScrollView;
    public UIScrollBar bugScrollBar;
    public GameObject noComboLbl;
    public Transform bugsLimitTop;
    public Transform bugsLimitBottom;
    public float storageClearingSpeed = 2;
    public GameObject bugCell;
    public GameObject bugTransformer;
    public GameObject bugCoin;
    public Material bugCoinMtl;
    public Material bugCoinActiveMtl;
    public Material realCoinMtl;
    public Material bugGemMtl;
    public Material bugGemActiveMtl;
    public Material realGemMtl;
    public int bugCoinValue = 100;
    public GameObject storageItemPrefab;
    public UILabel clearanceCoinsLbl;
    public UILabel clearanceGemsLbl;
    public GameObject clearanceGemIcon;
    public GameObject clearLabel;

    public GameObject discoStuff;

    
    public List<GameObject> guiBugs = new List<GameObject>();
    
    public List<GameObject> guiBugCells = new List<GameObject>();
    public List<GameObject> guiBugCoins = new List<GameObject>();
    public List<GameObject> guiBugActiveCoins = new List<GameObject>();
    public List<GameObject> hiddenBugCells = new List<GameObject>();

    public List<CoinRow> coinRows = new List<CoinRow>();
    public List<CoinRow> activeCoinRows = new List<CoinRow>();
    public List<Column> columns = new List<Column>();

    [NonSerialized]
    public static Material bugCaughtMtl;
    [NonSerialized]
    public static Material bugEscapedMtl;
    [NonSerialized]
    public static string quality = "Undefined";
    [NonSerialized]
    public static string resDef = string.Empty;
    public UILabel storageLblAtFinished;
    public UILabel storageLblAtMainMenu;
    public UILabel storageLblAtInGame;
    public UILabel coinLabel;
    public UILabel coinLabelFv;
    public UILabel coinLabelIngame;
    [NonSerialized]
    public static UILabel coinLabelStatic;
    [NonSerialized]
    public static UILabel coinLabelFvStatic;
    [NonSerialized]
    public static UILabel coinLabelIngameStatic;
    public UILabel gemsLabel;
    public UILabel gemsLabelIngame;
    [NonSerialized]
    public static UILabel gemsLabelStatic;
    [NonSerialized]
    public static UILabel gemsLabelIngameStatic;

    public GameObject monster_2_priceGo;
    public GameObject monster_3_priceGo;
    public GameObject monster_4_priceGo;
    public GameObject monster_5_priceGo;
    public GameObject monster_6_priceGo;
    public GameObject monster_2_UnlockedImg;
    public GameObject monster_3_UnlockedImg;
    public GameObject monster_4_UnlockedImg;
    public GameObject monster_5_UnlockedImg;
    public GameObject monster_6_UnlockedImg;
    public GUI_MonsterBtnTex[] monsterSelectBtns;
    public GUI_QualitySwitch qualitySwitch;
    public GameObject tutorialLbl;
    public GUI_AllTutorials tutorialSwitch;
    public GameObject tutorialHand;
    public GUI_TutorialCircle bugTutHand;
    public GameObject storageBugTut;
    public GameObject storageTutHand;
    private bool justCleared = false;
    private bool level1WasLoaded = false;
    private bool gameSecondsTimerActive = false;
    public UIFont nguiQuantico;

    Dictionary<string, object> dummyDic = new Dictionary<string, object>();

    private int acsrsCarouselIdx = 0;

    /// <summary>
    /// Counts consecutive gem store openings when ctEnabled; the other menu entries reset it to
    /// zero.
    /// </summary>
    int ctCnt = 0;
    public bool ctEnabled;
    private bool pauseFinishMenu = false;

    public List<GameObject> scheduledBombs = new List<GameObject>();
    bool collectingBugs;
    int numberOfBugsCollected;
    bool doExpectWechatAdShare = false;
    [NonSerialized]
    public static bool wcInstalled = false;
    [NonSerialized]
    public static bool doExpectPhotoshare = false;
    bool expectWandouijaAward = false;
    public Camera nGuiCam_;
    [NonSerialized]
    public static Camera nGuiCam;

    public Texture2D guiStorageBackgroundTexture;

    public string orderIdString = "0000001";
    bool shownWdjInterstitial = false;

    public virtual void OnLevelWasLoaded(int loadedLevel)
    {
        // Storage clears level1WasLoaded before loading level 1 and then waits for this to set it
        // again.
        if (loadedLevel == 1)
            level1WasLoaded = true;
    }

    public virtual void Awake()
    {
        // Keeps the GUI alive across the Application.LoadLevel calls in StartGame, Storage and
        // Home.
        DontDestroyOnLoad(this.gameObject);
        // Stays false until the end of Start marks the GUI ready.
        Statics.finishedGuiSetup = false;
        currentContainerIndex = (int)Containers.MainMenu;
        menuIndexSequence.Add((int)Containers.MainMenu);
        SetAtlas();

        WOMPlugin.IntializeAdsSDK("YOUR_APP_ID", "YOUR_APP_KEY", "YOUR_APP_SECRET");
    }

    public virtual IEnumerator Start()
    {
        // Lowers the shared counter so Update ignores Escape until the matching increment at the
        // end of setup.
        Statics.GUI_Controllable--;
        self = gameObject;
        // Must be set before SetGuiPlaygroundSize, which projects the screen corners through this
        // camera.
        nGuiCam = nGuiCam_;
        coinLabelStatic = coinLabel;
        coinLabelFvStatic = coinLabelFv;
        coinLabelIngameStatic = coinLabelIngame;
        gemsLabelStatic = gemsLabel;
        gemsLabelIngameStatic = gemsLabelIngame;

        GameObject.Find("Focuser").SetActive(false);
        SetGuiPlaygroundSize();
        yield return new WaitForSeconds(1);

        // Waits until the game manager reports initialization done, so the labels below read
        // loaded stats.
        while (UberManager.initialization)
            yield return null;
        UpdateCoinLabel();
        UpdateGemsLabel();
        UpdateStorageLabels();

        if (quality == "Undefined")
            qualitySwitch.gameObject.SetActive(false);
        else
            qualitySwitch.gameObject.SetActive(true);
       
        dimmer.Play(true);
        UberManager.SetMusicAndSfx();

        if (UberManager.buildInfo.rate)
            menuContainers[(int)Containers.MainMenu].transform.Find("Panel_MainMenu/Btn_Rate").gameObject.SetActive(true);
        else
            menuContainers[(int)Containers.MainMenu].transform.Find("Panel_MainMenu/Btn_Rate").gameObject.SetActive(false);
        
        menuContainers[currentContainerIndex].SetActive(true);
        var firstTweener = (UIPlayTween)menuContainers[currentContainerIndex].GetComponent(typeof(UIPlayTween));
        // The intro tween of the opening container plays only if no rating prompt has been shown;
        // it uses tween group 5, includes children and never disables the container when done.
        if (!Statics.promptedRating)
        {
            firstTweener.enabled = true;
            firstTweener.tweenGroup = 5;
            firstTweener.includeChildren = true;
            firstTweener.disableWhenFinished = AnimationOrTween.DisableCondition.DoNotDisable;
            firstTweener.Play(true);
        }

        // Loaded once into statics that other code can use for the bug caught and escaped
        // indicators.
        bugCaughtMtl = (Material)Resources.Load("BugCaughtIndicator");
        bugEscapedMtl = (Material)Resources.Load("BugEscapedIndicator");

        DeactivateTutorialAtStart();

        Statics.GUI_Controllable++;
        Statics.finishedGuiSetup = true;

        // At most one branch runs: a pending award for the first stat pair, a pending award for
        // the second pair, or otherwise an interstitial attempt.
        if (UberManager.stats[(int)Stat.didGetKamcordGems] == 0 && UberManager.stats[(int)Stat.didShareKamcord] == 1)
            ShowKamcordGemsAward();
        else if (UberManager.stats[(int)Stat.didGetFbLikeGems] == 0 && UberManager.stats[(int)Stat.didLikeFB] == 1)
        {
            // Keeps Escape locked while the gem store opens and the award is granted; both flags
            // are set before the gems are given so the award is not repeated on a later Start.
            Statics.GUI_Controllable--;
            yield return StartCoroutine(SwitchContainers((int)Containers.GemStore, 1));
            UberManager.stats[(int)Stat.didLikeFB] = 1;
            UberManager.stats[(int)Stat.didGetFbLikeGems] = 1;
            AwardGems(UberManager.fbLikeAward);
            Statics.GUI_Controllable++;
            menuContainers[(int)Containers.GemStore].SendMessage("ShowGotGems", UberManager.fbLikeAward);
        }
        else
            TryInterstitial();
        // Started without waiting, so the dimmer fades while the chosen screen is shown.
        StartCoroutine(DeactivateDimmer());

        dummyDic.Add("event", "success");
    }

    public IEnumerator DeactivateDimmer()
    {
        // Counts one second with NGUI's RealTime so the fade still ends when Time.timeScale is 0.
        float timer = 1;
        while (timer > 0)
        {
            timer -= RealTime.deltaTime;
            yield return null;
        }    
        dimmer.gameObject.SetActive(false);
    }

    public void SetGuiPlaygroundSize()
    {
        float width, height;
        
        width = Screen.width;
        height = Screen.height;

        // Projects the four screen corners through the GUI camera; if bottom-left maps to (-1.5,
        // -1) and top-right to (1.5, 1), guiPlaygroundSize becomes (3, 2).
        pgBottomLeft = nGuiCam.ScreenToWorldPoint(Vector3.zero);
        pgBottomRight = nGuiCam.ScreenToWorldPoint(new Vector3(width, 0, 0));
        pgTopLeft = nGuiCam.ScreenToWorldPoint(new Vector3(0, height, 0));
        pgTopRight = nGuiCam.ScreenToWorldPoint(new Vector3(width, height, 0));

        guiPlaygroundSize.x = pgTopRight.x - pgBottomLeft.x;
        guiPlaygroundSize.y = pgTopRight.y - pgBottomLeft.y;
    }


    public virtual void Update()
    {
        // Uses scaled time, so play time stops counting while Pause holds timeScale at 0.
        if (gameSecondsTimerActive)
            Statics.secondsPlayed += Time.deltaTime;
        // Back runs only when no transition holds the GUI lock, and input is broken first so a
        // touch in progress does not carry into the previous menu.
        if (Input.GetKeyDown(KeyCode.Escape) && Statics.GUI_Controllable == 0)
        {
            ((InputController)gameObject.GetComponent(typeof(InputController))).BreakInput();
            StartCoroutine(Back());
        }

        if (Input.GetKeyDown(KeyCode.P))
            NeekoPhotoshoot();
    }

    public virtual IEnumerator StartGame()
    {
        // Keeps the screen awake during play; Pause returns it to the system setting.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Statics.GUI_Controllable--;
        // Resets the per-run play time and catch counters before the new run.
        Statics.secondsPlayed = 0;
        UberManager.caughtInPlaythroughNo = 0;
        UberManager.caughtInPlaythrough.Clear();

        // The loading container is fully shown before the owned items are set and the level
        // starts.
        yield return StartCoroutine(SwitchContainers((int)Containers.Loading,1));
        ((GUI_Carousel)itemCarousel.GetComponent(typeof(GUI_Carousel))).SetOwnedItems();

        // In testing mode the in-game setup that MonsterReady does after a level load happens here
        // after three seconds, without loading a scene.
        if (testingUI)
        {
            yield return new WaitForSeconds(3);
            yield return StartCoroutine(SwitchContainers((int)Containers.InGame,1));
            ((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetLoadedMonster();
            ((HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek))).SetBugs();
            StopInGameConfetti();
            StartCoroutine(SetHiddenGuiBugs());
            StartCoroutine(SetCustomizationCarousels());
        }
        else
        {
            ((InputController)gameObject.GetComponent(typeof(InputController))).BreakInput();
            Application.LoadLevel(2);
        }

        // Releases the lock taken at the top and starts the play-time timer.
        Statics.GUI_Controllable++;
        gameSecondsTimerActive = true;

        // Closes the customization or accessory menu if either was left open.
        if (Statics.inCustomizationMenu)
            ToggleCustomizationMenu();
        if (Statics.inAcsrMenu)
            ToggleAcsrMenu();

        if (UberManager.stats[(int)Stat.everSeenNeekoCarouselTutorial] == 0)
            UberManager.stats[(int)Stat.everSeenNeekoCarouselTutorial] = 1;
    }

    public virtual IEnumerator MonsterReady()
    {
        // Cached for the rest of the run; the storage icon is handed to it below.
        hideAndSeek = (HideAndSeek)GameObject.Find("__Gameplay").GetComponent(typeof(HideAndSeek));

        if (!testingUI)
            Statics.GUI_Controllable--;
        // With no quality chosen, the quality check container is shown and the check is started
        // without being awaited; RemoveQualityMenu then brings up the in-game view.
        if (!testingUI && quality == "Undefined")
        {
            StartCoroutine(SwitchContainers((int)Containers.QualityCheck,1));
            StartCoroutine(((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).CheckQuality());
        } 
        else if (!testingUI)
        {
            ((UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager))).SetLoadedMonster();
            hideAndSeek.SetBugs();
            // Waits one second of real time after the monster and bugs are set before switching to
            // the in-game view.
            float timer = 1;
            while (timer > 0)
            {
                timer -= RealTime.deltaTime;
                yield return null;
            }    

            yield return StartCoroutine(SwitchContainers((int)Containers.InGame,1));
            StopInGameConfetti();
            StartCoroutine(SetHiddenGuiBugs());
            StartCoroutine(SetCustomizationCarousels());
        }

        // Tutorial state picks the hand setup: with the scripted tutorial unseen the hand's parent
        // is hidden; with only the normal tutorial unseen it is hidden and ForceTutorial starts;
        // otherwise the parent shows only for monster 1 and the hand only until the tutorial has
        // been clicked.
        if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
            tutorialHand.transform.parent.gameObject.SetActive(false);
        else if (UberManager.stats[(int)Stat.everSeenTutorial] == 0)
        {
            tutorialHand.transform.parent.gameObject.SetActive(false);
            StartCoroutine(ForceTutorial());
        }
        else
        {
            if(UberManager.loadedMonster == 1)
                tutorialHand.transform.parent.gameObject.SetActive(true);
            DeactivateTutorialAtStart();
            if (UberManager.stats[(int)Stat.everClickedTutorial] == 0)
                tutorialHand.SetActive(true);
            else
                tutorialHand.SetActive(false);
        }

        hideAndSeek.storageIcon = storageIcon;

        // Re-enables the main camera that Storage turns off.
        if (Camera.main)
            Camera.main.enabled = true;

        UberManager.bugsLookAt = Camera.main.transform;
        UberManager.caughtInPlaythroughNo = 0;

        if (!testingUI)
            Statics.GUI_Controllable++;
    }

    public virtual IEnumerator RemoveQualityMenu()
    {
        // Same in-game switch and setup as the end of MonsterReady, used once the quality check
        // container is done.
        yield return StartCoroutine(SwitchContainers((int)Containers.InGame,1));
        StopInGameConfetti();
        StartCoroutine(SetHiddenGuiBugs());
        StartCoroutine(SetCustomizationCarousels());
    }

    // Changes form customization (Menu setuped menu)
    public virtual IEnumerator ResetToLastOwnedCustomizations()
    {
        // Every carousel goes back to the loaded monster's saved choice, which also puts the owned
        // skin, colours and accessories back on the monster.
        yield return StartCoroutine(PositionCustomizationCarousels());
        // Saves stats once every carousel has been put back.
        UberManager.SaveStats();
    }

    // Changes to Settings (Menu setuped menu)
    public virtual void Settings()
    {
        ctCnt = 0;
        StartCoroutine(SwitchContainers((int)Containers.Settings,1));
    }

    // Changes to monsters menu (Menu setuped menu)
    public virtual void Monsters()
    {
        ctCnt = 0;
        StartCoroutine(SwitchContainers((int)Containers.Monsters,1));
    }

    // Changes to pause menu (Menu setuped menu)
    public virtual IEnumerator Pause()
    {
        ctCnt = 0;
        PauseKamcord();
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        // Pairs with the canControl increment in Home.
        Statics.canControl--;
        yield return StartCoroutine(SwitchContainers((int)Containers.Pause,1));
        // Time freezes only after the switch to the pause container has completed.
        Time.timeScale = 0;
        SoundManager.Pause();
        PauseNeekoDiscoDance();
    }

    // Changes to gem store (Menu setuped menu)
    public virtual IEnumerator GemstoreMenu()
    {
        // When ctEnabled, the sixth opening in a row without visiting a menu that resets ctCnt
        // grants 5000 gems and 500000 coins; the counter is not reset here, so openings after the
        // sixth grant nothing.
        if (ctEnabled)
        {
            ctCnt++;
            if (ctCnt == 6)
            {
                AwardGems(5000);
                AwardCoins(500000);
            }
        }
        yield return StartCoroutine(SwitchContainers((int)Containers.GemStore,1));
    }

    // Changes to coin store (Menu setuped menu)
    public virtual IEnumerator CoinstoreMenu()
    {
        ctCnt = 0;
        yield return StartCoroutine(SwitchContainers((int)Containers.CoinStore,1));
    }

    public virtual IEnumerator ItemStoreMenu()
    {
        ctCnt = 0;
        yield return StartCoroutine(SwitchContainers((int)Containers.ItemStore, 1));
    }

    // Changes to storage
    public virtual IEnumerator Storage()
    {
        ctCnt = 0;
        Debug.Log("enter storage");
        justCleared = false;
        // Resets the collected count and the main light before any early exit below.
        UberManager.numberOfBugsCollected = 0;

        UberManager uberManager = (UberManager)GameObject.Find("__UberManager").GetComponent(typeof(UberManager));
        uberManager.mainLight.intensity = uberManager.mainLightDefaultIntensity;
        uberManager.mainLight.color = Color.white;

        // Until the scripted tutorial has been seen, storage does not open; each visible storage
        // label is told to show its check-back-later message instead.
        if (UberManager.stats[(int)Stat.everSeenScriptedTutorial] == 0)
        {
            if (storageLblAtFinished.gameObject.activeInHierarchy)
                storageLblAtFinished.gameObject.SendMessage("CheckBackLater");
            if (storageLblAtMainMenu.gameObject.activeInHierarchy)
                storageLblAtMainMenu.gameObject.SendMessage("CheckBackLater");
            if (storageLblAtInGame.gameObject.activeInHierarchy)
                storageLblAtInGame.gameObject.SendMessage("CheckBackLater");
            yield break;
        }

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        storageBugTut.SetActive(false);
        noComboLbl.SetActive(false);

        // Coming from the finished screen: the award animation is told to stop and two frames pass
        // so it can react before level 1 is loaded.
        if (currentContainerIndex == (int)Containers.Finished)
        {
            Statics.GUI_Controllable--;
            Statics.stopAwardBugsAnim = true;
            yield return null;
            yield return null;
            Statics.canControl++;

            if (Statics.scriptedTutorialActive)
            {
                storageTutHand.SetActive(false);
                Statics.scriptedTutorialActive = false;
            }

            if (!testingUI)
            {
                GameObject.Find("_Lights").transform.parent = null;
                // Cleared first so only the load started here can end the wait below.
                level1WasLoaded = false;
                Application.LoadLevel(1);
                while (!level1WasLoaded)
                    yield return null;
            }

            Statics.GUI_Controllable++;
        }

        ((GUI_Background)menuContainers[(int)Containers.Background].GetComponent(typeof(GUI_Background))).ToStorageBackground();
       
        yield return StartCoroutine(SwitchContainers((int)Containers.Storage,1));
        Statics.stopFullAnimation = true;
        Statics.atBugsMenu = true;

        bugScrollView.GetComponent<UIScrollView>().ResetPosition();
        // Fixed local y limits for the bug list, set after the scroll view is reset.
        int lTop = 259;
        Vector3 tmpPos = bugsLimitTop.localPosition;
        tmpPos.y = lTop;
        bugsLimitTop.localPosition = tmpPos;

        float lBottom = -310.21f;
        Vector3 tmpPos2 = bugsLimitBottom.localPosition;
        tmpPos2.y = lBottom;
        bugsLimitBottom.localPosition = tmpPos2;
        

        bugsHolderOriginalPos = guiBugsHolder.position.y;

        // The 3D camera stops rendering while storage is open; MonsterReady enables it again.
        if (Camera.main)
            Camera.main.enabled = false;

        ((InputController)gameObject.GetComponent(typeof(InputController))).scrollCollider.enabled = false;
        ((InputController)gameObject.GetComponent(typeof(InputController))).scrollCollider.enabled = true;

        // The bugs must be in place before the combination check below can look at them.
        yield return StartCoroutine(SetGuiBugs());

        if (UberManager.stats[(int)Stat.everSeenStorageTutorial] == 0)
        {
            storageBugTut.SetActive(true);
            Statics.bugTutActive = true;
        }
            
        // The check runs only when there is at least one bug; if no combination exists, the
        // no-combo message is shown.
        if (guiBugs.Count > 0)
        {
            bool combinationPossible = CheckCombinations();
            
            if (!combinationPossible)           
                ShowNoCombo();
        }
    }

    // Changes to main menu
    public virtual IEnumerator Home()
    {
        ctCnt = 0;
        Statics.stopFullAnimation = true;

        // Stops x-ray only when the flag is set and the monster controller object exists in the
        // scene.
        if (Statics.xRayTrue)
        {
            GameObject monsterControllerGo = GameObject.Find("__MonsterController");
            if (monsterControllerGo)
                ((MonsterController)monsterControllerGo.GetComponent(typeof(MonsterController))).StopXray();
        }

        // Holds the GUI lock for one frame.
        Statics.GUI_Controllable--;
        yield return null;
        Statics.GUI_Controllable++;

        // Undoes the freeze set by Pause.
        Time.timeScale = 1;
        ForceFinishKamcord();

        // Leaving the finished screen tells its award animation to stop.
        if (currentContainerIndex  == (int)Containers.Finished)
            Statics.stopAwardBugsAnim = true;

        GameObject.Find("_Lights").transform.parent = null;
        noCoinsSprt.SetActive(false);
        noCoinsDimmer.SetActive(false);
        SwitchGuiViewToNone();

        GameObject gameplayObj = GameObject.Find("__Gameplay");
        if(gameplayObj)
            ((TutorialManager)GameObject.Find("__Gameplay").GetComponent(typeof(TutorialManager))).ResetTutorialIcons();

        if (Statics.scriptedTutorialActive)
        {
            storageTutHand.SetActive(false);
            Statics.scriptedTutorialActive = false;
        }

        UberManager.SaveStats();
        // Pairs with the canControl decrement in Pause.
        Statics.canControl++;
        DeleteHiddenGuiBugs();

        if(!testingUI)
            Application.LoadLevel(1);

        // Home always returns with monster 1 loaded.
        UberManager.loadedMonster = 1;

        UpdateStorageLabels();

        yield return StartCoroutine(SwitchContainers((int)Containers.MainMenu,1));
        
        if (typeof(SoundManager) != null)
            SoundManager.UnPause();

        StopNeekoDiscoDancingConsequences();

        if(quality == "Undefined")
            qualitySwitch.gameObject.SetActive(false);
        else
            qualitySwitch.gameObject.SetActive(true);

        // The rating prompt needs every condition: a clear during this storage visit, more than
        // one total clear after rounding, no rating for this version, rating allowed by the build
        // and no age protection.
        if (justCleared)
        {
            if (Mathf.Round(UberManager.stats[(int)Stat.totalClearedTimes]) > 1)
                if (!UniRate.Instance.ratedThisVersion)
                    if (UberManager.buildInfo.rate)
                        if (!UberManager.buildInfo.ageProtection)
                            UniRate.Instance.PromptIfNetworkAvailable();
        }

        // Cleared so the prompt is considered at most once per clear.
        justCleared = false;

        if(GameObject.Find("AdManager"))
            GameObject.Find("AdManager").SendMessage("CheckAvailability");

        TryInterstitial();
    }
}
