/*
 * Shows the result of one Jumbled round. The constructor receives the target word, the player's
 * guess, the difficulty and the seconds left, and computes the score once. LoadContent loads two
 * fonts, records the score in the stored Jumbled high-score list outside trial mode, and publishes
 * it as the signed-in player's presence. HandleInput pauses, goes back to the Jumbled menu stack
 * on X, or starts a new round at the same difficulty on A. LoadContent and HandleInput read
 * ControllingPlayer.Value, so the screen must be added with a controlling player.
 */
using System;
using Puzzlez.Localizations;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    /// <summary>
    /// The jumbled score screen shows what the word was, and what the player earned
    /// </summary>
    class JumbledScoreScreen : GameScreen
    {
        #region Fields

        ContentManager content;        
        SpriteFont largeGameFont;
        SpriteFont mediumGameFont;
        WordHandler wordHandler = new WordHandler();

        string selectedWord;
        string guessedWord = "";

        Vector2 resultsPosition;
        Vector2 scorePosition;
        float secondsLeft;
        int playerScore;
        Enumerations.DifficultySetting difficultySetting;
        #endregion Fields

        #region Initialization
        /// <summary>
        /// Constructor.
        /// </summary>
        public JumbledScoreScreen(string theWord, string guessWord, Enumerations.DifficultySetting difficulty, float secondsRemaining)
        {            
            // The 1.5 second fade-in is what Draw's FadeBackBufferToBlack call shows while
            // TransitionPosition is above zero.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            difficultySetting = difficulty;
            selectedWord = theWord;
            guessedWord = guessWord;

            secondsLeft = secondsRemaining;
 
            #region Scoring
            // Scoring needs an exact, case-sensitive string match; any other guess leaves
            // playerScore at its default of 0, with no time bonus.
            if (selectedWord == guessedWord)
            {

                // Base points by difficulty are 10, 15 or 20. A difficulty outside these three
                // leaves the base at 0.
                if (difficulty == Enumerations.DifficultySetting.Easy)
                {
                    playerScore = 10;
                }
                else if (difficulty == Enumerations.DifficultySetting.Medium)
                {
                    playerScore = 15;
                }
                else if (difficulty == Enumerations.DifficultySetting.Hard)
                {
                    playerScore = 20;
                }

                // The bonus is the whole seconds left, halved with integer division. The cast
                // applies before the division: with Medium and 37.8 seconds, (int)37.8 is 37 and
                // 37 / 2 is 18, so the score is 15 + 18 = 33.
                if (secondsLeft >= 1)
                {
                    // All three branches use the same half-seconds formula, so the bonus does not
                    // depend on difficulty; only the base does. An unlisted difficulty gets no
                    // bonus.
                    if (difficultySetting == Enumerations.DifficultySetting.Easy)
                    {
                        playerScore += (int)secondsLeft / 2;
                    }
                    else if (difficultySetting == Enumerations.DifficultySetting.Medium)
                    {
                        playerScore += (int)secondsLeft / 2;
                    }
                    else if (difficultySetting == Enumerations.DifficultySetting.Hard)
                    {
                        playerScore += (int)secondsLeft / 2;
                    }
                }              
            }
            #endregion Scoring

            resultsPosition = new Vector2(200, 10);
            scorePosition = new Vector2(225, 525);
        }


        /// <summary>
        /// Load graphics content for the jumbled.
        /// </summary>
        public override void LoadContent()
        {
            // A ContentManager is created only the first time, so a repeated LoadContent reuses
            // it. UnloadContent releases everything loaded through it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            largeGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\largegamefont");
            mediumGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\mediumgamefont");

            #region High Score
            // High scores are recorded only in the full game. A zero score from a wrong guess goes
            // through the same path; in trial mode the score is shown but not stored.
            if (!Guide.IsTrialMode)
            {
                HighScore highScore = new HighScore();
                // ControllingPlayer.Value throws if the screen has no controlling player. A
                // signed-out player is stored under a fixed placeholder name.
                if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                {
                    highScore.Player = Gamer.SignedInGamers[ControllingPlayer.Value].Gamertag;
                }
                else
                {
                    highScore.Player = "UnsignedIn Player";
                }
                highScore.Score = playerScore;

                System.Collections.Generic.List<HighScore> scoreList = new System.Collections.Generic.List<HighScore>();

                // Scores are loaded from the current storage device before the Jumbled list is
                // read, and the updated list is then written back and saved to the same device.
                ScreenManager.AllScores.Load(ScreenManager.DeviceManager.Device);
                scoreList = ScreenManager.AllScores.Jumbled;

                // AddNewScore takes the list by ref, so it may replace the list object; whatever
                // scoreList holds afterwards is what gets assigned back.
                SaveHighScores.AddNewScore(ref scoreList, highScore);

                ScreenManager.AllScores.Jumbled = scoreList;
                // NeedsToSave is set before SaveData, which runs immediately with the device used
                // for loading.
                ScreenManager.AllScores.NeedsToSave = true;
                ScreenManager.AllScores.SaveData(ScreenManager.DeviceManager.Device);
            }
            #endregion High Score

            #region Update Gamer Presence

            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
            {
                // Presence shows the score mode with the points as its value, for signed-in
                // players only. Unlike the high-score block, this also runs in trial mode.
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.Score;

                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceValue = playerScore;
            }

            #endregion Update Gamer Presence

            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime();
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }


        #endregion Initialization

        #region Update and Draw


        /// <summary>
        /// Updates the state of the game.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }


        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // A null input state is a caller error and throws rather than being ignored.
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

            PlayerIndex pIndex;

            // Returning right after adding the pause menu means X and A are not checked in a frame
            // that pauses.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new JumbledPauseMenuScreen(), (ControllingPlayer));

                return;
            }


            // X rebuilds the menu stack in order: background, main menu, game chooser, then the
            // Jumbled menu. It passes false as the second argument and no controlling player,
            // unlike the A path.
            if (input.IsNewButtonPress(Buttons.X, ControllingPlayer, out pIndex))
            {
                LoadingScreen.Load(ScreenManager, false, null, LanguageText.Loading, new BackgroundScreen(), new MainMenuScreen(), new ChooseGameMenuScreen(), new JumbledMenuScreen());
            }

            if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out pIndex))
            {
                // A starts a fresh JumbledGameScreen at the stored difficulty for the controlling
                // player.
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, LanguageText.Loading, new JumbledGameScreen(difficultySetting));
            }
        }


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Only the render target is cleared; depth and stencil are left as they are.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;            

            Rectangle tsa = viewport.TitleSafeArea;

            Vector2 loc = new Vector2(tsa.Center.X - largeGameFont.MeasureString(LanguageText.YourWords).X / 2,
                                    ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Top
                                    + largeGameFont.MeasureString(LanguageText.YourWords).Y / 2);

            // pos starts at the viewport centre, raised by half the height of the bare word. Only
            // its X is recomputed next, so the vertical placement stays based on selectedWord.
            Vector2 pos = new Vector2((GraphicsDeviceExtensions.ViewPortCenter(ScreenManager.GraphicsDevice).X - largeGameFont.MeasureString(selectedWord).X / 2),
                                     (GraphicsDeviceExtensions.ViewPortCenter(ScreenManager.GraphicsDevice).Y - (largeGameFont.MeasureString(selectedWord).Y / 2)));

            // X is re-centred on the formatted sentence, which is wider than the word alone. For
            // example, if the sentence measures 400 pixels and the centre is at 640, it starts at
            // 440.
            pos.X = GraphicsDeviceExtensions.ViewPortCenter(ScreenManager.GraphicsDevice).X - (largeGameFont.MeasureString(string.Format(LanguageText.TheWordWas, selectedWord)).X / 2);

            spriteBatch.DrawString(largeGameFont, string.Format(LanguageText.TheWordWas, selectedWord), pos, Color.Red);

            pos.X = GraphicsDeviceExtensions.ViewPortCenter(ScreenManager.GraphicsDevice).X - (largeGameFont.MeasureString(LanguageText.PlayerScore + " " + playerScore).X / 2);

            // The score line moves down by exactly one height of the word sentence, so the two
            // lines stack without overlapping.
            pos.Y = pos.Y + largeGameFont.MeasureString(string.Format(LanguageText.TheWordWas, selectedWord)).Y;
            spriteBatch.DrawString(largeGameFont, LanguageText.PlayerScore + " " + playerScore, pos, Color.White);

            // The prompts are anchored two SmallX widths left of the safe area's top-right X, and
            // 2.2 SmallX heights above the safe area's bottom centre.
            Vector2 btnLoc = new Vector2((GraphicsDeviceExtensions.SafeAreaTopRight(ScreenManager.GraphicsDevice).X - (ScreenManager.SmallX.Width * 2)),
                                     GraphicsDeviceExtensions.SafeAreaCenterBottom(ScreenManager.GraphicsDevice).Y - (ScreenManager.SmallX.Height * 2.2f));

            ButtonHelper.Draw(ScreenManager.SmallX, LanguageText.Continue, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, btnLoc, mediumGameFont, Color.White);

            // The A prompt goes 1.1 SmallX heights below the X prompt, leaving a gap of 0.1 button
            // height. Both offsets use SmallX's size.
            btnLoc = new Vector2(btnLoc.X, btnLoc.Y + ScreenManager.SmallX.Height * 1.1f);

            ButtonHelper.Draw(ScreenManager.SmallA, LanguageText.PlayAgain, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, btnLoc, mediumGameFont, Color.White);

            spriteBatch.End();

            // If the game is transitioning, fade it out instead of simply ending
            if (TransitionPosition > 0)
            {
                // Passes 255 minus TransitionAlpha, so the less opaque the screen is during a
                // transition, the stronger the fade to black.
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            }            
        }


        #endregion Update and Draw
    }
}
