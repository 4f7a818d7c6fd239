 /*
  * Shows the BeBoggled rules text with a single Back entry, revealing it through a TextDrawing
  * that is advanced each Update and redrawn each Draw. LoadContent lazily creates a ContentManager
  * for this screen, loads the font through it and reads letter scoring from an XML file;
  * UnloadContent releases that manager. Pressing Back first completes the reveal, and only a
  * second press leaves the screen.
  */
 using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Puzzlez.Localizations;

namespace Puzzlez
{
    internal class BeBoggledRulesScreen : MenuScreen
    {
        //Content Holders
        private ContentManager content;
        private SpriteFont mediumGameFont;

        //Textdrawing Information
        private TextDrawing textDrawing;

        //collection of scores for each letter
        private List<Scores> scoreList = new List<Scores>();


        public BeBoggledRulesScreen()
            : base(LanguageText.BeBoggled + " " + LanguageText.Rules)
        {
            // Create our menu entries.
            MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);

            //attach event handlers
            backMenuEntry.Selected += BackMenuEntrySelected;

            MenuEntries.Add(backMenuEntry);
            
            //build text drawing
            textDrawing = new TextDrawing("", 0.01f);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // Created only once, so repeated LoadContent calls load into the same manager that
            // UnloadContent unloads.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            mediumGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\mediumgamefont");
            scoreList = ControlConfigData.LoadScoring("Content\\Assets\\Config\\BeBoggledScoring.xml");
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            textDrawing.Update(gameTime);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        public override void Draw(GameTime gameTime)
        {
            // Clears only the render target to black, hiding any screen beneath this one.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            //build the UI string stuff
            string finalLine = LanguageText.BeBoggledRules;
            // The text is rebuilt every frame, and the points-per-letter line is always formatted
            // with a fixed "1".
            finalLine += "\n\n";
            finalLine += LanguageText.ScoringIsAsFollows + "\n";
            finalLine += string.Format(LanguageText.PointsPerLetter, "1");
            textDrawing.DrawString = Text.CenterText(finalLine);
            // Position starts at the safe-area centre, subtracts a quarter of the uncentred text's
            // measured size, then moves 50 pixels down; e.g. text measuring 800 by 200 around a
            // centre of (640, 360) lands at (440, 360).
            textDrawing.Draw(spriteBatch, mediumGameFont,
                             new Vector2(
                                 ScreenManager.GraphicsDevice.SafeAreaCenter().X - mediumGameFont.MeasureString(finalLine).X/4,
                                ScreenManager.GraphicsDevice.SafeAreaCenter().Y - mediumGameFont.MeasureString(finalLine).Y/4+50),
                             Color.White);

            spriteBatch.End();

            base.Draw(gameTime);
        }

        private void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Once the reveal has reached the end of DrawString a press exits; otherwise jumping
            // CurrentCharIndex to the length shows all the text at once.
            if (textDrawing.CurrentCharIndex == textDrawing.DrawString.Length)
            {
                ExitScreen();
            }
            else
            {
                textDrawing.CurrentCharIndex = textDrawing.DrawString.Length;
            }
        }
    }
}
