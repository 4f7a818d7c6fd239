/*
 * Shows the stored target scores as a text block, one "player - score" line each, under a single
 * Back entry. Each Draw rebuilds the text from ScreenManager.AllScores.Target and hands it to a
 * TextDrawing, which Update advances every frame. The Back handler reads the same TextDrawing's
 * character index to choose between revealing the whole text and leaving the screen.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Puzzlez.Localizations;

namespace Puzzlez
{
    internal class TargetHighScoresScreen : MenuScreen
    {
        #region Fields
        private ContentManager content;
        private SpriteFont smallGameFont;
        private TextDrawing textDrawing;
        private List<Scores> scoreList = new List<Scores>();
        #endregion

        #region Initialization
        public TargetHighScoresScreen()
            : base(LanguageText.Target + " " + LanguageText.HighScores)
        {
            MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);
            backMenuEntry.Selected += BackMenuEntrySelected;
            MenuEntries.Add(backMenuEntry);

            // The text starts empty; Draw supplies the real scores on every frame.
            textDrawing = new TextDrawing("", 0.01f);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // The manager is created only once, so a repeated LoadContent call reuses it.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            smallGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\smallgamefont");
        }

        public override void UnloadContent()
        {
            // Unloading this screen's own content manager releases what it loaded here, the small
            // font.
            content.Unload();
        }
        #endregion

        #region Update and Draw
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            textDrawing.Update(gameTime);

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0f, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            // one line per score
            string scoresText = "";
            // With no target scores the text stays empty. Two scores give two lines, each ended by
            // a newline.
            for (int i = 0; i < ScreenManager.AllScores.Target.Count; i++)
            {
                scoresText += ScreenManager.AllScores.Target[i].Player + " - " +
                    ScreenManager.AllScores.Target[i].Score + "\n";
            }

            textDrawing.DrawString = scoresText;

            var center = ScreenManager.GraphicsDevice.SafeAreaCenter();

            // The block starts left of the safe-area center by a quarter of its measured width,
            // and 50 pixels lower less a quarter of its height. Example: a 400 by 120 block with
            // center (640, 360) starts at (540, 380).
            textDrawing.Draw(spriteBatch, smallGameFont,
                new Vector2(center.X - smallGameFont.MeasureString(scoresText).X / 4f,
                    center.Y - smallGameFont.MeasureString(scoresText).Y / 4f + 50f),
                Color.WhiteSmoke);

            // In trial mode a red notice is drawn under the score block. Its Y comes from the
            // score block's height, so it moves down as scores are added.
            if (Guide.IsTrialMode)
            {
                spriteBatch.DrawString(smallGameFont, LanguageText.ScoresNotSavedInTrial,
                    new Vector2(center.X - smallGameFont.MeasureString(LanguageText.ScoresNotSavedInTrial).X / 4f,
                        center.Y + smallGameFont.MeasureString(scoresText).Y / 4f + 50f),
                    Color.Red);
            }

            spriteBatch.End();

            base.Draw(gameTime);
        }
        #endregion

        #region Handle Input
        private void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // the first press shows all the text, the second leaves the screen
            if (textDrawing.CurrentCharIndex == textDrawing.DrawString.Length)
            {
                ExitScreen();
                return;
            }

            textDrawing.CurrentCharIndex = textDrawing.DrawString.Length;
        }
        #endregion
    }
}
