/*
 * Runs a head-to-head race in which two players unscramble the same jumbled word against one
 * shared countdown. LoadContent picks a word of the difficulty's length, scrambles it and builds a
 * separate row of letter tiles for each player. HandleInput feeds each controller through the same
 * ProcessInput routine, passing that player's cursor, tiles, typed word, stack position and guess
 * status by reference. Update advances the timer and tile movement, alternates tick and tock
 * sounds, and hands off to the score screen when time runs out or either guess is marked correct;
 * Draw renders both rows, labels, timer, marks and button hints.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ProjectMercury;
using ProjectMercury.Emitters;
using ProjectMercury.Modifiers;
using ProjectMercury.Renderers;


namespace Puzzlez
{
    class JumbledTwoPlayerGameScreen : GameScreen
    {
        private ContentManager content;
        private SpriteFont mediumGameFont;
        private SpriteFont tileGameFont;
        private SpriteFont largeGameFont;
        private Texture2D tileTexture;
        private Texture2D buttonTexture;
        private Texture2D correctTick;
        private Texture2D incorrectCross;
        /// <summary>
        /// Word list taken from the screen manager's mini dictionary once it reports loaded; the
        /// target word is picked from it.
        /// </summary>
        private List<string> dictionary;

        /// <summary>
        /// Per-player result of the last X press: NotFinished after any add or delete so no mark is
        /// drawn, Correct ends the round through CheckWord, Incorrect draws a cross.
        /// </summary>
        private enum GuessStatus
        {
            Correct,
            Incorrect,
            NotFinished
        }

        Random random = new Random();
        DictionaryHandler dictionaryHandler = new DictionaryHandler();

        /// <summary>
        /// The answer; theJumbledWord holds the same letters in scrambled order, and every tile is
        /// cut from it.
        /// </summary>
        string theWord;
        string theJumbledWord = "";
        WordHandler wordHandler = new WordHandler();

        /// <summary>
        /// Letters each player has placed so far, in placement order; ValidateWord compares this
        /// string with theWord.
        /// </summary>
        string enteredWordP1 = "";
        string enteredWordP2 = "";

        PrimitiveLine primitiveLine;

        /// <summary>
        /// The defaults of 6 letters and 120 on the timer stay in effect only when the difficulty
        /// matches none of the three branches in the constructor.
        /// </summary>
        int wordLength = 6;
        Timer gameTimer;

        GuessStatus guessStatusP1 = GuessStatus.NotFinished;
        GuessStatus guessStatusP2 = GuessStatus.NotFinished;

        Enumerations.DifficultySetting difficultySetting;

        float gameTimeLength = 120f;

        // position of tiles for player 1
        Vector2 firstTilePositionP1;
        Vector2 tileStackPositionP1;
        int currentTileIndexP1; // the current tile player 1 is rolling over
        List<int> wordTileIndexOrderP1; // the order in which tiles are entered by player 1 (Index refers to theTiles)
        List<LetterTile> theTilesP1;

        // position of tiles for player 2
        Vector2 firstTilePositionP2;
        Vector2 tileStackPositionP2;
        int currentTileIndexP2; // the current tile player 2 is rolling over
        List<int> wordTileIndexOrderP2; // the order in which tiles are entered by player 2 (Index refers to theTiles)
        List<LetterTile> theTilesP2;

        CircleEmitter starEmitter;
        PointSpriteRenderer pointRenderer;

        bool isTick = true; // used to alternate tick/tock every second on the countdown

        List<Scores> scoreList = new List<Scores>();
        /// <summary>
        /// Controller of the second player; it is cast to int and read through .Value during input
        /// and drawing, so it must hold a value for this screen to run.
        /// </summary>
        PlayerIndex? p2Index;

        #region Initialization

        public JumbledTwoPlayerGameScreen(
            Enumerations.DifficultySetting difficulty,
            PlayerIndex? p2Index)
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            this.p2Index = p2Index;
            this.difficultySetting = difficulty;

            // Difficulty sets both round length and word length: Easy 180 with 6 letters, Medium
            // 120 with 8, Hard 60 with 10. The timer is built after these branches so it starts
            // from the chosen length.
            if (difficultySetting == Enumerations.DifficultySetting.Easy)
            {
                gameTimeLength = 180;
                wordLength = 6;
            }
            else if(difficultySetting == Enumerations.DifficultySetting.Medium)
            {
                gameTimeLength = 120;
                wordLength = 8;
            }
            else if (difficultySetting == Enumerations.DifficultySetting.Hard)
            {
                gameTimeLength = 60;
                wordLength = 10;
            }

            gameTimer = new Timer(gameTimeLength);
        }

        /// <summary>
        /// Loads the graphics and text
        /// </summary>
        public override void LoadContent()
        {
            // The ContentManager is created once and reused if LoadContent runs again;
            // UnloadContent releases everything loaded through it.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            mediumGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\mediumgamefont");
            tileGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\TileFont");
            largeGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\largegamefont");

            tileTexture = content.Load<Texture2D>("Assets\\Images\\Sprites\\star");
            buttonTexture = content.Load<Texture2D>("Assets\\Images\\Buttons\\blueSquare");
            correctTick = content.Load<Texture2D>("Assets\\Images\\Buttons\\correct");
            incorrectCross = content.Load<Texture2D>("Assets\\Images\\Buttons\\incorrect");
            primitiveLine = new PrimitiveLine(this.ScreenManager.GraphicsDevice);
            primitiveLine.Thickness = 3f;
            primitiveLine.Colour = Color.Red;


            // wait for dictionary to be loaded
            while (!ScreenManager.MiniDictionaryLoaded)
                System.Threading.Thread.Sleep(1);
            // The loop above blocks this thread, sleeping 1 ms per check, until the screen manager
            // flags the mini dictionary as loaded, so the word pick below never reads an unfilled
            // list.
            dictionary = ScreenManager.MiniDictionary;

            // Both players get the same word and the same scrambled order, so neither row is
            // easier than the other.
            theWord = wordHandler.GetRandomWordByLengthWL(dictionary, wordLength);

            theJumbledWord = wordHandler.JumbleLetters(theWord);


            // Player one's row starts at the safe area's left edge, three tile heights below the
            // vertical centre; its letter stack sits 1.5 tile heights above that row, so placed
            // letters move upward.
            firstTilePositionP1 = new Vector2(
                ScreenManager.GraphicsDevice.SafeArea().X,
                ScreenManager.GraphicsDevice.SafeAreaCenter().Y + (tileTexture.Height*3)
                );

            tileStackPositionP1 = new Vector2(
                ScreenManager.GraphicsDevice.SafeArea().X,
                firstTilePositionP1.Y - (tileTexture.Height * 1.5f)
                );

            // Player two's row is right-aligned by backing off wordLength tile widths from the
            // safe area's right edge: with 64-pixel tiles and 8 letters it starts 512 pixels in.
            // It sits one tile height above the centre, and its stack sits 100 pixels below the
            // safe area's top.
            firstTilePositionP2 = new Vector2(
                ScreenManager.GraphicsDevice.SafeArea().Right - (tileTexture.Width * wordLength),
                ScreenManager.GraphicsDevice.SafeAreaCenter().Y-tileTexture.Height
                );

            tileStackPositionP2 = new Vector2(
                    ScreenManager.GraphicsDevice.SafeArea().Right - (tileTexture.Width * wordLength),
                    ScreenManager.GraphicsDevice.SafeArea().Top + 100
                );

            // Each player gets a separate tile list, so using or returning a tile in one row never
            // changes the other.
            CreateTiles(theJumbledWord.Length, ref theTilesP1, ref firstTilePositionP1);
            CreateTiles(theJumbledWord.Length, ref theTilesP2, ref firstTilePositionP2);

            wordTileIndexOrderP1 = new List<int>();
            wordTileIndexOrderP2 = new List<int>();

            // One star emitter serves both rows; UpdateTiles triggers it at tiles that have not
            // reached their target, and the additive point renderer draws it after the sprite
            // batch in Draw.
            starEmitter = Emitters.StarEmitter();
            starEmitter.Initialize();


            pointRenderer = new PointSpriteRenderer();
            pointRenderer.GraphicsDeviceService = ScreenManager.GraphicsDeviceManager;
            pointRenderer.BlendMode = BlendState.Additive;


            starEmitter.ParticleTexture = content.Load<Texture2D>("Assets\\Images\\Particles\\blueStar");
            starEmitter.ParticleTextureAssetName = "Assets\\Images\\Particles\\blueStar";

            starEmitter.LoadContent(content);
            pointRenderer.LoadContent(content);

            // only begin play when our content has loaded
            ScreenManager.Game.ResetElapsedTime();

        }



        /// <summary>
        /// Unloads the graphics content used by this screen.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset loaded through this screen's own ContentManager, including
            // fonts, tile and mark textures and the particle texture.
            content.Unload();
        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
                // The timer's display string is captured before the update; comparing it
                // afterwards detects when the shown value changes, which is what drives the tick
                // and tock sounds.
                string oldTimerValue = gameTimer.CurrentTimerValueInMinutes;

                // The emitter gets total and elapsed seconds each active frame, so existing
                // particles keep animating even when no tile is moving.
                starEmitter.Update((float)gameTime.TotalGameTime.TotalSeconds, (float)gameTime.ElapsedGameTime.TotalSeconds);

                gameTimer.Update(elapsed, false);


                UpdateTiles(theTilesP1);
                UpdateTiles(theTilesP2);

                if (oldTimerValue != gameTimer.CurrentTimerValueInMinutes)
                {
                    // Alternates sounds on each change of the displayed value: the first change
                    // plays tick, the second tock, the third tick again.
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

                // When the countdown reaches zero nobody has won: the score screen gets an empty
                // entered word and a null winner, along with the remaining timer value.
                if (gameTimer.CurrentTimerValue <= 0)
                {
                    ScreenManager.HornEffect.Play();
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                        Localizations.LanguageText.Calculating,
                                        new JumbledTwoPlayerScoreScreen(theWord, "",
                                                                        difficultySetting,
                                                                        gameTimer.CurrentTimerValue,
                                                                        this.p2Index,
                                                                        null)
                    );
                }

                // Each player's status is checked on every active frame, player one first; the
                // status is passed by value because CheckWord only reads it.
                CheckWord(enteredWordP1, guessStatusP1, ControllingPlayer);
                CheckWord(enteredWordP2, guessStatusP2, p2Index);
            }
        }

        /// <summary>
        /// When the given status is Correct, starts the score screen with the answer, this player's
        /// entered word, the remaining time and winningIndex as the winner; NotFinished and
        /// Incorrect do nothing.
        /// </summary>
        private void CheckWord(string enteredWord, GuessStatus guessStatus, PlayerIndex? winningIndex)
        {

            if (guessStatus == GuessStatus.Correct)
            {
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                            Localizations.LanguageText.Calculating,
                            new JumbledTwoPlayerScoreScreen(theWord, enteredWord,
                                                            difficultySetting,
                                                            gameTimer.CurrentTimerValue,
                                                            p2Index,
                                                            winningIndex));
            }
        }
        /// <summary>
        /// Updates each tile, then fires the star emitter at the tile's centre while its Position
        /// still differs from NavigateTo, leaving stars along its path. The centre is Position plus
        /// half the texture size in integer pixels, so a 64x64 tile at (100, 200) sparkles at (132,
        /// 232).
        /// </summary>
        private void UpdateTiles(List<LetterTile> theTiles)
        {
            foreach (LetterTile tile in theTiles)
            {
                tile.Update();

                if (tile.Position != tile.NavigateTo)
                    starEmitter.Trigger(new Vector2(tile.Position.X + (tile.Texture.Width / 2), tile.Position.Y + (tile.Texture.Height / 2)));
            }
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Handles user input for navigating the tiles, entering, validating and removing the letters
        /// </summary>
        /// <param name="input"></param>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            
            // ControllingPlayer is cast directly to an index into the input state arrays, so it
            // must hold a value; p2Index is indexed the same way for player two's pad.
            int playerIndex = (int)ControllingPlayer;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            
            // The game pauses either if the user presses the pause button, or if they unplug the active gamepad.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];
            // Player two's pad is watched the same way.
            bool p2GamePadDisconnected = !input.CurrentGamePadStates[(int)p2Index].IsConnected &&
                                         input.GamePadWasConnected[(int)p2Index];

            // Both players go through the same routine, each with its own fields passed by
            // reference so every change lands on that player's state.
            ProcessInput(input, gamePadDisconnected, this.ControllingPlayer, ref currentTileIndexP1, ref theTilesP1, ref enteredWordP1, ref wordTileIndexOrderP1, ref tileStackPositionP1, ref guessStatusP1);
            ProcessInput(input, p2GamePadDisconnected, this.p2Index, ref currentTileIndexP2, ref theTilesP2, ref enteredWordP2, ref wordTileIndexOrderP2, ref tileStackPositionP2, ref guessStatusP2);

        }

        private void ProcessInput(InputState input, bool gamePadDisconnected,
                                  PlayerIndex? currentIndex,
                                  ref int currentTileIndex,
                                  ref List<LetterTile> theTiles,
                                  ref string enteredWord,
                                  ref List<int> wordTileIndexOrder,
                                  ref Vector2 tileStackPosition,
                                  ref GuessStatus guessStatus)
        {

            // A pause press or lost pad opens the pause menu for that player's controller, and
            // that player's movement and buttons are ignored for the frame.
            if (input.IsPauseGame(currentIndex) ||
                gamePadDisconnected)
            {
                ScreenManager.AddScreen(new JumbledTwoPlayerPauseMenuScreen(), currentIndex);
            }
            else
            {
                PlayerIndex playerIndex;

                // Moving left steps the cursor back, wrapping to the last tile, then keeps
                // stepping over used tiles; the count check keeps the loop from spinning when
                // every tile is used. With 6 tiles, from index 0 the cursor goes to 5, and if 5
                // and 4 are used it lands on 3.
                if (input.ThumbPadMoveLeftDZ(InputState.Direction.Left, currentIndex, true, false, out playerIndex))
                {
                    currentTileIndex--;
                    if (currentTileIndex < 0)
                        currentTileIndex = theTiles.Count - 1;

                    while (CountNavigableTiles(ref theTiles) > 0)
                    {
                        if (theTiles[currentTileIndex].IsNavigable == false)
                        {
                            currentTileIndex--;
                            if (currentTileIndex < 0)
                                currentTileIndex = theTiles.Count - 1;
                        }
                        else
                            break;
                    }

                }

                // Moving right mirrors the left case, wrapping from the last index back to 0 and
                // skipping used tiles.
                if (input.ThumbPadMoveLeftDZ(InputState.Direction.Right, currentIndex, true, false, out playerIndex))
                {
                    currentTileIndex++;
                    if (currentTileIndex > theTiles.Count - 1)
                        currentTileIndex = 0;

                    while (CountNavigableTiles(ref theTiles) > 0)
                    {
                        if (theTiles[currentTileIndex].IsNavigable == false)
                        {
                            currentTileIndex++;
                            if (currentTileIndex > theTiles.Count - 1)
                                currentTileIndex = 0;
                        }
                        else
                            break;
                    }
                }

                // A places the letter under the cursor, B removes the last placed letter and X
                // checks the word; all three can fire in the same frame, in that order.
                if (input.IsNewButtonPress(Buttons.A, currentIndex, out playerIndex))
                {
                    AddLetter(ref theTiles, ref enteredWord, ref currentTileIndex, ref wordTileIndexOrder, ref tileStackPosition, ref guessStatus);
                }

                if (input.IsNewButtonPress(Buttons.B, currentIndex, out playerIndex))
                {
                    DeleteLetter(ref theTiles, ref enteredWord, ref currentTileIndex, ref wordTileIndexOrder, ref guessStatus);
                }

                if (input.IsNewButtonPress(Buttons.X, currentIndex, out playerIndex))
                {
                    ValidateWord(enteredWord, ref guessStatus);
                }
            }
        }



        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            DrawTiles(ref spriteBatch, ref theTilesP1, ref currentTileIndexP1);

            /* Player One Controls */
            string player;
            // Uses the signed-in gamer's tag for the controller when there is one, otherwise the
            // localized player-one text; the label is drawn one tile height below player one's
            // row.
            if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                player = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ControllingPlayer.Value].Gamertag;
            else
                player = Localizations.LanguageText.PlayerOne;

            spriteBatch.DrawString(
                mediumGameFont,
                player,
                new Vector2(firstTilePositionP1.X,
                            firstTilePositionP1.Y + tileTexture.Height
                    )
                , Color.White);


            DrawTiles(ref spriteBatch, ref theTilesP2, ref currentTileIndexP2);

            /* Player Two Controls */
            if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[p2Index.Value] != null)
                player = Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[p2Index.Value].Gamertag;
            else
                player = Localizations.LanguageText.PlayerTwo;

            // Player two's label is right-aligned by subtracting its measured width from the safe
            // area's right edge, and placed one tile height below that player's row.
            spriteBatch.DrawString(
                mediumGameFont,
                player,
                new Vector2(ScreenManager.GraphicsDevice.SafeAreaTopRight().X - mediumGameFont.MeasureString(player).X,
                            firstTilePositionP2.Y + tileTexture.Height
                    )
                , Color.White);


            /* TIMER */
            spriteBatch.DrawString(
                largeGameFont,
                gameTimer.CurrentTimerValueInMinutes,
                new Vector2(ScreenManager.GraphicsDevice.SafeAreaTopRight().X - largeGameFont.MeasureString(gameTimer.CurrentTimerValueInMinutes).X,
                            ScreenManager.GraphicsDevice.SafeAreaTopRight().Y + (largeGameFont.MeasureString(gameTimer.CurrentTimerValueInMinutes).Y / 2)
                    )
                , Color.Red);

            Vector2 theJumbledWordPosition = new Vector2(
                ScreenManager.GraphicsDevice.SafeAreaCenter().X - (largeGameFont.MeasureString(theJumbledWord).X / 2),
                ScreenManager.GraphicsDevice.SafeArea().Top + 100
                );


            /* TICKS and CROSSES */
            DrawTickCross(ref spriteBatch, ref enteredWordP1, ref tileStackPositionP1, ref guessStatusP1, false);
            // The last argument sets placement: player one's mark follows its placed letters,
            // while player two's sits to the left of its stack, which is aligned near the screen's
            // right side.
            DrawTickCross(ref spriteBatch, ref enteredWordP2, ref tileStackPositionP2, ref guessStatusP2, true);

            /* INSTRUCTIONS */
            Vector2 buttonPosition = new Vector2(
                ScreenManager.GraphicsDevice.SafeAreaTopRight().X - (ScreenManager.SmallX.Width * 2f),
                ScreenManager.GraphicsDevice.SafeAreaCenterBottom().Y - (ScreenManager.SmallX.Height * 3.3f)
                );


            // The hint column starts two SmallX widths in from the safe area's right edge and 3.3
            // button heights above the bottom centre; each following row drops by 1.1 times the
            // previous button's height.
            ButtonHelper.Draw(ScreenManager.SmallA, Localizations.LanguageText.SelectLetterText,
                                spriteBatch, ButtonHelper.TextAlignment.Middle,
                                ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);

            buttonPosition = new Vector2(buttonPosition.X, buttonPosition.Y + ScreenManager.SmallA.Height * 1.1f);

            ButtonHelper.Draw(ScreenManager.SmallB, Localizations.LanguageText.BackspaceText,
                                spriteBatch, ButtonHelper.TextAlignment.Middle,
                                ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);

            buttonPosition = new Vector2(buttonPosition.X, buttonPosition.Y + ScreenManager.SmallB.Height * 1.1f);

            ButtonHelper.Draw(ScreenManager.SmallX, Localizations.LanguageText.CheckWord,
                                spriteBatch, ButtonHelper.TextAlignment.Middle,
                                ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);


            spriteBatch.End();

            // Particles are rendered after the sprite batch ends because the renderer draws the
            // emitter on its own, on top of the tiles and text.
            pointRenderer.RenderEmitter(starEmitter);

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        /// <summary>
        /// Chooses the mark's position, then draws a tick for Correct, a cross for Incorrect and
        /// nothing for NotFinished. With drawOnLeft the mark's right edge meets the stack's left
        /// edge; otherwise it starts just past the last placed letter, so three letters on 64-pixel
        /// tiles put it 192 pixels right of the stack. Either way it is raised by a quarter of its
        /// own height.
        /// </summary>
        private void DrawTickCross(ref SpriteBatch spriteBatch, ref string enteredWord, ref Vector2 tileStackPosition, ref GuessStatus guessStatus, bool drawOnLeft)
        {
            int offset = tileTexture.Width;
            int height = tileTexture.Height;

            Vector2 position = Vector2.Zero;

            if (drawOnLeft)
            {
                if (guessStatus == GuessStatus.Correct)
                {
                    position = new Vector2(tileStackPosition.X - correctTick.Width, tileStackPosition.Y - (correctTick.Height / 4));
                }
                else
                {
                    position = new Vector2(tileStackPosition.X - incorrectCross.Width, tileStackPosition.Y - (incorrectCross.Height / 4));
                }
            }
            else
            {
                if (guessStatus == GuessStatus.Correct)
                {
                    position = new Vector2(tileStackPosition.X + (enteredWord.Length * offset), tileStackPosition.Y - (correctTick.Height / 4));
                }
                else
                {
                    position = new Vector2(tileStackPosition.X + (enteredWord.Length * offset), tileStackPosition.Y - (incorrectCross.Height / 4));
                }
            }

            if (guessStatus == GuessStatus.Correct)
            {
                spriteBatch.Draw(correctTick, position, Color.White);
            }
            else if (guessStatus == GuessStatus.Incorrect)
            {
                spriteBatch.Draw(incorrectCross, position, Color.White);
            }

        }

        /// <summary>
        /// Draws every tile, then outlines the cursor tile with the red primitive line; the outline
        /// is skipped when no tile is navigable, since the cursor would then rest on a used tile.
        /// </summary>
        private void DrawTiles(ref SpriteBatch spriteBatch, ref List<LetterTile> theTiles,
                                ref int currentTileIndex)
        {
            int offset = tileTexture.Width;
            int height = tileTexture.Height;

            for (int i = 0; i < theTiles.Count; i++)
            {
                theTiles[i].Draw(ref spriteBatch, ref tileGameFont);
            }
            if (CountNavigableTiles(ref theTiles) > 0)
            {
                Rectangle rect = new Rectangle(
                                            (int)theTiles[currentTileIndex].Position.X,
                                            (int)theTiles[currentTileIndex].Position.Y,
                                            offset, height
                                          );

                DrawingHelper.DrawBox(rect, spriteBatch, primitiveLine);
            }
        }

        /// <summary>
        /// Only an exact, case-sensitive match with theWord counts; any other string, including a
        /// different word made from the same letters, is marked Incorrect.
        /// </summary>
        private void ValidateWord(string enteredWord, ref GuessStatus guessStatus)
        {
            if (enteredWord == theWord)
            {
                guessStatus = GuessStatus.Correct;
            }
            else
            {
                guessStatus = GuessStatus.Incorrect;
            }
        }

        /// <summary>
        /// Appends the cursor tile's letter, sends that tile to the next stack slot, marks it used
        /// and records its index so DeleteLetter can undo in reverse order, then walks the cursor
        /// left to the nearest free tile. The letter must be appended before MoveTileToNextPosition
        /// because the slot is derived from the new length. Pressing A on a used tile only resets
        /// the guess status.
        /// </summary>
        private void AddLetter(ref List<LetterTile> theTiles, ref string enteredWord,
                                ref int currentTileIndex,
                                ref List<int> wordTileIndexOrder,
                                ref Vector2 tileStackPosition,
                                ref GuessStatus guessStatus)
        {
            guessStatus = GuessStatus.NotFinished;

            if (theTiles[currentTileIndex].IsNavigable == true)
            {
                enteredWord += theTiles[currentTileIndex].Letter;

                MoveTileToNextPosition(currentTileIndex, ref theTiles, ref tileStackPosition, ref enteredWord);

                theTiles[currentTileIndex].IsNavigable = false;

                wordTileIndexOrder.Add(currentTileIndex);

                MoveToPreviousAvailableTile(ref theTiles, ref enteredWord, ref currentTileIndex, ref wordTileIndexOrder);
            }
        }

        /// <summary>
        /// Undoes the most recent AddLetter: trims the last character, pops the matching index from
        /// wordTileIndexOrder (both grow and shrink together, so the list is empty exactly when the
        /// word is), returns that tile to its OriginalPosition and makes it navigable again. The
        /// cursor then stays if its tile is free, otherwise walks left to one.
        /// </summary>
        private void DeleteLetter(ref List<LetterTile> theTiles,
                                    ref string enteredWord,
                                    ref int currentTileIndex,
                                    ref List<int> wordTileIndexOrder,
                                    ref GuessStatus guessStatus)
        {
            guessStatus = GuessStatus.NotFinished;

            if (enteredWord.Length > 0)
            {
                enteredWord = enteredWord.Substring(0, enteredWord.Length - 1);

                int index = wordTileIndexOrder[wordTileIndexOrder.Count - 1];
                wordTileIndexOrder.RemoveAt(wordTileIndexOrder.Count - 1);

                theTiles[index].NavigateTo = theTiles[index].OriginalPosition;
                theTiles[index].IsNavigable = true;

                MoveToPreviousAvailableTile(ref theTiles, ref enteredWord, ref currentTileIndex, ref wordTileIndexOrder);

            }
        }

        /// <summary>
        /// Outlines a rectangle by adding its four edges as point pairs to primitiveLine in
        /// absolute screen coordinates, renders them, then clears the points so the next box starts
        /// empty.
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
        /// Builds one tile per character of the jumbled word, spaced one tile width apart from
        /// firstTilePosition; the list is replaced, hence the ref parameter. OriginalPosition is
        /// kept for DeleteLetter, and NavigateTo equals Position so no tile moves or sparkles at
        /// the start.
        /// </summary>
        private void CreateTiles(int numTiles, ref List<LetterTile> theTiles, ref Vector2 firstTilePosition)
        {
            theTiles = new List<LetterTile>();
            for (int x = 0; x < numTiles; x++)
            {
                LetterTile tile = new LetterTile(ref tileTexture, theJumbledWord.Substring(x, 1));
                // position the first tile
                tile.Position = new Vector2(firstTilePosition.X + tileTexture.Width * x, firstTilePosition.Y);
                tile.OriginalPosition = tile.Position;
                tile.NavigateTo = tile.Position;

                theTiles.Add(tile);
            }
        }

        /// <summary>
        /// Counts tiles still free to select; the cursor-walking loops rely on a nonzero count to
        /// be sure they will reach a free tile and stop.
        /// </summary>
        private int CountNavigableTiles(ref List<LetterTile> theTiles)
        {
            int returnValue = 0;

            foreach (LetterTile tile in theTiles)
            {
                if (tile.IsNavigable == true)
                    returnValue++;
            }
            return returnValue;
        }

        /// <summary>
        /// Walks the cursor forward, wrapping to 0, until it rests on a free tile; the index stays
        /// unchanged when its tile is already free or when no tile is.
        /// </summary>
        private void MoveToNextAvailableTile(ref List<LetterTile> theTiles, ref string enteredWord, ref int currentTileIndex, ref List<int> wordTileIndexOrder)
        {
            if (CountNavigableTiles(ref theTiles) > 0)
            {
                while (theTiles[currentTileIndex].IsNavigable == false)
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
        /// Backward counterpart used after adding or deleting a letter: with 6 tiles, the cursor at
        /// 2 and tiles 2 and 1 used, it stops at 0; stepping back from 0 wraps to the last index.
        /// </summary>
        private void MoveToPreviousAvailableTile(ref List<LetterTile> theTiles, ref string enteredWord, ref int currentTileIndex, ref List<int> wordTileIndexOrder)
        {
            if (CountNavigableTiles(ref theTiles) > 0)
            {
                while (theTiles[currentTileIndex].IsNavigable == false)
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
        /// The newest letter's slot is the stack position plus (length - 1) tile widths, so
        /// enteredWord must already include that letter: the first letter lands at the stack
        /// origin, the fourth three widths along. Only the target is set here; Position is left
        /// unchanged.
        /// </summary>
        private void MoveTileToNextPosition(int tileIndex, ref List<LetterTile> theTiles, ref Vector2 tileStackPosition, ref string enteredWord)
        {
            int charIndex = enteredWord.Length - 1;

            Vector2 positionToMove = new Vector2(tileStackPosition.X + (theTiles[tileIndex].Texture.Width * charIndex), tileStackPosition.Y);

            theTiles[tileIndex].NavigateTo = positionToMove;
        }
        #endregion
    }
}
