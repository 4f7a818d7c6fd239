/*
 * Runs one timed round of a nine-letter word game on a 3x3 tile grid. LoadContent picks a
 * nine-letter word, shuffles its letters into availableLetters and queues a background task that
 * fills the screen manager's possible-word list. HandleInput builds currentWord from tile picks by
 * keyboard or gamepad, and CompleteWord validates, scores and stores it in enteredWordList. Update
 * counts the timer down, and both the timer running out and the Y button hand the entered words,
 * dictionary and letters to TargetScoreScreen. availableLetters is stored row by row, so a tile's
 * index is row * 3 + column, and the centre tile at index 4 is the letter every word must contain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using System.Threading;
using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// This screen implements the actual game logic.
    /// </summary>
    internal class TargetGameScreen : GameScreen
    {
        #region Fields
        ContentManager content;
        SpriteFont mediumGameFont;
        SpriteFont tileGameFont;
        SpriteFont largeGameFont;


        /// <summary>
        /// Shared word list taken from ScreenManager once it has finished loading; SearchHelper and
        /// the background word calculation read it.
        /// </summary>
        List<string> dictionary = new List<string>();
        Random random = new Random();
        DictionaryHandler dictionaryHandler = new DictionaryHandler();
        TextHandler letterHandler = new TextHandler();
        WordHandler wordHandler = new WordHandler();
        /// <summary>
        /// The nine shuffled tiles in row-major order; each entry's IsUsed flag marks a letter
        /// already placed in the current word.
        /// </summary>
        List<LetterList> availableLetters = new List<LetterList>();
        List<EnteredWLWord> enteredWordList = new List<EnteredWLWord>();
        /// <summary>
        /// The word being built for submission; ProcessWord fills it and adds it to
        /// enteredWordList, so NewWord must replace it with a fresh instance before the next
        /// submission.
        /// </summary>
        EnteredWLWord enteredWord = new EnteredWLWord();
        Texture2D tileTexture;
        Texture2D centerTileTexture;
        /// <summary>
        /// Index 4 is the centre of the 3x3 grid (row 1, column 1 gives 1 * 3 + 1), drawn with
        /// centerTileTexture.
        /// </summary>
        const int requiredLetterIndex = 4;
        const int minWordLength = 4;
        /// <summary>
        /// Also the length of the source word, so it supplies exactly one letter for each of the
        /// nine tiles.
        /// </summary>
        const int maxWordlength = 9;
        string theWord = "";
        string currentWord = "";
        const int gridWidth = 3;
        const int gridHeight = 3;
        const int tileXOffset = 5;
        const int tileYOffset = 5;
        const float tileScale = 1.0f;
        /// <summary>
        /// Centre of the top-left tile, because tiles are drawn with their origin at the texture
        /// centre.
        /// </summary>
        Vector2 firstTilePosition;
        ScrollingList scrollingWordList;
        /// <summary>
        /// Row and column of the highlighted tile; the input code wraps each one within 0..2.
        /// </summary>
        int currentRowIndex = 0;
        int currentColIndex = 0;
        Timer gameTimer;
        float gameTimeLength = 120.0f;
        PrimitiveLine primitiveLine;
        Enumerations.DifficultySetting difficultySetting;
        /// <summary>
        /// Recomputed on every Draw and used by RebuildWordList, so the rebuilt list appears at the
        /// latest layout position.
        /// </summary>
        Vector2 wordListPosition;
        /// <summary>
        /// Alternates so that successive timer changes play tick, then tock, then tick.
        /// </summary>
        bool isTick = true;
        ProjectMercury.Emitters.RectEmitter tileEmitter;
        ProjectMercury.Renderers.PointSpriteRenderer pointRenderer;
        List<Scores> scoreList = new List<Scores>();
        ManagedThread calcWordsThread;
        #endregion


        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public TargetGameScreen(Enumerations.DifficultySetting difficulty)
        {
            // Sets the round length from the difficulty: Easy 180 s, Medium 120 s and Hard 60 s.
            // Any other value keeps the field's 120 s default.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            difficultySetting = difficulty;
            if (difficultySetting == Puzzlez.Enumerations.DifficultySetting.Easy)
            {
                gameTimeLength = 180.0f;
            }
            else if (difficultySetting == Puzzlez.Enumerations.DifficultySetting.Medium)
            {
                gameTimeLength = 120.0f;
            }
            else if (difficultySetting == Puzzlez.Enumerations.DifficultySetting.Hard)
            {
                gameTimeLength = 60.0f;
            }
            gameTimer = new Timer(gameTimeLength);

            // Runs CalcWordsStart off the game loop; the task is queued in LoadContent once the
            // letters exist.
            calcWordsThread = new ManagedThread(3);

            // Placeholder list with no entries at the origin, so Draw and the thumbstick input
            // have an object to use before the first word is accepted.
            scrollingWordList = new ScrollingList(new List<EnteredWLWord>(), Vector2.Zero);
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // Creates the content manager only on the first load, so a second LoadContent reuses
            // the same manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            mediumGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\mediumgamefont");
            tileGameFont = content.Load<SpriteFont>(@"Assets\Fonts\bmps\TileFont");
            largeGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\largegamefont");
            tileTexture = content.Load<Texture2D>(@"Assets\Images\Sprites\square");
            centerTileTexture = content.Load<Texture2D>(@"Assets\Images\Sprites\centersquare");
            
            // Scoring rules loaded from XML; ProcessWord and the background calculation both use
            // them.
            scoreList = ControlConfigData.LoadScoring(@"Content\Assets\Config\TargetScoring.xml");

            primitiveLine = new PrimitiveLine(ScreenManager.GraphicsDevice);
            primitiveLine.Thickness = 3.0f;
            primitiveLine.Colour = Color.Red;

            // Blocks the load until ScreenManager reports the dictionary is ready, polling every
            // millisecond, because the word pick below needs the full list.
            while (!ScreenManager.DictionaryLoaded)
            {
                Thread.Sleep(1);
            }
            dictionary = ScreenManager.Dictionary;


            // The word and letter steps must run in this order: theWord comes from the dictionary,
            // and its shuffled letters are what the background task later reads.
            theWord = wordHandler.GetRandomWordByLengthWL(dictionary, maxWordlength);
            availableLetters = letterHandler.MixLetters(theWord);

            // Resets the shared possible-words list before the task appends to it, so words from
            // an earlier round are not mixed in.
            ScreenManager.NewPossibleWordsList();

            // CalcWordsStart runs as the task and CalcWordsEnd marks completion through
            // ScreenManager.PossibleWordsLoaded.
            calcWordsThread.AddTask(new ThreadTask(CalcWordsStart, CalcWordsEnd));

            // X sits one tile width in from the safe-area left edge. Y moves up from the safe-area
            // centre by half the grid height: with 100-pixel tiles, (100 + 5) * 3 / 2 = 157.5
            // pixels above centre.
            firstTilePosition = new Vector2(ScreenManager.GraphicsDevice.SafeAreaTopLeft().X + tileTexture.Width * tileScale, ScreenManager.GraphicsDevice.SafeAreaCenter().Y - ((tileTexture.Height * tileScale + tileYOffset) * gridHeight) / 2);

            // The particle emitter produces the burst shown when a tile is picked; the renderer
            // draws it with additive blending after the sprite batch ends.
            tileEmitter = Emitters.TileEmitter();
            tileEmitter.Initialize();
            pointRenderer = new ProjectMercury.Renderers.PointSpriteRenderer();
            pointRenderer.GraphicsDeviceService = ScreenManager.GraphicsDeviceManager;
            pointRenderer.BlendMode = BlendState.Additive;
            tileEmitter.ParticleTexture = content.Load<Texture2D>(@"Assets\Images\Particles\blueStar");
            tileEmitter.ParticleTextureAssetName = @"Assets\Images\Particles\blueStar";
            tileEmitter.LoadContent(content);
            pointRenderer.LoadContent(content);

            // Resets elapsed time so the long load is not counted as one huge frame in the first
            // Update, which would take it off the timer.
            ScreenManager.Game.ResetElapsedTime();
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Stops the background word task before the content it depends on is released.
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
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                               bool coveredByOtherScreen)
        {
            // The base call runs first so the transition state is current before IsActive is
            // checked.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                float timerElapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Captured before the timer update so a change in the displayed text can be
                // detected afterwards.
                string previousTimerValue = gameTimer.CurrentTimerValueInMinutes;
                tileEmitter.Update((float)gameTime.TotalGameTime.TotalSeconds, (float)gameTime.ElapsedGameTime.TotalSeconds);

                gameTimer.Update(timerElapsedTime, false);

                // A sound plays only when the formatted timer text changes, not on every frame.
                if (previousTimerValue != gameTimer.CurrentTimerValueInMinutes)
                {
                    if (isTick)
                    {
                        ScreenManager.TickEffect.Play();
                        isTick = false;
                    }
                    else
                    {
                        ScreenManager.TockEffect.Play();
                        isTick = true;
                    }
                }
                // When time runs out, the round moves to scoring with an empty string in the
                // required-letter slot, where the Y-button path passes the centre letter.
                if (gameTimer.CurrentTimerValue <= 0)
                {
                    ScreenManager.HornEffect.Play();
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                        LanguageText.Calculating, new GameScreen[] { new TargetScoreScreen(enteredWordList, dictionary, availableLetters, "", 
                                        difficultySetting) });
                }
            }
        }

        //This method is a collection of Keyboard and GamePad input checks
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            // Reading .Value requires ControllingPlayer to be set; a null ControllingPlayer throws
            // here.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // True only on the frame-state where the pad is now disconnected but was connected, so
            // pulling the controller pauses the game.
            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[playerIndex];
            PlayerIndex player;

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new TargetPauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                // Every letter key is checked in turn. If several are newly pressed in one frame,
                // the later letter in the alphabet wins: A and C together give "c".
                string keyPress = "";
                if (input.IsNewKeyPress(Keys.A, ControllingPlayer, out player))
                    keyPress = "a";
                if (input.IsNewKeyPress(Keys.B, ControllingPlayer, out player))
                    keyPress = "b";
                if (input.IsNewKeyPress(Keys.C, ControllingPlayer, out player))
                    keyPress = "c";
                if (input.IsNewKeyPress(Keys.D, ControllingPlayer, out player))
                    keyPress = "d";
                if (input.IsNewKeyPress(Keys.E, ControllingPlayer, out player))
                    keyPress = "e";
                if (input.IsNewKeyPress(Keys.F, ControllingPlayer, out player))
                    keyPress = "f";
                if (input.IsNewKeyPress(Keys.G, ControllingPlayer, out player))
                    keyPress = "g";
                if (input.IsNewKeyPress(Keys.H, ControllingPlayer, out player))
                    keyPress = "h";
                if (input.IsNewKeyPress(Keys.I, ControllingPlayer, out player))
                    keyPress = "i";
                if (input.IsNewKeyPress(Keys.J, ControllingPlayer, out player))
                    keyPress = "j";
                if (input.IsNewKeyPress(Keys.K, ControllingPlayer, out player))
                    keyPress = "k";
                if (input.IsNewKeyPress(Keys.L, ControllingPlayer, out player))
                    keyPress = "l";
                if (input.IsNewKeyPress(Keys.M, ControllingPlayer, out player))
                    keyPress = "m";
                if (input.IsNewKeyPress(Keys.N, ControllingPlayer, out player))
                    keyPress = "n";
                if (input.IsNewKeyPress(Keys.O, ControllingPlayer, out player))
                    keyPress = "o";
                if (input.IsNewKeyPress(Keys.P, ControllingPlayer, out player))
                    keyPress = "p";
                if (input.IsNewKeyPress(Keys.Q, ControllingPlayer, out player))
                    keyPress = "q";
                if (input.IsNewKeyPress(Keys.R, ControllingPlayer, out player))
                    keyPress = "r";
                if (input.IsNewKeyPress(Keys.S, ControllingPlayer, out player))
                    keyPress = "s";
                if (input.IsNewKeyPress(Keys.T, ControllingPlayer, out player))
                    keyPress = "t";
                if (input.IsNewKeyPress(Keys.U, ControllingPlayer, out player))
                    keyPress = "u";
                if (input.IsNewKeyPress(Keys.V, ControllingPlayer, out player))
                    keyPress = "v";
                if (input.IsNewKeyPress(Keys.W, ControllingPlayer, out player))
                    keyPress = "w";
                if (input.IsNewKeyPress(Keys.X, ControllingPlayer, out player))
                    keyPress = "x";
                if (input.IsNewKeyPress(Keys.Y, ControllingPlayer, out player))
                    keyPress = "y";
                if (input.IsNewKeyPress(Keys.Z, ControllingPlayer, out player))
                    keyPress = "z";
                // Delete takes effect before any letter from the same frame is added.
                if (input.IsNewKeyPress(Keys.Delete, ControllingPlayer, out player))
                    DeleteLetter();

                if (keyPress != "")
                    ProcessKeyboard(keyPress);

                // Column and row moves wrap around the 3x3 grid, so left from column 0 goes to
                // column 2 and down from row 2 goes to row 0.
                if (input.IsMenuLeft(ControllingPlayer, out player))
                {
                    currentColIndex--;
                    if (currentColIndex < 0)
                        currentColIndex = 2;
                }
                if (input.IsMenuRight(ControllingPlayer, out player))
                {
                    currentColIndex++;
                    if (currentColIndex > 2)
                        currentColIndex = 0;
                }
                if (input.IsMenuUp(ControllingPlayer))
                {
                    currentRowIndex--;
                    if (currentRowIndex < 0)
                        currentRowIndex = 2;
                }
                if (input.IsMenuDown(ControllingPlayer))
                {
                    currentRowIndex++;
                    if (currentRowIndex > 2)
                        currentRowIndex = 0;
                }

                // The right thumbstick scrolls the list of entered words.
                if (input.IsNewButtonPress(Buttons.RightThumbstickDown, ControllingPlayer, out player))
                    scrollingWordList.MoveDown();
                if (input.IsNewButtonPress(Buttons.RightThumbstickUp, ControllingPlayer, out player))
                    scrollingWordList.MoveUp();

                if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out player))
                    AddLetter();
                if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out player))
                    DeleteLetter();
                // Passes the index of the player who pressed X, so any message box goes to that
                // player.
                if (input.IsNewButtonPress(Buttons.X, ControllingPlayer, out player))
                    CompleteWord(player);
                // Y ends the round early and goes straight to scoring, passing the centre tile's
                // letter as the required letter.
                if (input.IsNewButtonPress(Buttons.Y, ControllingPlayer, out player))
                {
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, LanguageText.Calculating,
                        new GameScreen[] { 
                            new TargetScoreScreen(enteredWordList, dictionary, availableLetters, availableLetters[requiredLetterIndex].Letter, difficultySetting)
                        });
                }
            }
        }

        /// <summary>
        /// Process the keyboard to see if the letter on the screen has been pressed, if so
        /// add it to the currentWord string.
        /// </summary>
        /// <param name="keyPress"></param>
        private void ProcessKeyboard(string keyPress)
        {
            // Uses the first unused tile with the typed letter in row-major order, so repeated
            // letters are used left to right and top to bottom. A letter with no free tile is
            // ignored.
            foreach (LetterList letter in availableLetters)
            {
                if (!letter.IsUsed && letter.Letter == keyPress)
                {
                    currentWord += letter.Letter;
                    letter.IsUsed = true;
                    break;
                }
            }
        }


        /// <summary>
        /// Lets draw the basics of the game here
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            // Origin at the texture centre, so each tilePosition below is the middle of a tile.
            Vector2 texOrigin = new Vector2((tileTexture.Width * tileScale) / 2, (tileTexture.Height * tileScale) / 2);
            int tileWidth = (int)(tileTexture.Width * tileScale);
            int tileHeight = (int)(tileTexture.Height * tileScale);
            Vector2 tilePosition;
            Color tileColor;
            Int32 index = 0;
            Texture2D currentTexture;

            //Draw the tiles
            for (int i = 0; i < gridHeight; i++)
            {
                for (int j = 0; j < gridWidth; j++)
                {
                    // Tiles step by tile size plus a 5-pixel gap: column 2 is 2 * (width + 5) to
                    // the right of the first tile.
                    tilePosition = new Vector2(firstTilePosition.X + tileWidth * j + tileXOffset * j, firstTilePosition.Y + tileHeight * i + tileYOffset * i);

                    currentTexture = tileTexture;
                    // Used tiles are greyed out; index counts 0..8 in the same row-major order as
                    // availableLetters.
                    if (availableLetters[index].IsUsed)
                        tileColor = Color.Gray;
                    else
                        tileColor = Color.White;

                    if (index == requiredLetterIndex)
                        currentTexture = centerTileTexture;
                    else
                        currentTexture = tileTexture;

                    // The source rectangle covers the whole tile texture, and the centre-tile
                    // texture is drawn with the same rectangle.
                    spriteBatch.Draw(currentTexture, tilePosition, new Rectangle(0, 0, tileTexture.Width, tileTexture.Height), tileColor,
                            0, texOrigin, tileScale, SpriteEffects.None, 1.0f);
                    index++;
                }
            }

            //Draw the tile letters
            Int32 letterIndex = 0;
            for (int i = 0; i < gridHeight; i++)
            {
                for (int j = 0; j < gridWidth; j++)
                {
                    // Moves the letter up and left by half of mediumGameFont's measured size to
                    // centre it on the tile's middle point.
                    Vector2 letterPosition = new Vector2(firstTilePosition.X + tileWidth * j + tileXOffset * j - mediumGameFont.MeasureString(availableLetters[letterIndex].Letter).X / 2,
                        firstTilePosition.Y + tileHeight * i + tileYOffset * i - mediumGameFont.MeasureString(availableLetters[letterIndex].Letter).Y / 2);
                    spriteBatch.DrawString(tileGameFont, availableLetters[letterIndex].Letter, letterPosition, Color.White);
                    letterIndex++;
                }
            }

            //Draw a highlight box around the selected tile.
            Vector2 highlightPosition = new Vector2(firstTilePosition.X + tileWidth * currentColIndex + tileXOffset * currentColIndex - tileWidth/2,
                        firstTilePosition.Y + tileHeight * currentRowIndex + tileYOffset * currentRowIndex - tileHeight/2);

            Rectangle rect = new Rectangle((int)highlightPosition.X, (int)highlightPosition.Y, tileWidth, tileHeight);
            DrawBox(rect, spriteBatch);



            // Shows the word in progress centred horizontally, 100 pixels below the top of the
            // safe area.
            spriteBatch.DrawString(largeGameFont, currentWord,
                new Vector2(ScreenManager.GraphicsDevice.SafeAreaCenter().X - largeGameFont.MeasureString(currentWord).X / 2,
                   ScreenManager.GraphicsDevice.SafeArea().Top + 100), Color.White);

            // The timer text is right-aligned to the safe area's top-right corner and pushed down
            // by half its own height.
            spriteBatch.DrawString(largeGameFont, gameTimer.CurrentTimerValueInMinutes,
                new Vector2(ScreenManager.GraphicsDevice.SafeAreaTopRight().X - largeGameFont.MeasureString(gameTimer.CurrentTimerValueInMinutes).X,
                    ScreenManager.GraphicsDevice.SafeAreaTopRight().Y + largeGameFont.MeasureString(gameTimer.CurrentTimerValueInMinutes).Y / 2),
             Color.Red);

            float lineHeight = mediumGameFont.MeasureString("X").Y;
            int entriesToShow = 5;
            // Places the word list 50 pixels in from the title-safe left edge and six line heights
            // above the bottom, leaving room for five entries.
            wordListPosition = new Vector2(ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Left + 50,
                            ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Bottom - lineHeight * (entriesToShow+1));
            scrollingWordList.Draw(spriteBatch, mediumGameFont);

            // The four button hints stack downward from this point, each 1.1 button heights below
            // the one before.
            Vector2 buttonPosition = new Vector2(ScreenManager.GraphicsDevice.SafeAreaTopRight().X - ScreenManager.SmallX.Width*2
                , ScreenManager.GraphicsDevice.SafeAreaCenterBottom().Y - ScreenManager.SmallX.Height * 4.4f);

            ButtonHelper.Draw(ScreenManager.SmallA, LanguageText.SelectLetterText, spriteBatch, ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);
            buttonPosition = new Vector2(buttonPosition.X, buttonPosition.Y + ScreenManager.SmallA.Height * 1.1f);
            ButtonHelper.Draw(ScreenManager.SmallB, LanguageText.BackspaceText, spriteBatch, ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);
            buttonPosition = new Vector2(buttonPosition.X, buttonPosition.Y + ScreenManager.SmallB.Height * 1.1f);
            ButtonHelper.Draw(ScreenManager.SmallX, LanguageText.AcceptWordText, spriteBatch, ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);
            buttonPosition = new Vector2(buttonPosition.X, buttonPosition.Y + ScreenManager.SmallX.Height * 1.1f);
            ButtonHelper.Draw(ScreenManager.SmallY, LanguageText.GoToScoring, spriteBatch, ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);
            // The sprite batch ends before the particles render, so the particle burst appears
            // over the tiles and text.
            spriteBatch.End();

            pointRenderer.RenderEmitter(tileEmitter);

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }


        /// <summary>
        /// Feeds the four edges of the rectangle to primitiveLine as point pairs (top, right,
        /// bottom, left), renders them and clears the points so the next frame starts empty.
        /// </summary>
        private void DrawBox(Rectangle rect, SpriteBatch spriteBatch)
        {
            primitiveLine.AddVector(new Vector2(rect.X, rect.Y));
            primitiveLine.AddVector(new Vector2(rect.X + rect.Width, rect.Y));
            primitiveLine.AddVector(new Vector2(rect.X + rect.Width, rect.Y));
            primitiveLine.AddVector(new Vector2(rect.X + rect.Width, rect.Y + rect.Height));
            primitiveLine.AddVector(new Vector2(rect.X + rect.Width, rect.Y + rect.Height));
            primitiveLine.AddVector(new Vector2(rect.X, rect.Y + rect.Height));
            primitiveLine.AddVector(new Vector2(rect.X, rect.Y + rect.Height));
            primitiveLine.AddVector(new Vector2(rect.X, rect.Y));
            primitiveLine.Position = Vector2.Zero;
            primitiveLine.Render(spriteBatch);
            primitiveLine.ClearVectors();
        }
        #endregion



        /// <summary>
        /// Rejects a word that lacks the centre letter or is outside 4..9 letters, showing a
        /// message and keeping the word for editing. A duplicate word is not scored again but is
        /// still cleared. For example, with centre letter 'a', "tear" passes both checks and is
        /// then scored.
        /// </summary>
        public void CompleteWord(PlayerIndex playerIndex)
        {
            string requiredLetter = availableLetters[requiredLetterIndex].Letter;
            bool containsRequiredLetter = false;
            if (currentWord.Contains(requiredLetter))
                containsRequiredLetter = true;


            if (containsRequiredLetter)
            {
                if (currentWord.Length >= minWordLength && currentWord.Length <= maxWordlength)
                {
                    // UsedWord shows its own message when it finds a duplicate, so this branch
                    // only handles new words.
                    if (!UsedWord(playerIndex, currentWord))
                    {
                        ProcessWord();
                        RebuildWordList();
                    }
                    // Resets the letters and gives enteredWord a fresh instance; without this, the
                    // next ProcessWord would overwrite the object already stored in
                    // enteredWordList.
                    NewWord();
                }
                else
                {
                    // Message text is built from localized pieces and the two length limits, for
                    // example "... 4 and 9 letters long".
                    string errorText = LanguageText.TheWordMustBeBetween + " " + minWordLength + " " + LanguageText.And + " " + maxWordlength + " " + LanguageText.LettersLong;
                    MessageBoxScreen remindWord = new MessageBoxScreen(errorText, false, MessageBoxScreen.DisplayButtons.Ok, false);
                    ScreenManager.AddScreen(remindWord, playerIndex);
                }
            }
            else
            {
                string errorText = LanguageText.TheRequiredLetter + " '" + availableLetters[requiredLetterIndex].Letter + "' " + LanguageText.MustBeUsedInEachWord;
                MessageBoxScreen remindWord = new MessageBoxScreen(errorText, false, MessageBoxScreen.DisplayButtons.Ok, false);
                ScreenManager.AddScreen(remindWord, playerIndex);
            }
        }


        /// <summary>
        /// Builds a new ScrollingList over enteredWordList at the current layout position, then
        /// restores the previous selection and visible range so the view does not jump after each
        /// new word.
        /// </summary>
        private void RebuildWordList()
        {
            int currentIndexHold = scrollingWordList.CurrentIndex;
            int minIndexHold = scrollingWordList.MinDisplayIndex;
            int maxIndexHold = scrollingWordList.MaxDisplayIndex;
            scrollingWordList = new ScrollingList(enteredWordList, wordListPosition, 4, 4,
                                Color.White, Color.Red);
            scrollingWordList.CurrentIndex = currentIndexHold;
            scrollingWordList.MinDisplayIndex = minIndexHold;
            scrollingWordList.MaxDisplayIndex = maxIndexHold;
        }


        ///<summary>
        /// Clear the variables to start a new word.
        ///</summary>
        public void NewWord()
        {
            // A new instance instead of clearing fields, so the entry already added to
            // enteredWordList stays unchanged.
            enteredWord = new EnteredWLWord();
            currentWord = "";
            // Frees every tile, because the word that used them has been submitted or discarded.
            foreach (LetterList list in availableLetters)
            {
                list.IsUsed = false;
            }
        }

        /// <summary>
        /// This will be directly associated with the A button being pressed on the GamePad controller to
        /// add a letter to the current word and disable it on the main list
        /// </summary>
        public void AddLetter()
        {
            //Check if this is a trial version, if so limit the word length to the minimum word length
            if (Guide.IsTrialMode && currentWord.Length == minWordLength)
            {
                // In trial mode, adding stops once the word reaches the minimum length, so trial
                // words never exceed four letters.
                string errorText = Localizations.LanguageText.TrialWordLengthRestriction;
                string wrappedText = Text.WrapUsingEsc(errorText, 75);
                MessageBoxScreen messageBox = new MessageBoxScreen(wrappedText, false,
                    MessageBoxScreen.DisplayButtons.Ok, true);
                ScreenManager.AddScreen(messageBox, ControllingPlayer);
                return;
            }

            // Turns the grid position into the list index: row 1, column 2 gives 2 + 3 = 5.
            int index = 0;
            if (currentRowIndex == 0)
                index = currentColIndex;
            if (currentRowIndex == 1)
                index = currentColIndex + 3;
            if (currentRowIndex == 2)
                index = currentColIndex + 6;

            // Selecting a tile that is already used does nothing, so each tile can appear only
            // once in a word.
            if (!availableLetters[index].IsUsed)
            {
                currentWord += availableLetters[index].Letter;
                availableLetters[index].IsUsed = true;

                // The burst is placed at the tile centre, using the same spacing as the tile
                // drawing.
                Vector2 screenPosition = new Vector2(firstTilePosition.X + tileTexture.Width * currentColIndex + tileXOffset * currentColIndex,
                    firstTilePosition.Y + tileTexture.Height * currentRowIndex + tileYOffset * currentRowIndex);

                tileEmitter.Trigger(screenPosition);
            }
        }


        /// <summary>
        /// Removes the last character and frees the first used tile with that letter in row-major
        /// order. With duplicate letters, that may not be the tile picked last, but the count of
        /// free letters stays correct. Does nothing on an empty word.
        /// </summary>
        private void DeleteLetter()
        {
            if (currentWord.Length > 0)
            {
                string lastLetter = "";
                if (currentWord.Length == 1)
                {
                    lastLetter = currentWord;
                }
                else
                {
                    lastLetter = currentWord.Substring(currentWord.Length - 1, 1);
                }
                currentWord = currentWord.Substring(0, currentWord.Length - 1);

                foreach (LetterList list in availableLetters)
                {
                    if (list.Letter == lastLetter && list.IsUsed == true)
                    {
                        list.IsUsed = false;
                        break;
                    }
                }
            }
        }



        /// <summary>
        /// Scans the entered words for an exact match with currentWord. On the first match it shows
        /// a wrapped "already used" message to the given player and returns true.
        /// </summary>
        private bool UsedWord(PlayerIndex playerIndex, string theWord)
        {
            foreach (EnteredWLWord word in enteredWordList)
            {
                if (word.Word == currentWord)
                {
                    string errorText = LanguageText.TheWord + theWord + LanguageText.HasAlreadyBeenUsed;
                    string wrappedText = Text.WrapUsingEsc(errorText, 75);
                    MessageBoxScreen remindWord = new MessageBoxScreen(wrappedText);
                    ScreenManager.AddScreen(remindWord, playerIndex);
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Determine if this is a correct word, score it and add it to the entered word list.
        /// </summary>
        private void ProcessWord()
        {
            // The word is checked against the tile letters and length limits first; the dictionary
            // is only searched when that check passes.
            enteredWord.Word = currentWord;
            bool result = wordHandler.CheckWordValidity(enteredWord.Word, availableLetters, minWordLength, maxWordlength);

            if (result)
            {
                bool wordFound = SearchHelper.WordExists(enteredWord.Word, ref dictionary);
                if (wordFound)
                {
                    enteredWord.Status = EnteredWLWord.WordStatus.Correct;
                }
                else
                {
                    enteredWord.Status = EnteredWLWord.WordStatus.Incorrect;
                }
            }

            // Scoring and storage happen whatever the check found, so rejected words also appear
            // in the list with their status.
            enteredWord = wordHandler.DoWordScoring(enteredWord, scoreList);
            enteredWordList.Add(enteredWord);
        }

        /// <summary>
        /// Runs on the managed thread. It clears the loaded flag, finds every dictionary word that
        /// can be made from the tiles and contains the centre letter, marks each one Correct,
        /// appends it to the shared list and replaces that list with its scored version.
        /// </summary>
        private void CalcWordsStart()
        {
            ScreenManager.PossibleWordsLoaded = false;
            List<string> possibleWordList = new List<string>();
            // Reads availableLetters, so the task must not start before LoadContent has shuffled
            // the letters.
            possibleWordList = wordHandler.GetPossibleWordsWLTxt(dictionary, availableLetters, availableLetters[requiredLetterIndex].Letter);
            foreach (string word in possibleWordList)
            {
                EnteredWLWord wordHolder = new EnteredWLWord();
                wordHolder.Word = word;
                wordHolder.Status = EnteredWLWord.WordStatus.Correct;
                ScreenManager.PossibleWords.Add(wordHolder);
            }
            ScreenManager.PossibleWords = wordHandler.DoScoring(ScreenManager.PossibleWords, scoreList);
        }

        /// <summary>
        /// Completion callback; the flag tells other screens that ScreenManager.PossibleWords is
        /// complete.
        /// </summary>
        private void CalcWordsEnd(int taskId)
        {
            ScreenManager.PossibleWordsLoaded = true;
        }
    }
}
