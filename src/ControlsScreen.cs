/*
 * Shows the localized controls help text, wrapped at 50 and typed out by a TextDrawing, under a
 * menu with a single Back entry. Update advances the typing before the base menu update. Pressing
 * Back while the text is still appearing jumps to its end, and a second press leaves the screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Puzzlez.Localizations;

namespace Puzzlez
{
    internal class ControlsScreen : MenuScreen
    {
        #region Fields

        private ContentManager content;

        SpriteFont smallGameFont;

        TextDrawing textDrawing;

        #endregion

        #region Initialization

        public ControlsScreen( )
            : base( LanguageText.Controls )
        {
            MenuEntry backMenuEntry = new MenuEntry( LanguageText.Back );
            backMenuEntry.Selected += this.BackMenuEntrySelected;
            MenuEntries.Add( backMenuEntry );

            // The text starts empty; Draw assigns the wrapped help text on every frame.
            textDrawing = new TextDrawing( "", 0.01f );
        }


        public override void LoadContent( )
        {
            base.LoadContent( );


            if (content == null)
            {
                content = new ContentManager( ScreenManager.Game.Services, "Content" );
            }
            smallGameFont = content.Load<SpriteFont>( @"Assets\Fonts\spritefonts\smallgamefont" );
        }


        #endregion

        #region Update end Draw

        public override void Update( GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen )
        {
            textDrawing.Update( gameTime );
            base.Update( gameTime, otherScreenHasFocus, coveredByOtherScreen );
        }


        public override void Draw( GameTime gameTime )
        {
            base.Draw( gameTime );
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin( );

            string controlsText = LanguageText.ControlsText;

            // The text is rewrapped every frame at 50 before it goes to the drawer.
            controlsText = Text.WrapUsingEsc( controlsText, 50 );

            textDrawing.DrawString = controlsText;
            // Centered on the safe area using the measured size of the whole wrapped text, then
            // shifted 50 pixels down.
            textDrawing.Draw( spriteBatch, smallGameFont, new Vector2( ScreenManager.GraphicsDevice.SafeAreaCenter().X - (smallGameFont.MeasureString( controlsText ).X / 2), ScreenManager.GraphicsDevice.SafeAreaCenter().Y - (smallGameFont.MeasureString( controlsText ).Y / 2) + 50  ), Color.White );


            spriteBatch.End( );
        }


        #endregion

        #region Event/Menu Handlers

        void BackMenuEntrySelected( object sender, PlayerIndexEventArgs e )
        {
            // When the index is already at the end of the string Back exits; otherwise Back only
            // moves the index to the end.
            if (textDrawing.CurrentCharIndex == textDrawing.DrawString.Length)
            {
                ExitScreen( );
            }
            else
            {
                textDrawing.CurrentCharIndex = textDrawing.DrawString.Length;
            }
        }

        #endregion
    }
}
