/*
 * Extension methods on GraphicsDeviceManager that read its device's current viewport on every
 * call. They return the title-safe rectangle, its top-left corner and half its size, or the whole
 * viewport rectangle and half its size. The halves use integer division before conversion to
 * float, so a width of 1101 gives 550. The centers are measured from zero and are not offset by
 * the area's X and Y.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    public static class GraphicsExtensions
    {
        public static Rectangle SafeArea(this GraphicsDeviceManager graphics)
        {
            return graphics.GraphicsDevice.Viewport.TitleSafeArea;
        }

        public static Vector2 SafeAreaCenter(this GraphicsDeviceManager graphics)
        {
            return new Vector2(graphics.GraphicsDevice.Viewport.TitleSafeArea.Width/2, graphics.GraphicsDevice.Viewport.TitleSafeArea.Height / 2);
        }

        public static Vector2 SafeAreaTopLeft(this GraphicsDeviceManager graphics)
        {
            return new Vector2(graphics.GraphicsDevice.Viewport.TitleSafeArea.X, graphics.GraphicsDevice.Viewport.TitleSafeArea.Y);
        }

        public static Rectangle ViewPortRect(this GraphicsDeviceManager graphics)
        {
            return new Rectangle(graphics.GraphicsDevice.Viewport.X, graphics.GraphicsDevice.Viewport.Y, graphics.GraphicsDevice.Viewport.Width, graphics.GraphicsDevice.Viewport.Height);
        }

        public static Vector2 ViewPortCenter(this GraphicsDeviceManager graphics)
        {
            return new Vector2(graphics.GraphicsDevice.Viewport.Width / 2, graphics.GraphicsDevice.Viewport.Height / 2);
        }
    }
}
