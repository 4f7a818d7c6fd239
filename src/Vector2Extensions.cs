/*
 * Truncates both components toward zero, so (2.9, -1.7) becomes (2, -1).
 */
using Microsoft.Xna.Framework;

namespace Puzzlez
{
    public static class Vector2Extensions
    {
        public static Vector2 ToIntVector(this Vector2 v)
        {
            return new Vector2((int)v.X, (int)v.Y);
        }
    }
}
