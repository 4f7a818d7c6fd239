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
            T game = new T();
            try
            {
                game.Run();
            }
            catch (Exception exception)
            {
                // The failed game is disposed only after the crash screen closes: disposing it
                // first leaves its GL contexts for the crash screen's loop to delete after their
                // display has closed. Its content goes now, because its songs need the sound system
                // that disposing the crash screen's game shuts down.
                game.Content.Unload();
                using (CrashDebugGame crashGame = new CrashDebugGame(exception))
                {
                    crashGame.Run();
                }
            }
            finally
            {
                game.Dispose();
            }
        }
    }
}
