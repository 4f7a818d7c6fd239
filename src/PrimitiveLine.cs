/*
 * A line of a set thickness and colour drawn through a list of points with the caller's sprite
 * batch. Each pair of neighbouring points is one segment, drawn as a one-pixel texture stretched
 * along it; Position offsets every point. Render must be called between Begin and End.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzlez
{
    public class PrimitiveLine
    {
        Texture2D pixel;
        List<Vector2> vectors = new List<Vector2>();

        public float Thickness = 1;
        public Color Colour = Color.White;
        public Vector2 Position = Vector2.Zero;

        public PrimitiveLine(GraphicsDevice graphicsDevice)
        {
            pixel = new Texture2D(graphicsDevice, 1, 1);
            pixel.SetData(new Color[] { Color.White });
        }

        public void AddVector(Vector2 vector)
        {
            vectors.Add(vector);
        }

        public void ClearVectors()
        {
            vectors.Clear();
        }

        public void Render(SpriteBatch spriteBatch)
        {
            for (int i = 1; i < vectors.Count; i++)
            {
                Vector2 start = Position + vectors[i - 1];
                Vector2 segment = vectors[i] - vectors[i - 1];
                float angle = (float)Math.Atan2(segment.Y, segment.X);

                // The texture's middle row runs along the segment, so the thickness is centred on it.
                spriteBatch.Draw(pixel, start, null, Colour, angle, new Vector2(0, 0.5f),
                                 new Vector2(segment.Length(), Thickness), SpriteEffects.None, 0);
            }
        }
    }
}
