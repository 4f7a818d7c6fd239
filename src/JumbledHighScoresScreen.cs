/*
 * Lists Jumbled high scores as one block of text that is revealed gradually, with a single Back
 * entry. Update advances the reveal before the menu update. Draw rebuilds the score text from
 * ScreenManager.AllScores every frame, hands it to the TextDrawing, adds a red notice in trial
 * mode, then draws the menu. Back first completes the reveal and exits only on a later press.
 */
using Puzzlez.Localizations;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    class JumbledHighScoresScreen : MenuScreen
    {
        ContentManager content;
        SpriteFont smallGameFont;
        /// <summary>
        /// Reveals its DrawString gradually; the constructor starts it with empty text.
        /// </summary>
        TextDrawing textDrawing;

        System.Collections.Generic.List<Scores> scoreList = new System.Collections.Generic.List<Scores>();

        public JumbledHighScoresScreen() :base(LanguageText.Jumbled + " " + LanguageText.HighScores)
        {
            MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);


            #region Hook up events... 

            backMenuEntry.Selected +=
                new System.EventHandler<PlayerIndexEventArgs>(BackMenuEntrySelected);

            #endregion

            MenuEntries.Add(backMenuEntry);

            textDrawing = new TextDrawing("", 0.01f);

        }

        public override void LoadContent()
        {
            base.LoadContent();

            
            // Created on the first load only, then used to load the small font.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            
            smallGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\smallgamefont");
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
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

           
            string output = "";

            // Each score becomes a "name - score" line; two entries P1 with 120 and P2 with 95
            // give "P1 - 120\nP2 - 95\n". With no scores the text is empty.
            for (int i = 0; i < ScreenManager.AllScores.Jumbled.Count; i++)
                output += ScreenManager.AllScores.Jumbled[i].Player + " - " + ScreenManager.AllScores.Jumbled[i].Score + "\n";




            // Reassigned every frame, so score changes appear at once and the length that
            // BackMenuEntrySelected compares against stays current.
            textDrawing.DrawString = output;

            // X is the safe-area centre minus a quarter of the text width; Y is the centre minus a
            // quarter of the text height, plus 50.
            textDrawing.Draw(spriteBatch, smallGameFont, 
                                    new Vector2(GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).X - smallGameFont.MeasureString(output).X / 4,
                                                              GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).Y - smallGameFont.MeasureString(output).Y / 4 + 50),
                                                               Color.WhiteSmoke);




            // The trial notice follows the same horizontal rule for its own width and sits a
            // quarter of the score height below the centre, plus 50.
            if (Guide.IsTrialMode)
                spriteBatch.DrawString(smallGameFont, LanguageText.ScoresNotSavedInTrial,
                                                              new Vector2(GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).X - smallGameFont.MeasureString(LanguageText.ScoresNotSavedInTrial).X / 4,
                                                              GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).Y + smallGameFont.MeasureString(output).Y / 4 + 50),
                                                               Color.Red);


            spriteBatch.End();

            // Drawn after the scores, so the menu title and Back entry appear in the same frame.
            base.Draw(gameTime);
           

        }

      

        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // On the first press, a text that is not yet fully shown jumps to its end; only a
            // press after that exits the screen.
            if (textDrawing.CurrentCharIndex == textDrawing.DrawString.Length)
                ExitScreen();


            else
                textDrawing.CurrentCharIndex = textDrawing.DrawString.Length;

        }
    }
}
