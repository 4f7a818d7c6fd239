/*
 * Plays TicTacToe through its screens with a GameDriver: one-player games against the computer,
 * two pads taking turns in full mode, the trial box for two players and the pause menu. Game state
 * is read from the game screen's private fields by name: the gridContents array, the selector's
 * row and column, and currentGameStatus, which is non-null once a game has ended. PlayToResult
 * plays player one into the first free square until a result, checking after each A that the
 * computer has answered, and WaitForNew waits until a different screen of the wanted type is
 * active on top.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Puzzlez;
using Puzzlez.Localizations;
using Xunit;

namespace Puzzlez.Tests
{
    public class TicTacToeTests
    {
        /// <summary>
        /// From the title screen through Select Game > TicTacToe > Play to the players menu.
        /// </summary>
        static void ToPlayersMenu(GameDriver driver)
        {
            driver.StartToMainMenu();
            driver.Choose(LanguageText.SelectGame);
            driver.WaitFor<ChooseGameMenuScreen>();
            driver.Choose(LanguageText.TicTacToe);
            driver.WaitFor<TicTacToeMenuScreen>();
            driver.Choose(LanguageText.Play);
            driver.WaitFor<TicTacToeNumPlayersScreen>();
        }

        static TicTacToeGameScreen StartOnePlayer(GameDriver driver)
        {
            ToPlayersMenu(driver);
            driver.Choose(LanguageText.OnePlayer);
            TicTacToeGameScreen game = driver.WaitFor<TicTacToeGameScreen>();
            // Two frames pass before the game is used; by then the first game holds the computer's
            // opening mark, as AfterAGameAPlaysAgainAndWhoStartsAlternates checks.
            driver.Frames(2);
            return game;
        }

        /// <summary>
        /// After A or B on a result, the next screen that is not the old game.
        /// </summary>
        static T WaitForNew<T>(GameDriver driver, GameScreen old) where T : GameScreen
        {
            // Steps at most 900 frames until the top screen is active, of type T and not the old
            // screen; the old-screen check matters because the finished game is itself a game
            // screen and may still be on top.
            for (int i = 0; i < 900 && (driver.Top == old || !(driver.Top is T) || driver.Top.ScreenState != ScreenState.Active); i++)
                driver.Frames(1);
            return driver.WaitFor<T>(1);
        }

        static string[] Grid(TicTacToeGameScreen game)
        {
            return GameDriver.Field<string[]>(game, "gridContents");
        }

        static int Count(TicTacToeGameScreen game, string marker)
        {
            return Grid(game).Count(c => c == marker);
        }

        static bool Over(TicTacToeGameScreen game)
        {
            return GameDriver.Field<object>(game, "currentGameStatus") != null;
        }

        /// <summary>
        /// Moves the shared selector with that pad's D-pad.
        /// </summary>
        static void MoveTo(GameDriver driver, TicTacToeGameScreen game, int square, int pad = 0)
        {
            // Only right and down are pressed, so reaching a column to the left or a row above
            // relies on the selector wrapping round; square 7, for example, means column 1 and row
            // 2.
            while (GameDriver.Field<int>(game, "column") != square % 3)
                driver.Press(Buttons.DPadRight, pad);
            while (GameDriver.Field<int>(game, "row") != square / 3)
                driver.Press(Buttons.DPadDown, pad);
        }

        /// <summary>
        /// Player one takes the first free square until the game ends, and the computer answers each move.
        /// </summary>
        static void PlayToResult(GameDriver driver, TicTacToeGameScreen game)
        {
            // Nine moves is the most a grid allows, and the loop stops as soon as the game is
            // over.
            for (int move = 0; move < 9 && !Over(game); move++)
            {
                int crosses = Count(game, Parameters.PlayerMarker), noughts = Count(game, Parameters.ComputerMarker);
                // The first null cell is the lowest free index.
                MoveTo(driver, game, System.Array.IndexOf(Grid(game), null));
                // The selector shows green over a free square.
                Assert.Equal(Color.Green, GameDriver.Field<Color>(game, "gridSelectorColor"));

                driver.Press(Buttons.A);

                Assert.Equal(crosses + 1, Count(game, Parameters.PlayerMarker));
                // The computer's answer comes within the same A press, except when player one's
                // move ended the game.
                if (!Over(game))
                    Assert.Equal(noughts + 1, Count(game, Parameters.ComputerMarker));
            }
            Assert.True(Over(game));
        }

        [Fact]
        public void OnePlayerMovesTheSelectorPlacesMarksAndTheComputerAnswersToAResult()
        {
            using (GameDriver driver = new GameDriver())
            {
                TicTacToeGameScreen game = StartOnePlayer(driver);

                driver.Stick(1, 0);
                // The stick to the right moves one column, and negative Y on the stick moves one
                // row down.
                Assert.Equal(1, GameDriver.Field<int>(game, "column"));
                driver.Stick(0, -1);
                Assert.Equal(1, GameDriver.Field<int>(game, "row"));

                PlayToResult(driver, game);

                int startSq = -1, endSq = -1;
                // The rule function's verdict on the final grid must match the screen's winner:
                // null for a draw with the grid full, otherwise the same start square of the
                // winning line.
                TictactoeFunctions.ThePlayer? line = TictactoeFunctions.CheckGameStatus(Grid(game), ref startSq, ref endSq);
                Assert.Equal(line, GameDriver.Field<TictactoeFunctions.ThePlayer?>(game, "winner"));
                if (line == null)
                    Assert.True(TictactoeFunctions.IsGridFull(Grid(game)));
                else
                    Assert.Equal(startSq, GameDriver.Field<int>(game, "startSq"));
            }
        }

        [Fact]
        public void AfterAGameAPlaysAgainAndWhoStartsAlternates()
        {
            using (GameDriver driver = new GameDriver())
            {
                TicTacToeGameScreen game = StartOnePlayer(driver);
                // The first game opens with the computer's mark.
                Assert.Equal(1, Count(game, Parameters.ComputerMarker));
                PlayToResult(driver, game);

                driver.Press(Buttons.A);
                TicTacToeGameScreen second = WaitForNew<TicTacToeGameScreen>(driver, game);
                driver.Frames(2);
                // The second game starts empty, so player one moves first.
                Assert.All(Grid(second), c => Assert.Null(c));
                PlayToResult(driver, second);

                driver.Press(Buttons.A);
                TicTacToeGameScreen third = WaitForNew<TicTacToeGameScreen>(driver, second);
                driver.Frames(2);
                // The third game opens with the computer again, so the starting side swaps each
                // game.
                Assert.Equal(1, Count(third, Parameters.ComputerMarker));
                Assert.Equal(0, Count(third, Parameters.PlayerMarker));
            }
        }

        [Fact]
        public void AfterAGameBReturnsToTheMenus()
        {
            using (GameDriver driver = new GameDriver())
            {
                TicTacToeGameScreen game = StartOnePlayer(driver);
                PlayToResult(driver, game);

                driver.Press(Buttons.B);
                WaitForNew<TicTacToeMenuScreen>(driver, game);
                // B returns to the TicTacToe menu with exactly these four screens left on the
                // stack.
                Assert.Equal(new[] { typeof(BackgroundScreen), typeof(MainMenuScreen), typeof(ChooseGameMenuScreen), typeof(TicTacToeMenuScreen) },
                    driver.Screens.GetScreens().Select(s => s.GetType()));

                driver.Choose(LanguageText.Play);
                driver.WaitFor<TicTacToeNumPlayersScreen>();
                driver.Choose(LanguageText.OnePlayer);
                driver.WaitFor<TicTacToeGameScreen>();
            }
        }

        [Fact]
        public void TwoPlayersInTrialModeShowsTheNotAvailableBox()
        {
            using (GameDriver driver = new GameDriver())
            {
                ToPlayersMenu(driver);
                driver.Choose(LanguageText.TwoPlayers);

                SmallerMessageBoxScreen box = driver.WaitFor<SmallerMessageBoxScreen>();
                // In trial mode the box appears and the join screen is never opened.
                Assert.StartsWith(LanguageText.NotAvailInTrial, GameDriver.Field<string>(box, "message"));
                Assert.DoesNotContain(driver.Screens.GetScreens(), s => s is TicTacToeAcceptPlayerTwoScreen);

                driver.Press(Buttons.A);
                driver.WaitFor<TicTacToeNumPlayersScreen>();
            }
        }

        [Fact]
        public void TwoPlayersInFullModeJoinWithASecondPadAndTakeTurns()
        {
            // Two pads in full mode; pad index 1 joins as player two.
            using (GameDriver driver = new GameDriver(2, fullMode: true))
            {
                ToPlayersMenu(driver);
                driver.Choose(LanguageText.TwoPlayers);
                driver.WaitFor<TicTacToeAcceptPlayerTwoScreen>();

                driver.Press(Buttons.A, 1);
                TicTacToeGameScreen game = driver.WaitFor<TicTacToeGameScreen>();
                Assert.Equal(PlayerIndex.Two, GameDriver.Field<PlayerIndex?>(game, "playerTwoIndex"));

                // The first game starts with player two: pad one cannot place a mark yet.
                driver.Press(Buttons.A, 0);
                Assert.All(Grid(game), c => Assert.Null(c));

                // Pads take turns starting with pad 1: it takes 0, 3 and 6, pad 0 takes 1 and 2,
                // and column 0-3-6 wins for player two after five marks.
                int[] squares = { 0, 1, 3, 2, 6 };
                for (int i = 0; i < squares.Length; i++)
                {
                    int pad = i % 2 == 0 ? 1 : 0;
                    MoveTo(driver, game, squares[i], pad);
                    driver.Press(Buttons.A, pad);
                    // Player two places the computer's marker, player one the player marker.
                    Assert.Equal(pad == 1 ? Parameters.ComputerMarker : Parameters.PlayerMarker, Grid(game)[squares[i]]);
                }

                Assert.Equal(TictactoeFunctions.ThePlayer.PlayerTwo, GameDriver.Field<TictactoeFunctions.ThePlayer?>(game, "winner"));
            }
        }

        [Fact]
        public void PauseMenuResumesOpensOptionsAndQuitsAfterConfirmation()
        {
            using (GameDriver driver = new GameDriver())
            {
                StartOnePlayer(driver);

                driver.Press(Buttons.Start);
                TicTacToePauseMenuScreen pause = driver.WaitFor<TicTacToePauseMenuScreen>();
                // The TicTacToe pause menu has three entries and no Rules entry.
                Assert.Equal(new[] { LanguageText.ResumeGame, LanguageText.Options, LanguageText.QuitGame }, GameDriver.Entries(pause));
                driver.Choose(LanguageText.ResumeGame);
                driver.WaitFor<TicTacToeGameScreen>();

                // Escape, Start and Back each open the pause menu.
                driver.Key(Keys.Escape);
                driver.WaitFor<TicTacToePauseMenuScreen>();
                driver.Choose(LanguageText.Options);
                driver.WaitFor<OptionsMenuScreen>();
                driver.Press(Buttons.B);
                driver.WaitFor<TicTacToePauseMenuScreen>();
                // B on the pause menu resumes the game.
                driver.Press(Buttons.B);
                driver.WaitFor<TicTacToeGameScreen>();

                driver.Press(Buttons.Back);
                driver.WaitFor<TicTacToePauseMenuScreen>();
                driver.Choose(LanguageText.QuitGame);
                Assert.StartsWith(LanguageText.QuitGameConfirmation, GameDriver.Field<string>(driver.WaitFor<MessageBoxScreen>(), "message"));
                driver.Press(Buttons.B);
                driver.WaitFor<TicTacToePauseMenuScreen>();
                driver.Choose(LanguageText.QuitGame);
                driver.WaitFor<MessageBoxScreen>();
                driver.Press(Buttons.A);
                // Confirming the quit goes back to the main menu, not to the TicTacToe menu.
                driver.WaitFor<MainMenuScreen>();
                Assert.DoesNotContain(driver.Screens.GetScreens(), s => s is TicTacToeGameScreen);
            }
        }

        [Fact]
        public void AMarkOnATakenSquareIsRefused()
        {
            using (GameDriver driver = new GameDriver())
            {
                TicTacToeGameScreen game = StartOnePlayer(driver);
                // Clone keeps a separate array to compare with after the press.
                string[] before = (string[])Grid(game).Clone();

                // The computer's opening mark is the taken square to aim at.
                MoveTo(driver, game, System.Array.IndexOf(before, Parameters.ComputerMarker));
                // Red marks a taken square under the selector.
                Assert.Equal(Color.Red, GameDriver.Field<Color>(game, "gridSelectorColor"));
                driver.Press(Buttons.A);

                Assert.Equal(before, Grid(game));
                // The refused press leaves the turn with player one.
                Assert.Equal(TictactoeFunctions.ThePlayer.PlayerOne, GameDriver.Field<TictactoeFunctions.ThePlayer>(game, "currentTurn"));
            }
        }
    }
}
