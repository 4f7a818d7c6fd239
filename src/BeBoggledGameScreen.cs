using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ProjectMercury.Emitters;
using ProjectMercury.Renderers;
using Puzzlez.Localizations;

/*
 * BeBoggled Game Screen
 * =======================
 *  
 * Handles the main logic and draws for the BeBoggled GameScreen
 */
namespace Puzzlez
{
 	internal class BeBoggledGameScreen : GameScreen
    {
        // The number of letters we shall be working with
        const int numLetters = 16;

        // A random generator
        Random random = new Random();

        // Dictionary Handler
        DictionaryHandler dictionaryHandler = new DictionaryHandler();

        // Text Handler
        TextHandler letterHandler = new TextHandler();

        // Word Handler
        WordHandler wordHandler = new WordHandler();

        // The Available Letters to be used are here
        List<LetterList> availableLetters = new List<LetterList>();

        // The entered words are stored here.
        List<EnteredWLWord> enteredWordList = new List<EnteredWLWord>();

        // Dictionary
        List<string> dictionary;

        // Scrolling Word list
        ScrollingList scrollingWordList;

        // Content Manager
        ContentManager content;

        // Fonts
        SpriteFont mediumGameFont;
        SpriteFont tileGameFont;
        SpriteFont largeGameFont;

        // Emitter
        ProjectMercury.Emitters.CircleEmitter starEmitter;

        // Renderer
        ProjectMercury.Renderers.PointSpriteRenderer pointRenderer;

        // Words
        EnteredWLWord enteredWord = new EnteredWLWord();
        List<EnteredWLWord> possibleWords = new List<EnteredWLWord>();
        string currentWord = "";

        // Line
        PrimitiveLine primitiveLine;

        // Textures
        Texture2D tileTexture;
        Texture2D backgroundTexture;
        Texture2D darkGradient;

        // Timer
        Timer gameTimer;

        // Game Difficulty - sets the amount of time we have for playing the game
        Enumerations.DifficultySetting difficultySetting;

        // First position of Tile
        Vector2 firstTilePosition;
        // Tile stack pos
        Vector2 tileStackPosition;

        // Word List Position
        Vector2 wordListPosition;

        // Current tile index
        int currentTileIndex = 0;

        // Word Tile Index Order 
        List<int> wordTileIndexOrder;

        // List of tiles
        List<LetterTile> theTiles;

        // Word length limits
        int minWordLength = 4;
        int maxWordlength = 16;

        // Time length
        float gameTimeLength = 120;

        // Bool tick switch
        bool isTick = true;

        // The managed thread
        ManagedThread calcWordsThread;

        // The Scores
        List<Scores> scoreList = new List<Scores>();


        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public BeBoggledGameScreen(Enumerations.DifficultySetting difficulty)
        {

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Set up the Difficulty 
            difficultySetting = difficulty;

            // Setup the Timer since we need it now
            if (difficultySetting == Enumerations.DifficultySetting.Easy)
                gameTimeLength = 180;
            else if (difficultySetting == Enumerations.DifficultySetting.Medium)
                gameTimeLength = 120;
            else if (difficultySetting == Enumerations.DifficultySetting.Hard)
                gameTimeLength = 60;

            gameTimer = new Timer(gameTimeLength);

            // Calc Words Thread
            calcWordsThread = new ManagedThread(3);

            // Scrolling word List
            scrollingWordList = new ScrollingList(new List<EnteredWLWord>(), Vector2.Zero);
        }
        #endregion

        #region Load / Unload Content

        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // Load the content for the game
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            // Load the fonts
            mediumGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\mediumgamefont");
            tileGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\TileFont");
            largeGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\largegamefont");

            // Load the textures
            tileTexture = content.Load<Texture2D>(@"Assets\Images\Sprites\star");
            backgroundTexture = content.Load<Texture2D>(@"Assets\Images\Backgrounds\ClothBackground");
            darkGradient = content.Load<Texture2D>(@"Assets\Images\Backgrounds\bgGradientDark");

            // Load the scoring
            scoreList = ControlConfigData.LoadScoring(@"Content\Assets\Config\BeBoggledScoring.xml");
            // Create the primitive def
            primitiveLine = new PrimitiveLine(this.ScreenManager.GraphicsDevice);
            primitiveLine.Thickness = 3;
            primitiveLine.Colour = Color.Red;

            // Wait until the dictionary has loaded
            while (!this.ScreenManager.DictionaryLoaded)
            {
                System.Threading.Thread.Sleep(1);
            }

            // Build the letter frequency list if it's empty
            if (this.ScreenManager.LetterFrequency.Count == 0)
            {
                this.ScreenManager.LetterFrequency = new List<LetterFrequencyType>();
                this.ScreenManager.LetterFrequency = LetterFrequencyType.LoadLetters(@"Content\Assets\Config\LetterFrequencies.xml");
            }

            // Get the dictionary
            dictionary = this.ScreenManager.Dictionary;

            // Get a list of available letters
            availableLetters = LetterFrequencyType.GetLetterList(numLetters, this.ScreenManager.LetterFrequency);

            // Initialise the new possible words list
            this.ScreenManager.NewPossibleWordsList();

            // Create the words thread
            calcWordsThread.AddTask(new ThreadTask(new ThreadTaskDelegate(CalcWordsStart), new TaskFinishedDelegate(CalcWordsEnd)));

            // Setup first tile pos
            firstTilePosition = new Vector2(
                GraphicsDeviceExtensions.SafeAreaTopLeft(ScreenManager.GraphicsDevice).X,
                GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).Y - tileTexture.Height);

            // Setup tile stack pos
            tileStackPosition = new Vector2(
                GraphicsDeviceExtensions.SafeAreaTopLeft(ScreenManager.GraphicsDevice).X,
                GraphicsDeviceExtensions.SafeArea(ScreenManager.GraphicsDevice).Top + 100);

            // Place the tiles on the screen
            CreateTiles(numLetters);

            // Reset the word tile index order
            wordTileIndexOrder = new List<int>();

            // Create the star emitter
            starEmitter = Emitters.StarEmitter();
            starEmitter.Initialize();

            pointRenderer = new ProjectMercury.Renderers.PointSpriteRenderer();
            pointRenderer.GraphicsDeviceService = ScreenManager.GraphicsDeviceManager;
            pointRenderer.BlendMode = BlendState.Additive;

            // Create the star particle texture
            starEmitter.ParticleTexture = content.Load<Texture2D>(@"Assets\Images\Particles\blueStar");
            starEmitter.ParticleTextureAssetName = @"Assets\Images\Particles\blueStar";

            starEmitter.LoadContent(content);
            pointRenderer.LoadContent(content);

            // Reset the time since the above has taken a lot of time to happen
            this.ScreenManager.Game.ResetElapsedTime();

        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            calcWordsThread.Kill();
            content.Unload();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update
            if (IsActive)
            {
                // Get the elapsed time seconds and the current timer value
                float elapsedTimeSecs = (float)gameTime.ElapsedGameTime.TotalSeconds; 
                string previousTimerValue = gameTimer.CurrentTimerValueInMinutes; 

                // Update the star emitter
                starEmitter.Update((float)gameTime.TotalGameTime.TotalSeconds, (float)gameTime.ElapsedGameTime.TotalSeconds);

                // Update the timer
                gameTimer.Update(elapsedTimeSecs, false);

                // Update all the letter tiles
                foreach (LetterTile tile in theTiles)
                {
                    tile.Update();

                    if (tile.Position != tile.NavigateTo)
                    {
                        // Update star effect
                        starEmitter.Trigger(new Vector2(tile.Position.X + tile.Texture.Width / 2, tile.Position.Y + tile.Texture.Height / 2));
                    }
                }

                // Play the clock tick
                if (previousTimerValue != gameTimer.CurrentTimerValueInMinutes)
                {
                    // Tock
                    if (isTick)
                    {
                        this.ScreenManager.TickEffect.Play();
                        isTick = false;
                    }
                    else
                    {
                        this.ScreenManager.TockEffect.Play();
                        isTick = true;
                    }
                }
                if (gameTimer.CurrentTimerValue <= 0)
                {
                    // Play the horn effect
                    this.ScreenManager.HornEffect.Play();

                    // Load the scoring
                    LoadingScreen.Load(
                        this.ScreenManager, true, ControllingPlayer, LanguageText.Calculating,
                        new BeBoggledScoreScreen(enteredWordList, dictionary, availableLetters,"", difficultySetting));
                }
            }
        }

        /// <summary>
        /// Handles input.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Get the players gamepad state
            int playerIndex = (int)ControllingPlayer.Value;
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // Allow exiting game & Pausing Game
            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];


            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                this.ScreenManager.AddScreen(new BeBoggledPauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                PlayerIndex player;

                // Check thumbstick position and move left
                if (input.ThumbPadMoveLeftDZ(InputState.Direction.Left, ControllingPlayer, true, false, out player))
                {
                    currentTileIndex--;
                    if (currentTileIndex < 0)
                    {
                        currentTileIndex = theTiles.Count - 1;
                    }
                    // Check current tile to see if it's usable if not reset till navigable tile
                    while (!theTiles[currentTileIndex].IsNavigable)
                    {
                        // Stop infinite looping
                        if (CountNavigableTiles() == 0)
                        {
                            break;
                        }
                        currentTileIndex--;
                        if (currentTileIndex < 0)
                        {
                            currentTileIndex = theTiles.Count - 1;
                        }
                    }
                }
                // Check thumbstick position and move right
                if (input.ThumbPadMoveLeftDZ(InputState.Direction.Right, ControllingPlayer, true, false, out player))
                {
                    currentTileIndex++;
                    if (currentTileIndex > (theTiles.Count - 1))
                    {
                        currentTileIndex = 0;
                    }
                    // Check current tile to see if it's usable if not reset till navigable tile
                    while (!theTiles[currentTileIndex].IsNavigable)
                    {
                        // Stop infinite looping
                        if (CountNavigableTiles() == 0)
                        {
                            break;
                        }
                        currentTileIndex++;
                        if (currentTileIndex > (theTiles.Count - 1))
                        {
                            currentTileIndex = 0;
                        }
                    }
                }

                // Check right thumbstick and scroll the word list down
                if (input.IsButtonPress(Buttons.RightThumbstickDown, ControllingPlayer, out player))
                {
                    scrollingWordList.MoveDown();
                }

                // Check right thumbstick and scroll the word list up
                if (input.IsButtonPress(Buttons.RightThumbstickUp, ControllingPlayer, out player))
                {
                    scrollingWordList.MoveUp();
                }

                if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out player))
                {
                    AddLetter();
                }

                if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out player))
                {
                    DeleteLetter();
                }
                if (input.IsNewButtonPress(Buttons.X, ControllingPlayer, out player))
                {
                    CompleteWord(player);
                }

                // Go straight to score screen
                if (input.IsNewButtonPress(Buttons.Y, ControllingPlayer, out player))
                {
                    // Load the scoring
                    LoadingScreen.Load(
                        this.ScreenManager, true, ControllingPlayer, LanguageText.Calculating,
                        new BeBoggledScoreScreen(enteredWordList, dictionary, availableLetters, "", difficultySetting));

                }
            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            float buttonX, buttonY;

            // Clear the screen to black
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            // Draw the game elements
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            // Texture width and height
            int textureWidth = tileTexture.Width;
            int textureHeight = tileTexture.Height;

            // Draw the tile texture
            for (int i = 0; i < theTiles.Count; i++)
            {
                theTiles[i].Draw(ref spriteBatch, ref tileGameFont);
            }

            Rectangle tileRect = new Rectangle();

            // Draw current tile
            if (CountNavigableTiles() > 0)
            {
                tileRect = new Rectangle(
                    (int)theTiles[currentTileIndex].Position.X,
                    (int)theTiles[currentTileIndex].Position.Y,
                    textureWidth, textureHeight);

                DrawingHelper.DrawBox(tileRect, spriteBatch, primitiveLine);
            }

            // Draw Timer
            spriteBatch.DrawString(largeGameFont, gameTimer.CurrentTimerValueInMinutes,
                new Vector2(
                    GraphicsDeviceExtensions.SafeAreaTopRight(ScreenManager.GraphicsDevice).X 
                        - largeGameFont.MeasureString(gameTimer.CurrentTimerValueInMinutes).X,
                    GraphicsDeviceExtensions.SafeAreaTopRight(ScreenManager.GraphicsDevice).Y 
                        + (largeGameFont.MeasureString(gameTimer.CurrentTimerValueInMinutes).Y / 2)),
                    Color.Red);

            // Set the word list position
            float mediumFontLineSpacing = this.mediumGameFont.MeasureString("X").Y;
            int maxPossLinesToDraw = 5;
            wordListPosition = new Vector2(
                this.ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Left + 50,
                this.ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Bottom - (mediumFontLineSpacing * (maxPossLinesToDraw + 1)));

            // Draw possible word list
            scrollingWordList.Draw(spriteBatch, mediumGameFont);

            buttonX = GraphicsDeviceExtensions.SafeAreaTopRight(ScreenManager.GraphicsDevice).X - (ScreenManager.SmallX.Width * 2);
            buttonY = GraphicsDeviceExtensions.SafeAreaCenterBottom(ScreenManager.GraphicsDevice).Y - (ScreenManager.SmallX.Height * 4.4F);

            Vector2 letterButtonPos = new Vector2(buttonX, buttonY);
            ButtonHelper.Draw(ScreenManager.SmallA, LanguageText.SelectLetterText, spriteBatch,
                ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left,
                letterButtonPos, mediumGameFont, Color.White);
            letterButtonPos = new Vector2(
                letterButtonPos.X,
                letterButtonPos.Y + ((ScreenManager.SmallA.Height) * 1.1F));
            ButtonHelper.Draw(ScreenManager.SmallB, LanguageText.BackspaceText, spriteBatch,
                ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left,
                letterButtonPos, mediumGameFont, Color.White);
            letterButtonPos = new Vector2(
                letterButtonPos.X,
                letterButtonPos.Y + ((ScreenManager.SmallB.Height) * 1.1F));
            ButtonHelper.Draw(ScreenManager.SmallX, LanguageText.AcceptWordText, spriteBatch,
                ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left,
                letterButtonPos, mediumGameFont, Color.White);
            letterButtonPos = new Vector2(
                letterButtonPos.X,
                letterButtonPos.Y + ((ScreenManager.SmallX.Height) * 1.1F));
            ButtonHelper.Draw(ScreenManager.SmallY, LanguageText.GoToScoring, spriteBatch,
                ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left,
                letterButtonPos, mediumGameFont, Color.White);
            spriteBatch.End();

            // Draw particles
            pointRenderer.RenderEmitter(starEmitter);

            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        public void CompleteWord(PlayerIndex playerIndex)
        {
            if (currentWord.Length >= minWordLength && currentWord.Length <= maxWordlength)
            {
                if (!UsedWord(playerIndex, currentWord))
                {
                    ProcessWord();
                    RebuildWordList();
                }

                // Re-arrange the letters
                foreach (LetterTile tile in theTiles)
                {
                    tile.Position = tile.OriginalPosition;
                    tile.NavigateTo = tile.Position;
                    tile.IsNavigable = true;
                }

                string debugText = enteredWordList.Count.ToString() + ".  " + enteredWordList[enteredWordList.Count - 1].Word +
                    " : " + enteredWordList[enteredWordList.Count - 1].Score;
                NewWord();

            }
            else
            {
                // Draw a local message box
                string message = LanguageText.TheWordMustBeBetween + " " + minWordLength + " " + LanguageText.And + " " + maxWordlength + " " + LanguageText.LettersLong;
                MessageBoxScreen messageBox = new MessageBoxScreen(message, false, MessageBoxScreen.DisplayButtons.Ok, false);
                this.ScreenManager.AddScreen(messageBox, playerIndex);
            }
        }

        private void RebuildWordList()
        {
            // Get the pos indexes as we'll need them afterwards
            int currentIndex = scrollingWordList.CurrentIndex;
            int minIndex = scrollingWordList.MinDisplayIndex;
            int maxIndex = scrollingWordList.MaxDisplayIndex;

            scrollingWordList = new ScrollingList(enteredWordList, wordListPosition, 4, 4, Color.White, Color.Red);

            // Set the indexes back to our saved ones
            scrollingWordList.CurrentIndex = currentIndex;
            scrollingWordList.MinDisplayIndex = minIndex;
            scrollingWordList.MaxDisplayIndex = maxIndex;
        }

        public void NewWord()
        {
            enteredWord = new EnteredWLWord();
            wordTileIndexOrder = new List<int>();
            currentWord = "";
            
            foreach (LetterList letter in availableLetters)
            {
                letter.IsUsed = false;
            }
        }

        public void AddLetter()
        {
            if (Guide.IsTrialMode && currentWord.Length == 4)
            {
                string message = LanguageText.TrialWordLengthRestriction;
                string wrappedMessage = Text.WrapUsingEsc(message, 75);
                MessageBoxScreen messageBox = new MessageBoxScreen(wrappedMessage, false, MessageBoxScreen.DisplayButtons.Ok, true);
                this.ScreenManager.AddScreen(messageBox, ControllingPlayer);
            }
            else
            {

                if (!availableLetters[currentTileIndex].IsUsed)
                {
                    currentWord = currentWord + availableLetters[currentTileIndex].Letter;

                    availableLetters[currentTileIndex].IsUsed = true;

                    MoveTileToNextPosition(currentTileIndex);
                    theTiles[currentTileIndex].IsNavigable = false;

                    wordTileIndexOrder.Add(currentTileIndex);

                    MoveToPreviousAvailableTile();
                }
            }
        }

        private void DeleteLetter()
        {
            // Delete a word making sure we readd it to the tiles as well
            if (currentWord.Length > 0)
            {
                string lastChar = "";

                // get the character
                if (currentWord.Length == 1)
                {
                    lastChar = currentWord;
                }
                else
                {
                    lastChar = currentWord.Substring(currentWord.Length - 1, 1);
                }
                currentWord = currentWord.Substring(0, currentWord.Length - 1);

                // Return the tile
                int lastTileIndex = wordTileIndexOrder[wordTileIndexOrder.Count - 1];
                wordTileIndexOrder.RemoveAt(wordTileIndexOrder.Count - 1);

                // Mark the character as not used
                availableLetters[lastTileIndex].IsUsed = false;

                theTiles[lastTileIndex].NavigateTo = theTiles[lastTileIndex].OriginalPosition;
                theTiles[lastTileIndex].IsNavigable = true;

                MoveToPreviousAvailableTile();
            }
        }

        private bool UsedWord(PlayerIndex playerIndex, string theWord)
        {
            foreach (EnteredWLWord word in enteredWordList)
            {
                if (word.Word == currentWord)
                {
                    string message =
                        LanguageText.TheWord +
                        theWord + LanguageText.HasAlreadyBeenUsed;
                    string wrappedMessage = Text.WrapUsingEsc(message, 75);
                    MessageBoxScreen messageBox = new MessageBoxScreen(wrappedMessage);
                    this.ScreenManager.AddScreen(messageBox, playerIndex);
                    return true;
                }
            }
            return false;
        }

        private void CreateTiles(int numTiles)
        {
            theTiles = new List<LetterTile>();

            for (int i = 0; i < numTiles; i++)
            {
                LetterTile tile = new LetterTile(ref tileTexture, availableLetters[i].Letter);
                tile.Position = new Vector2(firstTilePosition.X + (tileTexture.Width * i), firstTilePosition.Y);
                tile.OriginalPosition = tile.Position;
                tile.NavigateTo = tile.Position;
                theTiles.Add(tile);
            }
        }

        private int CountNavigableTiles()
        {
            int count = 0;

            foreach (LetterTile tile in theTiles)
            {
                if (tile.IsNavigable)
                {
                    count++;
                }
            }
            return count;
        }

        private void MoveToNextAvailableTile()
        {
            // Get rid of a possible cause of infinite loop
            if (CountNavigableTiles() > 0)
            {
                while (!theTiles[currentTileIndex].IsNavigable)
                {
                    currentTileIndex++;

                    if (currentTileIndex >= theTiles.Count)
                    {
                        currentTileIndex = 0;
                    }
                }
            }
        }

        private void MoveToPreviousAvailableTile()
        {
            // Get rid of a possible cause of infinite loop
            if (CountNavigableTiles() > 0)
            {
                while (!theTiles[currentTileIndex].IsNavigable)
                {
                    currentTileIndex--;

                    if (currentTileIndex < 0)
                    {
                        currentTileIndex = theTiles.Count-1;
                    }
                }
            }
        }

        private void MoveTileToNextPosition(int tileIndex)
        {
            int wordPos = currentWord.Length - 1;

            Vector2 currentWordPosition = new Vector2(tileStackPosition.X + ( theTiles[tileIndex].Texture.Width * wordPos ), tileStackPosition.Y);
            theTiles[tileIndex].NavigateTo = currentWordPosition;
        }


        /// <summary>
        /// Check if the word is acceptable and add it to our entered words
        /// </summary>
        private void ProcessWord()
        {
            enteredWord.Word = currentWord;

            // Check the word is acceptable
            bool acceptableWord = wordHandler.CheckWordValidity(enteredWord.Word, availableLetters, minWordLength, maxWordlength);

            // Change status to correct if it exists
            if (acceptableWord)
            {
                if (SearchHelper.WordExists(enteredWord.Word, ref dictionary))
                {
                    enteredWord.Status = EnteredWLWord.WordStatus.Correct;
                }
                else
                {
                    enteredWord.Status = EnteredWLWord.WordStatus.Incorrect;
                }
            }

            // Get the score for this word
            enteredWord = wordHandler.DoWordScoring(enteredWord, scoreList);

            // Add the word to our list
            enteredWordList.Add(enteredWord);
        }

        /// <summary>
        /// Start the thread to get all possible words
        /// </summary>
        private void CalcWordsStart()
        {
            // We're not ready for the score screen
            this.ScreenManager.PossibleWordsLoaded = false;

            List<string> possWords = new List<string>();

            // Get the possible words
            possWords = wordHandler.GetPossibleWordsWLTxt(dictionary, availableLetters, "");

            // Add them as an enteredWLWord since that class has the extra items we need
            foreach (string word in possWords)
            {
                EnteredWLWord possWord = new EnteredWLWord();
                possWord.Word = word;
                possWord.Status = EnteredWLWord.WordStatus.Correct;
                this.ScreenManager.PossibleWords.Add(possWord);
            }

            // Get the scoring
            this.ScreenManager.PossibleWords = wordHandler.DoScoring(this.ScreenManager.PossibleWords, scoreList);
        }

        /// <summary>
        /// Called when the word loading thread has finished.
        /// </summary>
        private void CalcWordsEnd(int taskId)
        {
            // We are ready for the score screen
            this.ScreenManager.PossibleWordsLoaded = true;
        }

        #endregion
    }
}
