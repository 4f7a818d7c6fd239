/*
 * Shows a transition screen that waits until every other screen has finished leaving, then swaps
 * itself for the screens it was given. Draw detects the moment this screen is alone and active.
 * The next Update then starts a background thread for slow loads, removes this screen, adds the
 * queued screens, and finally signals and joins that thread. While the game thread adds those
 * screens, the background thread redraws the matrix animation and any message display about every
 * 33 ms and presents the device itself. Game time is reset afterwards so the pause does not count
 * as elapsed time.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Puzzlez
{
    class LoadingScreen : GameScreen
    {
        #region Fields

        bool loadingIsSlow;
        /// <summary>
        /// Set by Draw and read by Update, so the load runs on the first Update after a Draw found
        /// this screen alone and active.
        /// </summary>
        bool otherScreensAreGone;

        GameScreen[] screensToLoad;

        /// <summary>
        /// Created only when loadingIsSlow is true, so a null thread also means there is no
        /// animation and no wait event.
        /// </summary>
        Thread backgroundThread;
        /// <summary>
        /// Manual-reset, so once Set it stays signalled; the worker's WaitOne then returns true and
        /// its loop ends.
        /// </summary>
        EventWaitHandle backgroundThreadExit;

        GraphicsDevice graphicsDevice;
        IMessageDisplay messageDisplay;
        /// <summary>
        /// The loading animation's game time: captured just before the worker starts, then
        /// replaced by GetGameTime each frame, adding that frame's delta to the total.
        /// </summary>
        GameTime loadingGameTime;
        TimeSpan loadAnimationTimer;

        ContentManager content;
        private string loadingMessage;

        #endregion

        public override void LoadContent()
        {
            base.LoadContent();
            // Created only once, so a repeated LoadContent reuses the same manager.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
        }
        public override void UnloadContent()
        {
            content.Unload();
        }

        #region Initialization


        /// <summary>
        /// Private, so screens reach it only through Load or LoadAdd. The graphics device and
        /// message display are captured only for slow loads, because only the worker thread draws
        /// with them.
        /// </summary>
        LoadingScreen(ScreenManager screenManager, bool loadingIsSlow, GameScreen[] screensToLoad, string loadingMsg)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad;
            this.loadingMessage = loadingMsg;

            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);

            if (loadingIsSlow)
            {
                backgroundThread = new Thread(BackgroundWorkerThread);
                // A load that throws never signals the worker, which must not keep the program
                // from ending.
                backgroundThread.IsBackground = true;

                backgroundThreadExit = new ManualResetEvent(false);

                graphicsDevice = screenManager.GraphicsDevice;

                IServiceProvider services = screenManager.Game.Services;
                // GetService returns null when no IMessageDisplay is registered; DrawLoadAnimation
                // checks for that before using it.
                messageDisplay = (IMessageDisplay)
               services.GetService(typeof(IMessageDisplay));
            }

        }

        public static void Load(ScreenManager screenManager, bool loadingIsSlow,PlayerIndex? controllingPlayer, string msg,
                                                               params GameScreen[] screensToLoad)
        {
            // Every current screen is told to exit, so the loading screen waits for all of them to
            // transition off before loading.
            foreach (GameScreen screen in screenManager.GetScreens())
                screen.ExitScreen();

            LoadingScreen loadingScreen = new LoadingScreen(screenManager,loadingIsSlow, screensToLoad, msg);

            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }

        public static void LoadAdd(ScreenManager screenManager, bool loadingIsSlow, PlayerIndex? controllingPlayer,string msg,
                                                               params GameScreen[] screensToLoad)
        {
            // Unlike Load, existing screens are left in place, so the load begins only after they
            // exit by other means and GetScreens reports this screen alone.
            LoadingScreen loadingScreen = new LoadingScreen(screenManager, loadingIsSlow, screensToLoad, msg);
            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }

        #endregion

        #region Update and Draw


        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);


            // If all the previous screens have finished transitioning
            // off, it is time to actually perform the load.
            if (otherScreensAreGone)
            {
                if (backgroundThread != null)
                {
                    // The worker starts before the screens are added, so the animation runs while
                    // they are being created and added.
                    loadingGameTime = gameTime;
                    backgroundThread.Start();
                }


                // Remove the loading screen.
                ScreenManager.RemoveScreen(this);

                // Add the screens passed to load screen
                foreach (GameScreen screen in screensToLoad)
                {
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }


                if (backgroundThread != null)
                {
                    // Signal the background thread to exit, and wait for it to do so.
                    backgroundThreadExit.Set();
                    // Join blocks the game thread until the worker sees the event and disables the
                    // matrix component, so the worker's drawing never overlaps the next frame.
                    backgroundThread.Join();
                }


                // Some games will take advantage of Game.IsFixedTimeStep, and these kinds of
                // games will want to ignore the amount of time the loading screen was on
                // the screen. 
                ScreenManager.Game.ResetElapsedTime();
            }
        }


        public override void Draw(GameTime gameTime)
        {

            // If we are the only active screen, that means all the previous screens
            // must have finished transitioning off. We check for this in the Draw method,
            // rather than in Update, because otherwise the LoadingScreen would start to
            // load *before* the Draw method got run, so it would appear to stall still.
            if ((ScreenState == ScreenState.Active) &&
                (ScreenManager.GetScreens().Length == 1))
            {
                // For example, Load exits a menu screen. While that menu fades off, GetScreens has
                // two entries; once it is gone the length becomes 1 and the flag is set.
                otherScreensAreGone = true;
            }


            // The gameplay screen takes a while to load, so we display a loading
            // message while that is going on, but the menus load very quickly, and
            // it would look silly if we flashed this up for just a fraction of a
            // second while returning from the game to the menus. This parameter
            // tells us how long the loading is going to take, so we know whether
            // to bother drawing the message.
            if (loadingIsSlow)
            {
                // Turns the matrix component on only if it is off; the worker calls this Draw
                // every frame, so the check avoids setting it again each time.
                if (!ScreenManager.MatrixComponent.MatrixEnabled)
                    ScreenManager.MatrixComponent.MatrixEnabled = !ScreenManager.MatrixComponent.MatrixEnabled;
             }
        }


        /// <summary>
        /// Loads the loading screen on the thread
        /// </summary>
        void BackgroundWorkerThread()
        {

            long lastTime = Stopwatch.GetTimestamp();

            // WaitOne(33) returns false after 33 ms without a signal, giving about 30 animation
            // frames a second; it returns true once backgroundThreadExit is set, which ends the
            // loop.
            while (!backgroundThreadExit.WaitOne(33))
            {
                
                GameTime gameTime = GetGameTime(ref lastTime);

                
                DrawLoadAnimation(gameTime);
            }

            // Runs on the worker before Join returns, so the animation is already off when the
            // game thread continues.
            ScreenManager.MatrixComponent.MatrixEnabled = false;
        }


        /// <summary>
        /// Using this so I can convert game times to GameTime
        /// </summary>
        /// <param name="lastTime"></param>
        /// <returns></returns>
        GameTime GetGameTime(ref long lastTime)
        {
            long now = Stopwatch.GetTimestamp();
           
            long deltaTicks = now - lastTime;

            lastTime = now;
  
            // Converts Stopwatch ticks to TimeSpan ticks. For example, with a frequency of
            // 3,000,000 and 100,000 elapsed stopwatch ticks, 100,000 × 10,000,000 / 3,000,000
            // gives 333,333 ticks, about 33.3 ms.
            TimeSpan delta = TimeSpan.FromTicks(deltaTicks * TimeSpan.TicksPerSecond / Stopwatch.Frequency);
            // The total is the load start plus every delta so far, kept in loadingGameTime.
            loadingGameTime = new GameTime(loadingGameTime.TotalGameTime + delta,
                                                       delta);
            return loadingGameTime;
        }


        /// <summary>
        /// Draws loading animation on loadingthread
        /// Clears the display before and presents it after drawing
        /// </summary>
        /// <param name="gameTime"></param>
        void DrawLoadAnimation(GameTime gameTime)
        {
            // We should not try to draw unless we know what device to draw
            // onto.
            if (graphicsDevice == null || graphicsDevice.IsDisposed)
            {
                // A null device also results from an earlier failed frame, so after one exception
                // every later frame returns here.
                return;
            }


            // Any exception while drawing, such as a disposed device, sets graphicsDevice to null
            // instead of ending the worker thread, so the loop keeps running until signalled.
            try
            {
                // Make the device display its outon last update
                // if not it will display the last frame of whatever screen we just left.
                graphicsDevice.Clear(Color.Black);
                 

                // Calls this screen's own Draw, which keeps the matrix component enabled for slow
                // loads.
                Draw(gameTime);

                ScreenManager.MatrixComponent.Update(gameTime);

                ScreenManager.MatrixComponent.Draw(gameTime);

                if (messageDisplay != null)
                {
                    messageDisplay.Update(gameTime);

                    messageDisplay.Draw(gameTime); 
                }

                // Present the device
                graphicsDevice.Present();

            }
            catch
            {
                // If we don't ignore errors here then the loading
                // thread will be killed by app view changing or dispose
                // we are drawing to when we are done using the GraphicsDevice
                graphicsDevice = null;
            }
        }

        #endregion 

    }
}
