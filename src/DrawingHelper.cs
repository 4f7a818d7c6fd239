/*
 * Drawing helpers: an outline box drawn with a reusable primitive line, a colour with a set alpha,
 * and an instance method that steps a point around a turning path.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzlez
{
    public class DrawingHelper
    {

        #region Drawing Functions

        /// <summary>
        /// Draw a box primitive. 
        /// </summary>
        public static void DrawBox(Rectangle rect, SpriteBatch spriteBatch, PrimitiveLine primitiveLine)
        {
            //Create a "primitive" line to render the box (must reset at each code)
            primitiveLine.AddVector(new Vector2(rect.X, rect.Y));
            // Every inner corner is added twice, so the eight points list the four edges as start
            // and end pairs, clockwise from the top-left.
            primitiveLine.AddVector(new Vector2(rect.X + rect.Width, rect.Y));
            primitiveLine.AddVector(new Vector2(rect.X + rect.Width, rect.Y));
            primitiveLine.AddVector(new Vector2(rect.X + rect.Width, rect.Y + rect.Height));
            primitiveLine.AddVector(new Vector2(rect.X + rect.Width, rect.Y + rect.Height));
            primitiveLine.AddVector(new Vector2(rect.X, rect.Y + rect.Height));
            primitiveLine.AddVector(new Vector2(rect.X, rect.Y + rect.Height));
            primitiveLine.AddVector(new Vector2(rect.X, rect.Y));
            // The rectangle already holds screen coordinates, so the line is drawn with no offset.
            primitiveLine.Position = Vector2.Zero;
            primitiveLine.Render(spriteBatch);

            //Clear line after drawing
            primitiveLine.ClearVectors();
        }

        public static Color FadeColor(Color baseColor, float FadeValue)
        {
            // FadeValue is cast directly to a byte, so callers should pass 0 to 255; a value of
            // 127.9 becomes 127.
            return new Color(baseColor.R, baseColor.G, baseColor.B, (byte)FadeValue);
        }


        public void MoveInCircle(ref Vector2 starPos, ref float angle, int radius)
        {
            // Each call moves the point by a vector of length radius whose direction comes from
            // angle, and angle drops by 0.1 radians per call, so repeated calls bend the path
            // around.
            starPos.X = starPos.X - (float)(radius * Math.Cos(angle));
            starPos.Y = starPos.Y + (float)(radius * Math.Sin(angle));
            //You can also control direction by making angle positive or negative
            //value
            angle = angle - 0.1f;
        }

        #endregion
    }
}
