/*
 * Ends a two-player round of the word-jumbling game: scores the guess, records the winner's high
 * score, sets each signed-in player's online presence, then draws the result and offers Continue
 * or Play Again. The constructor computes the score from the guess, difficulty and seconds left,
 * before any screen services are available. LoadContent, which runs once the screen manager is
 * attached, works out which side won and pushes the score and presence to the gamer services. Draw
 * only reads the state those two steps leave behind, and HandleInput replaces this screen through
 * the loading screen.
 */
#region
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Puzzlez.Localizations;
#endregion

namespace Puzzlez
{
    /// <summary>
    /// Result screen for one round, shared by two local controllers: ControllingPlayer is player
    /// one and playerTwoIndex is player two.
    /// </summary>
    class JumbledTwoPlayerScoreScreen : GameScreen
    {
        // Presence modes shown for the players
        const GamerPresenceMode PlayingJumbled = (GamerPresenceMode)26;
        /// <summary>
        /// Presence modes are cast from plain integers; JumbledGold is applied to the winning side
        /// and JumbledSilver to the other side.
        /// </summary>
        const GamerPresenceMode JumbledGold = (GamerPresenceMode)50;
        const GamerPresenceMode JumbledSilver = (GamerPresenceMode)49;

        ContentManager content;
        SpriteFont largeGameFont;
        SpriteFont mediumGameFont;

        // Message to display to user
        String selectedWord;
        String guessedWord = "";
        Vector2 resultsPosition;

        // Display the score for user
        Vector2 scorePosition;
        float secondsLeft;
        /// <summary>
        /// Score of the round, fixed in the constructor; it stays 0 when the guess does not equal
        /// the selected word.
        /// </summary>
        int playerScore;
        Enumerations.DifficultySetting difficultySetting;
        private PlayerIndex? playerTwoIndex = null;
        /// <summary>
        /// Index of the winning controller, or null when the round had no winner.
        /// </summary>
        private PlayerIndex? winningIndex = null;
        // New Controls
        private int playerOneScore = 0;
        private int playerTwoScore = 0;
        private bool playerOneWin = false;
        private bool playerTwoWin = false;

        WordHandler wordHandler = new WordHandler();
        /// <summary>
        /// Constructor
        /// </summary>
        public JumbledTwoPlayerScoreScreen(String theWord, String guessWord, Enumerations.DifficultySetting difficulty, Single secondsRemaining, PlayerIndex? playerTwoIndex, PlayerIndex? winningIndex)
        {
            
            // Construct a score screen with a black background
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            this.playerTwoIndex = playerTwoIndex;
            this.winningIndex = winningIndex;
            
            // Save the word to display
            difficultySetting = difficulty;
            selectedWord = theWord;
            guessedWord = guessWord;
            secondsLeft = secondsRemaining;

             // Calculate score
            if (selectedWord == guessedWord)
            {
                // Determine points based on difficulty
                if (difficulty == Enumerations.DifficultySetting.Easy)
                {
                    // Base points rise with difficulty; a difficulty outside Easy, Medium and Hard
                    // gets no base points and no bonus.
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
                // The time bonus is half the remaining seconds, truncated. For example, Medium
                // with 37.8 seconds left gives 15 + (int)18.9 = 33.
                if (secondsLeft >= 1)
                {
                    // Bonus points for quick answer
                    if (difficultySetting == Enumerations.DifficultySetting.Easy)
                    {
                        playerScore += (int)(secondsLeft / 2);
                    }
                    else if (difficultySetting == Enumerations.DifficultySetting.Medium)
                    {
                        playerScore += (int)(secondsLeft / 2);
                    }
                    else if (difficultySetting == Enumerations.DifficultySetting.Hard)
                    {
                        playerScore += (int)(secondsLeft / 2);
                    }
                }
            }

            resultsPosition = new Vector2(200, 10);
            scorePosition = new Vector2(225, 525);
        }
         

        /// <summary>
        /// Load the score screen's content
        /// </summary>
        public override void LoadContent()
        {
            // The content manager is created only once, so a second LoadContent call reuses it
            // rather than replacing it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            largeGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\largegamefont");
            mediumGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\mediumgamefont");
            // Update the max score
            if (!Guide.IsTrialMode && winningIndex != null && Gamer.SignedInGamers[(PlayerIndex)winningIndex] != null)
            {
                // If we are not in trial mode, we can update the high score if needed
                HighScore newScore = new HighScore();
                newScore.Player = Gamer.SignedInGamers[(PlayerIndex)winningIndex].Gamertag;
                newScore.Score = playerScore;

                List<HighScore> allNewScores = new List<HighScore>();
                // The stored scores are reloaded from the device before the Jumbled list is read,
                // so the new entry merges into the current saved list, which is then written
                // straight back.
                ScreenManager.AllScores.Load(ScreenManager.DeviceManager.Device);
                allNewScores = ScreenManager.AllScores.Jumbled;
                SaveHighScores.AddNewScore(ref allNewScores, newScore);
                ScreenManager.AllScores.Jumbled = allNewScores;
                ScreenManager.AllScores.NeedsToSave = true;
                ScreenManager.AllScores.SaveData(ScreenManager.DeviceManager.Device);
            }
            // ControllingPlayer is tested first, so player one takes the win if both indexes equal
            // winningIndex. If neither matches, both flags stay false and Draw shows that nobody
            // won.
            if (winningIndex == ControllingPlayer)
            {
                playerOneScore = playerScore;
                playerOneWin = true;
            }
            else if (winningIndex == playerTwoIndex)
            {
                playerTwoScore = playerScore;
                playerTwoWin = true;
            }
            else
            {
                playerOneWin = false;
                playerTwoWin = false;
            }

            // Each signed-in player first gets the playing mode and their own score as the
            // presence value. The mode is then overwritten with gold or silver, while the score
            // value stays.
            if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
            {
                Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode = PlayingJumbled;
                Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceValue = playerOneScore;
            }
            if (playerOneWin)
            {
                if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                {
                    Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode = JumbledGold;
                }
            }
            else
            {
                if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                {
                    Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode = JumbledSilver;
                }
            }
            // Casting playerTwoIndex to PlayerIndex requires it to hold a value; a null nullable
            // throws on this cast.
            if (Gamer.SignedInGamers[(PlayerIndex)playerTwoIndex] != null)
            {
                Gamer.SignedInGamers[(PlayerIndex)playerTwoIndex].Presence.PresenceMode = PlayingJumbled;
                Gamer.SignedInGamers[(PlayerIndex)playerTwoIndex].Presence.PresenceValue = playerTwoScore;
                if (playerTwoWin)
                {
                    Gamer.SignedInGamers[(PlayerIndex)playerTwoIndex].Presence.PresenceMode = JumbledGold;
                   
                }
                else
                {
                    Gamer.SignedInGamers[(PlayerIndex)playerTwoIndex].Presence.PresenceMode = JumbledSilver;
                }
            }
            // Resets the game clock after the possibly slow score load and save, so the following
            // updates do not try to catch up on that time.
            ScreenManager.Game.ResetElapsedTime();

        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // Frees the two fonts loaded through this screen's own content manager.
            content.Unload();
        }
        /// <summary>
        /// Updates the state of the screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Only the base update runs, which keeps the screen's transition on and off moving.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // ControllingPlayer must be set. Only that player's keyboard and gamepad are checked
            // for the pause and disconnect case.
            int playerIndex = (int)ControllingPlayer.Value;
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // A pad counts as disconnected only if it is unplugged now but was connected earlier,
            // so a pad that was never connected does not trigger the pause menu.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new JumbledPauseMenuScreen(), ControllingPlayer);
            }
            else
            {
                // The out parameter is required by IsNewButtonPress; which player pressed is not
                // used afterwards.
                PlayerIndex grabPlayerIndex;
                
                //	Pressing X to go back to the main menu
                if (input.IsNewButtonPress(Buttons.X, ControllingPlayer, out grabPlayerIndex) ||
                    input.IsNewButtonPress(Buttons.X, playerTwoIndex, out grabPlayerIndex))
                {
                    // Either player can press X. That rebuilds the menu stack from the background
                    // up to the Jumbled menu, with ControllingPlayer in control.
                    LoadingScreen.Load(ScreenManager, false, ControllingPlayer
                                            , LanguageText.Loading
                                            , new BackgroundScreen()
                                            , new MainMenuScreen()
                                            , new ChooseGameMenuScreen()
                                            , new JumbledMenuScreen()
                                            );
                }
                // A starts a fresh two-player game with the same difficulty and the same second
                // player.
                if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out grabPlayerIndex) ||
                    input.IsNewButtonPress(Buttons.A, playerTwoIndex, out grabPlayerIndex))
                {
                    // Reload the game again
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                                            LanguageText.Loading,
                                                            new JumbledTwoPlayerGameScreen(difficultySetting, playerTwoIndex));
                }
            }
        }


        /// <summary>
        /// Draw the number of points scored
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // This screen has a black background.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            String gamerTag = "";

            Vector2 pos;
            // The start is two line heights of the selected word above the viewport centre. Each
            // line below recomputes X to centre itself and adds its height to Y.
            pos = new Vector2(GraphicsDeviceExtensions.ViewPortCenter(ScreenManager.GraphicsDevice).X - largeGameFont.MeasureString(selectedWord).X / 2,
                                                                            GraphicsDeviceExtensions.ViewPortCenter(ScreenManager.GraphicsDevice).Y - (largeGameFont.MeasureString(
                                                                                              selectedWord).Y * 2));
            
            String pointsText = "";
            // A winner is named by gamertag when signed in, and otherwise by the localized player
            // label, through the TheWinnerIs format.
            if (playerOneWin)
            {
                if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                {
                    gamerTag = Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Gamertag;
                }
                else
                {
                    gamerTag = LanguageText.PlayerOne;
                }
                pointsText = String.Format(LanguageText.TheWinnerIs, gamerTag);
            }
            else if (playerTwoWin)
            {
                if (Gamer.SignedInGamers[(PlayerIndex)playerTwoIndex] != null)
                {
                    gamerTag = Gamer.SignedInGamers[(PlayerIndex)playerTwoIndex].Gamertag;
                }
                else
                {
                    gamerTag = LanguageText.PlayerTwo;
                }
                pointsText = String.Format(LanguageText.TheWinnerIs, gamerTag);
            }
            else
            {
                pointsText = LanguageText.NobodyWon;
            }
            // Centring subtracts half the text width from the viewport centre. For example, a
            // centre of 640 and a width of 300 gives X = 490.
            pos.X = GraphicsDeviceExtensions.ViewPortCenter(ScreenManager.GraphicsDevice).X - largeGameFont.MeasureString(pointsText).X / 2;
            spriteBatch.DrawString(largeGameFont, pointsText, pos, Color.White);
            pos.X = GraphicsDeviceExtensions.ViewPortCenter(ScreenManager.GraphicsDevice).X -
                   largeGameFont.MeasureString(String.Format(LanguageText.TheWordWas, selectedWord)).X / 2;
            // Y moves down by the winner line's height, so the word line sits directly under it.
            pos.Y = pos.Y + largeGameFont.MeasureString(pointsText).Y;
            spriteBatch.DrawString(largeGameFont, String.Format(LanguageText.TheWordWas, selectedWord), pos, Color.Red);
            pos.X = GraphicsDeviceExtensions.ViewPortCenter(ScreenManager.GraphicsDevice).X -
               largeGameFont.MeasureString(LanguageText.PlayerScore + " " + playerScore).X / 2;
            pos.Y = pos.Y + largeGameFont.MeasureString(String.Format(LanguageText.TheWordWas, selectedWord)).Y;
            // The score line is drawn only when a side won; its position is still computed, so the
            // layout stays the same either way.
            if (playerOneWin || playerTwoWin)
            {
                spriteBatch.DrawString(largeGameFont, LanguageText.PlayerScore + " " + playerScore, pos, Color.White);
            }
            // The X prompt sits two icon widths left of the safe area's right edge and 2.2 icon
            // heights above its bottom edge, keeping both prompts inside the title-safe area.
            Vector2 xPosition = new Vector2(GraphicsDeviceExtensions.SafeAreaTopRight(ScreenManager.GraphicsDevice).X - ScreenManager.SmallX.Width * 2,
                                             GraphicsDeviceExtensions.SafeAreaCenterBottom(ScreenManager.GraphicsDevice).Y - ScreenManager.SmallX.Height * 2.2f);

            ButtonHelper.Draw(ScreenManager.SmallX,
                                LanguageText.Continue,
                                spriteBatch,
                                ButtonHelper.TextAlignment.Middle,
                                ButtonHelper.TextPosition.Left,
                                xPosition,
                                mediumGameFont,
                                Color.White);

            // The A prompt is placed 1.1 icon heights below the X prompt, leaving a small gap
            // between the two.
            xPosition.Y = xPosition.Y + ScreenManager.SmallX.Height * 1.1f;
            ButtonHelper.Draw(ScreenManager.SmallA,
                                LanguageText.PlayAgain,
                                spriteBatch,
                                ButtonHelper.TextAlignment.Middle,
                                ButtonHelper.TextPosition.Left,
                                xPosition,
                                mediumGameFont,
                                Color.White);
            // The batch is ended before the fade, so the fade applies to everything this screen
            // drew in this frame.
            spriteBatch.End();
            // If the screen is in transition, fade it out
            if (TransitionPosition > 0)
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);

        }
    }
}
