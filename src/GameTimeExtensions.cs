/*
 * Converts a GameTime's per-frame elapsed time and total running time from double seconds to float
 * seconds for use in game math.
 */
using Microsoft.Xna.Framework;

namespace Puzzlez
{
    public static class GameTimeExtensions
    {
        public static float GetElapsedSeconds(this GameTime gameTime)
        {
            return (float)(gameTime.ElapsedGameTime.TotalSeconds);
        }

        public static float GetTotalSeconds(this GameTime gameTime)
        {
            return (float)(gameTime.TotalGameTime.TotalSeconds);
        }
    }
}
