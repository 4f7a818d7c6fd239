/*
 * Drives a GameScreen through its transitions by hand with fixed quarter-second updates, checking
 * state, alpha and activity at each step. It also checks that exiting removes the screen from its
 * ScreenManager, either after one more update or at once when the off-transition takes no time.
 * Last, it checks that a pause menu can be built before any manager gives it a player.
 */
using System;
using Microsoft.Xna.Framework;
using Puzzlez;
using Xunit;

namespace Puzzlez.Tests
{
    public class GameScreenTests
    {
        /// <summary>
        /// Both transition times get the same length, so one argument sets how many quarter-second
        /// updates each transition takes.
        /// </summary>
        class TimedScreen : GameScreen
        {
            public TimedScreen(double seconds)
            {
                TransitionOnTime = TimeSpan.FromSeconds(seconds);
                TransitionOffTime = TimeSpan.FromSeconds(seconds);
            }
        }

        /// <summary>
        /// Each update passes a quarter second of elapsed time. A 0.5-second transition therefore
        /// finishes in two updates, and the first leaves it halfway, with an alpha of 127 against
        /// the 255 reached when fully on.
        /// </summary>
        static readonly GameTime Quarter = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.25));

        [Fact]
        public void TransitionsOnThenOffWhenCoveredThenExits()
        {
            using (Game game = new Game())
            {
                ScreenManager manager = new ScreenManager(game);
                TimedScreen screen = new TimedScreen(0.5);
                manager.AddScreen(screen, PlayerIndex.Two);

                screen.Update(Quarter, false, false);
                Assert.Equal(ScreenState.TransitionOn, screen.ScreenState);
                Assert.Equal(127, screen.TransitionAlpha);
                Assert.True(screen.IsActive);
                screen.Update(Quarter, false, false);
                Assert.Equal(ScreenState.Active, screen.ScreenState);
                Assert.Equal(255, screen.TransitionAlpha);

                // The two true flags are what this test treats as being covered by another screen.
                screen.Update(Quarter, true, true);
                Assert.Equal(ScreenState.TransitionOff, screen.ScreenState);
                Assert.False(screen.IsActive);
                screen.Update(Quarter, true, true);
                Assert.Equal(ScreenState.Hidden, screen.ScreenState);

                // The screen is already Hidden, so ExitScreen only marks it here, and the manager
                // keeps holding it until the next Update removes it.
                screen.ExitScreen();
                Assert.True(screen.IsExiting);
                Assert.Contains(screen, manager.GetScreens());
                screen.Update(Quarter, false, false);
                Assert.Empty(manager.GetScreens());
            }
        }

        [Fact]
        public void ScreenWithNoTransitionOffLeavesAtOnce()
        {
            using (Game game = new Game())
            {
                ScreenManager manager = new ScreenManager(game);
                TimedScreen screen = new TimedScreen(0);
                manager.AddScreen(screen, null);

                // With a zero off-time, ExitScreen takes the screen out of the manager at once,
                // with no Update in between.
                screen.ExitScreen();

                Assert.Empty(manager.GetScreens());
            }
        }

        [Fact]
        public void PauseMenuIsBuiltBeforeTheScreenManagerGivesItAPlayer()
        {
            PauseMenuScreen pause = new PauseMenuScreen();

            Assert.True(pause.IsPopup);
            Assert.Null(pause.ControllingPlayer);
        }
    }
}
