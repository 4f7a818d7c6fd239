/*
 * Runs one timed round of the jumbled-word puzzle. LoadContent waits for the shared mini
 * dictionary, picks a word of the difficulty's length, scrambles it and lays one LetterTile per
 * letter in a centred row. HandleInput moves a cursor over the tiles that have not been picked
 * yet. Picking a tile appends its letter to enteredWord and sends the tile to the next slot of a
 * stack row near the top. Deleting reverses the most recent pick, using the recorded pick order.
 * Update advances the clock, plays alternating tick and tock sounds, and hands off to
 * JumbledScoreScreen when time expires or a checked guess is correct.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using ProjectMercury.Emitters;
using Microsoft.Xna.Framework.Input;

namespace Puzzlez
{
    /// <summary>
    /// Game screen holding the round's word, tile list, cursor and timer; all of this state is
    /// built in LoadContent and must exist before Update, HandleInput or Draw run.
    /// </summary>
    class JumbledGameScreen : GameScreen
    {
        #region Content

        ContentManager content;
        SpriteFont mediumGameFont;
        SpriteFont tileGameFont;
        SpriteFont largeGameFont;
        Texture2D tileTexture;
        Texture2D buttonTexture;
        Texture2D correctTick;
        Texture2D incorrectCross;
        #endregion

        #region Word Banks

        List<string> dictionary;

        /// <summary>
        /// The scrambled form of theWord; its length decides how many tiles CreateTiles builds.
        /// </summary>
        string theJumbledWord = "";
        string theWord;
        
        
        WordHandler wordHandler = new WordHandler();
        #endregion

        #region Utility

        Random random = new Random();


        DictionaryHandler dictionaryHandler = new DictionaryHandler();
        private PrimitiveLine primitiveLine;
        #endregion

        #region Gameplay

        int wordLength = 6;

        enum GuessStatus
        {
            Correct,
            Incorrect,
            NotFinished
        };

        GuessStatus guessStatus = GuessStatus.NotFinished;

        Timer gameTimer;

        Enumerations.DifficultySetting difficultySetting;

        float gameTimeLength = 120f;

        bool isTick = true;


        /// <summary>
        /// Letters picked so far, in pick order; compared against theWord when the guess is
        /// checked.
        /// </summary>
        string enteredWord = "";

        /// <summary>
        /// Top-left of the first tile in the row of unpicked tiles; each tile's OriginalPosition is
        /// measured from here.
        /// </summary>
        Vector2 firstTilePosition;
        /// <summary>
        /// Top-left of the first slot in the row where picked tiles are stacked.
        /// </summary>
        Vector2 tileStackPosition;

        /// <summary>
        /// Index into theTiles of the tile under the selection box; kept on a navigable tile while
        /// any remain.
        /// </summary>
        int currentTileIndex = 0;

        /// <summary>
        /// Runs parallel to enteredWord: entry i is the tile that supplied letter i, so both always
        /// have the same length.
        /// </summary>
        List<int> wordTileIndexOrder;

        List<LetterTile> theTiles;

        #endregion

        #region Scoring
        List<Scores> scoreList = new List<Scores>();
        #endregion

        #region Special Effects

        CircleEmitter starEmitter;
        private ProjectMercury.Renderers.PointSpriteRenderer pointRenderer;

        #endregion

        /// <summary>
        /// Difficulty sets the clock and word length: Easy is 180 s and 6 letters, Medium 120 s and
        /// 8, Hard 60 s and 10. Any other value keeps the field defaults of 120 s and 6 letters.
        /// </summary>
        public JumbledGameScreen(Enumerations.DifficultySetting difficulty)
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            difficultySetting = difficulty;
            if (difficultySetting == Enumerations.DifficultySetting.Easy)
            {
                gameTimeLength = 180f;
                wordLength = 6;
            }
            else if (difficultySetting == Enumerations.DifficultySetting.Medium)
            {
                gameTimeLength = 120f;
                wordLength = 8;
            }
            else if (difficultySetting == Enumerations.DifficultySetting.Hard)
            {
                gameTimeLength = 60f;
                wordLength = 10;
            }
            // The timer is built here with the chosen length.
            gameTimer = new Timer(gameTimeLength);
        }

        public override void LoadContent()
        {
            // The ContentManager is created only on the first load, so a reload reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            mediumGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\mediumgamefont");
            tileGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\TileFont");
            largeGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\largegamefont");
            tileTexture = content.Load<Texture2D>(@"Assets\Images\Sprites\star");
            buttonTexture = content.Load<Texture2D>(@"Assets\Images\Buttons\blueSquare");
            correctTick = content.Load<Texture2D>(@"Assets\Images\Buttons\correct");
            incorrectCross = content.Load<Texture2D>(@"Assets\Images\Buttons\incorrect");
            
            primitiveLine = new PrimitiveLine(ScreenManager.GraphicsDevice);
            primitiveLine.Thickness = 3f;
            primitiveLine.Colour = Color.Red;


            //don't start the timer until the asset has loaded so load
            //everything else first
            while (!ScreenManager.MiniDictionaryLoaded)
                System.Threading.Thread.Sleep(1);

            // Read only after the loaded flag is set, so the list is complete when a word is drawn
            // from it.
            dictionary = ScreenManager.MiniDictionary;
            
            theWord = wordHandler.GetRandomWordByLengthWL(dictionary, wordLength);
            // The tiles are built from this scrambled string, so tile order is the scrambled order
            // rather than the answer's order.
            theJumbledWord = wordHandler.JumbleLetters(theWord);

            // Shifts the row left by half the tiles, using integer division on wordLength. For
            // example, with a 64-pixel tile and 6 letters, X = centreX - 192, so the six tiles
            // span centreX-192 to centreX+192 and the row sits centred. The row is raised one tile
            // height above centre.
            firstTilePosition = new Vector2((GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).X - (tileTexture.Width * (wordLength/2))), 
                (GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).Y - tileTexture.Height));

            // Uses the same X as the tile row so picked tiles line up above it, 100 pixels below
            // the top of the safe area.
            tileStackPosition = new Vector2((GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).X - (tileTexture.Width * (wordLength / 2))), (GraphicsDeviceExtensions.SafeArea(ScreenManager.GraphicsDevice).Top + 100));
            
            
            CreateTiles(theJumbledWord.Length);
            //keep track of the order in which the tiles were chosen
            wordTileIndexOrder = new List<int>();

            #region Emitter and Renderer Initialization

            starEmitter = Emitters.StarEmitter();
            starEmitter.Initialize();

            pointRenderer = new ProjectMercury.Renderers.PointSpriteRenderer();
            pointRenderer.GraphicsDeviceService = ScreenManager.GraphicsDeviceManager;

            pointRenderer.BlendMode = BlendState.Additive;

            starEmitter.ParticleTexture = content.Load<Texture2D>(@"Assets\Images\Particles\blueStar");
            starEmitter.ParticleTextureAssetName = (@"Assets\Images\Particles\blueStar");


            #endregion

            starEmitter.LoadContent(content);
            pointRenderer.LoadContent(content);

            // Clears the time spent loading and waiting for the dictionary, so the first Update
            // does not hand the timer a large elapsed value.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base update runs first so that IsActive reflects the current transition and
            // focus state before the round logic runs.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {

                #region Particle System Updates
                starEmitter.Update(
        (float)gameTime.TotalGameTime.TotalSeconds,
        (float)gameTime.ElapsedGameTime.TotalSeconds
        );
                #endregion


                float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
                // Remembers the formatted clock text before the update, so a change in the
                // displayed value can be detected afterwards.
                string oldValue = gameTimer.CurrentTimerValueInMinutes;
                gameTimer.Update(elapsedTime, false);


                foreach (LetterTile t in theTiles)
                {
                    t.Update();
                    // A tile whose Position differs from its NavigateTo target has not yet
                    // arrived, so it sheds particles from its centre on every frame until it
                    // reaches its target.
                    if (t.Position != t.NavigateTo)
                    {
                        starEmitter.Trigger(new Vector2(t.Position.X + t.Texture.Width / 2, t.Position.Y + t.Texture.Height / 2));
                    }
                }

                // Sounds play only when the displayed clock text changes, alternating tick and
                // tock through isTick.
                if (oldValue != gameTimer.CurrentTimerValueInMinutes)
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

                // On time-out the score screen gets the answer, whatever has been entered and the
                // remaining timer value.
                if (gameTimer.CurrentTimerValue <= 0)
                {
                    ScreenManager.HornEffect.Play();
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                        Localizations.LanguageText.Calculating,
                        new JumbledScoreScreen(theWord, enteredWord, difficultySetting, gameTimer.CurrentTimerValue));
                }
                //Even if the timer didn't run out, the game will still finish once the actual
                //word has been matched
                if (guessStatus == GuessStatus.Correct)
                {
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                Localizations.LanguageText.Calculating,
                new JumbledScoreScreen(theWord, enteredWord, difficultySetting, gameTimer.CurrentTimerValue));
                }
            }
        }

        /// <summary>
        /// Each press is handled in a fixed order: pause first (which returns early), then cursor
        /// moves, then A to pick, B to delete, X to check and Y to go to scoring.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new JumbledPauseMenuScreen(), ControllingPlayer);
                return;
            }

            PlayerIndex player;

            #region Tile Selection
            //Move the selection left
            if (input.ThumbPadMoveLeftDZ(InputState.Direction.Left, ControllingPlayer, true, false, out player))
            {
                // Moves left and wraps from index 0 to the last tile.
                currentTileIndex--;
                if (currentTileIndex < 0)
                {
                    currentTileIndex = theTiles.Count - 1;
                }

                //if the tile at the currentTileIndex has already been chosen,
                //then keep looping until we find a tile which has not been chosen.
                //Keep looping while the word is not yet complete
                while (!theTiles[currentTileIndex].IsNavigable && CountNavigableTiles() > 0)
                {
                    currentTileIndex--;
                    if (currentTileIndex < 0)
                    {
                        currentTileIndex = theTiles.Count - 1;
                    }
                }
            }

            //Move the selection right
            if (input.ThumbPadMoveLeftDZ(InputState.Direction.Right, ControllingPlayer, true, false, out player))
            {
                // Mirror of the left move: steps right and wraps from the last tile back to 0.
                currentTileIndex++;
                if (currentTileIndex > theTiles.Count - 1)
                {
                    currentTileIndex = 0;
                }
                while (!theTiles[currentTileIndex].IsNavigable && CountNavigableTiles() > 0)
                {
                    currentTileIndex++;
                    if (currentTileIndex > theTiles.Count - 1)
                    {
                        currentTileIndex = 0;
                    }
                }
            }

            //Confirm tile selection
            if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out player))
            {
                AddLetter();
            }

            //Delete
            if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out player))
            {
                DeleteLetter();
            }

            if (input.IsNewButtonPress(Buttons.X, ControllingPlayer, out player))
            {
                ValidateWord();
            }

            if (input.IsNewButtonPress(Buttons.Y, ControllingPlayer, out player))
            {
                // Ends the round at once, scoring the letters entered so far with the remaining
                // time.
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                    Localizations.LanguageText.Calculating,
                    new JumbledScoreScreen(theWord, enteredWord, difficultySetting, gameTimer.CurrentTimerValue));
            }

            #endregion
        }

        /// <summary>
        /// Uses an exact, case-sensitive string comparison. The result lasts only until the next
        /// AddLetter or DeleteLetter resets it to NotFinished, which also hides the tick or cross.
        /// </summary>
        private void ValidateWord()
        {
            if (enteredWord == theWord)
                guessStatus = GuessStatus.Correct;
            else
                guessStatus = GuessStatus.Incorrect;


        }

        /// <summary>
        /// Picking an already used tile does nothing.
        /// </summary>
        private void AddLetter()
        {
            guessStatus = GuessStatus.NotFinished;
            if (theTiles[currentTileIndex].IsNavigable)
            {
                // The letter must be appended before MoveTileToNextPosition, which reads
                // enteredWord's new length to choose the slot.
                enteredWord += theTiles[currentTileIndex].Letter;
                MoveTileToNextPosition(currentTileIndex);
                theTiles[currentTileIndex].IsNavigable = false;
                wordTileIndexOrder.Add(currentTileIndex);
                // The current tile was just made non-navigable, so the cursor walks back to the
                // nearest unpicked tile, if any remain.
                MoveToPreviousAvailableTile();
            }
        }

        /// <summary>
        /// Deleting with nothing entered changes nothing except clearing the guess status.
        /// </summary>
        private void DeleteLetter()
        {
            guessStatus = GuessStatus.NotFinished;
            if (enteredWord.Length > 0)
            {
                //the letter which is about to be deleted
                enteredWord = enteredWord.Substring(0, enteredWord.Length - 1);
                //the index of the last selected tile is returned
                int lastTileIndex = wordTileIndexOrder[wordTileIndexOrder.Count - 1];
                //remove the tile for the bar of tiles which need to be removed
                wordTileIndexOrder.RemoveAt(wordTileIndexOrder.Count - 1);

                //the tile next tile is returned to the game for selection
                theTiles[lastTileIndex].NavigateTo = theTiles[lastTileIndex].OriginalPosition;
                //the tile is returned for selection in the game
                theTiles[lastTileIndex].IsNavigable = true;
                //the selection cursor moves in the opposite direction for a little retro fun
                MoveToPreviousAvailableTile();
            }
        }

        /// <summary>
        /// Everything is drawn in one sprite batch: tiles, then the selection box, clock, guess
        /// mark and button hints. Particles are rendered after the batch ends, and the transition
        /// fade comes last.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            

            int tileWidth = tileTexture.Width;
            int tileHeight = tileTexture.Height;



            for (int index = 0; index < theTiles.Count; index++)
            {
                theTiles[index].Draw(ref spriteBatch, ref tileGameFont);
            }
            // The selection box is drawn only while some tile is still unpicked; once every tile
            // is used, the cursor is hidden.
            if (CountNavigableTiles() > 0)
            {
                Rectangle rect = new Rectangle(
                    (int)theTiles[currentTileIndex].Position.X,
                    (int)theTiles[currentTileIndex].Position.Y,
                    tileWidth,
                    tileHeight);
                DrawingHelper.DrawBox(rect, spriteBatch, primitiveLine);
            }
            // Right-aligns the clock text against the safe area's top-right corner by subtracting
            // its measured width, and lowers it by half its height.
            spriteBatch.DrawString(largeGameFont,
                gameTimer.CurrentTimerValueInMinutes,
                   new Vector2(GraphicsDeviceExtensions.SafeAreaTopRight(ScreenManager.GraphicsDevice).X - largeGameFont.MeasureString(gameTimer.CurrentTimerValueInMinutes).X,
                       GraphicsDeviceExtensions.SafeAreaTopRight(ScreenManager.GraphicsDevice).Y + largeGameFont.MeasureString(gameTimer.CurrentTimerValueInMinutes).Y / 2),
                   Color.Red);

            Vector2 textPosition = new Vector2((GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).X - largeGameFont.MeasureString(theJumbledWord).X / 2), (GraphicsDeviceExtensions.SafeArea(ScreenManager.GraphicsDevice).Top + 100));

            if (guessStatus == GuessStatus.Correct)
            {
                
                    // Places the mark just past the last stacked tile. With 4 letters entered, it
                    // sits 4 tile widths right of tileStackPosition, raised by a quarter of the
                    // image height.
                    spriteBatch.Draw(correctTick, new Vector2(tileStackPosition.X + (enteredWord.Length * tileWidth), tileStackPosition.Y - correctTick.Height / 4), Color.White);
                   
            }
            else if (guessStatus == GuessStatus.Incorrect)
            {
                spriteBatch.Draw(incorrectCross, new Vector2(tileStackPosition.X + (enteredWord.Length * tileWidth), tileStackPosition.Y - incorrectCross.Height / 4), Color.White);
            }

            // Button hints start 4.4 icon heights above the bottom-centre of the safe area, near
            // the right edge. Each later hint is 1.1 icon heights lower.
            Vector2 tutorialPosition = new Vector2(GraphicsDeviceExtensions.SafeAreaTopRight(ScreenManager.GraphicsDevice).X - ScreenManager.SmallX.Width * 2, GraphicsDeviceExtensions.SafeAreaCenterBottom(ScreenManager.GraphicsDevice).Y - ScreenManager.SmallX.Height * 4.4f);
            ButtonHelper.Draw(ScreenManager.SmallA, Localizations.LanguageText.SelectLetterText, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, tutorialPosition, mediumGameFont, Color.White);
            tutorialPosition = new Vector2(tutorialPosition.X, tutorialPosition.Y + ScreenManager.SmallA.Height * 1.1f);
            ButtonHelper.Draw(ScreenManager.SmallB, Localizations.LanguageText.BackspaceText, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, tutorialPosition, mediumGameFont, Color.White);
            tutorialPosition = new Vector2(tutorialPosition.X, tutorialPosition.Y + ScreenManager.SmallB.Height * 1.1f);
            ButtonHelper.Draw(ScreenManager.SmallX, Localizations.LanguageText.CheckWord, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, tutorialPosition, mediumGameFont, Color.White);
            tutorialPosition = new Vector2(tutorialPosition.X, tutorialPosition.Y + ScreenManager.SmallX.Height * 1.1f);
            ButtonHelper.Draw(ScreenManager.SmallY, Localizations.LanguageText.GoToScoring, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, tutorialPosition, mediumGameFont, Color.White);

            
            spriteBatch.End();

            // Rendered outside the sprite batch, with the renderer's additive blend, so particles
            // appear over the tiles.
            pointRenderer.RenderEmitter(starEmitter);

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            
        }

        /// <summary>
        /// Adds the rectangle's corners clockwise from the top-left, with each shared corner added
        /// twice, so the points form four edge pairs. The point list is cleared after rendering so
        /// the next box starts empty.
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

        /// <summary>
        /// Builds one tile per character of theJumbledWord, so numTiles must not exceed that
        /// string's length.
        /// </summary>
        private void CreateTiles(int numTiles)
        {
            theTiles = new List<LetterTile>();
            
            for(int index = 0;index<numTiles;index++)
            {
                LetterTile l;
                l = new LetterTile(ref tileTexture, theJumbledWord.Substring(index, 1));
                // Tile i sits i tile widths right of firstTilePosition.
                l.Position = new Vector2(firstTilePosition.X + (tileTexture.Width * index), firstTilePosition.Y);
                l.OriginalPosition = l.Position;
                // Start, home and target are all the same point, so a new tile is at rest and
                // gives off no particles until it is picked.
                l.NavigateTo = l.Position;
                theTiles.Add(l);
            }
        }

        /// <summary>
        /// Counts tiles not yet picked; the cursor loops use this to avoid spinning forever when
        /// every tile is used.
        /// </summary>
        private int CountNavigableTiles()
        {
            int count = 0;
            foreach (LetterTile l in theTiles)
            {
                if (l.IsNavigable)
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Walks right with wraparound from the current index to the first unpicked tile. It does
        /// nothing when no such tile exists.
        /// </summary>
        private void MoveToNextAvailableTile()
        {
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

        /// <summary>
        /// Same walk as MoveToNextAvailableTile but leftward, wrapping from 0 to the last tile.
        /// </summary>
        private void MoveToPreviousAvailableTile()
        {
            if (CountNavigableTiles() > 0)
            {
                while (!theTiles[currentTileIndex].IsNavigable)
                {
                    currentTileIndex--;
                    if (currentTileIndex < 0)
                    {
                        currentTileIndex = theTiles.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Slot index is enteredWord.Length - 1, so the first letter lands on tileStackPosition and
        /// the third lands two tile widths to its right. Only NavigateTo is set here; the tile
        /// reaches the slot through its own updates.
        /// </summary>
        private void MoveTileToNextPosition(int tileIndex)
        {
            int slotIndex = enteredWord.Length - 1;
            Vector2 newPosition = new Vector2(tileStackPosition.X + (theTiles[tileIndex].Texture.Width * slotIndex), tileStackPosition.Y);

            theTiles[tileIndex].NavigateTo = newPosition;
        }
    }
}
