/*
 * Checks, scores and shows the words a player entered in a BeBoggled round, then records the
 * result. LoadContent does all of this once. It filters the entered list against the available
 * letters and length limits, checks it against the dictionary, scores it with rules read from an
 * XML file and wraps it in a ScrollingList. Outside trial mode it merges the total into the stored
 * BeBoggled high scores and saves them, and it sets a signed-in player's presence to the total.
 * HandleInput then only scrolls the list, opens the pause menu or starts a new word screen with
 * the same dictionary, letters, scoring and difficulty. Draw recomputes the total every frame from
 * the per-word Score values.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Puzzlez.Localizations;

namespace Puzzlez
{
    internal class BeBoggledScoreScreen : GameScreen
    {
        private ContentManager content;
        /// <summary>
        /// Shortest and longest word lengths passed to the validity check in LoadContent.
        /// </summary>
        private const int minWordLength = 4;
        private const int maxWordLength = 16;

        SpriteFont largeGameFont;
        SpriteFont mediumGameFont;

        Vector2 resultsPosition;
        Vector2 scorePosition;

        Texture2D backgroundTexture;

        /// <summary>
        /// The constructor replaces the dictionary, letters and entered word lists with the
        /// caller's lists, so these empty lists last only until construction finishes.
        /// </summary>
        List<string> dictionary                          = new List<string>( );
        List<EnteredWLWord> enteredWordList              = new List<EnteredWLWord>();
        List<LetterList> availableLetters                = new List<LetterList>( );
        /// <summary>
        /// Filled from the scoring XML in LoadContent and handed to the next BeBoggledWordScreen
        /// when the player continues.
        /// </summary>
        List<Scores> scoreList = new List<Scores>( );

        string requiredLetter;
        Enumerations.DifficultySetting difficultySetting;

        WordHandler wordHandler = new WordHandler( );
        /// <summary>
        /// Built in LoadContent, so HandleInput and Draw both need LoadContent to have run first.
        /// </summary>
        ScrollingList scrollingWordList;

        /// <summary>
        /// Constructor.
        /// </summary>
        public BeBoggledScoreScreen( List<EnteredWLWord> wordList, List<string> dict, List<LetterList> letters, string reqLetter, Enumerations.DifficultySetting difficulty )
        {
            TransitionOnTime = TimeSpan.FromSeconds( 1.5 );
            TransitionOffTime = TimeSpan.FromSeconds( 0.5 );

            difficultySetting = difficulty;
            enteredWordList = wordList;
            dictionary = dict;
            availableLetters = letters;
            requiredLetter = reqLetter;

            // LoadContent overwrites resultsPosition from the viewport before anything draws with
            // it.
            resultsPosition = new Vector2 (200, 10);
            scorePosition = new Vector2 (225, 525);
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent( )
        {
            if (content == null)
            {
                content = new ContentManager( ScreenManager.Game.Services, "Content" );
            }

            largeGameFont = content.Load<SpriteFont>( @"Assets\Fonts\spritefonts\largegamefont" );
            mediumGameFont = content.Load<SpriteFont>( @"Assets\Fonts\spritefonts\mediumgamefont" );

            backgroundTexture = content.Load<Texture2D>( @"Assets\Images\Backgrounds\ClothBackground" );

            // Each pass returns a list that replaces enteredWordList, and the order matters.
            // Letter and length validity comes first, then the dictionary check, and scoring runs
            // last on the list the two checks returned.
            enteredWordList = wordHandler.CheckWordListValidity( enteredWordList, availableLetters, minWordLength, maxWordLength );

            scoreList = ControlConfigData.LoadScoring( @"Content\Assets\Config\BeBoggledScoring.xml" );

            enteredWordList = wordHandler.CheckEnteredWordsWL( enteredWordList, dictionary );

            enteredWordList = wordHandler.DoScoring( enteredWordList, scoreList );

            // Half of the value ViewPortCenter returns; if that were (640, 360), the list would
            // start at (320, 180).
            resultsPosition = ScreenManager.GraphicsDevice.ViewPortCenter( ) / 2;

            scrollingWordList = new ScrollingList( enteredWordList, resultsPosition, 6, 
                6, Color.White, Color.Red );

            // Trial players get no stored high score, but the presence block below still runs for
            // them.
            if (!Guide.IsTrialMode)
            {
                HighScore highScore = new HighScore( );
                // ControllingPlayer.Value throws if no controlling player was set, so this screen
                // must be added with one.
                if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                {
                    highScore.Player = Gamer.SignedInGamers[ControllingPlayer.Value].Gamertag;
                }
                else
                {
                    // Fixed name stored when no profile is signed in on the controlling pad.
                    highScore.Player = "UnsignedIn Player";
                }

                highScore.Score = CalculateScore( );

                List<HighScore> highScores = new List<HighScore>( );
                // The stored table is reloaded from the device before the new entry is added, so
                // AddNewScore works on the saved list.
                this.ScreenManager.AllScores.Load( this.ScreenManager.DeviceManager.Device );
                highScores = this.ScreenManager.AllScores.BeBoggled;

                // The list goes in by ref, so AddNewScore may hand back a different list object;
                // that result is written back to AllScores on the next line.
                SaveHighScores.AddNewScore( ref highScores, highScore );

                this.ScreenManager.AllScores.BeBoggled = highScores;

                // NeedsToSave is raised before SaveData is called with the same device used for
                // loading.
                this.ScreenManager.AllScores.NeedsToSave = true;

                this.ScreenManager.AllScores.SaveData( this.ScreenManager.DeviceManager.Device );
            }

            // Score presence mode shows the same summed total that was stored as the high score.
            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
            {
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.Score;
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceValue = CalculateScore( );
            }

            // once the load has finished, we use ResetElapsedTime to tell the game's
            // timing mechanism that we have just finished a very long frame, and that
            // it should not try to catch up.
            ScreenManager.Game.ResetElapsedTime( );
        }

        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent( )
        {
            // Releases everything loaded through this screen's own ContentManager, including both
            // fonts and the background.
            content.Unload( );
        }

        /// <summary>
        /// Updates the state of the screen.
        /// </summary>
        public override void Update( GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen )
        {
            base.Update( gameTime, otherScreenHasFocus, coveredByOtherScreen );
        }


        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput( InputState input ) // Pass in input from Update( ) in the ScreenManager
        {
            if (input == null)
            {
                throw new ArgumentNullException( "input" );
            }

            // Look up inputs for the active player profile.
            int controllingPlayer = (int)ControllingPlayer.Value;
            GamePadState gamePadState = input.CurrentGamePadStates[controllingPlayer];

            // True only when the pad is now disconnected but was connected in the previous input
            // state, so pulling the controller opens the pause menu just as the pause button does.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                        input.GamePadWasConnected[controllingPlayer];

            if (input.IsPauseGame( ControllingPlayer ) || gamePadDisconnected)
            {
                ScreenManager.AddScreen( new BeBoggledPauseMenuScreen( ), ControllingPlayer );
            }
            else
            {
                PlayerIndex player;
                // A single-step move accepts either the menu direction or the right thumbstick;
                // paging below uses IsNewButtonPress on the triggers instead.
                if ((input.IsMenuDown( ControllingPlayer ) || input.IsButtonPress( Buttons.RightThumbstickDown, ControllingPlayer, out player )))
                {
                    scrollingWordList.MoveDown( );
                }

                if (input.IsMenuUp( ControllingPlayer ) || input.IsButtonPress( Buttons.RightThumbstickUp, ControllingPlayer, out player ))
                {
                    scrollingWordList.MoveUp( );
                }

                if (input.IsNewButtonPress( Buttons.RightTrigger, ControllingPlayer, out player ))
                {
                    scrollingWordList.PageDown( );
                }

                if (input.IsNewButtonPress( Buttons.LeftTrigger, ControllingPlayer, out player ))
                {
                    scrollingWordList.PageUp( );
                }

                if (input.IsNewButtonPress( Buttons.X, ControllingPlayer, out player ))
                {
                    // X starts a fresh round through the loading screen, reusing the dictionary,
                    // letters, scoring list and difficulty this screen holds.
                    LoadingScreen.Load( ScreenManager, true,
                                        ControllingPlayer, 
                                        LanguageText.Calculating,
                                        new GameScreen[] {
                                            new BeBoggledWordScreen( dictionary, availableLetters, "", scoreList, difficultySetting )
                                        } );
                }

            }
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw( GameTime gameTime )
        {
            ScreenManager.GraphicsDevice.Clear( ClearOptions.Target, Color.Black, 0, 0 );


            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin( );

            // The title is centered horizontally on the title-safe area, and its top is pushed
            // down by half its own measured height.
            Vector2 titlePosition = new Vector2(ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Center.X - largeGameFont.MeasureString(LanguageText.YourWords).X / 2,
                                                ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Top + largeGameFont.MeasureString(LanguageText.YourWords).Y / 2);
            spriteBatch.DrawString( largeGameFont, LanguageText.YourWords, titlePosition, Color.White );

            scrollingWordList.Draw( spriteBatch, mediumGameFont );

            // The score line sits one text line below the visible rows. With a 30-pixel line
            // height and DisplayAmount 6 it is drawn 30 * 7 = 210 pixels below resultsPosition.
            scorePosition = new Vector2(resultsPosition.X, resultsPosition.Y + (mediumGameFont.MeasureString("X").Y * (scrollingWordList.DisplayAmount + 1)));

            if(scorePosition.Y < titlePosition.Y) // Don't want teh score to overwrite the scroll bar that could appear at the top.
            {
                // If the list starts so high that the score would land above the title, the score
                // moves to just below the title instead.
                scorePosition.Y = titlePosition.Y + largeGameFont.MeasureString(LanguageText.YourWords).Y;
            }
            // CalculateScore sums the word scores again on every frame.
            spriteBatch.DrawString( mediumGameFont, LanguageText.PlayerScore + " " + CalculateScore( ), scorePosition, Color.Blue );

            //Draw the control buttons
            Vector2 buttonPosition = new Vector2( ScreenManager.GraphicsDevice.SafeAreaTopRight().X - ScreenManager.SmallX.Width * 2, ScreenManager.GraphicsDevice.SafeAreaCenterBottom().Y - ScreenManager.SmallX.Height * 4.4f);
            Color tempColor = Color.White;

            ButtonHelper.Draw( ScreenManager.SmallX, LanguageText.Continue, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, tempColor );
            buttonPosition = new Vector2( buttonPosition.X, buttonPosition.Y +  ScreenManager.SmallX.Height * 1.1f);

            ButtonHelper.Draw( ScreenManager.SmallRT, LanguageText.PageDown, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, tempColor );
            buttonPosition = new Vector2( buttonPosition.X, buttonPosition.Y +  ScreenManager.SmallX.Height * 1.1f);

            ButtonHelper.Draw( ScreenManager.SmallLT, LanguageText.PageUp, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, buttonPosition, mediumGameFont, tempColor );


            spriteBatch.End( );

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
            {
                // When TransitionAlpha is 255 the screen is fully on and the fade amount is 0;
                // lower alpha darkens it further.
                ScreenManager.FadeBackBufferToBlack( 255 - TransitionAlpha );
            }
        }

        /// <summary>
        /// Sums the Score that DoScoring set on each word in LoadContent; an empty list gives 0.
        /// </summary>
        private int CalculateScore()
        {
            int tempScore = 0;
            foreach(EnteredWLWord word in enteredWordList)
            {
                tempScore += word.Score;
            }

            return tempScore;
        }
    }
}
