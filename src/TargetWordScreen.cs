/*
 * After a Target round, lists the words in the screen manager's PossibleWords in a scrolling list
 * and shows the sum of their scores as the maximum possible score. LoadContent blocks until the
 * screen manager reports those words are loaded, then builds the list and resets elapsed game time
 * so the wait isn't treated as one long frame. HandleInput turns menu up/down and the right
 * thumbstick into line scrolling and the triggers into paging. X reloads the menu stack ending at
 * the Target menu, A starts a new round at the stored difficulty, and Y opens the marketplace in
 * trial mode only. Draw lays out the title, list, score and a column of button hints whose set
 * depends on trial mode.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// This screen displays the possible words the user can make
    /// </summary>
    class TargetWordScreen : GameScreen
    {
        #region Fields

        private ContentManager content;

        // The spriteFont used for writing the text
        SpriteFont largeGameFont;
        SpriteFont mediumGameFont;

        WordHandler wordHandler = new WordHandler();

        const int minWordLength = 4;
        const int maxWordLength = 16;

        List<string> dictionary = new List<string>();
        List<LetterList> availableLetters = new List<LetterList>();
        string requiredLetter;
        Enumerations.DifficultySetting difficulty;
        List<Scores> scores = new List<Scores>();

        ScrollingList scrollingWordList;
        Vector2 resultsPosition;
        Vector2 scorePosition;
        #endregion Fields

        #region Initialization

        /// <summary>
        /// Constructor
        /// </summary>
        public TargetWordScreen(List<string> dict, List<LetterList> letters, string reqLetter, List<Scores> scoreList, Enumerations.DifficultySetting difficultySetting)
        {
            // The screen takes 1.5 s to come on and 0.5 s to go off; Draw fades the back buffer
            // while a transition is in progress.
            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(.5);

            this.difficulty = difficultySetting;
            this.dictionary = dict;
            this.availableLetters = letters;
            this.requiredLetter = reqLetter;
            this.scores = scoreList;

            // Both are placeholders: LoadContent replaces resultsPosition and Draw recomputes
            // scorePosition every frame.
            resultsPosition = new Vector2(200f, 10f);
            scorePosition = new Vector2(225f, 525f);
        }

        public override void LoadContent()
        {
            if (content == null)
            {
                // Create a new content manager to load content used just by this screen.
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            largeGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\largegamefont");
            mediumGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\mediumgamefont");

            // Polls every millisecond with no timeout, so LoadContent returns only after the flag
            // becomes true.
            while (!ScreenManager.PossibleWordsLoaded)
            {
                Thread.Sleep(1);
            }
            
            // Half of what ViewPortCenter returns; for a centre of (640,360) the list starts at
            // (320,180).
            resultsPosition = this.ScreenManager.GraphicsDevice.ViewPortCenter() / 2;
            // Built over ScreenManager.PossibleWords, with white and red as its two colours.
            this.scrollingWordList = new ScrollingList(ScreenManager.PossibleWords, resultsPosition, 6, 6, Color.White, Color.Red);
            // Stops the game from trying to catch up on the time spent waiting above.
            this.ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            // Release the content
            this.content.Unload();
        }

        #endregion Initialization

        #region Update and Draw


        /// <summary>
        /// Updates the state of this input.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // A null input throws ArgumentNullException before any state is read.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses if either the user presses pause, or if they
            // unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to
            // pause on PC if they are playing with a keyboard and have no
            // gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Pause wins: when it fires, no scrolling or button handling runs that frame.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new TargetPauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                PlayerIndex player;

                // These use IsButtonPress, while the triggers and face buttons below use
                // IsNewButtonPress.
                if (input.IsMenuDown(ControllingPlayer) ||
                    input.IsButtonPress(Buttons.RightThumbstickDown, ControllingPlayer, out player))
                {
                    scrollingWordList.MoveDown();
                }

                // Checked on its own, so up and down can both act in the same frame.
                if (input.IsMenuUp(ControllingPlayer) ||
                    input.IsButtonPress(Buttons.RightThumbstickUp, ControllingPlayer, out player))
                {
                    scrollingWordList.MoveUp();
                }

                if (input.IsNewButtonPress(Buttons.RightTrigger, ControllingPlayer, out player))
                {
                    scrollingWordList.PageDown();
                }

                if (input.IsNewButtonPress(Buttons.LeftTrigger, ControllingPlayer, out player))
                {
                    scrollingWordList.PageUp();
                }

                // Y acts only in trial mode, matching the Buy hint that Draw shows only then.
                if (Guide.IsTrialMode && input.IsNewButtonPress(Buttons.Y, ControllingPlayer, out player))
                {
                    DoBuy(ControllingPlayer);
                }

                // Rebuilds the stack background, main menu, choose-game and Target menu, passing
                // false and no controlling player, unlike the A branch.
                if (input.IsNewButtonPress(Buttons.X, ControllingPlayer, out player))
                {
                    LoadingScreen.Load(ScreenManager, false, null, LanguageText.Loading,
                        new GameScreen[] {
                            new BackgroundScreen(),
                            new MainMenuScreen(),
                            new ChooseGameMenuScreen(),
                            new TargetMenuScreen()
                        });
                }

                if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out player))
                {
                    // Passes true and the controlling player, and starts a new round with the same
                    // difficulty setting.
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, LanguageText.Loading, new TargetGameScreen(difficulty));
                }
            }
            
        }


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            Viewport vp = ScreenManager.GraphicsDevice.Viewport;
            Rectangle titleSafeArea = vp.TitleSafeArea;
            // Centred horizontally on the title-safe area and placed half a line height below its
            // top, using the measured size of YourWords.
            Vector2 titlePosition = new Vector2(titleSafeArea.Center.X - largeGameFont.MeasureString(LanguageText.YourWords).X / 2,
                ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Top + largeGameFont.MeasureString(LanguageText.YourWords).Y / 2);

            spriteBatch.DrawString(largeGameFont, LanguageText.PossibleWords, titlePosition, Color.White);
            scrollingWordList.Draw(spriteBatch, mediumGameFont);
            // Uses the height of "X" as the line height: with 30-pixel lines and DisplayAmount 6,
            // the score sits 210 pixels below the list origin.
            scorePosition = new Vector2(resultsPosition.X, resultsPosition.Y + mediumGameFont.MeasureString("X").Y * (scrollingWordList.DisplayAmount + 1));

            // If the list is placed so high that the score would sit above the title, it is moved
            // to one title line below the title.
            if (scorePosition.Y < titlePosition.Y)
            {
                scorePosition.Y = titlePosition.Y + largeGameFont.MeasureString(LanguageText.YourWords).Y;
            }
            // CalculateScore runs again on every Draw.
            spriteBatch.DrawString(mediumGameFont, LanguageText.MaxPossibleScore + " " + CalculateScore().ToString(), scorePosition, Color.Blue);

            // The hints form a column stepped 1.1 button heights apart. Trial mode draws X, A and
            // Y, while the full game draws X, RT, LT and A, so the full game starts one step
            // higher: 4.4 + 1.1 = 5.5 heights above the safe-area bottom.
            float buttonOffset = 4.4f;
            if (!Guide.IsTrialMode)
            {
                buttonOffset += 1.1f;
            }
            // X is two SmallX widths left of the safe area's right edge.
            Vector2 buttonPosition = new Vector2(ScreenManager.GraphicsDevice.SafeAreaTopRight().X - (ScreenManager.SmallX.Width * 2), ScreenManager.GraphicsDevice.SafeAreaCenterBottom().Y - (ScreenManager.SmallX.Height * buttonOffset));
            ButtonHelper.Draw(ScreenManager.SmallX, LanguageText.Continue, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);
            buttonPosition = new Vector2(buttonPosition.X, buttonPosition.Y + (ScreenManager.SmallX.Height * 1.1f));

            if (!Guide.IsTrialMode)
            {
                ButtonHelper.Draw(ScreenManager.SmallRT, LanguageText.PageDown, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);
                buttonPosition = new Vector2(buttonPosition.X, buttonPosition.Y + (ScreenManager.SmallX.Height * 1.1f));
                ButtonHelper.Draw(ScreenManager.SmallLT, LanguageText.PageUp, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);
                buttonPosition = new Vector2(buttonPosition.X, buttonPosition.Y + (ScreenManager.SmallY.Height * 1.1f));
            }
            ButtonHelper.Draw(ScreenManager.SmallA, LanguageText.PlayAgain, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);

            // The Buy hint goes after Play Again, matching the Y handling in HandleInput.
            if (Guide.IsTrialMode)
            {
                buttonPosition = new Vector2(buttonPosition.X, buttonPosition.Y + (ScreenManager.SmallX.Height * 1.1f));
                ButtonHelper.Draw(ScreenManager.SmallY, LanguageText.BuyGame, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, Color.White);
            }



            spriteBatch.End();
            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        /// <summary>
        /// Sums Score over every entry. The foreach casts each item to EnteredWLWord, so any other
        /// item type throws. An empty list gives 0.
        /// </summary>
        private int CalculateScore()
        {
            int totalScore = 0;

            foreach (EnteredWLWord word in ScreenManager.PossibleWords)
            {
                totalScore += word.Score;
            }
            return totalScore;
        }

        /// <summary>
        /// With no player index nothing happens.
        /// </summary>
        public void DoBuy(PlayerIndex? pIndexIn)
        {
            if (pIndexIn.HasValue)
            {
                PlayerIndex pIndex = pIndexIn.Value;
                // A player who can buy gets the marketplace. Otherwise a message box shows that
                // player's gamertag in PlayerCannotBuy, wrapped by WrapUsingEsc with 75.
                if (LiveHelper.PlayerCanBuy(pIndex))
                {
                    // The marketplace opens only while the guide isn't already showing; otherwise
                    // the press does nothing.
                    if (!Guide.IsVisible)
                    {
                        Guide.ShowMarketplace(pIndex);
                    }
                }
                else
                {
                    string temp = string.Format(LanguageText.PlayerCannotBuy, Gamer.SignedInGamers[pIndex].Gamertag);
                    string strPlayerCannotBuy = Text.WrapUsingEsc(temp, 75);
                    MessageBoxScreen confirmPlayerCannotBuy = new MessageBoxScreen(strPlayerCannotBuy);
                    ScreenManager.AddScreen(confirmPlayerCannotBuy, pIndex);
                }
            }

        }

        #endregion Update and Draw
    }
}
