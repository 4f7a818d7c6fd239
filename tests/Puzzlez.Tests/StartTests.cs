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

        class FailingGame : Game
        {
            public FailingGame()
            {
                new GraphicsDeviceManager(this);
            }

            protected override void Update(GameTime gameTime)
            {
                throw new InvalidOperationException("a fault in the game");
            }
        }

        [Fact]
        public void UnhandledExceptionShowsTheCrashScreenWhereBackExits()
        {
            bool crashScreenShown = false;
            Thread player = new Thread(() =>
            {
                PropertyInfo instance = typeof(Game).GetProperty("Instance", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
                // The crash screen's game has started once its graphics device is there.
                while (!(instance.GetValue(null) is CrashDebugGame crash && crash.Services.GetService(typeof(Microsoft.Xna.Framework.Graphics.IGraphicsDeviceService)) is Microsoft.Xna.Framework.Graphics.IGraphicsDeviceService service && service.GraphicsDevice != null))
                    Thread.Sleep(50);
                crashScreenShown = true;
                Thread.Sleep(500);
                GameDriver.Hold(GameDriver.AttachPad(), Buttons.Back, true);
            });
            player.IsBackground = true;
            player.Start();

            CommonLibrary.StaticClasses.Run<FailingGame>();

            Assert.True(crashScreenShown);
        }
    }
}
