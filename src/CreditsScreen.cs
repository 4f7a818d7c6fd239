/*
 * Shows a credits menu whose text is revealed gradually by a TextDrawing helper. The screen
 * advances the reveal on every update and hands it the full credits string on every draw. The
 * single Back entry works in two steps: the first press jumps the reveal to the end, and a press
 * once everything is visible closes the screen. The font comes from a content manager that is
 * created on first load.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Puzzlez.Localizations;

namespace Puzzlez
{
    internal class CreditsScreen : MenuScreen
    {
        private ContentManager content;
	    private SpriteFont smallGameFont;
        private TextDrawing textDrawing;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public CreditsScreen(): base(LanguageText.Credits)
        {
            //Add the Back MenuEntry
            MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);

            //Hook selected event
            backMenuEntry.Selected += BackMenuEntrySelected;
            
            //Add the menuEntries to the MenuEntries collection
            MenuEntries.Add(backMenuEntry);

            // The text starts empty and is filled in by Draw on every frame; the second argument
            // is passed to TextDrawing unchanged.
            textDrawing = new TextDrawing("", 0.01f);
	    }

        /// <summary>
        /// Load content (graphics and sounds).
        /// </summary>
	    public override void LoadContent() 
	    {
            base.LoadContent();
            // The manager is created only when it is null, so calling LoadContent again reuses the
            // existing manager instead of making a second one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            smallGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\smallgamefont");
	    }

        /// <summary>
        /// Screen update.
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="otherScreenHasFocus"></param>
        /// <param name="coveredByOtherScreen"></param>
	    public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
	    {
            // The reveal advances on every update, regardless of the focus and cover flags passed
            // in.
            textDrawing.Update(gameTime);
		    base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
	    }

        /// <summary>
        /// Draw the content to the screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
        	base.Draw(gameTime);

            // Draw the menu title string
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            
            // The string is rebuilt and reassigned each frame, so its length is the value the Back
            // handler compares the reveal index against.
            String textToDisplay = "";
             textToDisplay += "\n Game Design : DaldeRen (" + Parameters.DeveloperEmail + ")";
             textToDisplay += "\n Music : Sam Rivers";
             textToDisplay += "\n Button Images : Alex Morgan (artist@buttonart.example) buttonart.example";
             textToDisplay += "\n\nIf you like Puzzle?, don't forget to rate it.";
             textToDisplay += "\nThanks for your support.";


            textDrawing.DrawString = textToDisplay;
            // X subtracts only a quarter of the measured width from the safe-area centre, while Y
            // centres the full height and then moves down 50 pixels; text measuring 800x200 around
            // a centre of (640,360) starts at (440,310).
            textDrawing.Draw(spriteBatch, smallGameFont, new Vector2(GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).X - smallGameFont.MeasureString(textToDisplay).X / 4, GraphicsDeviceExtensions.SafeAreaCenter(ScreenManager.GraphicsDevice).Y - smallGameFont.MeasureString(textToDisplay).Y / 2 + 50), Color.WhiteSmoke);
            

            
            spriteBatch.End();
        }
        
        /// <summary>
        /// Code to run when the player chooses the Back menu entry.
        /// Simply remove the current game screen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BackMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The reveal index equals the full length only when every character is already
            // showing.
            if (textDrawing.CurrentCharIndex == textDrawing.DrawString.Length)
            {
                ExitScreen();
            }
            else
            {
                // Skips the rest of the reveal so that the next Back press exits.
                textDrawing.CurrentCharIndex = textDrawing.DrawString.Length;
            }
        }

    }
}
