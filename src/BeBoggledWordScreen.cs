/*
 * Shows the end-of-round list of possible words in a scrolling list with their combined maximum
 * score. It also turns controller input into scrolling, pausing, buying, returning to the menus or
 * starting a new round. The constructor stores the round's data. LoadContent loads fonts, blocks
 * until ScreenManager reports PossibleWordsLoaded, then builds the ScrollingList from
 * ScreenManager.PossibleWords. HandleInput and Draw both use that list, so LoadContent must run
 * before either of them. Draw lays out a header, the list, the score and a column of button
 * prompts whose rows depend on trial mode.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// This screen shows the possible words for the player
    /// </summary>
    class BeBoggledWordScreen : GameScreen
    {
        #region Fields

        // Content
        ContentManager content;
        /// <summary>
        /// The large font is used for the header; the medium font is used for the list, the score
        /// line and the button labels.
        /// </summary>
        SpriteFont largeGameFont;
        SpriteFont mediumGameFont;
        /// <summary>
        /// This is the list's top-left point. LoadContent replaces the constructor's value, and
        /// Draw derives the score line's position from it.
        /// </summary>
        Vector2 resultsPosition;
        /// <summary>
        /// Draw recomputes this every frame, so the value set in the constructor is never shown.
        /// </summary>
        Vector2 scorePosition;
        Texture2D backgroundTexture;
        string requiredLetter;
        /// <summary>
        /// Kept so that the Play Again button starts a new BeBoggledGameScreen at the same
        /// difficulty.
        /// </summary>
        Enumerations.DifficultySetting difficulty;
        /// <summary>
        /// This stays null until LoadContent builds it, and HandleInput and Draw dereference it.
        /// </summary>
        ScrollingList scrollingWordList;
        const int minWordLength = 4;
        const int maxWordLength = 16;

        /// <summary>
        /// A handler allows the current word selection to be evaluated as one moves around the grid of letters.
        /// </summary>
        WordHandler wordHandler = new WordHandler();

        /// <summary>
        /// The constructor replaces these initial empty lists with the caller's list references, so
        /// the caller and this screen share the same lists.
        /// </summary>
        List<string> dictionary = new List<string>();
        List<LetterList> availableLetters = new List<LetterList>();
        List<Scores> scores = new List<Scores>();

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public BeBoggledWordScreen(List<string> dict, List<LetterList> letters, string reqLetter,
                                    List<Scores> scoreList, Enumerations.DifficultySetting difficultySetting)
        {
            // The slow transition on and quick transition off drive TransitionPosition and
            // TransitionAlpha, which Draw uses for the fade.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            difficulty = difficultySetting;
            dictionary = dict;
            availableLetters = letters;
            requiredLetter = reqLetter;
            scores = scoreList;
            resultsPosition = new Vector2(200.0f, 10.0f);
            scorePosition = new Vector2(225.0f, 525.0f);
        }

        /// <summary>
        /// Loads level content.
        /// </summary>
        public override void LoadContent()
        {
            // Reuses an existing manager if LoadContent runs again for this screen.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            largeGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\largegamefont");
            mediumGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\mediumgamefont");
            backgroundTexture = content.Load<Texture2D>("Assets\\Images\\Backgrounds\\ClothBackground");
            // Halves the vector returned by ViewPortCenter; for example, (640, 360) becomes (320,
            // 180).
            resultsPosition = ScreenManager.GraphicsDevice.ViewPortCenter() / 2;

            // Wait for the possible words
            while (!ScreenManager.PossibleWordsLoaded)
                System.Threading.Thread.Sleep(1);

            // This is built only after the wait above ends, so it reads PossibleWords once the
            // flag says they are complete.
            scrollingWordList = new ScrollingList(ScreenManager.PossibleWords, resultsPosition, 6, 6,
                                                        Color.White, Color.Red);

            // The wait above can take a while; resetting elapsed time keeps XNA from running
            // catch-up updates for that time.
            ScreenManager.Game.ResetElapsedTime();
        }

        /// <summary>
        /// Unloads the content.
        /// </summary>
        public override void UnloadContent()
        {
            // Releases every asset loaded through this screen's own ContentManager.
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
            // This screen needs nothing beyond the base update, which advances the transition
            // state.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Fails early, because every branch below reads the input state.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // Indexed by the controlling player; ControllingPlayer.Value throws if the screen has
            // no controlling player.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // Counts as a disconnect only if this pad was connected before, so keyboard-only play
            // never triggers a pause.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            if ((input.IsPauseGame(ControllingPlayer)) || gamePadDisconnected)
            {
                // The pause menu is added on top, and this screen stays underneath it.
                ScreenManager.AddScreen(new BeBoggledPauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                // Only receives the out argument that the button checks require.
                PlayerIndex fakePlayerIndex;
                // The stick uses IsButtonPress rather than IsNewButtonPress, unlike the triggers
                // and face buttons below, which react to new presses.
                if (input.IsMenuDown(ControllingPlayer) ||
                    input.IsButtonPress(Buttons.RightThumbstickDown, ControllingPlayer, out fakePlayerIndex))
                    scrollingWordList.MoveDown();

                if (input.IsMenuUp(ControllingPlayer) ||
                    input.IsButtonPress(Buttons.RightThumbstickUp, ControllingPlayer, out fakePlayerIndex))
                    scrollingWordList.MoveUp();

                if (input.IsNewButtonPress(Buttons.RightTrigger, ControllingPlayer, out fakePlayerIndex))
                    scrollingWordList.PageDown();

                if (input.IsNewButtonPress(Buttons.LeftTrigger, ControllingPlayer, out fakePlayerIndex))
                    scrollingWordList.PageUp();

                // Buying is offered only in trial mode, matching the Buy prompt that Draw shows
                // only in trial mode.
                if (Guide.IsTrialMode && input.IsNewButtonPress(Buttons.Y, ControllingPlayer, out fakePlayerIndex))
                    DoBuy(ControllingPlayer);

                // X replaces the current screens with the main menu stack, ending at the BeBoggled
                // menu.
                if (input.IsNewButtonPress(Buttons.X, ControllingPlayer, out fakePlayerIndex))
                    LoadingScreen.Load(ScreenManager, false, null, LanguageText.Loading,
                                                               new BackgroundScreen(),
                                                               new MainMenuScreen(),
                                                               new ChooseGameMenuScreen(),
                                                               new BeBoggledMenuScreen());

                // A starts a fresh game screen with the stored difficulty.
                if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out fakePlayerIndex))
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, LanguageText.Loading,
                                                      new BeBoggledGameScreen(difficulty));
            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clear to a background color so we can see exactly what the 
            // safe area is.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            // Every draw call below must fall between this Begin and the End further down.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            Rectangle safeArea = ScreenManager.GraphicsDevice.Viewport.TitleSafeArea;

            // Centres the header horizontally in the safe area using the measured text width, and
            // places it half a text height below the safe area's top.
            var resultsHeader = new Vector2(safeArea.Center.X - largeGameFont.MeasureString(LanguageText.YourWords).X/2,
                                            ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Top +
                                            largeGameFont.MeasureString(LanguageText.YourWords).Y/2);

            spriteBatch.DrawString(largeGameFont, LanguageText.PossibleWords,
                                   resultsHeader, Color.White);

            scrollingWordList.Draw(spriteBatch, mediumGameFont);

            // Places the score one line below the visible list. For example, with a line height of
            // 30 and a DisplayAmount of 6, it sits 210 pixels below resultsPosition.
            scorePosition = new Vector2(resultsPosition.X,
                                        resultsPosition.Y +
                                        (mediumGameFont.MeasureString("X").Y*
                                         (scrollingWordList.DisplayAmount + 1)));

            // If the score would land above the header, it moves to one large-font line below the
            // header.
            if (scorePosition.Y < resultsHeader.Y)
            {
                scorePosition.Y = resultsHeader.Y + largeGameFont.MeasureString(LanguageText.YourWords).Y;
            }

            // The total is recomputed on every frame from PossibleWords.
            spriteBatch.DrawString(mediumGameFont, LanguageText.MaxPossibleScore + " " + CalculateScore(),
                                   scorePosition, Color.Blue);


            // This is the height of the prompt stack in button heights at a spacing of 1.1 per
            // row. For example, with a button 40 pixels high, the stack starts 176 pixels above
            // the bottom in trial mode and 220 pixels above it otherwise.
            float numButtons = 4.4f;
            if (!Guide.IsTrialMode)
                numButtons += 1.1f;
            // The prompts start two button widths left of the safe area's right edge.
            var pos = new Vector2(ScreenManager.GraphicsDevice.SafeAreaTopRight().X -
                                  (ScreenManager.SmallX.Width*2),
                                  ScreenManager.GraphicsDevice.SafeAreaCenterBottom().Y -
                                  (ScreenManager.SmallX.Height*numButtons));

            // continue
            ButtonHelper.Draw(ScreenManager.SmallX, LanguageText.Continue, spriteBatch,
                              ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, pos, mediumGameFont, Color.White);
            // Each prompt moves down 1.1 button heights, which leaves a small gap between rows.
            pos = new Vector2(pos.X, pos.Y + (ScreenManager.SmallX.Height*1.1f));

            // page up/down
            if (!Guide.IsTrialMode)
            {
                // Page prompts appear only in the full game, where they replace the Buy prompt
                // row.
                ButtonHelper.Draw(ScreenManager.SmallRT, LanguageText.PageDown, spriteBatch,
                                  ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, pos, mediumGameFont,
                                  Color.White);
                pos = new Vector2(pos.X, pos.Y + (ScreenManager.SmallX.Height*1.1f));
                ButtonHelper.Draw(ScreenManager.SmallLT, LanguageText.PageUp, spriteBatch,
                                  ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, pos, mediumGameFont,
                                  Color.White);
                // Steps using the Y button's height rather than the X button's.
                pos = new Vector2(pos.X, pos.Y + (ScreenManager.SmallY.Height*1.1f));
            }

            // play again
            ButtonHelper.Draw(ScreenManager.SmallA, LanguageText.PlayAgain, spriteBatch,
                              ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, pos, mediumGameFont, Color.White);
            // The Buy prompt is added below Play Again only in trial mode.
            if (Guide.IsTrialMode)
            {
                pos = new Vector2(pos.X, pos.Y + (ScreenManager.SmallX.Height*1.1f));
                ButtonHelper.Draw(ScreenManager.SmallY, LanguageText.BuyGame, spriteBatch,
                                  ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, pos, mediumGameFont, Color.White);
            }

            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        /// <summary>
        /// Adds up the Score of each entry in PossibleWords, and returns 0 when the collection is
        /// empty.
        /// </summary>
        private int CalculateScore()
        {
            int totalScore = 0;
            // The foreach casts every element to EnteredWLWord, so an element of any other type
            // throws InvalidCastException.
            foreach (EnteredWLWord enteredWlWord in ScreenManager.PossibleWords)
            {
                totalScore += enteredWlWord.Score;
            }
            return totalScore;
        }

        /// <summary>
        /// Builds a sentence from the word and its definition, wraps it at 75, and shows it in a
        /// message box for the given player.
        /// </summary>
        public void ShowDefinition(PlayerIndex playerIndex, DictionaryData word)
        {
            var defTxt = LanguageText.DefinitionOf + " " + word.Word+" "+LanguageText.Is+" "+word.Definition;
            var txt = Puzzlez.Text.WrapUsingEsc(defTxt, 75);

            MessageBoxScreen confirmWinButtonMessageBox = new MessageBoxScreen(txt);
            ScreenManager.AddScreen(confirmWinButtonMessageBox, playerIndex);
        }

        #endregion

        /// <summary>
        /// Does nothing when no player index is given.
        /// </summary>
        public void DoBuy(PlayerIndex? pIndexIn)
        {
            if (pIndexIn != null)
            {
                var pIndex = (PlayerIndex)pIndexIn;
                // The result decides between opening the marketplace and showing an explanation.
                bool canBuy = LiveHelper.PlayerCanBuy(pIndex);

                if (canBuy)
                {
                    // Skips ShowMarketplace while the Guide is already open.
                    if (!Guide.IsVisible)
                        Guide.ShowMarketplace(pIndex);
                }
                else
                {
                    // Formats the refusal with the player's gamertag and wraps it at 75 before
                    // showing it.
                    var txt = Text.WrapUsingEsc(string.Format(LanguageText.PlayerCannotBuy,
                                                              Gamer.SignedInGamers[pIndex].Gamertag), 75);
                    MessageBoxScreen confirmButtonMessageBox = new MessageBoxScreen(txt);
                    ScreenManager.AddScreen(confirmButtonMessageBox, pIndex);
                }
            }
        }
    }

    /// <summary>
    /// Carries a single PlayerIndex, fixed at construction, alongside an event.
    /// </summary>
    internal class PlayerIndexEventArgs : EventArgs
    {
        private PlayerIndex playerIndex;

        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        /// <summary>
        /// Read-only, so the index cannot change after the args are created.
        /// </summary>
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
