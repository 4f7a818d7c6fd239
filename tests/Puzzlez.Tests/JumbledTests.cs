/*
 * Plays the Jumbled word game end to end through a GameDriver that presses pad buttons and waits
 * for screens, reading private fields by name to learn the hidden word, the tiles and the cursor.
 * Helpers walk from the main menu to the Jumbled menu and on into one- or two-player rounds, and
 * Spell picks letters by steering the cursor, so most tests chain them in that order. Other tests
 * cover trial-mode limits, pausing, the rules and high-score screens, high scores kept across a
 * restart, and the scoring and table-insertion rules called directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Puzzlez;
using Puzzlez.Localizations;
using Xunit;

namespace Puzzlez.Tests
{
    public class JumbledTests
    {
        /// <summary>
        /// Starts from the title screen and waits for each menu before choosing in it, returning
        /// the Jumbled menu for callers that want it.
        /// </summary>
        static JumbledMenuScreen ToJumbledMenu(GameDriver driver)
        {
            driver.StartToMainMenu();
            driver.Choose(LanguageText.SelectGame);
            driver.WaitFor<ChooseGameMenuScreen>();
            driver.Choose(LanguageText.Jumbled);
            return driver.WaitFor<JumbledMenuScreen>();
        }

        /// <summary>
        /// Must be called with the Jumbled menu on top; it picks one player, then the given
        /// difficulty label, and returns the round screen once it appears.
        /// </summary>
        static JumbledGameScreen StartRound(GameDriver driver, string difficulty)
        {
            driver.Choose(LanguageText.Play);
            driver.WaitFor<JumbledNumPlayersScreen>();
            driver.Choose(LanguageText.OnePlayer);
            driver.WaitFor<JumbledDifficultyScreen>();
            driver.Choose(difficulty);
            return driver.WaitFor<JumbledGameScreen>();
        }

        /// <summary>
        /// From the Jumbled menu to an Easy two-player round that pad two joins.
        /// </summary>
        static JumbledTwoPlayerGameScreen StartTwoPlayers(GameDriver driver)
        {
            driver.Choose(LanguageText.Play);
            driver.WaitFor<JumbledNumPlayersScreen>();
            driver.Choose(LanguageText.TwoPlayers);
            driver.WaitFor<JumbledTwoPlayerDifficultyScreen>();
            driver.Choose(LanguageText.Easy);
            // The A press comes from pad index 1, the second pad, and the round screen is awaited
            // only after that join.
            driver.WaitFor<JumbledAcceptPlayerTwoScreen>();
            driver.Press(Buttons.A, 1);
            return driver.WaitFor<JumbledTwoPlayerGameScreen>();
        }

        /// <summary>
        /// Picks the word's letters from that pad's tiles, moving the cursor right onto each.
        /// </summary>
        static void Spell(GameDriver driver, GameScreen game, string word, string tiles, string cursor, int pad = 0)
        {
            // The tile list and the cursor are read through the field names passed in, so the same
            // helper serves the one-player fields and either player's fields on the two-player
            // screen.
            List<LetterTile> letters = GameDriver.Field<List<LetterTile>>(game, tiles);
            foreach (char letter in word)
            {
                // Takes the first tile still navigable that shows this letter. A tile taken back
                // is expected to be navigable again, so picked tiles are expected to drop out and
                // a repeated letter finds its next copy. With no match the target is -1, and the
                // guard below fails the test.
                int target = letters.FindIndex(t => t.IsNavigable && t.Letter == letter.ToString());
                // The cursor is re-read after every press, and the count i caps the presses at one
                // lap of the tiles, so a cursor that never reaches the target fails the test
                // instead of looping forever.
                for (int i = 0; GameDriver.Field<int>(game, cursor) != target; i++)
                {
                    Assert.True(i < letters.Count, "the cursor never reached " + letter);
                    driver.Press(Buttons.DPadRight, pad);
                }
                driver.Press(Buttons.A, pad);
            }
        }

        /// <summary>
        /// Reads the countdown from the round's private Timer; used to check starting times and
        /// that pausing freezes the clock.
        /// </summary>
        static float SecondsLeft(GameScreen game)
        {
            return GameDriver.Field<Timer>(game, "gameTimer").CurrentTimerValue;
        }

        [Fact]
        public void OnePlayerEasyRoundScoresTheRightWordThenPlaysAgainAndReturnsToTheMenus()
        {
            using (GameDriver driver = new GameDriver())
            {
                ToJumbledMenu(driver);
                JumbledGameScreen game = StartRound(driver, LanguageText.Easy);
                string word = GameDriver.Field<string>(game, "theWord");
                List<LetterTile> tiles = GameDriver.Field<List<LetterTile>>(game, "theTiles");
                // An Easy round is expected to deal six tiles that hold exactly the word's letters
                // in some order, compared as sorted characters.
                Assert.Equal(6, tiles.Count);
                Assert.Equal(word.OrderBy(c => c), tiles.Select(t => t.Letter[0]).OrderBy(c => c));

                // The stick moves too, wrapping from the first tile to the last; B takes the
                // letter back.
                driver.Stick(-1, 0);
                Assert.Equal(5, GameDriver.Field<int>(game, "currentTileIndex"));
                driver.Press(Buttons.A);
                // A copies the letter under the cursor into enteredWord; B takes it out and gives
                // the tile back.
                Assert.Equal(tiles[5].Letter, GameDriver.Field<string>(game, "enteredWord"));
                driver.Press(Buttons.B);
                Assert.Equal("", GameDriver.Field<string>(game, "enteredWord"));
                Assert.True(tiles[5].IsNavigable);

                // The clock counts down, alternating tick and tock each second.
                bool tick = GameDriver.Field<bool>(game, "isTick");
                string clock = GameDriver.Field<Timer>(game, "gameTimer").CurrentTimerValueInMinutes;
                // Steps one frame at a time until the clock's text changes, at most 90 frames, so
                // a clock that never moves ends the loop and the flag check below runs just after
                // a change.
                for (int i = 0; i < 90 && GameDriver.Field<Timer>(game, "gameTimer").CurrentTimerValueInMinutes == clock; i++)
                    driver.Frames(1);
                Assert.NotEqual(tick, GameDriver.Field<bool>(game, "isTick"));

                Spell(driver, game, word, "theTiles", "currentTileIndex");
                // X submits the entered word, which ends the round on the score screen.
                driver.Press(Buttons.X);
                JumbledScoreScreen score = driver.WaitFor<JumbledScoreScreen>();
                float secondsLeft = GameDriver.Field<float>(score, "secondsLeft");
                // The window allows for the frames spent on the presses so far.
                Assert.InRange(secondsLeft, 150, 179);
                Assert.Equal(word, GameDriver.Field<string>(score, "selectedWord"));
                // Easy scores 10 plus half the seconds left, halved as integers: 171.4 seconds
                // becomes 171, 171 / 2 = 85, so the score is 95.
                Assert.Equal(10 + (int)secondsLeft / 2, GameDriver.Field<int>(score, "playerScore"));

                // A on the score screen plays again at the same difficulty. Y on that new round
                // ends it with no letters entered, which scores 0.
                driver.Press(Buttons.A);
                game = driver.WaitFor<JumbledGameScreen>();
                Assert.Equal(Enumerations.DifficultySetting.Easy, GameDriver.Field<Enumerations.DifficultySetting>(game, "difficultySetting"));
                driver.Press(Buttons.Y);
                Assert.Equal(0, GameDriver.Field<int>(driver.WaitFor<JumbledScoreScreen>(), "playerScore"));

                // X on the score screen leaves to the Jumbled menu instead of starting another
                // round.
                driver.Press(Buttons.X);
                driver.WaitFor<JumbledMenuScreen>();
            }
        }

        /// <summary>
        /// In trial mode each locked choice opens a message box whose text begins with the
        /// not-available notice. A dismisses it, and a menu must be on top again before the next
        /// choice.
        /// </summary>
        static void DismissTrialBox(GameDriver driver)
        {
            SmallerMessageBoxScreen box = driver.WaitFor<SmallerMessageBoxScreen>();
            Assert.StartsWith(LanguageText.NotAvailInTrial, GameDriver.Field<string>(box, "message"));
            driver.Press(Buttons.A);
            driver.WaitFor<MenuScreen>();
        }

        [Fact]
        public void TrialModeShowsTheBoxForMediumHardAndTwoPlayersAndStartsNothing()
        {
            // Without fullMode the driver runs as a trial, which the message boxes below depend
            // on.
            using (GameDriver driver = new GameDriver())
            {
                ToJumbledMenu(driver);
                driver.Choose(LanguageText.Play);
                driver.WaitFor<JumbledNumPlayersScreen>();
                driver.Choose(LanguageText.TwoPlayers);
                DismissTrialBox(driver);
                driver.Choose(LanguageText.OnePlayer);
                driver.WaitFor<JumbledDifficultyScreen>();
                driver.Choose(LanguageText.Medium);
                DismissTrialBox(driver);
                driver.Choose(LanguageText.Hard);
                DismissTrialBox(driver);
                // After three refusals the difficulty menu is still on top, and nothing that would
                // start a game was pushed.
                Assert.IsType<JumbledDifficultyScreen>(driver.Top);
                Assert.DoesNotContain(driver.Screens.GetScreens(), s => s is LoadingScreen || s is JumbledGameScreen || s is JumbledTwoPlayerDifficultyScreen);
            }
        }

        [Fact]
        public void FullModePlaysMediumAndHardThenTwoPlayersWhereTheFirstRightWordWins()
        {
            using (GameDriver driver = new GameDriver(2, fullMode: true))
            {
                ToJumbledMenu(driver);
                // Medium deals 8 letters with about 120 seconds and Hard 10 with about 60; the
                // five-second window allows for time spent reaching the round.
                foreach (var (difficulty, length, seconds) in new[] { (LanguageText.Medium, 8, 120), (LanguageText.Hard, 10, 60) })
                {
                    JumbledGameScreen game = StartRound(driver, difficulty);
                    Assert.Equal(length, GameDriver.Field<string>(game, "theWord").Length);
                    Assert.InRange(SecondsLeft(game), seconds - 5, seconds);
                    // Y ends the round at once and X returns to the Jumbled menu, so the second
                    // pass of the loop starts from the same menu.
                    driver.Press(Buttons.Y);
                    driver.WaitFor<JumbledScoreScreen>();
                    driver.Press(Buttons.X);
                    driver.WaitFor<JumbledMenuScreen>();
                }

                // Back at the menus, which were rebuilt with no controlling player.
                JumbledTwoPlayerGameScreen twoPlayers = StartTwoPlayers(driver);
                // The two-player screen has player one as its ControllingPlayer even though the
                // menus had none.
                Assert.Equal(PlayerIndex.One, twoPlayers.ControllingPlayer);
                List<LetterTile> tilesP1 = GameDriver.Field<List<LetterTile>>(twoPlayers, "theTilesP1");
                List<LetterTile> tilesP2 = GameDriver.Field<List<LetterTile>>(twoPlayers, "theTilesP2");
                // Both players get the same letters in the same order.
                Assert.Equal(tilesP1.Select(t => t.Letter), tilesP2.Select(t => t.Letter));

                // Player one picks a single letter, and player two's tiles must stay untouched,
                // which shows the two boards are kept apart.
                driver.Press(Buttons.A);
                Assert.Equal(1, GameDriver.Field<string>(twoPlayers, "enteredWordP1").Length);
                Assert.All(tilesP2, t => Assert.True(t.IsNavigable));
                // Player two spells the word on pad index 1 and submits it. As the first right
                // word it wins, although player one had already started.
                Spell(driver, twoPlayers, GameDriver.Field<string>(twoPlayers, "theWord"), "theTilesP2", "currentTileIndexP2", 1);
                driver.Press(Buttons.X, 1);

                JumbledTwoPlayerScoreScreen score = driver.WaitFor<JumbledTwoPlayerScoreScreen>();
                // The score screen names player two as the winner both by index and by its two
                // flags.
                Assert.Equal(PlayerIndex.Two, GameDriver.Field<PlayerIndex?>(score, "winningIndex"));
                Assert.True(GameDriver.Field<bool>(score, "playerTwoWin"));
                Assert.False(GameDriver.Field<bool>(score, "playerOneWin"));
            }
        }

        [Fact]
        public void TwoPlayerGamePausesOnceForTheUnpluggedPadOfEitherPlayer()
        {
            using (GameDriver driver = new GameDriver(2, fullMode: true))
            {
                ToJumbledMenu(driver);
                StartTwoPlayers(driver);

                // Unplugging the second pad pauses the game with the pause menu given to player
                // two; after it is plugged back in, that player resumes.
                driver.Unplug(1);
                Assert.Equal(PlayerIndex.Two, driver.WaitFor<JumbledTwoPlayerPauseMenuScreen>().ControllingPlayer);
                driver.Plug(1);
                driver.Choose(LanguageText.ResumeGame, 1);
                driver.WaitFor<JumbledTwoPlayerGameScreen>();

                // Unplugging the first pad then pauses for player one. Only one pause menu may be
                // on the stack, so the earlier one must be gone and no second one stacked.
                driver.Unplug(0);
                Assert.Equal(PlayerIndex.One, driver.WaitFor<JumbledTwoPlayerPauseMenuScreen>().ControllingPlayer);
                Assert.Single(driver.Screens.GetScreens().OfType<JumbledTwoPlayerPauseMenuScreen>());
            }
        }

        [Fact]
        public void RulesScreenOpensFromTheMenuAndFromThePauseMenu()
        {
            using (GameDriver driver = new GameDriver())
            {
                ToJumbledMenu(driver);
                driver.Choose(LanguageText.Rules);
                JumbledRulesScreen rules = driver.WaitFor<JumbledRulesScreen>();
                string text = GameDriver.Field<TextDrawing>(rules, "textDrawing").DrawString;
                // The rules text is built from localized pieces. Hard's line gives 20 points and
                // the time bonus is per 2 seconds, the same figures the scoring theory below uses.
                Assert.Contains("20 " + LanguageText.Points + " " + string.Format(LanguageText.ForCorrectlyGuessing, LanguageText.Hard), text);
                Assert.Contains(string.Format(LanguageText.ForEveryXSeconds, "2"), text);
                // The first press shows the whole text, the second leaves.
                driver.Press(Buttons.A);
                driver.Press(Buttons.A);
                driver.WaitFor<JumbledMenuScreen>();

                // Rules also open from the pause menu of a running round, and B there goes back to
                // the pause menu, not to the Jumbled menu.
                StartRound(driver, LanguageText.Easy);
                driver.Press(Buttons.Start);
                driver.WaitFor<JumbledPauseMenuScreen>();
                driver.Choose(LanguageText.Rules);
                driver.WaitFor<JumbledRulesScreen>();
                driver.Press(Buttons.B);
                driver.WaitFor<JumbledPauseMenuScreen>();
            }
        }

        [Fact]
        public void HighScoresScreenListsTheTableAndSaysTrialScoresAreNotSaved()
        {
            using (GameDriver driver = new GameDriver())
            {
                ToJumbledMenu(driver);
                driver.Choose(LanguageText.HighScores);
                JumbledHighScoresScreen highScores = driver.WaitFor<JumbledHighScoresScreen>();
                // A fresh table starts with a default Player1 entry worth 10, shown as name, dash,
                // score and a newline.
                Assert.StartsWith(LanguageText.Player + "1 - 10\n", GameDriver.Field<TextDrawing>(highScores, "textDrawing").DrawString);

                // The notice is the only red text below the title and the Back entry.
                GraphicsDevice device = driver.Screens.GraphicsDevice;
                // Reads the whole back buffer of the last drawn frame. Pixels run row by row, so
                // skipping the first third of the array skips roughly the top third of the screen,
                // and any strongly red pixel after that counts as the notice.
                Color[] pixels = new Color[device.PresentationParameters.BackBufferWidth * device.PresentationParameters.BackBufferHeight];
                device.GetBackBufferData(pixels);
                Assert.Contains(pixels.Skip(pixels.Length / 3), p => p.R > 60 && p.G < 20 && p.B < 20);

                driver.Press(Buttons.B);
                driver.WaitFor<JumbledMenuScreen>();
            }
        }

        [Fact]
        public void PauseMenuResumesShowsOptionsAndQuitsAfterConfirmation()
        {
            using (GameDriver driver = new GameDriver())
            {
                ToJumbledMenu(driver);
                JumbledGameScreen game = StartRound(driver, LanguageText.Easy);
                // Escape on the keyboard, Back and Start each open the pause menu, and Resume
                // returns to the round every time.
                foreach (Action pause in new Action[] { () => driver.Key(Keys.Escape), () => driver.Press(Buttons.Back), () => driver.Press(Buttons.Start) })
                {
                    pause();
                    driver.WaitFor<JumbledPauseMenuScreen>();
                    driver.Choose(LanguageText.ResumeGame);
                    driver.WaitFor<JumbledGameScreen>();
                }

                driver.Press(Buttons.Start);
                driver.WaitFor<JumbledPauseMenuScreen>();
                // The clock stands still while the game is paused.
                float secondsLeft = SecondsLeft(game);
                // 70 frames pass with the pause menu up, and the seconds left must match exactly,
                // not just be close.
                driver.Frames(70);
                Assert.Equal(secondsLeft, SecondsLeft(game));
                driver.Choose(LanguageText.Options);
                driver.WaitFor<OptionsMenuScreen>();
                driver.Press(Buttons.B);
                driver.WaitFor<JumbledPauseMenuScreen>();
                // Quitting asks first; A on the confirmation goes straight back to the Jumbled
                // menu.
                driver.Choose(LanguageText.QuitGame);
                Assert.Equal(LanguageText.QuitGameConfirmation + "\n\n", GameDriver.Field<string>(driver.WaitFor<MessageBoxScreen>(), "message"));
                driver.Press(Buttons.A);
                driver.WaitFor<JumbledMenuScreen>();
            }
        }

        [Fact]
        public void FullModeRoundScoresEnterTheTableUnderTheGamertagAndShowAfterARestart()
        {
            // A temporary folder holds the saves, so the second driver, given the same folder,
            // starts from what the first one wrote.
            string folder = Directory.CreateTempSubdirectory("puzzlez-tests").FullName;
            string gamertag;
            int[] scores = new int[2];
            using (GameDriver driver = new GameDriver(1, folder, fullMode: true))
            {
                ToJumbledMenu(driver);
                JumbledGameScreen game = StartRound(driver, LanguageText.Easy);
                // The gamertag of the signed-in gamer is read here, to compare with the names
                // saved in the table.
                gamertag = Gamer.SignedInGamers[PlayerIndex.One].Gamertag;
                // Two rounds in one session: after each score, A starts the next round, whose word
                // is read fresh.
                for (int round = 0; round < 2; round++)
                {
                    Spell(driver, game, GameDriver.Field<string>(game, "theWord"), "theTiles", "currentTileIndex");
                    driver.Press(Buttons.X);
                    scores[round] = GameDriver.Field<int>(driver.WaitFor<JumbledScoreScreen>(), "playerScore");
                    driver.Press(Buttons.A);
                    game = driver.WaitFor<JumbledGameScreen>();
                }
            }

            using (GameDriver driver = new GameDriver(1, folder, fullMode: true))
            {
                ToJumbledMenu(driver);
                // After the restart the two scores are the top two entries, highest first, both
                // under the gamertag. The default table's first entry, Player1, now sits third.
                Assert.Equal(scores.OrderByDescending(s => s), driver.Screens.AllScores.Jumbled.Take(2).Select(h => h.Score));
                Assert.All(driver.Screens.AllScores.Jumbled.Take(2), h => Assert.Equal(gamertag, h.Player));
                Assert.Equal(LanguageText.Player + "1", driver.Screens.AllScores.Jumbled[2].Player);

                driver.Choose(LanguageText.HighScores);
                JumbledHighScoresScreen highScores = driver.WaitFor<JumbledHighScoresScreen>();
                // The high-score screen's first line shows the larger of the two scores.
                Assert.StartsWith(gamertag + " - " + scores.Max() + "\n", GameDriver.Field<TextDrawing>(highScores, "textDrawing").DrawString);
            }
        }

        /// <summary>
        /// Each case adds a difficulty base to the seconds left, halved as an integer. Easy 10 +
        /// 180/2 = 100; Medium 15 + 120/2 = 75; Hard 61.9 becomes 61, half is 30, so 20 + 30 = 50;
        /// Hard with 0.5 seconds gives 20 + 0.
        /// </summary>
        [Theory]
        [InlineData(Enumerations.DifficultySetting.Easy, 180f, 100)]
        [InlineData(Enumerations.DifficultySetting.Medium, 120f, 75)]
        [InlineData(Enumerations.DifficultySetting.Hard, 61.9f, 50)]
        [InlineData(Enumerations.DifficultySetting.Hard, 0.5f, 20)]
        public void RightWordScoresByDifficultyPlusHalfTheSecondsLeftAndAWrongWordScoresZero(Enumerations.DifficultySetting difficulty, float secondsLeft, int expected)
        {
            // The two-player score screen must score the same way. The same letters in another
            // order, or nothing at all, score 0.
            Assert.Equal(expected, GameDriver.Field<int>(new JumbledScoreScreen("planet", "planet", difficulty, secondsLeft), "playerScore"));
            Assert.Equal(expected, GameDriver.Field<int>(new JumbledTwoPlayerScoreScreen("planet", "planet", difficulty, secondsLeft, PlayerIndex.Two, PlayerIndex.One), "playerScore"));
            Assert.Equal(0, GameDriver.Field<int>(new JumbledScoreScreen("planet", "plante", difficulty, secondsLeft), "playerScore"));
            Assert.Equal(0, GameDriver.Field<int>(new JumbledScoreScreen("planet", "", difficulty, secondsLeft), "playerScore"));
        }

        /// <summary>
        /// The table 10 8 5 3 keeps its four entries. A 7 lands at index 2, between 8 and 5, and an
        /// 11 goes first. An 8 goes below the old 8. A 3 goes below the old 3 and falls off the
        /// end, so the new entry is not found (-1).
        /// </summary>
        [Theory]
        [InlineData(7, "10 8 7 5", 2)]
        [InlineData(11, "11 10 8 5", 0)]
        [InlineData(8, "10 8 8 5", 2)]
        [InlineData(3, "10 8 5 3", -1)]
        public void NewScoreTakesItsPlaceBelowEqualScoresAndTheTableKeepsItsLength(int score, string expected, int place)
        {
            List<HighScore> table = new[] { 10, 8, 5, 3 }.Select(s => new HighScore { Player = "old", Score = s }).ToList();

            // AddNewScore takes the list by ref, and the assertions read table through that
            // reference after the call.
            SaveHighScores.AddNewScore(ref table, new HighScore { Player = "new", Score = score });

            Assert.Equal(expected, string.Join(" ", table.Select(h => h.Score)));
            Assert.Equal(place, table.FindIndex(h => h.Player == "new"));
        }

        [Fact]
        public void TwoSavesInOneRunAreBothKept()
        {
            // Points storage at a fresh temp folder through PUZZLEZ_STORAGE, then gets a device
            // for player one by running the storage selector's begin and end back to back.
            Environment.SetEnvironmentVariable("PUZZLEZ_STORAGE", Directory.CreateTempSubdirectory("puzzlez-tests").FullName);
            StorageDevice device = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null));
            // As at the start: defaults written, then read back.
            new AllTheScores(true).SaveData(device);
            AllTheScores scores = new AllTheScores();
            scores.Load(device);

            // Each pass reloads, inserts, marks the data as changed and saves, as two rounds in
            // one run would; the second save must not lose the first score.
            foreach (int score in new[] { 50, 60 })
            {
                scores.Load(device);
                List<HighScore> table = scores.Jumbled;
                SaveHighScores.AddNewScore(ref table, new HighScore { Player = "round", Score = score });
                scores.NeedsToSave = true;
                scores.SaveData(device);
            }

            AllTheScores saved = new AllTheScores();
            saved.Load(device);
            // 60 and 50 sit above the default top score of 10.
            Assert.Equal(new[] { 60, 50, 10 }, saved.Jumbled.Take(3).Select(h => h.Score));
        }
    }
}
