/*
 * Runs the game's stack of screens as one XNA component and holds the data the screens share.
 * Screens live in a list whose end is the top. Update walks that list from top to bottom, giving
 * input only to the first active screen and telling the screens below whether a full screen covers
 * them; Draw paints it from bottom to top. LoadContent loads the fonts and button images that
 * every screen reads through this object, then queues the full word list and a smaller common-word
 * list on a worker thread. The completion callbacks for those loads raise the loaded flags that
 * screens should check before using the lists.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields and Properties
        
        bool showPossibleWords = true;
        MatrixComponent matrixComponent;
        public MatrixComponent MatrixComponent
        {
            get { return matrixComponent; }
            set { matrixComponent = value; }
        }

        int maxDefinitions = 10;
        public int MaxDefinitions
        {
            get { return maxDefinitions; }
            set { maxDefinitions = value; }
        }

        float musicVolume = 15.0f;
        float sfxVolume = 20.0f;
        bool repeatMusic = true;
        bool loopMusic = true;
        int currentSongIndex;

        public float MusicVolume
        {
            get { return musicVolume; }
            set { musicVolume = value; }
        }
        public float SfxVolume
        {
            get { return sfxVolume; }
            set { sfxVolume = value; }
        }
        public bool RepeatMusic
        {
            get { return repeatMusic; }
            set { repeatMusic = value; }
        }
        public bool LoopMusic
        {
            get { return loopMusic; }
            set { loopMusic = value; }
        }
        public bool ShowPossibleWords
        {
            get { return showPossibleWords; }
            set { showPossibleWords = value; }
        }
        public SignedInGamer LoggedInGamer
        {
            get { return loggedInGamer; }
            set { loggedInGamer = value; }
        }
        public string StoryText
        {
            get { return storyText; }
            set { storyText = value; }
        }
        public List<string> TheSentences
        {
            get { return theSentences; }
            set { theSentences = value; }
        }
        public int CurrentSongIndex
        {
            get { return currentSongIndex; }
            set { currentSongIndex = value; }
        }
        public List<Song> SongList
        {
            get { return songList; }
            set { songList = value; }
        }
        public SoundEffect HornEffect
        {
            get { return hornEffect; }
            set { hornEffect = value; }
        }
        public SoundEffect ClickEffect
        {
            get { return clickEffect; }
            set { clickEffect = value; }
        }
        public SoundEffect TickEffect
        {
            get { return tickEffect; }
            set { tickEffect = value; }
        }
        public SoundEffect TockEffect
        {
            get { return tockEffect; }
            set { tockEffect = value; }
        }
        public List<string> Dictionary
        {
            get { return dictionary; }
            set { dictionary = value; }
        }
        public List<string> MiniDictionary
        {
            get { return miniDictionary; }
            set { miniDictionary = value; }
        }
        public List<EnteredWLWord> PossibleWords
        {
            get { return possibleWords; }
            set { possibleWords = value; }
        }
        public List<LetterFrequencyType> LetterFrequency
        {
            get { return letterFrequency; }
            set { letterFrequency = value; }
        }

        string storyText = "";
        List<string> theSentences = new List<string>();
        List<Song> songList = new List<Song>();
        SoundEffect hornEffect;
        SoundEffect clickEffect;
        SoundEffect tickEffect;
        SoundEffect tockEffect;

        
        List<string> dictionary = new List<string>();
        List<string> miniDictionary = new List<string>();
        List<EnteredWLWord> possibleWords = new List<EnteredWLWord>();
        /// <summary>
        /// Shared by both background loaders, so it is used from the worker thread.
        /// </summary>
        DictionaryHandler dictionaryHandler = new DictionaryHandler();
        List<LetterFrequencyType> letterFrequency = new List<LetterFrequencyType>();

        StorageDeviceManager deviceManager;

        public StorageDeviceManager DeviceManager
        {
            get { return deviceManager; }
            set { deviceManager = value; }
        }
        SignedInGamer loggedInGamer;
        GameConfig gameConfiguration;
        public GameConfig GameConfiguration
        {
            get { return gameConfiguration; }
            set { gameConfiguration = value; }
        }
        AllTheScores allScores;
        public AllTheScores AllScores
        {
            get { return allScores; }
            set { allScores = value; }
        }

        SpriteBatch spriteBatch;
        SpriteFont font;
        SpriteFont menuFont;
        SpriteFont smallFont;
        SpriteFont verySmallFont;

        Texture2D blankTexture;
        Texture2D blackOpaquePixel;

        Texture2D smallA;
        Texture2D smallB;
        Texture2D smallX;
        Texture2D smallY;
        Texture2D smallLT;
        Texture2D smallRT;

        /// <summary>
        /// Defines draw order: the first screen is drawn first, and the last is topmost and gets
        /// input first.
        /// </summary>
        List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Reused each frame as a working copy of screens, so screens added or removed during an
        /// update pass do not disturb the loop over them.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();

        InputState input = new InputState();

        bool isInitialized;

        bool traceEnabled;

        /// <summary>
        /// Set only by the background completion callbacks. Dictionary and MiniDictionary should
        /// not be read before these are true, because the worker thread replaces those list
        /// references.
        /// </summary>
        bool dictionaryLoaded = false;
        bool miniDictionaryLoaded = false;
        bool possibleWordsLoaded = false;

        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }
        public SpriteFont Font
        {
            get { return font; }
        }
        public SpriteFont MenuFont
        {
            get { return menuFont; }
        }
        public SpriteFont SmallFont
        {
            get { return smallFont; }
        }
        public SpriteFont VerySmallFont
        {
            get { return verySmallFont; }
        }
        public Texture2D SmallA
        {
            get { return smallA; }
        }
        public Texture2D SmallB
        {
            get { return smallB; }
        }
        public Texture2D SmallX
        {
            get { return smallX; }
        }
        public Texture2D SmallY
        {
            get { return smallY; }
        }
        public Texture2D SmallLT
        {
            get { return smallLT; }
        }
        public Texture2D SmallRT
        {
            get { return smallRT; }
        }
        public Texture2D BlackOpaquePixel
        {
            get { return blackOpaquePixel; }
        }
        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }
        public bool DictionaryLoaded
        {
            get { return dictionaryLoaded; }
        }
        public bool MiniDictionaryLoaded
        {
            get { return miniDictionaryLoaded; }
        }
        public bool PossibleWordsLoaded
        {
            get { return possibleWordsLoaded; }
            set { possibleWordsLoaded = value; }
        }
        public GraphicsDeviceManager GraphicsDeviceManager
        {
            get { return graphicsDeviceManager; }
            set { graphicsDeviceManager = value; }
        }
        GraphicsDeviceManager graphicsDeviceManager;

        ManagedThread managedThread;

        #endregion

        #region Initialization

        public ScreenManager(Game game)
            : base(game)
        {
            // Subscribes to the static sign-out event, so any sign-out sends the game back to the
            // start screen.
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
            gameConfiguration = new GameConfig();
            allScores = new AllTheScores(true);
            dictionaryLoaded = false;
            miniDictionaryLoaded = false;
            possibleWordsLoaded = false;
        }

        /// <summary>
        /// Drops the stored gamer and loads the start screen through LoadingScreen. DeviceManager
        /// must have been assigned beforehand, or reading PlayerToPrompt throws a
        /// NullReferenceException.
        /// </summary>
        void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
            loggedInGamer = null;

            LoadingScreen.Load(this, true, deviceManager.PlayerToPrompt, "", new StartScreen());
        }

        public override void Initialize()
        {
            base.Initialize();

            // Set only after base.Initialize has run LoadContent. Screens added earlier are loaded
            // by the loop in LoadContent; later ones are loaded by AddScreen, so no screen loads
            // twice.
            isInitialized = true;
        }

        //Load our graphics content
        protected override void LoadContent()
        {
            ContentManager content = Game.Content;

            // These shared fonts and images are loaded before any screen's own LoadContent runs
            // below, so screens can rely on them there.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\menufont");
            menuFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\mainmenufont");
            smallFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\smallgamefont");
            verySmallFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\verysmallgamefont");
            blankTexture = content.Load<Texture2D>("Assets\\Images\\Sprites\\blank");
            blackOpaquePixel = content.Load<Texture2D>("Assets\\Images\\Backgrounds\\blackOpaquePixel");
            smallA = content.Load<Texture2D>("Assets\\Images\\Buttons\\smallA");
            smallB = content.Load<Texture2D>("Assets\\Images\\Buttons\\smallB");
            smallX = content.Load<Texture2D>("Assets\\Images\\Buttons\\smallX");
            smallY = content.Load<Texture2D>("Assets\\Images\\Buttons\\smallY");
            smallLT = content.Load<Texture2D>("Assets\\Images\\Buttons\\smallLT");
            smallRT = content.Load<Texture2D>("Assets\\Images\\Buttons\\smallRT");



            // Loads the screens that AddScreen left unloaded because they were added before
            // initialization.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }

            managedThread = new ManagedThread(5);

            // Both word lists load off the game thread. The common-word list, queued second, has
            // the callback that calls Kill on the worker thread.
            managedThread.AddTask(new ThreadTask(new ThreadTaskDelegate(LoadDictionary), new TaskFinishedDelegate(DictionaryFinishedLoading)));
            managedThread.AddTask(new ThreadTask(new ThreadTaskDelegate(LoadMiniDictionary), new TaskFinishedDelegate(MiniDictionaryFinishedLoading)));
        }

        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
            managedThread.KillImmediately();
        }
        public override void Update(GameTime gameTime)
        {
            // Read the keyboard and gamepad.
            input.Update(gameTime);

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // Loop as long as there are screens waiting to be updated.
            bool otherScreenHasFocus = !Game.IsActive;
            // otherScreenHasFocus starts true when the game window is inactive, so no screen
            // receives input then. coveredByOtherScreen starts false because the topmost screen
            // has nothing above it.
            bool coveredByOtherScreen = false;

            // Take the stack [background, menu, popup message]. The popup is updated first and
            // handles input; as a popup it leaves covered false. The menu is updated with focus
            // taken but not covered, and as a non-popup it sets covered, so the background is
            // updated as covered. Screens that are transitioning off or hidden neither take input
            // nor cover others.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Print debug trace?
            if (traceEnabled)
                TraceScreens();
        }

        /// <summary>
        /// Prints a list of all the screens, for debugging.
        /// </summary>
        void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);

            // Writes the screen type names, bottom to top, as one comma-separated line to the
            // diagnostics trace listeners.
            System.Diagnostics.Trace.WriteLine(string.Join(", ", screenNames.ToArray()));
        }

        public override void Draw(GameTime gameTime)
        {
            // Drawing goes bottom to top, so each screen paints over those before it. Hidden
            // screens are skipped here even though Update still runs them.
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a screen to the screen manager
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            // A screen added during an update pass is not in screensToUpdate, so it is first
            // updated on the next frame.
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            // Appending puts the new screen on top, so it becomes the first candidate for input.
            screens.Add(screen);
        }

        /// <summary>
        /// Removes a screen from the screen manager.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                // Content is unloaded before removal. Before initialization nothing is unloaded,
                // matching AddScreen's deferred load.
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // Also removed from the working copy, so a screen removed mid-pass is not updated
            // later in that pass.
            screensToUpdate.Remove(screen);
        }

        /// <summary>
        /// Returns an array of all screens
        /// </summary>
        public GameScreen[] GetScreens()
        {
            // Returns a copy, so callers can add or remove screens while iterating the result.
            return screens.ToArray();
        }

        /// <summary>
        /// Makes the background black when transitioning.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            // Stretches the blank texture over the whole viewport, tinted black with the given
            // alpha, inside its own Begin and End. It must not be called while this SpriteBatch is
            // already between Begin and End. The cast to byte does not check range: 255 gives full
            // black, 0 gives no visible change, and 256 wraps to 0.
            Viewport viewport = GraphicsDevice.Viewport;

            spriteBatch.Begin();

            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             new Color(0, 0, 0, (int)(byte)alpha));

            spriteBatch.End();
        }

        void LoadDictionary()
        {
            // Runs on the worker thread. The list is loaded only when empty, so running the task
            // again does not reload it. The result replaces the dictionary reference itself rather
            // than filling the existing list.
            if (dictionary.Count == 0)
            {
                dictionary = new List<string>();
                // The path is relative to the game's folder and is read as the GZ file type.
                dictionary = dictionaryHandler.LoadWL("Content\\Assets\\Dictionaries\\Compressed\\WordList", DictionaryHandler.FileTypes.GZ);
            }
        }
        void DictionaryFinishedLoading(int taskId)
        {
            // Called when the load task finishes, so DictionaryLoaded turns true only after the
            // new list reference is in place.
            dictionaryLoaded = true; 
        }
        void LoadMiniDictionary()
        {
            if (miniDictionary.Count == 0)
            {
                miniDictionary = new List<string>();
                miniDictionary = dictionaryHandler.LoadWL("Content\\Assets\\Dictionaries\\Compressed\\CommonWords", DictionaryHandler.FileTypes.GZ);
            }
        }
        void MiniDictionaryFinishedLoading(int taskId)
        {
            miniDictionaryLoaded = true;
            // The common-word list is marked loaded before the worker thread is told to stop.
            managedThread.Kill();
        }
        public void NewPossibleWordsList()
        {
            // A fresh list is assigned rather than the old one cleared, so a screen still holding
            // the old list keeps its entries. The flag stays false until a caller sets
            // PossibleWordsLoaded again.
            possibleWords = new List<EnteredWLWord>();
            possibleWordsLoaded = false;
        }
        #endregion
    }
}
