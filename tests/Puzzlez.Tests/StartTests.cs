/*
 * Runs the game from its title screen to the main menu and through its first menus, checking
 * sign-in, the storage device, the saved high scores, the game list, buying and exiting. The last
 * test instead starts the real program with one content file renamed away. A background thread
 * plays through the menus with a virtual pad until the load fails, and the test checks that the
 * crash screen appears and Back ends the program.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Puzzlez;
using Puzzlez.Localizations;
using Xunit;

namespace Puzzlez.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartSignsInChoosesStorageLoadsScoresAndOpensTheMainMenu()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();

                // By the time the main menu is up the high-score file is already on disk, before
                // any game is played.
                Assert.NotNull(Gamer.SignedInGamers[PlayerIndex.One]);
                Assert.Same(Gamer.SignedInGamers[PlayerIndex.One], driver.Screens.LoggedInGamer);
                Assert.NotNull(driver.Screens.DeviceManager.Device);
                Assert.True(File.Exists(Path.Combine(driver.StorageFolder, "Puzzlez", "PuzzlezHighScores.xml")));
                Assert.Contains(driver.Screens.GetScreens(), s => s is BackgroundScreen);
            }
        }

        [Fact]
        public void SelectGameListsTheFourGamesAndBackReturns()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                driver.Choose(LanguageText.SelectGame);

                ChooseGameMenuScreen games = driver.WaitFor<ChooseGameMenuScreen>();
                // The order is fixed: the four games first, then Back last.
                Assert.Equal(new[] { LanguageText.BeBoggled, LanguageText.Jumbled, LanguageText.Target, LanguageText.TicTacToe, LanguageText.Back }, GameDriver.Entries(games));

                driver.Press(Buttons.B);
                driver.WaitFor<MainMenuScreen>();
            }
        }

        [Fact]
        public void BuyGameSaysTheProfileCannotBuy()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                driver.Choose(LanguageText.BuyGame);

                MessageBoxScreen message = driver.WaitFor<MessageBoxScreen>();
                // The message must name the signed-in profile, followed by a space.
                Assert.Contains(Gamer.SignedInGamers[PlayerIndex.One].Gamertag + " ", GameDriver.Field<string>(message, "message"));
            }
        }

        [Fact]
        public void ExitAsksThenOffersThePurchaseWhereBackQuits()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                driver.Choose(LanguageText.Exit);
                Assert.Equal(LanguageText.ExitConfirmation + "\n\n", GameDriver.Field<string>(driver.WaitFor<MessageBoxScreen>(), "message"));
                driver.Press(Buttons.A);
                // Confirming exit does not quit: it opens the purchase screen. There X tries to
                // buy and shows a message naming the gamer, A returns, and only Back ends the
                // game.
                driver.WaitFor<PurchaseScreen>();

                driver.Press(Buttons.X);
                Assert.Contains(Gamer.SignedInGamers[PlayerIndex.One].Gamertag, GameDriver.Field<string>(driver.WaitFor<MessageBoxScreen>(), "message"));
                driver.Press(Buttons.A);
                driver.WaitFor<PurchaseScreen>();
                Assert.False(driver.HasExited);

                driver.Press(Buttons.Back);
                Assert.True(driver.HasExited);
            }
        }

        [Fact]
        public void AContentFileThatWillNotLoadShowsTheCrashScreenWhereBackEndsTheProgram()
        {
            // This sprite is renamed away below so that loading it fails during the game.
            string star = Path.Combine(AppContext.BaseDirectory, "Content", "Assets", "Images", "Sprites", "star.xnb");
            Environment.SetEnvironmentVariable("PUZZLEZ_STORAGE", Directory.CreateTempSubdirectory("puzzlez-tests").FullName);
            // Game.Instance is not public, so reflection reads whichever Game is current: first
            // the MainGameClass, then the CrashDebugGame that follows it.
            PropertyInfo instance = typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Static);
            // One two-minute deadline bounds the whole run. Past it, waitUntil records a failure
            // and exits the current game so the blocked entry point returns.
            DateTime deadline = DateTime.Now.AddMinutes(2);
            string failure = null;
            bool crashScreenShown = false;
            Thread loadingWorker = null;

            // The game runs its own loop on this thread, as Program starts it, so a player thread
            // watches the screens and presses the pad; if it waits too long it ends the game. The
            // screens it reads can change under it, so a look that fails counts as not yet.
            Func<Func<bool>, string, bool> waitUntil = (condition, what) =>
            {
                while (true)
                {
                    try
                    {
                        if (condition())
                            return true;
                    }
                    catch (Exception)
                    {
                    }
                    if (DateTime.Now > deadline)
                    {
                        failure = "no " + what;
                        ((Game)instance.GetValue(null))?.Exit();
                        return false;
                    }
                    Thread.Sleep(20);
                }
            };
            Func<GameScreen[]> screens = () => ((Game)instance.GetValue(null)).Components.OfType<ScreenManager>().Single().GetScreens();
            IntPtr pad = IntPtr.Zero;
            // Holds a button 150 ms and waits 150 ms after release, so the running game can see it
            // down and then up.
            Action<Buttons> press = button =>
            {
                GameDriver.Hold(pad, button, true);
                Thread.Sleep(150);
                GameDriver.Hold(pad, button, false);
                Thread.Sleep(150);
            };
            Func<string, bool> choose = entry =>
            {
                MenuScreen menu = null;
                // Waits for the top screen to be an active menu that lists the entry, then presses
                // through the same Choose the driver uses.
                if (!waitUntil(() => (menu = screens().LastOrDefault() as MenuScreen) != null && menu.ScreenState == ScreenState.Active && GameDriver.Entries(menu).Contains(entry), entry))
                    return false;
                GameDriver.Choose(menu, entry, press);
                return true;
            };

            Thread player = new Thread(() =>
            {
                if (!waitUntil(() => instance.GetValue(null) is MainGameClass && screens().LastOrDefault() is StartScreen start && start.ScreenState == ScreenState.Active, "title screen"))
                    return;
                pad = GameDriver.AttachPad();
                Thread.Sleep(500);
                press(Buttons.Start);
                if (!choose(LanguageText.SelectGame) || !choose(LanguageText.BeBoggled) || !choose(LanguageText.Play) || !choose(LanguageText.Easy))
                    return;
                // Keeps the loading screen's private worker thread. First throws while no
                // LoadingScreen is up, and waitUntil counts that as not yet.
                if (!waitUntil(() => (loadingWorker = GameDriver.Field<Thread>(screens().OfType<LoadingScreen>().First(), "backgroundThread")) != null, "loading screen"))
                    return;
                // The crash screen's game has started once its graphics device is there.
                if (!waitUntil(() => instance.GetValue(null) is CrashDebugGame crash && crash.Services.GetService(typeof(Microsoft.Xna.Framework.Graphics.IGraphicsDeviceService)) is Microsoft.Xna.Framework.Graphics.IGraphicsDeviceService service && service.GraphicsDevice != null, "crash screen"))
                    return;
                crashScreenShown = true;
                Thread.Sleep(500);
                // Back is held down on a newly attached pad and never released, so the crash
                // screen finds it pressed whenever it reads the pad.
                GameDriver.Hold(GameDriver.AttachPad(), Buttons.Back, true);
            });
            // As a background thread, the player cannot keep the test process alive if it is still
            // waiting when the program ends.
            player.IsBackground = true;

            File.Move(star, star + ".hidden");
            try
            {
                player.Start();
                // Runs the program's own entry point on this thread. It returns when the program
                // ends, either by Back on the crash screen or by the deadline's Exit.
                typeof(MainGameClass).Assembly.EntryPoint.Invoke(null, null);
            }
            finally
            {
                // Restored in finally so later tests find the sprite even if the program throws.
                File.Move(star + ".hidden", star);
            }

            Assert.Null(failure);
            Assert.True(crashScreenShown);
            // Nothing the failed load left running keeps the program from ending.
            Assert.True(loadingWorker.IsBackground || !loadingWorker.IsAlive);
        }
    }
}
