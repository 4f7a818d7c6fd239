/*
 * Draws a button texture at a given point and places its caption in two passes. The position
 * setting first picks a side of the button, and the alignment setting then adjusts or overrides
 * that result. The caption is measured with the given font, and the texture is drawn before the
 * text.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzlez
{
    /// <summary>
    /// Helper class that draws a button and the text beside the button based on the speficied text position.
    /// </summary>
    public static class ButtonHelper
    {
        public enum TextAlignment
        {
            Right,
            Left,
            Middle,
            MiddleTop
        }
        public enum TextPosition
        {
            Right,
            Left,
            Top,
            Bottom
        }

        /// <summary>
        /// Helper function that draws a button along with the text positioned based on the specified coordinates
        /// </summary>
        public static void Draw(Texture2D buttonTexture, string buttonText, SpriteBatch spriteBatch, TextAlignment txtAlignment, TextPosition txtPosition
            , Vector2 drawPosition, SpriteFont spriteFont, Color textColor)
        {
            Vector2 newDrawPosition = drawPosition;
            switch (txtPosition)
            {
                case TextPosition.Right:
                    // Right places the text immediately past the texture's width.
                    newDrawPosition = new Vector2(drawPosition.X + buttonTexture.Width, drawPosition.Y);
                    break;
                case TextPosition.Left:
                    // Left places the text so that it ends exactly at the button's left edge.
                    newDrawPosition = new Vector2(drawPosition.X - (spriteFont.MeasureString(buttonText).X), drawPosition.Y);
                    break;
                case TextPosition.Top:
                    // Top lifts the text by half the button height plus half the text height.
                    newDrawPosition = new Vector2(drawPosition.X, (drawPosition.Y - (buttonTexture.Height/2) - (spriteFont.MeasureString(buttonText).Y / 2)));
                    break;
                case TextPosition.Bottom:
                    newDrawPosition = new Vector2(drawPosition.X, drawPosition.Y + buttonTexture.Height);
                    break;
            }
            switch (txtAlignment)
            {
                case TextAlignment.Right:
                    // Right alignment replaces X completely, measuring from drawPosition rather
                    // than the positioned X. With the button at x=500, a texture width of 40 and a
                    // text width of 100, the text starts at x=360.
                    newDrawPosition = new Vector2(drawPosition.X - buttonTexture.Width - spriteFont.MeasureString(buttonText).X ,
                        newDrawPosition.Y);
                    break;
                case TextAlignment.Left:
                    // Left alignment resets X to the button's left edge and keeps the Y chosen by
                    // the position step.
                    newDrawPosition = new Vector2(drawPosition.X, newDrawPosition.Y);
                    break;
                case TextAlignment.Middle:
                    // Middle keeps X and centres the text against the button height: a 40-pixel
                    // button and 20-pixel text add 10 to Y.
                    newDrawPosition = new Vector2(newDrawPosition.X, newDrawPosition.Y + ((buttonTexture.Height - spriteFont.MeasureString(buttonText).Y) / 2));
                    break;
                case TextAlignment.MiddleTop:
                    // MiddleTop also centres the text horizontally on the button: a 40-pixel
                    // button and 100-pixel text shift X by -50+20 = -30.
                    newDrawPosition = new Vector2(newDrawPosition.X - spriteFont.MeasureString(buttonText).X / 2 + buttonTexture.Width / 2, newDrawPosition.Y + ((buttonTexture.Height - spriteFont.MeasureString(buttonText).Y) / 2));
                    break;
            }

            //Draw the bottom (icon first (since the text is position absolute to icon) then the text aligned
            //to the text position

            spriteBatch.Draw(buttonTexture, drawPosition, Color.White);
            spriteBatch.DrawString(spriteFont, buttonText, newDrawPosition, textColor);
        }
    }
}
