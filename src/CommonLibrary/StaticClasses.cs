/*
 * Starts a game, and shows the crash screen if it throws an exception that nothing caught.
 */
using System;
using Microsoft.Xna.Framework;
using Puzzlez;

namespace CommonLibrary
{
    public static class StaticClasses
    {
        public static void Run<T>() where T : Game, new()
        {
            try
            {
                using (T game = new T())
                {
                    game.Run();
                }
            }
            catch (Exception exception)
            {
                using (CrashDebugGame game = new CrashDebugGame(exception))
                {
                    game.Run();
                }
            }
        }
    }
}
