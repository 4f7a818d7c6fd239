namespace Puzzlez {
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Puzzlez.Localizations;

    internal class TargetScoreScreen : GameScreen {
        private List<EnteredWLWord> enteredWordList = new List<EnteredWLWord>();
        private ContentManager content;
        private SpriteFont largeGameFont;
        private SpriteFont mediumGameFont;
        private List<string> dictionary;
        private List<LetterList> availableLetters = new List<LetterList>();
        private Vector2 resultsPosition;
        private Vector2 scorePosition;
        private WordHandler wordHandler = new WordHandler();
        private List<Scores> scoreList = new List<Scores>();
        private string requiredLetter;
        private Enumerations.DifficultySetting difficultySetting;
        private ScrollingList scrollingWordList;
        private const int minWordLength = 4;
        private const int maxWordLength = 16;

        public TargetScoreScreen(
            List<EnteredWLWord> wordList,
            List<string> dict,
            List<LetterList> letters,
            string reqLetter,
            Enumerations.DifficultySetting difficulty) {
            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
            this.difficultySetting = difficulty;
            this.enteredWordList = wordList;
            this.dictionary = dict;
            this.availableLetters = letters;
            this.requiredLetter = reqLetter;
            this.resultsPosition = new Vector2(200, 10);
            this.scorePosition = new Vector2(225, 525);
        }

        public override void LoadContent() {
            if (this.content == null) {
                this.content = new ContentManager(
                    this.ScreenManager.Game.Services,
                    "Content");
            }

            this.largeGameFont = this.content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\largegamefont");
            this.mediumGameFont = this.content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\mediumgamefont");
            this.enteredWordList =
                this.wordHandler.CheckWordListValidity(this.enteredWordList, this.availableLetters, minWordLength, maxWordLength);
            this.scoreList = ControlConfigData.LoadScoring(@"Content\Assets\Config\TargetScoring.xml");
            this.enteredWordList = this.wordHandler.CheckEnteredWordsWL(this.enteredWordList, this.dictionary);
            this.enteredWordList = this.wordHandler.DoScoring(this.enteredWordList, this.scoreList);
            this.resultsPosition = GraphicsDeviceExtensions.ViewPortCenter(this.ScreenManager.GraphicsDevice) / 2;
            this.scrollingWordList = new ScrollingList(
                this.enteredWordList,
                this.resultsPosition,
                6,
                6,
                Color.White,
                Color.Red);

#if !NETFX_CORE
            if (!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode) {
                HighScore highScore = new HighScore();
                if (Gamer.SignedInGamers[this.ControllingPlayer.Value] != null) {
                    highScore.Player = Gamer.SignedInGamers[this.ControllingPlayer.Value].Gamertag;
                } else {
                    highScore.Player = "Unsignedin Player";
                }

                highScore.Score = this.CalculateScore();
                List<HighScore> highScores = new List<HighScore>();
                this.ScreenManager.AllScores.Load(this.ScreenManager.DeviceManager.Device);
                highScores = this.ScreenManager.AllScores.Target;
                SaveHighScores.AddNewScore(ref highScores, highScore);
                this.ScreenManager.AllScores.Target = highScores;
                this.ScreenManager.AllScores.NeedsToSave = true;
                this.ScreenManager.AllScores.SaveData(this.ScreenManager.DeviceManager.Device);
            }
#endif
            if (Gamer.SignedInGamers[this.ControllingPlayer.Value] != null) {
                Gamer.SignedInGamers[this.ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.Score;
                Gamer.SignedInGamers[this.ControllingPlayer.Value].Presence.PresenceValue =
                    this.CalculateScore();
            }

            this.ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent() {
            this.content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen) {
            // Pass update to the base
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void HandleInput(InputState input) {
            if (input == null) {
                throw new ArgumentNullException("input");
            }

            int index = (int)this.ControllingPlayer.Value;

            KeyboardState currentKeyboardState = input.CurrentKeyboardStates[index];

            GamePadState currentGamePadState = input.CurrentGamePadStates[index];

            bool isGamePadDisconnected = !currentGamePadState.IsConnected && input.GamePadWasConnected[index];

            if (input.IsPauseGame(this.ControllingPlayer) || isGamePadDisconnected) {
                this.ScreenManager.AddScreen(new TargetPauseMenuScreen(), this.ControllingPlayer);
                return;
            }

            PlayerIndex player;
            if (input.IsMenuDown(this.ControllingPlayer) || input.IsButtonPress(Buttons.RightThumbstickDown, this.ControllingPlayer, out player)) {
                this.scrollingWordList.MoveDown();
            }

            if (input.IsMenuUp(this.ControllingPlayer) || input.IsButtonPress(Buttons.RightThumbstickUp, this.ControllingPlayer, out player)) {
                this.scrollingWordList.MoveUp();
            }

            if (input.IsNewButtonPress(Buttons.RightTrigger, this.ControllingPlayer, out player)) {
                this.scrollingWordList.PageDown();
            }

            if (input.IsNewButtonPress(Buttons.LeftTrigger, this.ControllingPlayer, out player)) {
                this.scrollingWordList.PageUp();
            }

            if (input.IsNewButtonPress(Buttons.X, this.ControllingPlayer, out player)) {
                LoadingScreen.Load(
                    this.ScreenManager,
                    true,
                    this.ControllingPlayer,
                    LanguageText.Calculating,
                    new GameScreen[] {
                        new TargetWordScreen(
                            this.dictionary,
                            this.availableLetters,
                            this.requiredLetter,
                            this.scoreList,
                            this.difficultySetting)
                    });
            }
        }

        public override void Draw(GameTime gameTime) {
            this.ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = this.ScreenManager.SpriteBatch;

            spriteBatch.Begin();
            Vector2 pos;
            Vector2 nextPos;

            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
            Rectangle safeScreenRect = viewport.TitleSafeArea;

            pos = new Vector2(
                safeScreenRect.Center.X - this.largeGameFont.MeasureString(LanguageText.YourWords).X / 2,
                this.ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Top +
                this.largeGameFont.MeasureString(LanguageText.YourWords).Y / 2);
            spriteBatch.DrawString(
                this.largeGameFont,
                LanguageText.YourWords,
                pos,
                Color.White);
            this.scrollingWordList.Draw(spriteBatch, this.mediumGameFont);
            this.scorePosition = new Vector2(
                this.resultsPosition.X,
                this.resultsPosition.Y + this.mediumGameFont.MeasureString("X").Y * (this.scrollingWordList.DisplayAmount + 1));
            if (this.scorePosition.Y < pos.Y) {
                this.scorePosition.Y = pos.Y + this.largeGameFont.MeasureString(LanguageText.YourWords).Y;
            }

            spriteBatch.DrawString(
                this.mediumGameFont,
                LanguageText.PlayerScore + " " + this.CalculateScore(),
                this.scorePosition,
                Color.Blue);
            nextPos = new Vector2(
                GraphicsDeviceExtensions.SafeAreaTopRight(this.ScreenManager.GraphicsDevice).X - this.ScreenManager.SmallX.Width * 2,
                GraphicsDeviceExtensions.SafeAreaCenterBottom(this.ScreenManager.GraphicsDevice).Y - this.ScreenManager.SmallX.Height * 4.4f);
            ButtonHelper.Draw(
                this.ScreenManager.SmallX,
                LanguageText.Continue,
                spriteBatch,
                ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Left,
                nextPos,
                this.mediumGameFont,
                Color.White);
            nextPos = new Vector2(
                nextPos.X,
                nextPos.Y + this.ScreenManager.SmallX.Height * 1.1f);
            ButtonHelper.Draw(
                this.ScreenManager.SmallRT,
                LanguageText.PageDown,
                spriteBatch,
                ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Left,
                nextPos,
                this.mediumGameFont,
                Color.White);
            nextPos = new Vector2(
                nextPos.X,
                nextPos.Y + this.ScreenManager.SmallX.Height * 1.1f);
            ButtonHelper.Draw(
                this.ScreenManager.SmallLT,
                LanguageText.PageUp,
                spriteBatch,
                ButtonHelper.TextAlignment.Middle,
                ButtonHelper.TextPosition.Left,
                nextPos,
                this.mediumGameFont,
                Color.White);
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (this.TransitionPosition > 0) {
                this.ScreenManager.FadeBackBufferToBlack(255 - this.TransitionAlpha);
            }
        }

        private int CalculateScore() {
            int result = 0;
            foreach (EnteredWLWord item in this.enteredWordList) {
                result += item.Score;
            }

            return result;
        }
    }
}
