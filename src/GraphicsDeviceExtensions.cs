/*
 * Extension methods on GraphicsDevice that compute screen positions from its current viewport and
 * switch that viewport for split-screen drawing. The position helpers read the title-safe area or
 * the full viewport on each call, so their results follow whatever viewport was last set,
 * including one set by SetViewport. SetViewport builds a new viewport from the back buffer size,
 * keeps the current depth range and assigns the result to the device, where it affects all later
 * drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    public static class GraphicsDeviceExtensions
    {
        public static Rectangle SafeArea(this GraphicsDevice graphics)
        {
            return graphics.Viewport.TitleSafeArea;
        }

        public static Vector2 SafeAreaCenter(this GraphicsDevice graphics)
        {
            // These are integer halves of the safe area's width and height, not offset by its X
            // and Y, so a 1152x648 area at (64,36) gives (576,324).
            return new Vector2(graphics.Viewport.TitleSafeArea.Width / 2, graphics.Viewport.TitleSafeArea.Height / 2);
        }

        public static Vector2 SafeAreaCenterBottom(this GraphicsDevice graphics)
        {
            // X is half the width without adding the area's X, while Y is the area's absolute
            // bottom edge, which is Y plus Height.
            return new Vector2(graphics.Viewport.TitleSafeArea.Width / 2, graphics.Viewport.TitleSafeArea.Bottom);
        }

        public static Vector2 SafeAreaTopLeft(this GraphicsDevice graphics)
        {
            return new Vector2(graphics.Viewport.TitleSafeArea.X, graphics.Viewport.TitleSafeArea.Y);
        }

        public static Vector2 SafeAreaTopRight(this GraphicsDevice graphics)
        {
            // The right edge is X plus Width, so an area at X 64 with a width of 1152 gives 1216.
            return new Vector2(graphics.Viewport.TitleSafeArea.X + graphics.Viewport.TitleSafeArea.Width, graphics.Viewport.TitleSafeArea.Y);
        }

        public static Rectangle ViewPortRect(this GraphicsDevice graphics)
        {
            return new Rectangle(graphics.Viewport.X, graphics.Viewport.Y, graphics.Viewport.Width, graphics.Viewport.Height);
        }

        public static Vector2 ViewPortCenter(this GraphicsDevice graphics)
        {
            // This is half the viewport size, measured from the viewport's own origin rather than
            // the back buffer's, so a 640x720 right-half viewport gives (320,360).
            return new Vector2(graphics.Viewport.Width / 2, graphics.Viewport.Height / 2);
        }

        /// <summary>
        /// Sizes come from the back buffer, not the current viewport, so repeated calls never
        /// shrink the region further. An odd size is split by integer division, so a height of 721
        /// gives two halves of 360 rows each and the last row falls in neither half.
        /// </summary>
        public static void SetViewport(this GraphicsDevice device, ViewportLocation location)
        {
            // prepare new viewport
            Viewport newView = new Viewport();
            // The depth range is carried over from the current viewport, so switching regions
            // keeps the same depth bounds.
            newView.MinDepth = device.Viewport.MinDepth;
            newView.MaxDepth = device.Viewport.MaxDepth;

            // set differently depending on passed in location
            switch (location)
            {
                case ViewportLocation.FullScreen:
                    newView.X = 0;
                    newView.Y = 0;
                    newView.Width = device.PresentationParameters.BackBufferWidth;
                    newView.Height = device.PresentationParameters.BackBufferHeight;
                    break;
                // Halves and quarters place the second region at half the back buffer size; with a
                // 1280x720 buffer, BottomRightQuarter sits at (640,360) and is 640x360.
                case ViewportLocation.TopHalf:
                    newView.X = 0;
                    newView.Y = 0;
                    newView.Width = device.PresentationParameters.BackBufferWidth;
                    newView.Height = device.PresentationParameters.BackBufferHeight / 2;
                    break;
                case ViewportLocation.BottomHalf:
                    newView.X = 0;
                    newView.Y = device.PresentationParameters.BackBufferHeight / 2;
                    newView.Width = device.PresentationParameters.BackBufferWidth;
                    newView.Height = device.PresentationParameters.BackBufferHeight / 2;
                    break;
                case ViewportLocation.LeftHalf:
                    newView.X = 0;
                    newView.Y = 0;
                    newView.Width = device.PresentationParameters.BackBufferWidth / 2;
                    newView.Height = device.PresentationParameters.BackBufferHeight;
                    break;
                case ViewportLocation.RightHalf:
                    newView.X = device.PresentationParameters.BackBufferWidth / 2;
                    newView.Y = 0;
                    newView.Width = device.PresentationParameters.BackBufferWidth / 2;
                    newView.Height = device.PresentationParameters.BackBufferHeight;
                    break;
                case ViewportLocation.TopLeftQuarter:
                    newView.X = 0;
                    newView.Y = 0;
                    newView.Width = device.PresentationParameters.BackBufferWidth / 2;
                    newView.Height = device.PresentationParameters.BackBufferHeight / 2;
                    break;
                case ViewportLocation.TopRightQuarter:
                    newView.X = device.PresentationParameters.BackBufferWidth / 2;
                    newView.Y = 0;
                    newView.Width = device.PresentationParameters.BackBufferWidth / 2;
                    newView.Height = device.PresentationParameters.BackBufferHeight / 2;
                    break;
                case ViewportLocation.BottomLeftQuarter:
                    newView.X = 0;
                    newView.Y = device.PresentationParameters.BackBufferHeight / 2;
                    newView.Width = device.PresentationParameters.BackBufferWidth / 2;
                    newView.Height = device.PresentationParameters.BackBufferHeight / 2;
                    break;
                case ViewportLocation.BottomRightQuarter:
                    newView.X = device.PresentationParameters.BackBufferWidth / 2;
                    newView.Y = device.PresentationParameters.BackBufferHeight / 2;
                    newView.Width = device.PresentationParameters.BackBufferWidth / 2;
                    newView.Height = device.PresentationParameters.BackBufferHeight / 2;
                    break;
            }

            device.Viewport = newView;
        }
    }
}
