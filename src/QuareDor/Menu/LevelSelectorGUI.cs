/*
 * Runs the level selection screen's immediate-mode GUI and its gamepad navigation. It draws a left
 * sidebar with a games-services toggle, gold, diamond and score labels, enemy help or a gift
 * button, and quit, controller-help and settings buttons, plus modal quit and controller-tutorial
 * windows. InitializeValues must run before the first Update or OnGUI, because it fills the marker
 * list, rects, popup and language manager that both use. Update moves focusControlOption and
 * selectedMarkerIndex from pad input, and OnGUI turns focusControlOption into keyboard focus on a
 * named control. Gold, diamonds, level and gift state are written encrypted to config.db, keyed on
 * the encrypted device id.
 */
namespace QuareDor.Menu
{
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using Jalvivio.Security;
    using QuareDor.Api;
    using OnePF;
    using SmartLocalization;
    using strange.extensions.mediation.impl;
    using UnityEngine;

    /// <summary>
    /// Level selector GUI.
    /// </summary>
    public class LevelSelectorGUI : View
    {
        /// <summary>
        /// Pad focus code shared by Update and OnGUI: 3 is the level markers, 2 settings, 1
        /// controller help, 0 quit, -1 sign out, -2 leaderboards, -3 achievements, -4 gift, and -5
        /// or lower the games-services button. Starting at 3 puts the pad on the markers.
        /// </summary>
        private int focusControlOption = 3;
        /// <summary>
        /// Pad choice inside the quit dialog: 0 focuses the button that quits and 1 focuses the
        /// button that closes the dialog. Starting at 1 means a dialog opened by the pad first
        /// highlights staying.
        /// </summary>
        private int quitOptionNum = 1;
        /// <summary>
        /// Started in OnEnable and polled once per Update; every isPressed, isDown and getAnalog
        /// read in this class sees the state from the last poll.
        /// </summary>
        private PadController padC = new PadController();
        /// <summary>
        /// -1 means no score is loaded yet. OnGUI loads the score once for the current level and
        /// sets this back to -1 when no level is selected.
        /// </summary>
        private int displayScore = -1;
        /// <summary>
        /// Reference resolution handed to GUISizer.BeginGUI; every rect in this class is sized from
        /// Screen.width or Screen.height divided by GUISizer.scale.
        /// </summary>
        private float referenceWidth = 1280f;
        private float referenceHeight = 800f;
        /// <summary>
        /// The only SKU queried by billingSupportedEvent and looked up again in
        /// queryInventorySucceededEvent.
        /// </summary>
        private string SKU_GOLDPACK1 = "gold_pack1";
        /// <summary>
        /// Encrypts every value written to config.db, decrypts the giftUsed column and level files,
        /// and encrypts the device id used in WHERE clauses. Those clauses match stored rows only
        /// if Encrypt gives the same text each time for one input.
        /// </summary>
        private AnoCrypt crypt = new AnoCrypt();
        /// <summary>
        /// Parallel to enemyImages: getEnemies fills both in the same sorted order, OnGUI clears
        /// both together, and doHelp reads both at index i.
        /// </summary>
        private List<string> enemies = new List<string>();
        private List<Texture2D> enemyImages = new List<Texture2D>();
        private int selGridIntQ1 = 4;
        private string[] selCaptionsQ1 = new string[] { "Like it", "Neutral", "Hate it" };
        private int selGridIntQ2 = 4;
        private string[] selCaptionsQ2 = new string[] { "Easy", "Normal", "Hard" };
        private int selGridIntQ3 = 4;
        private string[] selCaptionsQ3 = new string[] { "Nice", "Boring", "Terrible" };
        private int selGridIntQ4 = 3;
        private string[] selCaptionsQ4 = new string[] { "Nothing", "$1 or more" };
        /// <summary>
        /// getLanguage and setLanguage on this object hold the language choice that Localize reads
        /// and persists.
        /// </summary>
        private LanguageApi LangApi = new LanguageApi();
        private string ingameLanguage = string.Empty;

        /// <summary>
        /// Public textures are set on the component in the editor. The private textures below are
        /// loaded in InitializeValues, or in OnGUI for exitTitle.
        /// </summary>
        public Texture2D sideBarBackground;
        public Texture2D ratingBackground;
        public Texture2D bush;
        public Texture2D pandaSad;
        public Texture2D pandaSmile;
        public Texture2D settingsButton;
        public Texture2D settingsButtonPressed;
        public Texture2D settingsButtonFocused;
        public Texture2D controllerHelpButton;
        public Texture2D controllerHelpButtonPressed;
        public Texture2D controllerHelpButtonFocused;
        public Texture2D quitButton;
        public Texture2D quitButtonPressed;
        public Texture2D quitButtonFocused;
        public Texture2D cancelButton;
        public Texture2D cancelButtonPressed;
        public Texture2D cancelButtonFocused;
        public Texture2D closeButton;
        public Texture2D closeButtonPressed;
        public Texture2D reallyQuitButton;
        public Texture2D reallyQuitButtonPressed;
        public Texture2D reallyQuitButtonFocused;
        /// <summary>
        /// Loaded again on every OnGUI from the language manager, so the quit dialog title follows
        /// the active language.
        /// </summary>
        private Texture2D exitTitle;
        public Texture2D exitBackground;
        public Texture2D gray;
        public Texture2D everyplayButton;
        public Texture2D everyplayButtonPressed;
        public Texture2D embossedLogo;
        public Texture2D tutorialImageNvidia;
        public Texture2D tutorialImageGeneral;
        public Texture2D inlayBackground;
        public Texture2D gamesSignedIn;
        public Texture2D gamesSignedInPressed;
        public Texture2D gamesSignedInFocused;
        public Texture2D gamesSignedOut;
        public Texture2D gamesSignedOutPressed;
        public Texture2D gamesSignedOutFocused;
        public Texture2D circleSignedIn;
        public Texture2D circleSignedInPressed;
        public Texture2D circleSignedInFocused;
        public Texture2D circleSignedOut;
        public Texture2D circleSignedOutPressed;
        public Texture2D circleSignedOutFocused;
        private Texture2D likeButton;
        private Texture2D likeButtonPressed;
        private Texture2D likeButtonFocused;
        private Texture2D pandaButton;
        private Texture2D coinImage;
        private Texture2D diamondImage;
        private Texture2D trophyImage;
        private Texture2D blast;

        // font for buttons and messagebox
        public Font defaultFont;
        /// <summary>
        /// Font applied to every skin style before drawing. It is set from defaultFont in
        /// InitializeValues and can be replaced by setMBFont.
        /// </summary>
        private Font displayFont;
        /// <summary>
        /// When true, OnGUI draws doDeveloperMenu in the sidebar middle in place of the games
        /// panel, help or logo.
        /// </summary>
        private bool showDeveloperMenu;
        /// <summary>
        /// Sorted once in InitializeValues. A marker's position in this list is its index, and that
        /// index is computed as world * 10 + level.
        /// </summary>
        private List<LevelSelectorView> levelSelectorMarkers;
        /// <summary>
        /// Index into levelSelectorMarkers of the marker the pad controls. Update and
        /// handleControllerInput index the list with it directly, so it must stay within the list's
        /// bounds.
        /// </summary>
        private int selectedMarkerIndex;
        /// <summary>
        /// Upper bound for UP navigation. It is set to the starting index, so the pad cannot move
        /// past the marker reached from commonConfig.levelCompleted.
        /// </summary>
        private int maxMarkerIndex;
        private Vector3 groundCamOffset;
        private Vector3 camTarget;
        /// <summary>
        /// Time.time of the last stick or d-pad step. A new step is taken only after more than 0.2
        /// s, so holding a direction moves about five steps a second.
        /// </summary>
        private float scrollTime;
        private int inv_bombs;
        private int inv_speed;
        private int inv_flame;
        private float smileTime;
        private Font font;
        /// <summary>
        /// Settings popup drawn by OnGUI while popupShown is true. It gets its own pad controller
        /// started when the pad opens it.
        /// </summary>
        private PopUpGUI popUp;
        private Rect sidebarRect;
        /// <summary>
        /// Settings popup area: it starts 2.5% of the width right of the 30% sidebar, at 2.5% of
        /// the height, and spans 65% by 95%. quitRect is inset 20 units sideways and 100 units
        /// vertically from it.
        /// </summary>
        private Rect popUpRect;
        private Rect quitRect;
        private Rect tutorialRect;
        /// <summary>
        /// Refreshed every Update as GameWorldLevel.power - 1 and subtracted from each enemy's
        /// blast count in doHelp.
        /// </summary>
        private int currentPowerModifier;
        /// <summary>
        /// Chooses whether the sidebar middle shows the achievements, leaderboards and sign-out
        /// panel. It also changes which values UP and DOWN cycle through.
        /// </summary>
        private bool gamesServicesOpen;
        /// <summary>
        /// Set only by queryInventorySucceededEvent and cleared once the gift is claimed. While
        /// true, the gift button is drawn and focus value -4 can be reached.
        /// </summary>
        private bool enableGift;
        private LanguageManager thisLanguageManager;
        private GoogleAnalyticsV3 googleAnalytics;

        /// <summary>
        /// popupShown, childPopupShown, quitWanted and showControllerHelp together block Escape
        /// handling, pad navigation and automatic focus while any overlay is open.
        /// </summary>
        public bool popupShown { get; set; }

        public bool childPopupShown { get; set; }

        public bool quitWanted { get; set; }

        private bool showControllerHelp { get; set; }

        /// <summary>
        /// Disabled whenever an overlay opens so the scene does not pan under it, and enabled again
        /// when the overlay closes.
        /// </summary>
        public SmoothMousePan cameraMovingScript { get; set; }

        /// <summary>
        /// Injected. It supplies levelCompleted, playerGold, playerDiamonds and the worlds table,
        /// and this class writes the gold and diamond totals back into it.
        /// </summary>
        [Inject]
        public ICommonConfig commonConfig { get; set; }

        [Inject]
        public GlobalUIStatusSignal changeUIStateSignal { get; set; }

        /// <summary>
        /// OpenIABEventManager events are reached through the type, so the handlers stay attached
        /// past this object's life unless OnDestroy removes them.
        /// </summary>
        private void Awake()
        {
            OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        }

        private void OnDestroy()
        {
            OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
            OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        }

        /// <summary>
        /// Runs each time the component is enabled. It may show the rating prompt and restarts the
        /// pad controller.
        /// </summary>
        private void OnEnable()
        {
            UniRate.Instance.TryToPrompt();
            this.padC.Start();
        }

        /// <summary>
        /// Sets up billing, analytics, language, textures, markers and layout; music and sound are
        /// only handed on to the settings popup. The marker list, rects and popup it creates are
        /// used by every later Update and OnGUI.
        /// </summary>
        public void InitializeValues(bool music, bool sound)
        {
            string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
            Options options = new Options();
            // Timeouts are in milliseconds: 20 s for the inventory check and 10 s for store
            // discovery. checkInventory is off, so the inventory is queried from
            // billingSupportedEvent instead.
            options.checkInventoryTimeoutMs = 20000;
            options.discoveryTimeoutMs = 10000;
            options.checkInventory = false;
            options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
            options.prefferedStoreNames = new string[] { OpenIAB_Android.STORE_GOOGLE, OpenIAB_Android.STORE_SAMSUNG, OpenIAB_Android.STORE_AMAZON, OpenIAB_Android.STORE_YANDEX, OpenIAB_iOS.STORE, OpenIAB_WP8.STORE };
            options.storeKeys.Add(OpenIAB_Android.STORE_GOOGLE, key);
            options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
            OpenIAB.init(options);

            // A GameObject tagged GAv3 must exist in the scene; FindGameObjectWithTag returns null
            // otherwise, and the GetComponent call then throws.
            var gav3go = GameObject.FindGameObjectWithTag("GAv3");
            this.googleAnalytics = gav3go.GetComponent<GoogleAnalyticsV3>();

            this.thisLanguageManager = LanguageManager.Instance;

            displayFont = defaultFont;
            // Cleared so that the sidebar starts with the gift and logo view instead of the help
            // for a level.
            GameWorldLevel.currentWorldLevel = string.Empty;
            this.pandaButton = this.pandaSad;
            this.coinImage = (Texture2D)Resources.Load("Menu/coin");
            this.diamondImage = (Texture2D)Resources.Load("Menu/diamond");
            this.trophyImage = (Texture2D)Resources.Load("Menu/trophy");
            this.blast = (Texture2D)Resources.Load("Menu/images/helper/bombBlast");
            this.likeButton = (Texture2D)Resources.Load("Menu/buttonFacebook0");
            this.likeButtonPressed = (Texture2D)Resources.Load("Menu/buttonFacebook1");
            this.likeButtonFocused = (Texture2D)Resources.Load("Menu/buttonFacebookFocused");

            // Called here, before the rect math below, which divides the screen size by
            // GUISizer.scale.
            GUISizer.BeginGUI(this.referenceWidth, this.referenceHeight, false);
            this.cameraMovingScript = Camera.main.GetComponent<SmoothMousePan>();

            this.levelSelectorMarkers = new List<LevelSelectorView>(FindObjectsOfType<LevelSelectorView>());
            // Sort uses LevelSelectorView's own ordering. That order decides which marker each
            // index from levelCompleted points at.
            this.levelSelectorMarkers.Sort();

            // levelCompleted is read as "world-level". Example: "2-3" gives 2 * 10 + 3 = 23, while
            // the special value "1-0" uses the default {"0","9"} and gives index 9. Both parts
            // must parse as integers and the result must be a valid marker index.
            string[] completed = new string[2] { "0", "9" };
            if (commonConfig.levelCompleted != "1-0")
            {
                completed = commonConfig.levelCompleted.Split(new char[] { '-' });
            }

            this.selectedMarkerIndex = (Convert.ToInt32(completed[0]) * 10) + Convert.ToInt32(completed[1]);
            this.maxMarkerIndex = this.selectedMarkerIndex;

            // Sidebar covers the left 30% of the scaled screen at full height; tutorialRect covers
            // the remaining right 70%.
            this.sidebarRect = new Rect(0, 0, Screen.width / GUISizer.scale * 0.3f, Screen.height / GUISizer.scale);
            this.popUpRect = new Rect(Screen.width / GUISizer.scale * 0.3f + (Screen.width / GUISizer.scale * 0.025f), Screen.height / GUISizer.scale * 0.025f, (Screen.width / GUISizer.scale * 0.65f), Screen.height / GUISizer.scale * 0.95f);
            this.quitRect = new Rect(this.popUpRect.x + 20, this.popUpRect.y + 100, this.popUpRect.width - 40, this.popUpRect.height - 200);
            this.tutorialRect = new Rect(Screen.width / GUISizer.scale * 0.3f, 0, Screen.width / GUISizer.scale * 0.7f, Screen.height / GUISizer.scale);
            this.popUp = new PopUpGUI(PopUpType.SETTINGS, this, this.popUpRect, music, sound);

            // Localize picks the active language first. The language is then switched to English
            // only while the rating prompt texts are read, and switched back, so the prompt is
            // always English while the menu stays localized.
            this.Localize();
            string currentLanguage = this.thisLanguageManager.LoadedLanguage;
            this.thisLanguageManager.ChangeLanguage("en");
            UniRate.Instance.messageTitle = this.thisLanguageManager.GetTextValue("HeroPanda.rateus");
            UniRate.Instance.rateButtonLabel = this.thisLanguageManager.GetTextValue("HeroPanda.rateus");
            UniRate.Instance.message = this.thisLanguageManager.GetTextValue("HeroPanda.rateusdescription");
            UniRate.Instance.remindButtonLabel = this.thisLanguageManager.GetTextValue("HeroPanda.remind");
            UniRate.Instance.cancelButtonLabel = this.thisLanguageManager.GetTextValue("HeroPanda.cancel");
            this.thisLanguageManager.ChangeLanguage(currentLanguage);
        }

        /// <summary>
        /// Runs every frame. Escape opens the quit dialog only when no other overlay is open, then
        /// pad input is handled and the current marker is tinted.
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !this.popupShown && !this.childPopupShown && !this.quitWanted && !this.showControllerHelp)
            {
                this.quitWanted = true;
            }

            // Recomputed every frame, so the help in doHelp follows power changes without
            // reloading the enemies.
            this.currentPowerModifier = GameWorldLevel.power - 1;

            this.padC.Update();
            // Pad input is handled only when a pad is connected, no overlay is open and the
            // focused control is not named TUTORIALOK, which keeps the menu from acting on presses
            // meant for that control.
            if (this.padC.PadCount() > 0 && !this.popupShown && !this.childPopupShown && !this.showControllerHelp && (GUI.GetNameOfFocusedControl().Equals("TUTORIALOK") == false))
            {
                this.handleControllerInput();
                // Green marks the marker the pad controls while focus is on the markers; in every
                // other case the marker is yellow.
                if (this.focusControlOption == 3)
                {
                    this.levelSelectorMarkers[this.selectedMarkerIndex].transform.gameObject.renderer.material.color = Color.green;
                }
                else
                {
                    this.levelSelectorMarkers[this.selectedMarkerIndex].transform.gameObject.renderer.material.color = Color.yellow;
                }
            }
            else
            {
                this.levelSelectorMarkers[this.selectedMarkerIndex].transform.gameObject.renderer.material.color = Color.yellow;
            }
        }

        /// <summary>
        /// Turns the left stick, d-pad and A button into focus moves, marker changes and button
        /// actions. The quit dialog, when open, takes all input here instead.
        /// </summary>
        private void handleControllerInput()
        {
            // A stick counts as pushed past 0.5. Left and right also need the vertical value below
            // 0.5, and up and down the horizontal value, so a diagonal push moves nothing.
            float lH = this.padC.getAnalog(ControllerAnalogs.LEFTX);
            float lV = this.padC.getAnalog(ControllerAnalogs.LEFTY);

            if (this.quitWanted)
            {
                // In the quit dialog left selects 0 and right selects 1. Repeated pushes change
                // nothing further, so no time check is needed.
                if ((Mathf.Abs(lV) < 0.5f && lH < -0.5f) || this.padC.isPressed(ControllerButtons.LEFT))
                {
                    if (this.quitOptionNum == 1)
                    {
                        this.quitOptionNum = 0;
                    }
                }
                else if ((Mathf.Abs(lV) < 0.5f && lH > 0.5f) || this.padC.isPressed(ControllerButtons.RIGHT))
                {
                    if (this.quitOptionNum == 0)
                    {
                        this.quitOptionNum = 1;
                    }
                }
                else if (this.padC.isPressed(ControllerButtons.BUTA))
                {
                    if (this.quitOptionNum == 0)
                    {
                        Application.Quit();
                    }

                    if (this.quitOptionNum == 1)
                    {
                        this.toggleColliders(true);
                        this.cameraMovingScript.enabled = true;
                        this.quitWanted = false;
                    }
                }
            }
            else
            {
                // Left and right walk the bottom row 0..3 with the 0.2 s repeat limit. Left stops
                // at 0, so it never enters the negative games-services column.
                if ((Mathf.Abs(lV) < 0.5f && lH < -0.5f) || this.padC.isPressed(ControllerButtons.LEFT))
                {
                    if (this.focusControlOption > 0 && Time.time - this.scrollTime > 0.2f)
                    {
                        this.scrollTime = Time.time;
                        this.focusControlOption--;
                    }
                }
                else if ((Mathf.Abs(lV) < 0.5f && lH > 0.5f) || this.padC.isPressed(ControllerButtons.RIGHT))
                {
                    // Coming from the negative column, a right push jumps straight to 3, the
                    // markers, without the repeat limit.
                    if (this.focusControlOption < 0)
                    {
                        this.focusControlOption = 3;
                    }
                    else if (this.focusControlOption < 3 && Time.time - this.scrollTime > 0.2f)
                    {
                        this.scrollTime = Time.time;
                        this.focusControlOption++;
                    }
                }
                else if (this.padC.isPressed(ControllerButtons.BUTA))
                {
                    // pressed OK
                    if (this.focusControlOption <= -5)
                    {
                        // The games-services button toggles the panel when signed in and otherwise
                        // starts sign-in, the same as a mouse click on it in OnGUI.
                        if (GamesServicesManager.Instance.Authenticated)
                        {
                            this.gamesServicesOpen = !this.gamesServicesOpen;
                        }
                        else
                        {
                            GamesServicesManager.Instance.Authenticate();
                        }
                    }

                    // Claims the gift exactly as the gift button in OnGUI does: 10000 gold, 100
                    // diamonds and giftUsed stored as encrypted "1". These ifs are checked in
                    // order, so setting -5 here cannot also trigger the -5 block above in the same
                    // press.
                    if (this.focusControlOption == -4)
                    {
                        this.setGold(10000);
                        this.setDiamonds(100);
                        string guid = this.crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
                        string giftUsed = this.crypt.Encrypt("1");
                        SqliteDatabase sqlDB = new SqliteDatabase("config.db");
                        string query = "UPDATE `player` SET 'giftUsed' = '" + EscapeSql(giftUsed) + "' WHERE guid = '" + EscapeSql(guid) + "'";
                        sqlDB.ExecuteNonQuery(query);
                        this.enableGift = false;
                        this.focusControlOption = -5;
                    }

                    if (this.focusControlOption == -3)
                    {
                        GamesServicesManager.Instance.ShowAchievementsUI();
                    }

                    if (this.focusControlOption == -2)
                    {
                        GamesServicesManager.Instance.ShowLeaderboardUI();
                    }

                    // Signing out also clears gamesAutoSign in config.db, closes the panel and
                    // moves focus back to the games-services button.
                    if (this.focusControlOption == -1)
                    {
                        GamesServicesManager.Instance.SignOut();
                        SqliteDatabase sqlDB = new SqliteDatabase("config.db");
                        string query = "UPDATE 'settings' SET gamesAutoSign = 0";
                        sqlDB.ExecuteNonQuery(query);
                        this.gamesServicesOpen = false;
                        this.focusControlOption = -5;
                    }

                    if (this.focusControlOption == 0)
                    {
                        this.quitWanted = true;
                    }

                    if (this.focusControlOption == 1)
                    {
                        this.showControllerHelp = true;
                        // Read again, so the help's own check does not take the press that opened it.
                        this.padC.Update();
                    }

                    // Opens the settings popup and starts the popup's own pad controller so it
                    // reads fresh input.
                    if (this.focusControlOption == 2)
                    {
                        this.toggleColliders(false);
                        this.popupShown = true;
                        this.popUp.padC.Start();
                        this.cameraMovingScript.enabled = false;
                    }

                    // Clicks the selected marker. Markers 1 and 2 also open their
                    // MenuTutorialView, and when Open returns true the marker's input is disabled
                    // for that popup.
                    if (this.focusControlOption == 3)
                    {
                        this.levelSelectorMarkers[this.selectedMarkerIndex].performClick();

                        if (this.selectedMarkerIndex == 1)
                        {
                            MenuTutorialView tut = this.levelSelectorMarkers[this.selectedMarkerIndex].gameObject.GetComponent<MenuTutorialView>();
                            if (tut.Open())
                            {
                                this.levelSelectorMarkers[this.selectedMarkerIndex].disableInputForPopup();
                            }
                        }

                        if (this.selectedMarkerIndex == 2)
                        {
                            MenuTutorialView tut = this.levelSelectorMarkers[this.selectedMarkerIndex].gameObject.GetComponent<MenuTutorialView>();
                            if (tut.Open())
                            {
                                this.levelSelectorMarkers[this.selectedMarkerIndex].disableInputForPopup();
                            }
                        }
                    }
                }
                else if ((Mathf.Abs(lH) < 0.5f && lV < -0.5f) || this.padC.isDown(ControllerButtons.UP))
                {
                    if (Time.time - this.scrollTime > 0.2f)
                    {
                        this.scrollTime = Time.time;

                        // On the markers, UP selects the next marker up to maxMarkerIndex and
                        // moves the camera. The marker being left is tinted yellow first, because
                        // Update tints only the new one.
                        if (this.focusControlOption == 3)
                        {
                            if (this.selectedMarkerIndex < this.maxMarkerIndex)
                            {
                                this.levelSelectorMarkers[this.selectedMarkerIndex].transform.gameObject.renderer.material.color = Color.yellow;
                                this.selectedMarkerIndex++;
                                // Recenters on the new marker by changing only the camera's z.
                                // Example: camera z -10 and ground center z 0 give an offset z of
                                // -10, so a marker at z 15 puts the camera at z 5.
                                Vector3 center = this.GetWorldPosAtViewportPoint(0.5f, 0.5f);
                                this.groundCamOffset = Camera.main.transform.position - center;
                                this.camTarget = Camera.main.transform.position;
                                Vector3 camTo = this.levelSelectorMarkers[this.selectedMarkerIndex].transform.position + this.groundCamOffset;
                                this.camTarget.z = camTo.z;
                                Camera.main.transform.position = this.camTarget;
                            }
                        }
                        else if (this.gamesServicesOpen)
                        {
                            if (this.focusControlOption >= 0)
                            {
                                this.focusControlOption = -1;
                            }
                            else if (this.focusControlOption == -1)
                            {
                                this.focusControlOption = -2;
                            }
                            else if (this.focusControlOption == -2)
                            {
                                this.focusControlOption = -3;
                            }
                            else if (this.focusControlOption == -3)
                            {
                                this.focusControlOption = -5;
                            }
                            else if (this.focusControlOption == -4)
                            {
                                this.focusControlOption = -5;
                            }
                        }
                        else
                        {
                            // With the panel closed, UP leaves the bottom row for the gift when
                            // one is available, otherwise for the games-services button, and the
                            // gift leads on to that button.
                            if (this.focusControlOption >= 0)
                            {
                                if (this.enableGift)
                                {
                                    this.focusControlOption = -4;
                                }
                                else
                                {
                                    this.focusControlOption = -5;
                                }
                            }
                            else if (this.focusControlOption == -4)
                            {
                                this.focusControlOption = -5;
                            }
                        }
                    }
                }
                else if ((Mathf.Abs(lH) < 0.5f && lV > 0.5f) || this.padC.isDown(ControllerButtons.DOWN))
                {
                    if (Time.time - this.scrollTime > 0.2f)
                    {
                        this.scrollTime = Time.time;

                        // On the markers, DOWN selects the previous marker, stopping at index 0,
                        // and moves the camera the same way as UP.
                        if (this.focusControlOption == 3)
                        {
                            if (this.selectedMarkerIndex > 0)
                            {
                                this.scrollTime = Time.time;
                                this.levelSelectorMarkers[this.selectedMarkerIndex].transform.gameObject.renderer.material.color = Color.yellow;
                                this.selectedMarkerIndex--;
                                Vector3 center = this.GetWorldPosAtViewportPoint(0.5f, 0.5f);
                                this.groundCamOffset = Camera.main.transform.position - center;
                                this.camTarget = Camera.main.transform.position;
                                Vector3 camTo = this.levelSelectorMarkers[this.selectedMarkerIndex].transform.position + this.groundCamOffset;
                                this.camTarget.z = camTo.z;
                                Camera.main.transform.position = this.camTarget;
                            }
                        }
                        else if (this.gamesServicesOpen)
                        {
                            if (this.focusControlOption <= -5)
                            {
                                this.focusControlOption = -3;
                            }
                            else if (this.focusControlOption == -4)
                            {
                                this.focusControlOption = -3;
                            }
                            else if (this.focusControlOption == -3)
                            {
                                this.focusControlOption = -2;
                            }
                            else if (this.focusControlOption == -2)
                            {
                                this.focusControlOption = -1;
                            }
                            else if (this.focusControlOption == -1)
                            {
                                this.focusControlOption = 1;
                            }
                        }
                        else
                        {
                            if (this.focusControlOption <= -5)
                            {
                                if (this.enableGift)
                                {
                                    this.focusControlOption = -4;
                                }
                                else
                                {
                                    this.focusControlOption = 1;
                                }
                            }
                            else if (this.focusControlOption == -4)
                            {
                                this.focusControlOption = 1;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns where the camera ray through a viewport point meets the ground plane y = 0.
        /// Raycast writes the distance along the ray, and GetPoint turns it into a world position.
        /// </summary>
        private Vector3 GetWorldPosAtViewportPoint(float vx, float vy)
        {
            Ray ray = Camera.main.ViewportPointToRay(new Vector3(vx, vy, 0));
            Plane xz = new Plane(Vector3.up, Vector3.zero);
            float distance;
            xz.Raycast(ray, out distance);
            return ray.GetPoint(distance);
        }

        /// <summary>
        /// Draws the sidebar top to bottom, then the overlays, then applies pad focus, all scaled
        /// between GUISizer.BeginGUI and EndGUI. GUI.skin is shared by every control, so each
        /// button's backgrounds are assigned just before that button is drawn.
        /// </summary>
        private void OnGUI()
        {
            this.exitTitle = (Texture2D)this.thisLanguageManager.GetTexture("HeroPanda.wanttoquit");
            GUISizer.BeginGUI(this.referenceWidth, this.referenceHeight, false);

            // Cleared first so that any control drawn before its own backgrounds are set gets no
            // leftover texture from the previous frame.
            GUI.skin.button.normal.background = null;
            GUI.skin.button.active.background = null;
            GUI.skin.button.focused.background = null;
            GUI.skin.button.hover.background = null;

            GUI.skin.font = displayFont;
            GUI.skin.label.font = displayFont;
            GUI.skin.textArea.font = displayFont;
            GUI.skin.textField.font = displayFont;
            GUI.skin.window.font = displayFont;
            GUI.skin.button.font = displayFont;
            GUI.skin.label.fontSize = 35;
            GUI.skin.button.fontSize = 25;
            GUI.skin.toggle.fontSize = 26;

            RectOffset ro = new RectOffset(0, 0, 0, 0);
            GUI.skin.box.padding = ro;
            GUI.skin.box.margin = ro;
            GUI.skin.box.normal.background = this.sideBarBackground;
            GUI.DrawTexture(this.sidebarRect, this.sideBarBackground);
            GUI.DrawTexture(new Rect(-100, -20, 600, this.sidebarRect.height / 3), this.bush);

            GUILayout.BeginArea(this.sidebarRect);

            // Top row, one fifth of the sidebar high: the games-services button next to the gold,
            // diamond and score labels.
            GUILayout.BeginHorizontal(GUILayout.Height(this.sidebarRect.height / 5));
            GUILayout.FlexibleSpace();
            GUILayout.BeginVertical();
            GUILayout.FlexibleSpace();
            if (GamesServicesManager.Instance.Authenticated)
            {
                GUI.skin.button.normal.background = this.gamesSignedIn;
                GUI.skin.button.active.background = this.gamesSignedInPressed;
                GUI.skin.button.focused.background = this.gamesSignedInFocused;
            }
            else
            {
                GUI.skin.button.normal.background = this.gamesSignedOut;
                GUI.skin.button.active.background = this.gamesSignedOutPressed;
                GUI.skin.button.focused.background = this.gamesSignedOutFocused;
            }

            GUI.SetNextControlName("GoogleGames");
            if (GUILayout.Button(string.Empty, GUILayout.Width(this.sidebarRect.width / 3), GUILayout.Height(this.sidebarRect.width / 3)))
            {
                if (GamesServicesManager.Instance.Authenticated)
                {
                    this.gamesServicesOpen = !this.gamesServicesOpen;
                }
                else
                {
                    GamesServicesManager.Instance.Authenticate();
                }
            }

            GUILayout.FlexibleSpace();
            GUILayout.EndVertical();

            GUILayout.BeginVertical();
                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                GUILayout.Label(new GUIContent(" " + commonConfig.playerGold, this.coinImage, string.Empty), GUILayout.Width(this.sidebarRect.width / 2), GUILayout.Height(50));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                GUILayout.Label(new GUIContent(" " + commonConfig.playerDiamonds, this.diamondImage, string.Empty), GUILayout.Width(this.sidebarRect.width / 2), GUILayout.Height(50));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                // An empty level or "0-0" means no level is selected. The score is read only once
                // per selection and cached in displayScore until the selection clears.
                if (GameWorldLevel.currentWorldLevel != string.Empty && GameWorldLevel.currentWorldLevel != "0-0")
                {
                    if (this.displayScore < 0)
                    {
                        this.displayScore = Score.getScoreForLevel(GameWorldLevel.currentWorldLevel);
                    }

                    GUILayout.BeginHorizontal();
                    GUILayout.FlexibleSpace();
                    GUILayout.Label(new GUIContent(" " + this.displayScore, this.trophyImage, string.Empty), GUILayout.Width(this.sidebarRect.width / 2), GUILayout.Height(50));
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();
                }
                else
                {
                    this.displayScore = -1;
                }

            GUILayout.FlexibleSpace();
            GUILayout.EndVertical();
            GUILayout.FlexibleSpace();

            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();

            // middle part
            GUILayout.BeginHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.BeginVertical();
            // Only one middle view is drawn, in this priority: developer menu, games-services
            // panel, enemy help for the selected level, then gift and logo.
            if (this.showDeveloperMenu)
            {
                this.doDeveloperMenu();
            }
            else if (this.gamesServicesOpen)
            {
                GUIStyle fr = new GUIStyle();
                fr.normal.background = this.inlayBackground;
                GUILayout.BeginArea(new Rect(0f, this.sidebarRect.height * 0.25f, this.sidebarRect.width * 0.9f, this.sidebarRect.height * 0.6f), fr);
                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                GUILayout.BeginVertical();
                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                GUILayout.Label(Social.localUser.image, GUILayout.Width(this.sidebarRect.width * 0.15f), GUILayout.Height(this.sidebarRect.width * 0.15f));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();
                GUILayout.Label(GamesServicesManager.Instance.PlayerName, GUILayout.ExpandWidth(true), GUILayout.Height(this.sidebarRect.height * 0.1f));
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUI.skin.button.normal.background = null;
                GUI.skin.button.active.background = null;
                GUI.skin.button.focused.background = null;

                GUILayout.BeginHorizontal();
                GUILayout.FlexibleSpace();

                // Focus is shown by text color: the button that matches focusControlOption is
                // green and the others white.
                GUI.skin.button.normal.textColor = this.focusControlOption == -3 ? Color.green : Color.white;
                GUI.SetNextControlName("Achievements");
                if (GUILayout.Button("Achievements", GUILayout.Width(this.sidebarRect.width * 0.8f), GUILayout.Height(this.sidebarRect.height * 0.1f)))
                {
                    GamesServicesManager.Instance.ShowAchievementsUI();
                }

                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();

                GUILayout.FlexibleSpace();

                GUI.skin.button.normal.textColor = this.focusControlOption == -2 ? Color.green : Color.white;
                GUI.SetNextControlName("Leaderboards");
                if (GUILayout.Button("Leaderboards", GUILayout.Width(this.sidebarRect.width * 0.8f), GUILayout.Height(this.sidebarRect.height * 0.1f)))
                {
                    GamesServicesManager.Instance.ShowLeaderboardUI();
                }

                GUILayout.FlexibleSpace();

                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();

                GUILayout.FlexibleSpace();

                GUI.skin.button.normal.textColor = this.focusControlOption == -1 ? Color.green : Color.white;
                GUI.SetNextControlName("Signout");
                // Same sign-out steps as the pad's -1 action, but focus is left where it is.
                if (GUILayout.Button("Sign out", GUILayout.Width(this.sidebarRect.width * 0.8f), GUILayout.Height(this.sidebarRect.height * 0.1f)))
                {
                    GamesServicesManager.Instance.SignOut();
                    SqliteDatabase sqlDB = new SqliteDatabase("config.db");
                    string query = "UPDATE 'settings' SET gamesAutoSign = 0";
                    sqlDB.ExecuteNonQuery(query);
                    this.gamesServicesOpen = false;
                }

                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.FlexibleSpace();
                GUILayout.EndVertical();
                GUILayout.FlexibleSpace();
                GUILayout.EndHorizontal();

                GUILayout.EndArea();
            }
            else if (GameWorldLevel.currentWorldLevel != string.Empty && GameWorldLevel.currentWorldLevel != "0-0")
            {
                // Enemies are loaded once for a selected level. The logo branch clears the lists,
                // so the next selected level loads its own enemies.
                if (this.enemies.Count == 0)
                {
                    this.getEnemies();
                }

                this.doHelp();
            }
            else
            {
                if (this.enableGift)
                {
                    GUI.skin.button.normal.background = this.cancelButton;
                    GUI.skin.button.active.background = this.cancelButtonPressed;
                    GUI.skin.button.focused.background = this.cancelButtonFocused;
                    GUILayout.BeginHorizontal();
                    GUILayout.FlexibleSpace();
                    GUI.skin.button.normal.textColor = this.focusControlOption == -4 ? Color.green : Color.white;
                    GUI.SetNextControlName("Gift");
                    // Same gift claim as the pad's -4 action. Focus moves off the gift only when
                    // the pad had it, since the button disappears once enableGift is false.
                    if (GUILayout.Button("Get gift!", GUILayout.Width(this.sidebarRect.width / 2), GUILayout.Height(50)))
                    {
                        this.setGold(10000);
                        this.setDiamonds(100);
                        string guid = this.crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
                        string giftUsed = this.crypt.Encrypt("1");
                        SqliteDatabase sqlDB = new SqliteDatabase("config.db");
                        string query = "UPDATE `player` SET 'giftUsed' = '" + EscapeSql(giftUsed) + "' WHERE guid = '" + EscapeSql(guid) + "'";
                        sqlDB.ExecuteNonQuery(query);
                        this.enableGift = false;
                        if (this.focusControlOption == -4)
                        {
                            this.focusControlOption = -5;
                        }
                    }
                    GUILayout.FlexibleSpace();
                    GUILayout.EndHorizontal();
                }

                GUILayout.Label(this.embossedLogo, GUILayout.Width(this.sidebarRect.width * 0.9f), GUILayout.Height(this.sidebarRect.height * 0.6f));

                if (this.enemies.Count > 0)
                {
                    this.enemies.Clear();
                    this.enemyImages.Clear();
                }
            }

            GUILayout.EndVertical();
            GUILayout.FlexibleSpace();

            GUILayout.EndHorizontal();

            GUILayout.FlexibleSpace();

            // Bottom row: quit, controller help (drawn only when a pad is connected) and settings,
            // 100 by 100 units each.
            GUILayout.BeginHorizontal();
            GUI.skin.button.normal.background = this.quitButton;
            GUI.skin.button.active.background = this.quitButtonPressed;
            GUI.skin.button.focused.background = this.quitButtonFocused;

            GUI.SetNextControlName("QuitButton");
            if (GUILayout.Button(new GUIContent(string.Empty, null, string.Empty), GUILayout.Width(100), GUILayout.Height(100)))
            {
                this.quitWanted = true;
            }

            GUILayout.FlexibleSpace();

            if (this.padC.PadCount() > 0)
            {
                GUI.skin.button.normal.background = this.controllerHelpButton;
                GUI.skin.button.active.background = this.controllerHelpButtonPressed;
                GUI.skin.button.focused.background = this.controllerHelpButtonFocused;

                GUI.SetNextControlName("ControllerHelpButton");
                if (GUILayout.Button(new GUIContent(string.Empty, null, string.Empty), GUILayout.Width(100), GUILayout.Height(100)))
                {
                    this.showControllerHelp = true;
                }
            }

            GUILayout.FlexibleSpace();
            GUI.skin.button.normal.background = this.settingsButton;
            GUI.skin.button.active.background = this.settingsButtonPressed;
            GUI.skin.button.focused.background = this.settingsButtonFocused;

            GUI.SetNextControlName("SettingsButton");
            if (GUILayout.Button(new GUIContent(string.Empty, null, string.Empty), GUILayout.Width(100), GUILayout.Height(100)))
            {
                this.toggleColliders(false);
                this.popupShown = true;
                this.cameraMovingScript.enabled = false;
            }

            GUILayout.FlexibleSpace();

            GUILayout.EndHorizontal();
            GUI.skin.button.normal.background = null;
            GUI.skin.button.active.background = null;

            GUILayout.EndArea();

            if (this.popupShown)
            {
                // Gray full-screen layer behind the overlay, sized from the screen resolution in
                // scaled units.
                GUI.DrawTexture(new Rect(0f, 0f, Screen.currentResolution.width / GUISizer.scale, Screen.currentResolution.height / GUISizer.scale), this.gray);
                this.popUp.OnGUI();
            }

            if (this.quitWanted)
            {
                // Repeated every frame while the dialog is open, so colliders and camera panning
                // stay off even if something else turns them back on.
                this.toggleColliders(false);
                this.cameraMovingScript.enabled = false;

                // Assigning null makes Unity fall back to its built-in skin, so the window
                // backgrounds set next change that skin, not the one the sidebar used.
                GUI.skin = null;
                GUI.skin.window.normal.background = this.exitBackground;
                GUI.skin.window.onNormal.background = this.exitBackground;

                GUI.DrawTexture(new Rect(0f, 0f, Screen.currentResolution.width / GUISizer.scale, Screen.currentResolution.height / GUISizer.scale), this.gray);
                // The returned rect is stored back so the window keeps its position. The
                // controller tutorial uses the same window id 2.
                this.quitRect = GUI.ModalWindow(2, this.quitRect, this.doQuitConfirmationWindow, string.Empty);
            }

            if (this.showControllerHelp)
            {
                this.toggleColliders(false);
                this.cameraMovingScript.enabled = false;

                GUI.skin = null;
                GUI.skin.window.normal.background = this.ratingBackground;
                GUI.skin.window.onNormal.background = this.ratingBackground;

                GUI.DrawTexture(new Rect(0f, 0f, Screen.currentResolution.width / GUISizer.scale, Screen.currentResolution.height / GUISizer.scale), this.gray);
                this.tutorialRect = GUI.ModalWindow(2, this.tutorialRect, this.doControllerTutorial, string.Empty);
            }

            // Focus is set only when no overlay is open; the overlays set their own focus inside
            // their window functions.
            if (!this.popupShown && !this.childPopupShown && !this.quitWanted && !this.showControllerHelp)
            {
                switch (this.focusControlOption)
                {
                    case -4:
                        GUI.FocusControl("Gift");
                        break;

                    case -3:
                        GUI.FocusControl("Achievements");
                        break;

                    case -2:
                        GUI.FocusControl("Leaderboards");
                        break;

                    case -1:
                        GUI.FocusControl("Signout");
                        break;

                    case 0:
                        GUI.FocusControl("QuitButton");
                        break;

                    case 1:
                        GUI.FocusControl("ControllerHelpButton");
                        break;

                    case 2:
                        GUI.FocusControl("SettingsButton");
                        break;

                    // The markers are not a GUI control, so an empty name clears GUI focus
                    // instead.
                    case 3:
                        GUI.FocusControl(string.Empty);
                        break;

                    // Every value of -5 or lower lands here, which is why the pad code can treat
                    // "<= -5" as the games-services button.
                    default:
                        GUI.FocusControl("GoogleGames");
                        break;
                }
            }

            GUISizer.EndGUI();
        }

        /// <summary>
        /// Window function for the quit dialog, called by GUI.ModalWindow. Rects inside are
        /// relative to the window, which is why they scale from quitRect's width and height, not
        /// from the screen.
        /// </summary>
        private void doQuitConfirmationWindow(int windowID)
        {
            // An off-screen 1x1 label named DUMMY_FOCUS gives focus somewhere harmless when no pad
            // is connected.
            GUI.SetNextControlName("DUMMY_FOCUS");
            GUI.skin.font = displayFont;
            GUI.skin.label.font = displayFont;
            GUI.skin.textArea.font = displayFont;
            GUI.skin.textField.font = displayFont;
            GUI.skin.window.font = displayFont;
            GUI.skin.button.font = displayFont;

            GUI.Label(new Rect(-100f, -100f, 1f, 1f), string.Empty);
            GUI.DrawTexture(new Rect(this.quitRect.width * 0.3f, 0, this.quitRect.width * 0.7f, this.quitRect.width * 0.35f), this.exitTitle);

            GUI.skin.button.normal.background = this.reallyQuitButton;
            GUI.skin.button.active.background = this.reallyQuitButtonPressed;
            GUI.skin.button.focused.background = this.reallyQuitButtonFocused;

            GUI.skin.button.fontStyle = FontStyle.Bold;
            GUI.skin.button.fontSize = 36;
            GUI.skin.button.normal.textColor = Color.white;

            // The control named NO shows the localized yes text and quits; the one named OK shows
            // the no text and closes the dialog. quitOptionNum 0 focuses NO and 1 focuses OK.
            GUI.SetNextControlName("NO");
            if (GUI.Button(new Rect(this.quitRect.width * 0.1f, this.quitRect.height * 0.62f, this.quitRect.width * 0.35f, this.quitRect.width * 0.15f), this.thisLanguageManager.GetTextValue("HeroPanda.yes")))
            {
                Application.Quit();
            }

            GUI.skin.button.normal.background = this.cancelButton;
            GUI.skin.button.active.background = this.cancelButtonPressed;
            GUI.skin.button.focused.background = this.cancelButtonFocused;

            GUI.skin.button.fontStyle = FontStyle.Bold;
            GUI.skin.button.fontSize = 36;
            GUI.skin.button.normal.textColor = Color.white;

            GUI.SetNextControlName("OK");
            if (GUI.Button(new Rect(this.quitRect.width * 0.5f, this.quitRect.height * 0.6f, this.quitRect.width * 0.4f, this.quitRect.width * 0.2f), this.thisLanguageManager.GetTextValue("HeroPanda.no")))
            {
                this.toggleColliders(true);
                this.cameraMovingScript.enabled = true;
                this.quitWanted = false;
            }

            if ((this.padC.PadCount() > 0) && (this.quitOptionNum == 0))
            {
                GUI.FocusControl("NO");
            }
            else if ((this.padC.PadCount() > 0) && (this.quitOptionNum == 1))
            {
                GUI.FocusControl("OK");
            }
            else
            {
                GUI.FocusControl("DUMMY_FOCUS");
            }
        }

        /// <summary>
        /// Window function for the controller tutorial. It shows one of two images depending on
        /// whether a pad with the given name is connected, and closes from the OK button, the pad's
        /// A or B button, or releasing Escape.
        /// </summary>
        private void doControllerTutorial(int windowID)
        {
            GUI.SetNextControlName("DUMMY_FOCUS");
            GUI.Label(new Rect(-100f, -100f, 1f, 1f), string.Empty);

            if (this.padC.isNameConnected("NVIDIA"))
            {
                GUI.DrawTexture(new Rect(this.tutorialRect.width * 0.05f, this.tutorialRect.height * 0.1f, this.tutorialRect.width * 0.9f, this.tutorialRect.height * 0.7f), this.tutorialImageNvidia);
            }
            else
            {
                GUI.DrawTexture(new Rect(this.tutorialRect.width * 0.05f, this.tutorialRect.height * 0.1f, this.tutorialRect.width * 0.9f, this.tutorialRect.height * 0.7f), this.tutorialImageGeneral);
            }

            GUI.skin.font = displayFont;
            GUI.skin.label.font = displayFont;
            GUI.skin.textArea.font = displayFont;
            GUI.skin.textField.font = displayFont;
            GUI.skin.window.font = displayFont;
            GUI.skin.button.font = displayFont;

            GUI.skin.button.normal.background = this.cancelButton;
            GUI.skin.button.active.background = this.cancelButtonPressed;
            GUI.skin.button.focused.background = this.cancelButtonFocused;

            GUI.skin.button.fontStyle = FontStyle.Bold;
            GUI.skin.button.fontSize = 36;
            GUI.skin.button.normal.textColor = Color.white;

            GUI.SetNextControlName("OK");
            if (GUI.Button(new Rect(this.tutorialRect.width * 0.4f, this.tutorialRect.height * 0.8f, this.tutorialRect.width * 0.2f, this.tutorialRect.width * 0.09f), "OK"))
            {
                this.toggleColliders(true);
                this.cameraMovingScript.enabled = true;
                this.showControllerHelp = false;
            }

            if (this.padC.PadCount() > 0)
            {
                // Update polled the pad again right after the press that opened this window, so
                // this check does not see that same press.
                if (this.padC.isPressed(ControllerButtons.BUTA) || this.padC.isPressed(ControllerButtons.BUTB) || Input.GetKeyUp(KeyCode.Escape))
                {
                    this.toggleColliders(true);
                    this.cameraMovingScript.enabled = true;
                    this.showControllerHelp = false;
                }
            }

            if (this.padC.PadCount() > 0)
            {
                GUI.FocusControl("OK");
            }
            else
            {
                GUI.FocusControl("DUMMY_FOCUS");
            }
        }

        /// <summary>
        /// Draws buttons that add gold or diamonds, reset them to zero, or write a level-completed
        /// value. Only the database row changes in setLevel; commonConfig.levelCompleted and the
        /// marker indices here keep their values.
        /// </summary>
        private void doDeveloperMenu()
        {
            GUILayout.BeginHorizontal();
            GUI.skin.font = displayFont;
            GUI.skin.label.font = displayFont;
            GUI.skin.textArea.font = displayFont;
            GUI.skin.textField.font = displayFont;
            GUI.skin.window.font = displayFont;
            GUI.skin.button.font = displayFont;
            GUI.skin.button.normal.background = null;

            if (GUILayout.Button(new GUIContent("+100 gold"), GUILayout.Width(150), GUILayout.Height(80)))
            {
                this.setGold(100);
            }

            if (GUILayout.Button(new GUIContent("+1 diamond"), GUILayout.Width(180), GUILayout.Height(80)))
            {
                this.setDiamonds(1);
            }

            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            if (GUILayout.Button(new GUIContent("+500 gold"), GUILayout.Width(150), GUILayout.Height(80)))
            {
                this.setGold(500);
            }

            if (GUILayout.Button(new GUIContent("+5 diamonds"), GUILayout.Width(180), GUILayout.Height(80)))
            {
                this.setDiamonds(5);
            }

            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            if (GUILayout.Button(new GUIContent("gold to 0"), GUILayout.Width(150), GUILayout.Height(80)))
            {
                this.setGold(0);
            }

            if (GUILayout.Button(new GUIContent("diamonds to 0"), GUILayout.Width(180), GUILayout.Height(80)))
            {
                this.setDiamonds(0);
            }

            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
            // "0-4" and "2-9" are world-level pairs that InitializeValues would turn into marker
            // indices 4 and 29.
            if (GUILayout.Button(new GUIContent("w1 lvl5"), GUILayout.Width(150), GUILayout.Height(80)))
            {
                this.setLevel("0-4");
            }

            if (GUILayout.Button(new GUIContent("w3 lvl10"), GUILayout.Width(180), GUILayout.Height(80)))
            {
                this.setLevel("2-9");
            }

            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Draws one row per enemy: its picture, then the number of blasts it takes, in up to two
        /// rows of five icons. The count is the first number in the enemy name, minus
        /// currentPowerModifier, and never less than 1.
        /// </summary>
        private void doHelp()
        {
            int blasts = 1;
            int rawValue = 0;
            for (int i = 0; i < this.enemies.Count; i++)
            {
                // Every enemy name must contain a digit: with none, the match value is empty and
                // int.Parse throws. The four name overrides below run only after that parse.
                rawValue = int.Parse(Regex.Match(this.enemies[i], @"\d+").Value);
                if (this.enemies[i] == "tiger5")
                {
                    rawValue = 6;
                }

                if (this.enemies[i] == "rat5")
                {
                    rawValue = 5;
                }

                if (this.enemies[i] == "boar5")
                {
                    rawValue = 6;
                }

                if (this.enemies[i] == "yak5")
                {
                    rawValue = 10;
                }

                // Example: "rat3" with GameWorldLevel.power 2 gives a modifier of 1 and 3 - 1 = 2
                // blasts. So the first row shows 2 icons, and the second row's Min(-3, 5) stops
                // its loop at once.
                blasts = rawValue - this.currentPowerModifier;
                if (blasts < 1)
                {
                    blasts = 1;
                }

                GUI.skin.font = displayFont;
                GUI.skin.label.font = displayFont;
                GUI.skin.textArea.font = displayFont;
                GUI.skin.textField.font = displayFont;
                GUI.skin.window.font = displayFont;
                GUI.skin.button.font = displayFont;

                GUILayout.BeginHorizontal();
                GUILayout.Label(new GUIContent(string.Empty, this.enemyImages[i], string.Empty), GUILayout.Width(110), GUILayout.Height(110));

                GUILayout.BeginVertical(GUILayout.Height(110));
                GUILayout.FlexibleSpace();
                GUILayout.BeginHorizontal(GUILayout.Height(55));
                for (int j = 0; j < Math.Min(blasts, 5); j++)
                {
                    GUILayout.Label(this.blast, GUILayout.Width(45), GUILayout.Height(60));
                }

                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal(GUILayout.Height(55));
                // The second row holds blasts 6 to 10. Example: 7 blasts draw 5 icons, then 2.
                // More than 10 still shows only 10.
                for (int j = 0; j < Math.Min(blasts - 5, 5); j++)
                {
                    GUILayout.Label(this.blast, GUILayout.Width(45), GUILayout.Height(60));
                }

                GUILayout.EndHorizontal();
                GUILayout.FlexibleSpace();
                GUILayout.EndVertical();

                GUILayout.EndHorizontal();
            }
        }

        /// <summary>
        /// Reads the selected level's file from Resources, decrypts and parses it as JSON, and
        /// collects the enemy names from CHARACTER items whose type contains "badGuy". The names
        /// are deduplicated by the HashSet, sorted, and given pictures in that same order.
        /// </summary>
        private void getEnemies()
        {
            HashSet<string> temp = new HashSet<string>();
            // Both parts of currentWorldLevel are indices into commonConfig.worlds and that
            // world's levels, so they must parse as integers and be in range.
            int w = int.Parse(WorldLevelExtractor.getWorldLevel(0, GameWorldLevel.currentWorldLevel));
            int l = int.Parse(WorldLevelExtractor.getWorldLevel(1, GameWorldLevel.currentWorldLevel));
            string path = "worlds/" + this.commonConfig.worlds[w].folder + "/" + this.commonConfig.worlds[w].levels[l].file;
            // Resources.Load returns null when no asset exists at the path, and the next line then
            // throws.
            TextAsset text = Resources.Load(path) as TextAsset;
            string encrypted = text.text;
            string decrypted = crypt.Decrypt(encrypted);
            JSONNode j = JSONNode.Parse(decrypted);
            string cat = string.Empty;
            foreach (JSONNode n in j["fields"].AsArray)
            {
                foreach (JSONNode item in n["items"].AsArray)
                {
                    if (JSONLevelHelper.GetCategory(item["category"]) == LevelObjectCategory.CHARACTER)
                    {
                        cat = item["type"];
                        if (cat.Contains("badGuy"))
                        {
                            // The name is the text after the first underscore. Example:
                            // "badGuy_rat2" gives "rat2", which also names the picture under
                            // Menu/images/helper/npc.
                            string[] parts = cat.Split(new char[] { '_' });
                            temp.Add(parts[1]);
                        }
                    }
                }
            }

            this.enemies = new List<string>(temp);
            this.enemies.Sort();
            foreach (string s in this.enemies)
            {
                this.enemyImages.Add((Texture2D)Resources.Load("Menu/images/helper/npc/" + s));
            }
        }

        /// <summary>
        /// Enables or disables the click colliders of unlocked markers only, and in both directions
        /// clears each one's popupShown flag.
        /// </summary>
        public void toggleColliders(bool value)
        {
            foreach (LevelSelectorView m in this.levelSelectorMarkers)
            {
                if (m.isUnlocked)
                {
                    m.collider.enabled = value;
                    m.popupShown = false;
                }
            }
        }

        /// <summary>
        /// amount 0 resets gold to 0; any other amount is added. Example: 250 gold with
        /// setGold(100) gives 350. The total is updated in commonConfig, then stored encrypted in
        /// the player row matching this device.
        /// </summary>
        private void setGold(int amount)
        {
            string guid = this.crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
            this.commonConfig.playerGold = amount == 0 ? 0 : this.commonConfig.playerGold + amount;
            SqliteDatabase sqlDB = new SqliteDatabase("config.db");
            string query = "UPDATE 'player' SET gold='" + EscapeSql(this.crypt.Encrypt(this.commonConfig.playerGold.ToString())) + "' WHERE guid = '" + EscapeSql(guid) + "'";
            sqlDB.ExecuteQuery(query);
        }

        /// <summary>
        /// Same rule as setGold, for diamonds: 0 resets and any other amount is added before the
        /// encrypted total is stored.
        /// </summary>
        private void setDiamonds(int amount)
        {
            string guid = this.crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
            this.commonConfig.playerDiamonds = amount == 0 ? 0 : this.commonConfig.playerDiamonds + amount;
            SqliteDatabase sqlDB = new SqliteDatabase("config.db");
            string query = "UPDATE 'player' SET diamond='" + EscapeSql(this.crypt.Encrypt(this.commonConfig.playerDiamonds.ToString())) + "' WHERE guid = '" + EscapeSql(guid) + "'";
            sqlDB.ExecuteQuery(query);
        }

        /// <summary>
        /// Stores the encrypted level string in level_completed for this device's row.
        /// </summary>
        private void setLevel(string level)
        {
            string guid = this.crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
            SqliteDatabase sqlDB = new SqliteDatabase("config.db");
            string query = "UPDATE 'player' SET level_completed='" + EscapeSql(this.crypt.Encrypt(level)) + "' WHERE guid = '" + EscapeSql(guid) + "'";
            sqlDB.ExecuteNonQuery(query);
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal. Example: a'b
        /// becomes a''b. Null is returned unchanged.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Replaces the font that OnGUI and the window functions assign to every skin style,
        /// starting from the next draw.
        /// </summary>
        private void setMBFont(Font font)
        {
            this.displayFont = font;
        }

        /// <summary>
        /// A stored value of "None" or "ENG" means no choice has been made, so the system language
        /// is mapped, applied and stored as the new choice. Any other stored value is only mapped
        /// and applied. Unknown names in either case fall back to English.
        /// </summary>
        private void Localize()
        {
            this.thisLanguageManager = LanguageManager.Instance;

            this.ingameLanguage = this.LangApi.getLanguage();
            if (this.ingameLanguage.Equals("None") || this.ingameLanguage.Equals("ENG"))
            {
                switch ((Application.systemLanguage).ToString())
                {
                    case "Slovak":
                        this.thisLanguageManager.ChangeLanguage("sk-rSK");
                        LangApi.setLanguage("Slovak");
                        break;
                    case "Japanese":
                        this.thisLanguageManager.ChangeLanguage("ja-rJP");
                        LangApi.setLanguage("Japanese");
                        break;
                    case "Chinese":
                        this.thisLanguageManager.ChangeLanguage("zh-rCN");
                        LangApi.setLanguage("Chinese");
                        break;
                    case "English":
                        this.thisLanguageManager.ChangeLanguage("en");
                        LangApi.setLanguage("English");
                        break;
                    case "Spanish":
                        this.thisLanguageManager.ChangeLanguage("es");
                        LangApi.setLanguage("Spanish");
                        break;
                    case "German":
                        this.thisLanguageManager.ChangeLanguage("de");
                        LangApi.setLanguage("German");
                        break;
                    case "French":
                        this.thisLanguageManager.ChangeLanguage("fr");
                        LangApi.setLanguage("French");
                        break;
                    case "Portuguese":
                        this.thisLanguageManager.ChangeLanguage("pt-rBR");
                        LangApi.setLanguage("Portuguese");
                        break;
                    default:
                        this.thisLanguageManager.ChangeLanguage("en");
                        LangApi.setLanguage("English");
                        break;
                }
            }
            else
            {
                switch (this.ingameLanguage)
                {
                    case "Slovak":
                        this.thisLanguageManager.ChangeLanguage("sk-rSK");
                        break;
                    case "Japanese":
                        this.thisLanguageManager.ChangeLanguage("ja-rJP");
                        break;
                    case "Chinese":
                        this.thisLanguageManager.ChangeLanguage("zh-rCN");
                        break;
                    case "English":
                        this.thisLanguageManager.ChangeLanguage("en");
                        break;
                    case "Spanish":
                        this.thisLanguageManager.ChangeLanguage("es");
                        break;
                    case "German":
                        this.thisLanguageManager.ChangeLanguage("de");
                        break;
                    case "French":
                        this.thisLanguageManager.ChangeLanguage("fr");
                        break;
                    case "Portuguese":
                        this.thisLanguageManager.ChangeLanguage("pt-rBR");
                        break;
                    default:
                        this.thisLanguageManager.ChangeLanguage("en");
                        break;
                }
            }
        }

        /// <summary>
        /// Billing is available, so the inventory is queried for the one gold pack SKU. The answer
        /// arrives in queryInventorySucceededEvent.
        /// </summary>
        private void billingSupportedEvent()
        {
            OpenIAB.queryInventory(new string[] { this.SKU_GOLDPACK1 });
        }

        /// <summary>
        /// Turns the gift on or off from this device's player row, but only when the SKU details
        /// are present and the title contains "5.0". A giftUsed value that decrypts to 0, or fails
        /// to parse (TryParse then leaves 0), enables the gift. With several rows the last one
        /// wins.
        /// </summary>
        private void queryInventorySucceededEvent(Inventory inventory)
        {
            if (inventory.HasDetails(this.SKU_GOLDPACK1))
            {
                string title = inventory.GetSkuDetails(this.SKU_GOLDPACK1).Title;
                if (title.Contains("5.0"))
                {
                    string guid = this.crypt.Encrypt(SystemInfo.deviceUniqueIdentifier);
                    SqliteDatabase sqlDB = new SqliteDatabase("config.db");
                    string query = "SELECT * FROM 'player' WHERE guid = '" + EscapeSql(guid) + "'";
                    DataTable table = sqlDB.ExecuteQuery(query);
                    if (table.Rows.Count > 0)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            string raw = this.crypt.Decrypt((string)row["giftUsed"]);
                            int used = 0;
                            int.TryParse(raw, out used);
                            this.enableGift = (used == 0);
                        }
                    }
                }
            }
        }
    }
}
