/*
 * Draws a popup text box centred over the screens beneath it, which it dims. The box has a grey
 * gradient, a blue outline and button prompts along its bottom edge. DisplayButtons decides which
 * of A (accept) and B (cancel) are shown and listened for. Each raises its event with the pressing
 * pad and then closes the box. With drawTrial set, an X prompt is also shown, and pressing X runs
 * the same purchase check as the sell screen before closing. The single-argument constructor gives
 * a large-font OK/Cancel box without a trial prompt.
 */
#region Using Statements

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;


#endregion // Using Statements

namespace Puzzlez
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Outline width in pixels. It sets the PrimitiveLine thickness and also how far the
        /// outline box is pushed out from the gradient on each side.
        /// </summary>
        const float lineThickness = 3f;

        string message;

        Texture2D gradientTexture;

        bool useSmallFont;
        /// <summary>
        /// Adds the centred X "buy game" prompt and makes X open the purchase flow.
        /// </summary>
        bool drawTrial;

        PrimitiveLine primitiveLine;

        DisplayButtons displayButtons;
        /// <summary>
        /// Ok listens only for select, Cancel only for cancel, and OkCancel for both. The numeric
        /// values are not used in this class.
        /// </summary>
        public enum DisplayButtons
        {
            Ok = 0,
            Cancel = 1,
            OkCancel = 2
        }

        #endregion - Fields

        #region Events

        /// <summary>
        /// Both events carry the pad that pressed. Each is raised before ExitScreen, so handlers
        /// run while the box is still on the stack.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor automatically includes the standard "A=ok, B=cancel" usage text prompt.
        /// </summary>
        public MessageBoxScreen(string message)
            : this(message, false, DisplayButtons.OkCancel, false)
        { }

        /// <summary>
        /// smallFont swaps in ScreenManager.SmallFont for long messages, displayButtons picks the
        /// prompts and keys, and drawTrial adds the X purchase prompt.
        /// </summary>
        public MessageBoxScreen(string message, Boolean smallFont, DisplayButtons displayButtons, Boolean drawTrial)
        {
            // set whether to user the smaller font for this messagebox
            // (Sometimes necessary due to screen space issues)
            useSmallFont = smallFont;

            // set whether we should draw the Trial prompt
            this.drawTrial = drawTrial;

            // set the buttons we should display
            this.displayButtons = displayButtons;

            // The two trailing newlines add two blank lines to the measured text. This leaves room
            // at the bottom of the box for the button prompts, which are drawn against its lower
            // edge.
            this.message = message + "\n\n";

            // As a popup, the screens below keep drawing and are then dimmed in Draw.
            IsPopup = true;

            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            // The texture comes from the game-wide content manager, so this screen has no unload
            // step for it.
            gradientTexture = content.Load<Texture2D>(@"Assets\Images\Backgrounds\bgGreyGradient");

            // The line helper needs the graphics device, so it is created here rather than in the
            // constructor.
            primitiveLine = new PrimitiveLine(ScreenManager.GraphicsDevice);
            primitiveLine.Thickness = lineThickness;
            primitiveLine.Colour = Color.Blue;
        }

        #endregion - Initialization

        #region Handle Input

        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // Passing ControllingPlayer restricts presses to that pad. When it is null, any pad
            // counts, and playerIndex reports which one pressed.
            PlayerIndex playerIndex;

            // The select and cancel checks are separate ifs, so an OkCancel box tests both on the
            // same frame.
            if (displayButtons == DisplayButtons.Ok || displayButtons == DisplayButtons.OkCancel)
            {
                // We exit the message box if the player pressed
                // the A button or Enter key on either keyboard or gamepad.
                if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
                {
                    // Raise the accepted event, then exit the message box.
                    if (Accepted != null)
                        Accepted(this, new PlayerIndexEventArgs(playerIndex));
                        
                    ExitScreen();
                }
            }

            if (displayButtons == DisplayButtons.Cancel || displayButtons == DisplayButtons.OkCancel)
            {
                // We exit the message box if the player pressed
                // the B button,  Esc key or BackSpace key on either keyboard or gamepad.
                if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
                {
                    // Raise the cancelled event, then release the message box.
                    if (Cancelled != null)
                        Cancelled(this, new PlayerIndexEventArgs(playerIndex));

                    ExitScreen();
                }
            }

            // This branch reads ControllingPlayer.Value, so a box created with drawTrial must be
            // added with a controlling player.
            if (drawTrial)
            {
                // We are controlling the purchase
                if (input.IsButtonPress(Buttons.X, ControllingPlayer, out playerIndex))
                {
                    // Check to see if the player can buy
                    if (Puzzlez.LiveHelper.PlayerCanBuy(ControllingPlayer.Value))
                    {
                        // Only show the fill-in form if the guide UI is not active.
                        if (!Guide.IsVisible)
                        {
                            Guide.ShowMarketplace(ControllingPlayer.Value);
                        }
                    }
                    else // this player can't buy?!?!?
                    {
                        // An empty slot gives an empty gamertag in the message.
                        SignedInGamer gamer = Gamer.SignedInGamers[ControllingPlayer.Value];
                        string gamertag = gamer != null ? gamer.Gamertag : string.Empty;
                        string message = String.Format(Localizations.LanguageText.PlayerCannotBuy, gamertag);
                        message = Text.WrapUsingEsc(message, 75);

                        // The new cannot-buy box is added before this box exits, so it replaces
                        // this one on screen.
                        MessageBoxScreen messageBox = new MessageBoxScreen(message);
                        ScreenManager.AddScreen(messageBox, ControllingPlayer.Value);
                    }

                    // The box closes after X whether or not the purchase went ahead.
                    ExitScreen();
                }
            }

        }

        #endregion - Handle Input

        #region Draw Methods

        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Drawing order is: dim the screens beneath, then draw the gradient, outline, text and
            // button prompts inside one Begin/End. The dim amount TransitionAlpha * 2/3 uses
            // integer math, so a fully shown box gives 255 * 2 / 3 = 170 and leaves the game
            // faintly visible.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Which size font to use?
            SpriteFont sprFont = ScreenManager.Font;
            if (useSmallFont)
                sprFont = ScreenManager.SmallFont;


            // Darken down any other screens that were drawn beneath the popup.
           ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2/3);

            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Centring subtracts the measured text size from the viewport. For a 1280 by 720
            // viewport and text measuring 480 by 120, textPosition is (400, 300).
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = sprFont.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2;
            
            // First draw a gradient rectangle slightly larger than necessary for the text
            byte fade = TransitionAlpha;
            // The gradient is padded 32 pixels left and right and 16 pixels top and bottom. The
            // example above gives the rectangle (368, 284, 544, 152).
            Rectangle gradientArea = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16, (int)textSize.X + 64, (int)textSize.Y + 32);
            Color gradientColor = new Color(255, 255, 255, (int)fade);

            spriteBatch.Begin();

            // Draw the background gradient
            spriteBatch.Draw(gradientTexture, gradientArea, gradientColor);

            // Now draw a box around the gradient
            Rectangle dirtyOutsideLine = new Rectangle(gradientArea.X - (int)lineThickness, gradientArea.Y - (int)lineThickness, gradientArea.Width + (int)(2 * lineThickness), gradientArea.Height + (int)(2 * lineThickness));
            // The outline sits lineThickness outside the gradient on every side. With thickness 3,
            // the example becomes (365, 281, 550, 158).
            DrawingHelper.DrawBox(dirtyOutsideLine, spriteBatch, primitiveLine);

            Color fontColor = new Color(Color.Black.R, Color.Black.G, Color.Black.B, fade);

            // What is the standard Y position of the "OK" button
            float lineEndY = gradientArea.Y + gradientArea.Height - ScreenManager.SmallA.Height;

            // Draw the message box text.
            spriteBatch.DrawString(sprFont, message, textPosition, fontColor);

            // The OK prompt is drawn at the bottom-left with its label to the right. Its Y is the
            // gradient bottom minus the A image height, held in lineEndY.
            if (displayButtons == DisplayButtons.Ok || displayButtons == DisplayButtons.OkCancel)
            {
                // Draw the "OK" button and its text
                ButtonHelper.Draw(ScreenManager.SmallA, Localizations.LanguageText.OkButton, spriteBatch,
                                  ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Right,
                                  new Vector2(gradientArea.X, lineEndY),
                                  sprFont, fontColor);
            }

            // The buy prompt is centred horizontally on the box and drawn at the bottom, with its
            // label placed above the X image.
            if (drawTrial)
            {
                ButtonHelper.Draw(ScreenManager.SmallX, Localizations.LanguageText.BuyGame, spriteBatch,
                                  ButtonHelper.TextAlignment.MiddleTop, ButtonHelper.TextPosition.Top,
                                  new Vector2(gradientArea.X + gradientArea.Width / 2 - ScreenManager.SmallX.Width / 2, gradientArea.Y + gradientArea.Height - ScreenManager.SmallX.Height),
                                  sprFont, fontColor);
            }

            // The Cancel prompt sits in the bottom-right corner, inset by the B image's width and
            // height, with its label to the left.
            if (displayButtons == DisplayButtons.Cancel || displayButtons == DisplayButtons.OkCancel)
            {
                // Draw the "Cancel" button and its text
                ButtonHelper.Draw(ScreenManager.SmallB, Localizations.LanguageText.Cancel, spriteBatch,
                                  ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left,
                                  new Vector2(gradientArea.X + gradientArea.Width - ScreenManager.SmallB.Width, gradientArea.Y + gradientArea.Height - ScreenManager.SmallB.Height),
                                  sprFont, fontColor);
            }


            spriteBatch.End();
        }
        #endregion
    }
}
