/*
 * Lists the BeBoggled scores held by the screen manager on a menu screen, one "player - score"
 * line per entry. Draw rebuilds that text from ScreenManager.AllScores.BeBoggled every frame and
 * hands it to a TextDrawing, which Update advances with the frame time. In trial mode a red notice
 * is drawn below the list. The single Back entry first shows the whole text at once and only exits
 * on a second selection.
 */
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
    /// <summary>
    /// The high scores screen
    /// </summary>
    class BeBoggledHighScoresScreen : MenuScreen
    {
        #region Fields
        private ContentManager content;

        SpriteFont smallGameFont;

        TextDrawing textDrawing;

        List<Scores> scoreList = new List<Scores>();

        #endregion Fields

        #region Initialization

        /// <summary>
        /// Constructor 
        /// </summary>
        public BeBoggledHighScoresScreen()
            : base(LanguageText.BeBoggled + " " + LanguageText.HighScores)
        {
            MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);
            backMenuEntry.Selected += BackMenuEntrySelected;
            MenuEntries.Add(backMenuEntry);
            // Starts with empty text; Draw sets DrawString each frame before drawing.
            textDrawing = new TextDrawing("", 0.01f);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            // The content manager is created only once, so a repeated LoadContent reuses it.
            if (content == null)
            {
                //Create a new content manager to load content used just by this screen
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }
            smallGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\smallgamefont");
        }

        public override void UnloadContent()
        {
            // Releases the font loaded through this screen's own content manager; the manager
            // itself is kept for a later LoadContent.
            content.Unload();
        }
        #endregion Initialization

        #region Update and Draw
        /// <summary>
        /// Updates the state of this screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // BackMenuEntrySelected compares textDrawing's CurrentCharIndex with the text length.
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

            string displayText = "";
            // Two entries give "A - 120\nB - 95\n"; an empty list gives "", leaving only the trial
            // notice.
            for (int i = 0; i < this.ScreenManager.AllScores.BeBoggled.Count; i++)
            {
                displayText += this.ScreenManager.AllScores.BeBoggled[i].Player + " - " + this.ScreenManager.AllScores.BeBoggled[i].Score + "\n";
            }
            textDrawing.DrawString = displayText;
            // Offsets from the safe-area centre by a quarter of the measured size, then 50 pixels
            // down: text 400 wide and 200 tall lands at centre.X - 100, centre.Y - 50 + 50 =
            // centre.Y.
            textDrawing.Draw(spriteBatch, smallGameFont, new Vector2(ScreenManager.GraphicsDevice.SafeAreaCenter().X - smallGameFont.MeasureString(displayText).X / 4, ScreenManager.GraphicsDevice.SafeAreaCenter().Y - smallGameFont.MeasureString(displayText).Y / 4 + 50), Color.WhiteSmoke);

            if (Guide.IsTrialMode)
            {
                // Placed a quarter of the score text's height below centre plus 50, so the notice
                // moves down as the list grows.
                spriteBatch.DrawString(smallGameFont, LanguageText.ScoresNotSavedInTrial, new Vector2(ScreenManager.GraphicsDevice.SafeAreaCenter().X - smallGameFont.MeasureString(LanguageText.ScoresNotSavedInTrial).X / 4, ScreenManager.GraphicsDevice.SafeAreaCenter().Y + smallGameFont.MeasureString(displayText).Y / 4 + 50), Color.Red);
            }

            spriteBatch.End();
            base.Draw(gameTime);
        }
        #endregion Update and Draw

        #region Handle Input
        private void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The first press sets CurrentCharIndex to the full length so all text shows; a press
            // once the whole text is shown exits.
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
