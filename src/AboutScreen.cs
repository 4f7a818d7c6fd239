/*
 * Shows the about and warning text as a menu screen with a single Back entry, revealing the text
 * over time through a TextDrawing. Update advances the reveal before the base menu update. Draw
 * rebuilds and wraps the full text every frame and hands it to the TextDrawing, and the Back
 * handler compares the reveal position against that text. The first Back press therefore completes
 * the text, and only a press made while the text is fully shown closes the screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Puzzlez.Localizations;
using Microsoft.Xna.Framework.Content;

namespace Puzzlez
{
    /// <summary>
    /// The about screen
    /// </summary>
    class AboutScreen : MenuScreen
    {
        ContentManager content;
        SpriteFont smallGameFont;
        TextDrawing textDrawing;

        public AboutScreen()
            : base(LanguageText.About)
        {
            MenuEntry back = new MenuEntry(LanguageText.Back);
            back.Selected += new EventHandler<PlayerIndexEventArgs>(BackMenuEntrySelected);
            MenuEntries.Add(back);

            // It starts empty because Draw supplies the real text each frame.
            textDrawing = new TextDrawing("", .01f);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // The manager is created only on the first load and then kept, so reloading content
            // reuses it.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            smallGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\smallgamefont");
        }

        /// <summary>
        /// Updates the about screen
        /// </summary>
        /// <param name="gameTime">Gametime</param>
        /// <param name="otherScreenHasFocus">Does another screen have focus</param>
        /// <param name="coveredByOtherScreen">Is this screen covered by another screen</param>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            textDrawing.Update(gameTime);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Draws the game screen
        /// </summary>
        /// <param name="gameTime">Time passed</param>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // Draw the sprites
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            // Three newlines put two blank lines between the about text and the warning text.
            string textWrapped = LanguageText.AboutText
                                 + "\n\n\n" + LanguageText.WarningText;

            // get the wrapped text
            textWrapped = Text.WrapUsingEsc(textWrapped, 50);

            // draw it
            textDrawing.DrawString = textWrapped;
            // Centering subtracts only a quarter of the measured width but half the height, then
            // moves the text down by 50; with a center of (576,324) and text measuring 600x200,
            // the origin is (426,274).
            textDrawing.Draw(spriteBatch, smallGameFont,
                new Vector2(ScreenManager.GraphicsDevice.SafeAreaCenter().X
                                - (smallGameFont.MeasureString(textWrapped).X / 4),
                            ScreenManager.GraphicsDevice.SafeAreaCenter().Y
                                - (smallGameFont.MeasureString(textWrapped).Y / 2)
                                + 50),
                Color.WhiteSmoke);

            spriteBatch.End();
        }

        /// <summary>
        /// Called when the back menu entry is selected.
        /// Shows the whole text first, then exits the screen.
        /// </summary>
        /// <param name="sender">Object that sent the method</param>
        /// <param name="e">Event args</param>
        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The reveal counts as finished when the index equals the text length, so the first
            // press jumps the index there and the next press exits.
            if (textDrawing.CurrentCharIndex == textDrawing.DrawString.Length)
                ExitScreen();
            else
                textDrawing.CurrentCharIndex = textDrawing.DrawString.Length;
        }
    }
}
