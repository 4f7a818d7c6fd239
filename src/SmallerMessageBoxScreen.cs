/*
 * Shows a popup with a message centered over a darkened backdrop, offering A for OK and B for
 * cancel in any mix, plus X to buy the game. Callers subscribe to Accepted or Cancelled.
 * HandleInput raises the matching event and then calls ExitScreen, so handlers run before the
 * popup closes. The X path opens the Marketplace when the player may buy, otherwise it adds a
 * second message box naming the gamertag, and it closes this popup either way. Draw sizes the
 * gradient box and blue outline from the measured message, then pins the button prompts to the
 * box's bottom edge.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Puzzlez.Localizations;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class SmallerMessageBoxScreen : GameScreen
    {
        /// <summary>
        /// Chooses which of the A and B prompts are drawn and handled; drawTrial controls the X buy
        /// prompt separately.
        /// </summary>
        public enum DisplayButtons
        {
            Ok,
            Cancel,
            OkCancel
        }

        #region Fields

        string message;

        /// <summary>
        /// Outline width, used both as the PrimitiveLine thickness and to grow the outline box
        /// beyond the background on every side.
        /// </summary>
        const float lineThickness = 3f;
        
        Texture2D gradientTexture;
        bool useSmallFont;
        /// <summary>
        /// When true, X is drawn and handled as a buy prompt whatever displayButtons says.
        /// </summary>
        bool drawTrial;
        PrimitiveLine primitiveLine;

        DisplayButtons displayButtons;

        #endregion

        #region Events

        /// <summary>
        /// Raised before ExitScreen, carrying the index of the player who pressed the button.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor automatically includes the standard "A=ok, B=cancel"
        /// usage text prompt.
        /// </summary>
        public SmallerMessageBoxScreen(string message) : this( message, false, DisplayButtons.OkCancel, false ) { }

        /// <summary>
        /// Constructor lets the caller specify which buttons to show,
        /// whether to use the smaller font and whether to offer buying the game.
        /// </summary>
        public SmallerMessageBoxScreen( string message, bool smallFont, DisplayButtons displayButtons, bool drawTrial)
        {
            useSmallFont = smallFont;

            this.drawTrial = drawTrial;

            // Two trailing line breaks make the measured text taller, which leaves room inside the
            // box for the prompts drawn along its bottom edge.
            this.message = message + "\n\n";

            this.displayButtons = displayButtons;

            // Marks this screen as a popup for the screen manager; Draw darkens whatever was drawn
            // beneath it.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds( 0.2 );
            TransitionOffTime = TimeSpan.FromSeconds( 0.2 );
        }


        /// <summary>
        /// Loads graphics content for this screen.
        /// </summary>
        public override void LoadContent( )
        {
            // Loads from the game's shared ContentManager rather than from a manager owned by this
            // screen.
            ContentManager content = ScreenManager.Game.Content;

            gradientTexture = content.Load<Texture2D>( @"Assets\Images\Backgrounds\bgGreyGradient" );

            this.primitiveLine = new PrimitiveLine( ScreenManager.GraphicsDevice );
            this.primitiveLine.Thickness = lineThickness;
            this.primitiveLine.Colour = Color.Blue;
        }

        #endregion


        #region Handle Input


        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput( InputState input )
        {
            PlayerIndex playerIndex;

            // OK is checked for Ok and OkCancel, and Cancel for Cancel and OkCancel, so a prompt
            // that is not drawn is also ignored.
            if (displayButtons == DisplayButtons.Ok || displayButtons == DisplayButtons.OkCancel)
            {
                 if (input.IsMenuSelect( ControllingPlayer, out playerIndex ))
                {
                    // Raise the accepted event, then exit the message box.
                    if (Accepted != null)
                    {
                        Accepted( this, new PlayerIndexEventArgs( playerIndex ) );
                    }

                    ExitScreen( );
                }
            }

            if(displayButtons == DisplayButtons.Cancel || displayButtons == DisplayButtons.OkCancel)
            {
                if (input.IsMenuCancel( ControllingPlayer, out playerIndex ))
                {
                    // Raise the cancelled event, then exit the message box.
                    if (Cancelled != null)
                    {
                        Cancelled( this, new PlayerIndexEventArgs( playerIndex ) );
                    }

                    ExitScreen( );
                }
            }


            if (drawTrial)
            {
                // X is handled only while the buy prompt is shown.
                if (input.IsButtonPress( Buttons.X, ControllingPlayer, out playerIndex ))
                {
                    if (LiveHelper.PlayerCanBuy( ControllingPlayer.Value ))
                    {
                        // The Marketplace is skipped when the Guide is already open, but the popup
                        // still closes below.
                        if (!Guide.IsVisible)
                            Guide.ShowMarketplace( ControllingPlayer.Value );
                    }
                    else
                    {
                        // The message names the controlling player's gamertag and is wrapped at
                        // 75.
                        string text = Text.WrapUsingEsc( String.Format( LanguageText.PlayerCannotBuy, Gamer.SignedInGamers[ControllingPlayer.Value].Gamertag ), 75 );
                        MessageBoxScreen messageBox = new MessageBoxScreen( text );
                        ScreenManager.AddScreen( messageBox, ControllingPlayer.Value );
                    }

                    // Closes after either branch, leaving the Marketplace or the added message box
                    // on top.
                    ExitScreen( );
                }
            }
        }


        #endregion

        #region Draw

        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw( GameTime gameTime )
        {
            // The backdrop darkness follows the transition: at full alpha 255 the fade is 255 * 2
            // / 3 = 170.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack( TransitionAlpha * 2 / 3 );

            // Center the message text in the viewport.
            SpriteFont chosenFont = ScreenManager.SmallFont;
            // Uses the very small font instead of the default small font when requested.
            if (useSmallFont)
                chosenFont = ScreenManager.VerySmallFont;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewportSize = new Vector2( viewport.Width, viewport.Height );


            Vector2 textSize = chosenFont.MeasureString( message );

            // Centered in the full viewport, not the safe area: a 400x100 message on a 1280x720
            // viewport starts at (440, 310).
            Vector2 textPosition = ( viewportSize - textSize ) / 2;

            // The background includes a border somewhat larger than the text itself.
            const int hPad = 32;
            const int vPad = 16;

            // Padded by 32 on each side and 16 above and below, so the 400x100 example gives a box
            // at (408, 294) sized 464x132.
            Rectangle backgroundRectangle = new Rectangle( (int)textPosition.X - hPad,
                                                           (int)textPosition.Y - vPad,
                                                           (int)textSize.X + hPad * 2,
                                                           (int)textSize.Y + vPad * 2 );

            // Fade the popup alpha during transitions.
            Color color = new Color( (byte)255, (byte)255, (byte)255, TransitionAlpha );

            spriteBatch.Begin( );


            // Draw the background rectangle.
            spriteBatch.Draw( gradientTexture, backgroundRectangle, color );

            //Draw the outline for my message box
            Rectangle drawingRectangle = new Rectangle(
            backgroundRectangle.X - (int)( lineThickness  ),
            backgroundRectangle.Y - (int)(lineThickness ),
            backgroundRectangle.Width + (int)( lineThickness * 2 ),
            backgroundRectangle.Height + (int)( lineThickness * 2 ) );

            // The outline box is one lineThickness larger on each side, so the example becomes
            // (405, 291) sized 470x138.
            DrawingHelper.DrawBox( drawingRectangle, spriteBatch, primitiveLine );


            Color fontColor;
            // Black text that carries the transition alpha, so it fades together with the box.
            fontColor = new Color(Color.Black.R, Color.Black.G, Color.Black.B, TransitionAlpha);
            // Draw the actual message.
            spriteBatch.DrawString( chosenFont, message, textPosition, fontColor );

            if (displayButtons == DisplayButtons.Ok || displayButtons == DisplayButtons.OkCancel)
            {
                // The A prompt sits at the bottom-left corner, raised by its own icon height so it
                // stays inside the box.
                ButtonHelper.Draw( ScreenManager.SmallA, LanguageText.OkButton, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Right, new Vector2( backgroundRectangle.X, backgroundRectangle.Y + backgroundRectangle.Height - ScreenManager.SmallA.Height), chosenFont, fontColor );
            }

            if(drawTrial)
            {
                // The X prompt is centered horizontally on the box's bottom edge.
                ButtonHelper.Draw( ScreenManager.SmallX, LanguageText.BuyGame, spriteBatch, ButtonHelper.TextAlignment.MiddleTop, ButtonHelper.TextPosition.Top, new Vector2( backgroundRectangle.X + backgroundRectangle.Width / 2 - ScreenManager.SmallX.Width / 2, backgroundRectangle.Y + backgroundRectangle.Height - ScreenManager.SmallX.Height), chosenFont, fontColor );
            }

            if (displayButtons == DisplayButtons.Cancel || displayButtons == DisplayButtons.OkCancel)
            {
                // The B prompt sits inside the bottom-right corner, inset by the icon's width and
                // height.
                ButtonHelper.Draw( ScreenManager.SmallB, LanguageText.Cancel, spriteBatch, ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left, new Vector2( backgroundRectangle.X + backgroundRectangle.Width - ScreenManager.SmallB.Width, backgroundRectangle.Y + backgroundRectangle.Height - ScreenManager.SmallB.Height),chosenFont, fontColor );
            }

            spriteBatch.End( );
        }

        #endregion
    }
}
