using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using Color = Microsoft.Xna.Framework.Color;

namespace CardArcade6
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        SpriteFont font;
        float fontSize, windowXmultiplier;

        bool contentLoaded;
        bool readyToLoad;

        //SIGN IN
        bool profilesDisabled;
        bool trialMode = true;
        bool titleScreenTrialMode = true;

        //IMAGES
        Texture2D snake360Title, snake360Box;
        Texture2D[] cardTextures = new Texture2D[52];
        Texture2D[] cardTexturesLow = new Texture2D[52];
        Texture2D[] cardBacks = new Texture2D[8];
        Texture2D[] bgGraphics = new Texture2D[8];
        Texture2D[] snake360Screenshot = new Texture2D[7];
        int whichBackground;
        
        Texture2D whiteSmall,
                    whiteHoriz,
                    whiteVert,
                    blackSmall,
                    blueGradient,
                    mousePointer;

        Vector2 altPosition;
        Color altColor;
        
        bool loadingDone;

        int debugX, debugY;

        int cardwidth = 45;
        int cardheight = 62;

        const int UP = 0,
            DOWN = 1,
            LEFT = 2,
            RIGHT = 3,
            UPLEFT = 4,
            UPRIGHT = 5,
            DOWNLEFT = 6,
            DOWNRIGHT = 7;

        const int MENU_PAUSEMENU = 10,
            MENU_HELPANDOPTIONS = 11,
            MENU_GAMEOPTIONS = 12,
            MENU_GRAPHICOPTIONS = 13,
            MENU_SOUNDOPTIONS = 14,
            MENU_CONTROLOPTIONS = 15,
            MENU_HOWTOPLAY = 16,
            MENU_EXTRAS = 17,
            MENU_HOWTOPLAYTHREEPEAKS = 20,
            MENU_HOWTOPLAY5ON3 = 21,
            MENU_HOWTOPLAY21 = 22,
            MENU_HOWTOPLAY5X5POKER = 23,
            MENU_HOWTOPLAYFORM11 = 24,
            MENU_STATISTICS = 30,
            MENU_LOCALRANKING = 31,
            MENU_NETWORKRANKING = 32,
            MENU_GOALBOARD = 33,
            MENU_CREDITS = 34,
            MENU_ADVERTISEMENT = 35;

        const int RB = 60,
            LB = 61,
            Y = 62,
            NONE = 63;

        const int CLICK = 10,
            MOVECARDSLOT = 11,
            MOVEBUTTON = 12,
            MOVESTOCK = 13,
            DISPLAYTEXT = 14,
            END = 15;

        int[] pilepitch = new int[3];

        Color backgroundColor = new Color(0, 0, 64);

 /////////////////////
 /// GAME VARIABLES
 /////////////////////

        //PLAYERINDEX
        int controller = -1;

        //PHASES OF PLAY
        int p;                       //Primary phase of play
        /// <summary>
        /// These mode numbers are compared as plain integers elsewhere, so changing one means
        /// changing every use.
        /// </summary>
        int gamemode;                //What game mode you're in (0 adventure, 1 challenge 2 practice)
        int gametype;                //What game you're playing (0 three peaks 1 5-on-3 2 21 3 five-by-five poker)
        int progmode;                //Whether in in-game, main menu or something else (0-2 in game, 10-19 main menu, 80-89 something else)
        int score1;
        int currentscore;            //The current score
        int highscore;               //The current high score
        int round;                   //The current round
        int timeleft;                //Time left in round
        bool timeticking;            //Is the time ticking?
        /// <summary>
        /// The numeric codes here match the CLICK to END constants (10–15) and the RB, LB and Y
        /// constants (60–62).
        /// </summary>
        int whatclickedon;           //What type of block did you click on? (10 card slot, 11 main pile card, 12 button, 13 stock, 14 colour text, 15 end bonuses, not your finger continuing..., 60-62 rt, lt, and y buttons on controller)
        int whichclickedon;          //Which one?
        int giveupx;                 //Press B to give up, need to hold for two secs, 30 frames
        int giveupy;
        int endround;                //How many rounds played now
        int currun;                  //How many runs left
        double roundEndTime = -1;
        double roundStartTime = -1;
        int towersclear;             //How many have you finished? (for game ending conditions)
        int selected;                //Selected a card? (need to make card click noises depending on whether you select something, complete a tower, put a card on a pile, etc.)
        int roundscore;              //assigned when round is over, added to current score over 5 frames
        bool slotsfull;              //are all slots full? looser condition when over 25 cards got.......
        int stockbonus;                      //Calculation for scoring: number of cards left in your stock at game end, squared
        int totalbonus;                      //sum of time, pile and stock bonus depending on which game
        int timebonus;                       //time bonus
        int pilebonus;                       //Which, depending on game, is either the number of towers cleared, number of causes found, or score / 52 (for the slightly different play mode of 'choosable order')
        int cardsleft;               //Tells you if you're running low on cards near the end of the round
        int lastcurrent;             //Last current score
        int lastmove;                //Last thing you did, for if you press undo
        bool undoUsed;               //Used up your undo already?
        bool noMoreMoves;            //Ran out of moves in an endless round, start to rush stock etc.
        bool IRcapable;
        int currentvictories;
        long currenttotal;
        int currentlowest;
        int currenthighest;
        Deck deck;
        McStockPile stock;
        McCardPile[] pile = new McCardPile[6];
        McCardSlot[] slot = new McCardSlot[40];
        McButton[] button = new McButton[20];

        PlayerIndex curplayerindex;
        Savedata curPlayerSave;         //This is your savedata as editted by the program while you're playing the game
        Highscores hs;
        NetworkHighscores nhs;

        string currentGamertag = "";

        int[] titlecards = new int[20];

        bool stallingForTime;
        string stallingString = "";
        float stallingStringSize = 0.5f;

        bool waitingForGuide;
        bool waitingForSignin;
        bool waitingForStorage;
        bool playerLoading;
        bool playerSaving;
        bool playerLoadingAnnounced;
        bool playerSavingAnnounced;
        bool needToLoadLocalScores = true;
        bool needToLoadNetworkScores = true;
        bool needToSaveLocalScores;
        bool needToSaveNetworkScores;
        StorageDevice storageDevice;
        IAsyncResult result;
        bool playerSignedOut;
        double lastTick;
        bool firstContentLoad = true;

        string[] notificationString = new string[2];
        double notificationTime = -4001;
        int tempScore;
        double tempScoreTime = -1001;
        Vector2 tempScorePos = Vector2.Zero;

        Vector2 mousePosition = Vector2.Zero, mouseScreenPosition = Vector2.Zero, mousePositionPaused = Vector2.Zero;
        Vector2 mouseVelocity = Vector2.Zero;
        float mouseMaxVelocity;
        float mouseAccel;
        bool mouseCanClick;

        bool repeatingInput;
        bool lastInputWasAlt;

        int[] altInputMaxCols = new int[15];
        int altInputNumElements, altInputNumSubsetElements;
        bool canPressUp = true, canPressDown = true, canPressLeft = true, canPressRight = true,
                    canPressStart = true, canPressShortcut = true, canPressB = true;
        double inputTime = -4000;

        Vector2 altInputCurPos = Vector2.Zero;
        Vector2[,] altInputTargetPos = new Vector2[15, 15];
        Vector2[] altInputElementTargets = new Vector2[30];
        Vector2[] altInputElementSubsetTargets = new Vector2[30];

        bool inModeMenu;
        bool inGameMenu;
        bool inMenu;
        bool exitingMenu;
        bool inOptions;
        bool inScriptedDemo;
        double titleScreenTimeAppeared;

        int scriptedDemoUpTo, scriptedDemoElementUpTo;
        int[] scriptedDemoElement = new int[100];
        int[] scriptedDemoElementWhich = new int[100];
        int[] scriptedDemoElementWhen = new int[100];
        int[] scriptedDemoTextTime = new int[10];
        int scriptedDemoNumText;
        string[] scriptedDemoText = new string[10];
        string[] scriptedDemoTextTwo = new string[10];
        int scriptedDemoInstructionsYAdder;
        double scriptedDemoTimeStarted;
        string condition2;

        int whichMenu = -1;
        string menuTitle = "";
        int numMenuOptions = -1;
        int curMenuOption = -1;
        string[] menuHelpLineOne = new string[10];
        string[] menuHelpLineTwo = new string[10];
        string menuHelpLineHeading = "";

        double gameOverTime = -20000;

        int myrank, mynetworkrank;

        int networkRankingAt;
        bool networkRankingOnScreen;

        int numberOfDisappearingCards;
        int[] disappearingCard = new int[20];
        Vector2[] disappearingCardPos = new Vector2[20];
        double[] disappearingCardTimeStarted = new double[20];

        const int numberOfBGs = 8, numberOfCardbacks = 8;
        double roundBoxTime = -1001;
        int goalPerfectRounds;

        string[] goalNames = new string[14];
        string[] goalDescriptionOne = new string[14];
        string[] goalDescriptionTwo = new string[14];
        int[,] goalScoreTargets = new int[5, 3];

        static AudioEngine engine;
        static WaveBank effectswavebank;
        public static SoundBank effectssoundbank;
        AudioCategory effectsCategory;

        bool displayNumberOfSessions;  
        string version = "XBLIG VERSION 1.1";
        string version2 = "20090902";
        string titlestring = "CARDARCADE";

        int resX = 640;
        int resY = 480;
        float sizeReduction = 1;
        bool runFullScreen = true;
        bool isWideScreen = true;

        int networkSearchedTimes = 0;
        IAsyncResult networkSearch;
        NetworkSession networkSession;
        bool networkIsHosting;
        bool networkDisabled;
        bool networkSendingData;
        bool networkReceivingData;
        bool networkVerifyingReceipt;
        int networkStatus = NETWORK_IDLE;
        int networkSessionsThisGame = 0;
        double networkSessionLastStartTime = 0;
        bool networkNoSyncYet;
        int numberTransferred = 0;

        const int NETWORK_IDLE = 100;
        const int NETWORK_SEARCHING = 101;
        const int NETWORK_HOSTING = 102;
        const int NETWORK_ACTIVE = 103;

        bool showDebugString;
        int numberOfSessions = -1;

        int networkEmptyFrames = -1, networkScoreUpTo = -1, networkTableUpTo = -1;
        bool networkStopRequested = false;
        PacketWriter packetWriter;
        PacketReader packetReader;

        bool isDedicatedServer = true;

        bool waitingforbonus;
        bool showedAdvertiseScreen, advertiseOnScreen;
        int numberOfGamesPlayed;

        bool challengemode;     //Were you in challenge mode?
        int challengecourse;
        int[] challengegames = new int[3];
        int scored;            //How valuable would this game have been as a challenge game?
        string[] gamename = new string[5];
        string[] coursename = new string[5];
        int[] pointvalue = new int[5];
        int[] slotsrevealed = new int[3];
        GameTime now;

        bool boxvisible;
        bool roundboxvisible;

        Thread rankingThread;
        bool hardwareThreadSet;

        protected override void EndRun()
        {
            // The ranking thread is started in Initialize as a background thread, so it cannot
            // keep the process alive after the game loop ends.
            base.EndRun();
        }

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // The resolution is read from the desktop's current display mode here, before
            // Initialize, so the back buffer is created at the monitor's own size. With
            // runFullScreen off, the 640x480 field defaults stay.
            if (runFullScreen)
            {
                resX = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
                resY = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
                isWideScreen = GraphicsAdapter.DefaultAdapter.IsWideScreen;
            }

            Guide.SimulateTrialMode = false;
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(gamerSignedOut);
        }
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // The gamer services dispatcher needs the window handle before it is initialised, and
            // both must happen before base.Initialize and before any Guide or SignedInGamer use.
            GamerServicesDispatcher.WindowHandle = this.Window.Handle;
            GamerServicesDispatcher.Initialize(this.Services);
            // windowXmultiplier compares the screen's aspect to the 4:3 layout the game is drawn
            // for. At 640x480 it is 1. At 1280x720 it is 0.5625 / 0.75 = 0.75, so horizontal
            // positions shrink to keep the shapes in proportion.
            float reset = (float)resY / (float)resX;
            windowXmultiplier = reset / (480f / 640f);
            altPosition = new Vector2();
            altColor = new Color(0, 0, 0);

            graphics.PreferredBackBufferWidth = resX;
            graphics.PreferredBackBufferHeight = resY;
            if (runFullScreen)
            {
                if(graphics.IsFullScreen == false)
                {
                    graphics.ToggleFullScreen();
                }
            }
            // These overrides change only the width and keep the height, so a 4:3 mode reported as
            // widescreen gets a wider buffer. For example, 640x480 widescreen becomes 800x480, and
            // a 576-line mode becomes 768 or 1024 wide. They come after ToggleFullScreen but
            // before ApplyChanges, so the adjusted width is what takes effect.
            if (resX == 640 & resY == 480 & isWideScreen == true)
            {
                graphics.PreferredBackBufferWidth = 800; resX = 800;
            }
            if (resY == 576 & isWideScreen == false)
            {
                graphics.PreferredBackBufferWidth = 768; resX = 768;
            }
            if (resY == 576 & isWideScreen == true)
            {
                graphics.PreferredBackBufferWidth = 1024; resX = 1024;
            }
            graphics.ApplyChanges();


            int i;

            //Note: this pointer must be maintained for the duration of the audio engine's lifespan.
            engine = new AudioEngine("Content\\\\cardarcade5.xgs");
            effectswavebank = new WaveBank(engine, "Content\\\\Effects Wave Bank.xwb");
            effectssoundbank = new SoundBank(engine, "Content\\\\Effects Sound Bank.xsb");
            effectsCategory = engine.GetCategory("Effects");
            effectsCategory.SetVolume(1);
            // One engine update right after the banks are created lets the engine settle the
            // category volume before the first sound is cued.
            engine.Update();

            for (i = 0; i < 6; i++)
            { pile[i] = new McCardPile(); }
            for (i = 0; i < 40; i++)
            { slot[i] = new McCardSlot(); }
            // MENU_HOWTOPLAYTHREEPEAKS is 20, the same as the length of button, so every button
            // slot is filled.
            for (i = 0; i < MENU_HOWTOPLAYTHREEPEAKS; i++)
            { button[i] = new McButton(); }

            deck = new Deck();
            stock = new McStockPile();
            
            // The mouse moves at most 640 / 42 ≈ 15.2 units per update, and accel is that value
            // divided by 42 (≈ 0.36). From rest it reaches full speed after 42 accelerating
            // updates.
            mouseMaxVelocity = 640f / 42f;
            mouseAccel = mouseMaxVelocity / 42f;
            int j, k;
            for (j = 0; j < 10; j++)
            {
                for (k = 0; k < 10; k++)
                {
                    altInputTargetPos[j, k] = Vector2.Zero;
                }
            }
            highscore = 50000;
            timeticking = false;
            boxvisible = false;
            roundboxvisible = false;
            gamename[0] = "Three Peaks";
            gamename[1] = "5-On-3";
            gamename[2] = "21";
            gamename[3] = "5x5 Poker";
            gamename[4] = "Form-11";
            coursename[0] = "Baseline";
            coursename[1] = "Variety";
            coursename[2] = "Strategic";
            coursename[3] = "Luck Tester";
            coursename[4] = "Random";
            DefineGoals();
            gamemode = 1;
            gametype = 1;
            waitingforbonus = false;
            p = 0;
            progmode = 0;

            Random rand1 = new Random();
            // Next(8) returns 0 to 7, which matches the eight entries of bgGraphics and
            // numberOfBGs.
            whichBackground = rand1.Next(8);

            storageDevice = null;
            packetReader = new PacketReader();
            packetWriter = new PacketWriter();

            Guide.NotificationPosition = NotificationPosition.TopRight;                
            // The rankings run on their own thread so that network work does not stall the game
            // loop. As a background thread it ends with the process.
            rankingThread = new Thread(networkThreadUpdate);
            rankingThread.IsBackground = true;
            rankingThread.Start();
            base.Initialize();
        }
        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // LoadContent does different work on its first call and on later calls. The first call
            // only creates the sprite batch and font and works out the text and card scale.
            // Textures, save data and score tables are loaded only on a later call, and only that
            // path sets contentLoaded and loadingDone and builds the title screen.
            if (firstContentLoad == true)
            {
                spriteBatch = new SpriteBatch(GraphicsDevice);
                font = Content.Load<SpriteFont>("tradfontsmall");

                float sixthheight = font.MeasureString("A\nA\nA\nA\nA\nA\nA\nA\nA\nA").Y * 0.06f;
                float howmanyfit = 8f / sixthheight;
                howmanyfit = howmanyfit * 0.875f;
                
                // Text is scaled to the screen height, with 1200 lines as scale 1. At 480 lines it
                // is 0.4.
                fontSize = (float)resY / 1200f;

                // Above 960 lines the text and cards are shrunk further, by the fraction the
                // height exceeds 960. At 1080: diff = 120 / 960 = 0.125, sizeReduction = 0.875,
                // fontSize = 0.9 × 0.875 = 0.7875, and cardheight = (int)(62 × 0.875) + 2 = 56.
                // Because sizeReduction is a field that is reduced here, this block must run only
                // once, which firstContentLoad ensures.
                if (resY > 960)
                {
                    float diff = (float)(resY - 960) / 960f;
                    sizeReduction -= diff;
                    fontSize = fontSize * sizeReduction;
                    cardheight = (int)((float)cardheight * sizeReduction) + 2;
                }
            firstContentLoad = false;
            }
            else
            {
            // The save data and both score tables are created fresh on each non-first content
            // load, so any values they held before are replaced.
            curPlayerSave = new Savedata();
            
            hs = new Highscores();

            nhs = new NetworkHighscores();

            int i;
            string tempstring;
            // Card textures are named c0 to c51, in the same order as the 52-entry cardTextures
            // array. The low-resolution set follows the same numbering.
            for (i = 0; i < 52; i++)
            {
                tempstring = "graphics\\c" + i.ToString();
                cardTextures[i] = Content.Load<Texture2D>(tempstring);
            }

            for (i = 0; i < 52; i++)
            {
                tempstring = "graphics\\lowres\\l" + i.ToString();
                cardTexturesLow[i] = Content.Load<Texture2D>(tempstring);
            }

            for (i = 0; i < 8; i++)
            {
                tempstring = "graphics\\cardback" + i.ToString();
                cardBacks[i] = Content.Load<Texture2D>(tempstring);
            }

            for (i = 0; i < 8; i++)
            {
                // Background asset names start at bg1, so index i loads bg(i + 1). The promotion
                // screenshots below use the same offset.
                tempstring = "bg\\bg" + (i+1).ToString();
                bgGraphics[i] = Content.Load<Texture2D>(tempstring);
            }

            whiteSmall = Content.Load<Texture2D>("graphics\\white-small");
            whiteHoriz = Content.Load<Texture2D>("graphics\\white-horiz");
            whiteVert = Content.Load<Texture2D>("graphics\\white-vert");
            blackSmall = Content.Load<Texture2D>("graphics\\black-small");
            mousePointer = Content.Load<Texture2D>("graphics\\pointer");

            for (i = 0; i < 7; i++)
            {
                tempstring = "graphics\\snake360\\screenshot" + (i + 1).ToString();
                snake360Screenshot[i] = Content.Load<Texture2D>(tempstring);
            }

            snake360Box = Content.Load<Texture2D>("graphics\\snake360\\snake360-box");
            snake360Title = Content.Load<Texture2D>("graphics\\snake360\\snake360-title");
            blueGradient = Content.Load<Texture2D>("graphics\\snake360\\bluegradient-vert");
            
            // These flags are set only after every texture above has loaded, so any code that
            // waits on them never sees a half-filled texture array.
            loadingDone = true;
            contentLoaded = true;
            SetupTitleScreen();
            }
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
        }
    }
        
}
