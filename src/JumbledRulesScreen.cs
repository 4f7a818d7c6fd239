/*
 * Shows the Jumbled rules and a scoring table as text that a TextDrawing reveals over time, under
 * a single Back entry. Pressing Back while the text is still being revealed shows all of it at
 * once, and a second press exits the screen. The font comes from a content manager of the screen's
 * own, created on the first LoadContent and unloaded with the screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// The instructions screen
    /// </summary>
    class JumbledRulesScreen : MenuScreen
    {
        #region Fields
        private ContentManager content;

        SpriteFont mediumGameFont;

        TextDrawing textDrawing;

        #endregion Fields

        #region Initialization

        /// <summary>
        /// Constructor 
        /// </summary>
        public JumbledRulesScreen()
            : base(LanguageText.Jumbled + " " + LanguageText.Rules)
        {
            MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);
            backMenuEntry.Selected += BackMenuEntrySelected;
            MenuEntries.Add(backMenuEntry);
            // DrawString starts empty and is set again on every Draw, so the text only exists once
            // the screen has drawn.
            textDrawing = new TextDrawing("", 0.01f);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            // The check keeps a second LoadContent from replacing the manager that already holds
            // the font.
            if (content == null)
            {
                //Create a new content manager to load content used just by this screen
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            mediumGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\mediumgamefont");
        }

        public override void UnloadContent()
        {
            // Unloading this manager frees the font along with anything else loaded through it.
            content.Unload();
        }
        #endregion Initialization

        #region Update and Draw
        /// <summary>
        /// Updates the state of this screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The reveal advances before the base transition, on every frame, even while the
            // screen is covered.
            textDrawing.Update(gameTime);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Draws the screen
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            // The points are those JumbledScoreScreen gives: 10, 15 or 20 by difficulty, and one
            // more for every two seconds left.
            string displayText = LanguageText.JumbledRules;
            displayText += "\n\n";
            displayText += LanguageText.ScoringIsAsFollows + "\n";
            displayText += "10 " + LanguageText.Points + " " + String.Format(LanguageText.ForCorrectlyGuessing, LanguageText.Easy) + "\n";
            displayText += "15 " + LanguageText.Points + " " + String.Format(LanguageText.ForCorrectlyGuessing, LanguageText.Medium) + "\n";
            displayText += "20 " + LanguageText.Points + " " + String.Format(LanguageText.ForCorrectlyGuessing, LanguageText.Hard) + "\n";
            displayText += String.Format(LanguageText.ForEveryXSeconds, "2");

            // BackMenuEntrySelected compares against the length of this centred string, not of
            // displayText.
            textDrawing.DrawString = Text.CenterText(displayText);
            // The offset uses a quarter of the uncentred text's size, plus 50 pixels down. For
            // text measuring 800 by 400 with the safe-area centre at (640, 360), it is drawn at
            // (640 - 200, 360 - 100 + 50), which is (440, 310).
            textDrawing.Draw(spriteBatch, mediumGameFont, new Vector2(ScreenManager.GraphicsDevice.SafeAreaCenter().X - mediumGameFont.MeasureString(displayText).X / 4, ScreenManager.GraphicsDevice.SafeAreaCenter().Y - mediumGameFont.MeasureString(displayText).Y / 4 + 50), Color.White);
            
            spriteBatch.End();
            base.Draw(gameTime);
        }
        #endregion Update and Draw

        #region Handle Input
        /// <summary>
        /// Event handler for when the Back menu entry is selected.
        /// </summary>
        private void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The first press completes the reveal, and only a press after the whole text is shown
            // exits.
            if (textDrawing.CurrentCharIndex == textDrawing.DrawString.Length)
            {
                this.ExitScreen();
            }
            else
            {
                textDrawing.CurrentCharIndex = textDrawing.DrawString.Length;
            }
        }

        #endregion Handle Input
    }
}
