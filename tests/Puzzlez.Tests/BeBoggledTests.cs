/*
 * Plays BeBoggled through a GameDriver by pressing virtual pad buttons and reading private screen
 * fields by reflection, and checks the word rules directly on WordHandler, SearchHelper and the
 * scoring config. The navigation helpers chain, with OpenBeBoggledMenu feeding OpenDifficulty and
 * that feeding StartEasyRound. Each step waits for the next screen to be active before pressing
 * again, because Choose works on whatever menu is on top. WordsOfLength ties a round to its own
 * possible-words list, and TypeWord and EnterWord turn a string into D-pad and A presses. Each
 * game test owns its GameDriver in a using block, so the game is disposed and full mode is reset
 * afterwards.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Puzzlez;
using Puzzlez.Localizations;
using Xunit;

namespace Puzzlez.Tests
{
    public class BeBoggledTests
    {
        #region Helpers

        /// <summary>
        /// From the title screen through Select Game, BeBoggled, Play and Easy to the round.
        /// </summary>
        static BeBoggledGameScreen StartEasyRound(GameDriver driver)
        {
            OpenDifficulty(driver);
            driver.Choose(LanguageText.Easy);
            // Returns the live round screen, so callers read its private fields while the round is
            // played.
            return driver.WaitFor<BeBoggledGameScreen>();
        }

        static void OpenDifficulty(GameDriver driver)
        {
            OpenBeBoggledMenu(driver);
            driver.Choose(LanguageText.Play);
            // Stops on the active difficulty screen, which the trial test needs so it can pick
            // Medium and Hard itself.
            driver.WaitFor<BeBoggledDifficultyScreen>();
        }

        static void OpenBeBoggledMenu(GameDriver driver)
        {
            // StartToMainMenu first waits for the title screen, so this works only on a driver
            // that has just started.
            driver.StartToMainMenu();
            driver.Choose(LanguageText.SelectGame);
            driver.WaitFor<ChooseGameMenuScreen>();
            driver.Choose(LanguageText.BeBoggled);
            driver.WaitFor<BeBoggledMenuScreen>();
        }

        /// <summary>
        /// Waits for the round's possible-words task, and returns the words of that length the
        /// letters make. While the letters make fewer than count of them (rare), the round is
        /// played again through the score and possible-words screens.
        /// </summary>
        static List<string> WordsOfLength(GameDriver driver, ref BeBoggledGameScreen game, int length, int count)
        {
            // Each retry deals a new round, so game is passed by ref and replaced; callers must
            // type into the updated screen. For example, with length 4 and count 2, a deal that
            // makes only one four-letter word is replayed.
            while (true)
            {
                WaitForPossibleWords(driver);
                // Filters on exact length, so the returned words can be split at fixed positions,
                // as the callers do with Substring(0, 3).
                List<string> words = driver.Screens.PossibleWords.Select(w => w.Word).Where(w => w.Length == length).ToList();
                if (words.Count >= count)
                    return words;
                // Y ends the round on the score screen, X moves on to the possible-words screen,
                // and A there starts a new round.
                driver.Press(Buttons.Y);
                driver.WaitFor<BeBoggledScoreScreen>();
                driver.Press(Buttons.X);
                driver.WaitFor<BeBoggledWordScreen>();
                driver.Press(Buttons.A);
                game = driver.WaitFor<BeBoggledGameScreen>();
            }
        }

        static void WaitForPossibleWords(GameDriver driver)
        {
            // Polls one frame at a time for up to 600 frames and stops as soon as the list is
            // loaded; the assert then fails the test instead of reading a list that is still being
            // built.
            for (int i = 0; i < 600 && !driver.Screens.PossibleWordsLoaded; i++)
                driver.Frames(1);
            Assert.True(driver.Screens.PossibleWordsLoaded);
        }

        /// <summary>
        /// Steers the selector to each letter with the D-pad and adds it with A.
        /// </summary>
        static void TypeWord(GameDriver driver, BeBoggledGameScreen game, string word)
        {
            // Holds the screen's own list, so the IsUsed flags seen in the loop change as each
            // letter is added.
            List<LetterList> letters = GameDriver.Field<List<LetterList>>(game, "availableLetters");
            foreach (char c in word)
            {
                // Takes the first tile with that letter that is still unused, so a letter that
                // appears twice in the word uses two different tiles.
                int index = letters.FindIndex(l => l.Letter == c.ToString() && !l.IsUsed);
                Assert.True(index >= 0, c + " is not among the letters left");
                // Moves one tile per press and reads the index after each press, so no press count
                // has to be worked out in advance.
                while (GameDriver.Field<int>(game, "currentTileIndex") != index)
                    driver.Press(Buttons.DPadRight);
                driver.Press(Buttons.A);
            }
        }

        static void EnterWord(GameDriver driver, BeBoggledGameScreen game, string word)
        {
            TypeWord(driver, game, word);
            // X submits the letters typed so far as one word.
            driver.Press(Buttons.X);
        }

        static List<EnteredWLWord> EnteredWords(BeBoggledGameScreen game)
        {
            return GameDriver.Field<List<EnteredWLWord>>(game, "enteredWordList");
        }

        static int CalculateScore(GameScreen screen)
        {
            // Calls the screen's private instance CalculateScore with no arguments and unboxes its
            // int; it is used on both the score screen and the possible-words screen.
            return (int)screen.GetType().GetMethod("CalculateScore", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(screen, null);
        }

        static string Message(GameScreen box)
        {
            // The exact message text, including the trailing blank lines, is what the tests
            // compare.
            return GameDriver.Field<string>(box, "message");
        }

        static List<LetterList> Letters(string letters)
        {
            // Each character becomes its own tile, so a repeated letter gives separate tiles, as
            // in "readbbeyxxxxxxxa".
            return letters.Select(c => new LetterList { Letter = c.ToString() }).ToList();
        }

        static List<Scores> Scoring()
        {
            // The path is relative, so it resolves against the test run's working folder.
            return ControlConfigData.LoadScoring(@"Content\Assets\Config\BeBoggledScoring.xml");
        }

        #endregion

        #region Jobs

        [Fact]
        public void EasyRoundDealsSixteenLettersTakesWordsFromThePadAndEndsWithTheTimer()
        {
            using (GameDriver driver = new GameDriver())
            {
                BeBoggledGameScreen game = StartEasyRound(driver);
                // Every dealt letter must come from the letter-frequency table.
                List<string> alphabet = LetterFrequencyType.LoadLetters(@"Content\Assets\Config\LetterFrequencies.xml").Select(l => l.Letter).ToList();
                List<LetterList> letters = GameDriver.Field<List<LetterList>>(game, "availableLetters");
                Assert.Equal(16, letters.Count);
                Assert.All(letters, l => Assert.Contains(l.Letter, alphabet));

                string word = WordsOfLength(driver, ref game, 4, 1)[0];
                // A stray letter, taken back with B.
                TypeWord(driver, game, word.Substring(0, 3));
                driver.Press(Buttons.A);
                Assert.Equal(4, GameDriver.Field<string>(game, "currentWord").Length);
                driver.Press(Buttons.B);
                Assert.Equal(word.Substring(0, 3), GameDriver.Field<string>(game, "currentWord"));
                TypeWord(driver, game, word.Substring(3));
                driver.Press(Buttons.X);

                EnteredWLWord entered = Assert.Single(EnteredWords(game));
                Assert.Equal(word, entered.Word);
                Assert.Equal(EnteredWLWord.WordStatus.Correct, entered.Status);
                // One point per letter, so a four-letter word scores 4.
                Assert.Equal(4, entered.Score);
                // The on-screen scrolling list must be the same list instance as enteredWordList,
                // so new entries show without being copied in.
                Assert.Same(EnteredWords(game), GameDriver.Field<ScrollingList>(game, "scrollingWordList").TheList);

                // Setting the timer almost to zero ends the round within a few frames, without
                // waiting out the clock.
                GameDriver.Field<Timer>(game, "gameTimer").CurrentTimerValue = 0.05f;
                BeBoggledScoreScreen score = driver.WaitFor<BeBoggledScoreScreen>();
                // The score screen receives the words entered during the round.
                Assert.Equal(word, Assert.Single(GameDriver.Field<List<EnteredWLWord>>(score, "enteredWordList")).Word);
            }
        }

        [Fact]
        public void ScoreScreenListsTheWordsWithTheirPointsAndTotalAndXShowsThePossibleWords()
        {
            using (GameDriver driver = new GameDriver())
            {
                BeBoggledGameScreen game = StartEasyRound(driver);
                List<string> words = WordsOfLength(driver, ref game, 4, 2);
                List<LetterList> letters = GameDriver.Field<List<LetterList>>(game, "availableLetters");
                // The local copy exists because WordExists takes the list by ref.
                List<string> dictionary = driver.Screens.Dictionary;
                // Four tiles side by side that spell no word.
                string nonWord = Enumerable.Range(0, 13).Select(i => string.Concat(letters.Skip(i).Take(4).Select(l => l.Letter)))
                    .First(w => !SearchHelper.WordExists(w, ref dictionary));

                EnterWord(driver, game, words[0]);
                EnterWord(driver, game, nonWord);
                EnterWord(driver, game, words[1]);
                driver.Press(Buttons.Y);

                BeBoggledScoreScreen score = driver.WaitFor<BeBoggledScoreScreen>();
                List<EnteredWLWord> listed = GameDriver.Field<ScrollingList>(score, "scrollingWordList").TheList;
                Assert.Equal(new[] { words[0], nonWord, words[1] }, listed.Select(w => w.Word));
                // The non-word is listed in entry order but scores 0.
                Assert.Equal(new[] { 4, 0, 4 }, listed.Select(w => w.Score));
                // The total is 4 + 0 + 4 = 8.
                Assert.Equal(8, CalculateScore(score));

                driver.Press(Buttons.X);
                driver.WaitFor<BeBoggledWordScreen>();
            }
        }

        [Fact]
        public void PossibleWordsScreenListsEveryWordWithTheMaximumScoreThenAPlaysAgainAndXReturnsToTheMenu()
        {
            using (GameDriver driver = new GameDriver())
            {
                StartEasyRound(driver);
                // At once, so the game screen is unloaded (and kills its thread) while the
                // possible-words task may still run.
                driver.Press(Buttons.Y);
                driver.WaitFor<BeBoggledScoreScreen>();
                driver.Press(Buttons.X);

                BeBoggledWordScreen words = driver.WaitFor<BeBoggledWordScreen>();
                List<EnteredWLWord> listed = GameDriver.Field<ScrollingList>(words, "scrollingWordList").TheList;
                Assert.NotEmpty(listed);
                // Every possible word is scored at its own length.
                Assert.All(listed, w => Assert.Equal(w.Word.Length, w.Score));
                // The maximum is the sum of the lengths; for example, "seat" and "computed" would
                // give 4 + 8 = 12.
                Assert.Equal(listed.Sum(w => w.Word.Length), CalculateScore(words));

                driver.Press(Buttons.A);
                BeBoggledGameScreen again = driver.WaitFor<BeBoggledGameScreen>();
                // A replay starts with no entered words.
                Assert.Empty(EnteredWords(again));
                // Y, X and then X a second time return from a finished round to the BeBoggled
                // menu.
                driver.Press(Buttons.Y);
                driver.WaitFor<BeBoggledScoreScreen>();
                driver.Press(Buttons.X);
                driver.WaitFor<BeBoggledWordScreen>();
                driver.Press(Buttons.X);
                driver.WaitFor<BeBoggledMenuScreen>();
            }
        }

        [Fact]
        public void TrialRefusesMediumHardAndAFifthLetterWhoseBuyChoiceCannotBuy()
        {
            using (GameDriver driver = new GameDriver())
            {
                OpenDifficulty(driver);
                // Both harder levels are refused in trial mode, each returning to the difficulty
                // screen after A.
                foreach (string difficulty in new[] { LanguageText.Medium, LanguageText.Hard })
                {
                    driver.Choose(difficulty);
                    Assert.Equal(LanguageText.NotAvailInTrial + "\n\n", Message(driver.WaitFor<SmallerMessageBoxScreen>()));
                    driver.Press(Buttons.A);
                    driver.WaitFor<BeBoggledDifficultyScreen>();
                }

                driver.Choose(LanguageText.Easy);
                BeBoggledGameScreen game = driver.WaitFor<BeBoggledGameScreen>();
                // Five presses of A add only four letters, because the trial caps words at four.
                for (int i = 0; i < 5; i++)
                    driver.Press(Buttons.A);
                Assert.Equal(4, GameDriver.Field<string>(game, "currentWord").Length);
                // The message is wrapped at 75 columns before the blank lines are added.
                Assert.Equal(Text.WrapUsingEsc(LanguageText.TrialWordLengthRestriction, 75) + "\n\n", Message(driver.WaitFor<MessageBoxScreen>()));

                // X from the trial message offers a purchase, which is refused with the signed-in
                // gamertag in the message.
                driver.Press(Buttons.X);
                Assert.Equal(Text.WrapUsingEsc(string.Format(LanguageText.PlayerCannotBuy, Gamer.SignedInGamers[PlayerIndex.One].Gamertag), 75) + "\n\n",
                    Message(driver.WaitFor<MessageBoxScreen>()));
                driver.Press(Buttons.A);
                // Dismissing the message returns to the same round, not a new one.
                Assert.Same(game, driver.WaitFor<BeBoggledGameScreen>());
            }
        }

        [Fact]
        public void RulesListTheScoringAndHighScoresListTheTopTen()
        {
            using (GameDriver driver = new GameDriver())
            {
                OpenBeBoggledMenu(driver);
                driver.Choose(LanguageText.Rules);
                BeBoggledRulesScreen rules = driver.WaitFor<BeBoggledRulesScreen>();
                // Runs two frames so that DrawString holds the rules text before it is read.
                driver.Frames(2);
                string rulesText = GameDriver.Field<TextDrawing>(rules, "textDrawing").DrawString;
                Assert.Contains(LanguageText.ScoringIsAsFollows + "\n", rulesText);
                // The point value is checked as "1" per letter.
                Assert.Contains(string.Format(LanguageText.PointsPerLetter, "1"), rulesText);
                // A skips the typing, a second A goes back.
                driver.Press(Buttons.A);
                driver.Press(Buttons.A);
                driver.WaitFor<BeBoggledMenuScreen>();

                driver.Choose(LanguageText.HighScores);
                BeBoggledHighScoresScreen highScores = driver.WaitFor<BeBoggledHighScoresScreen>();
                driver.Frames(2);
                // TrimEnd drops the final newline, so Split leaves no empty last line.
                string[] lines = GameDriver.Field<TextDrawing>(highScores, "textDrawing").DrawString.TrimEnd('\n').Split('\n');
                // Each line reads "player - score", in the order of the stored BeBoggled scores.
                Assert.Equal(driver.Screens.AllScores.BeBoggled.Select(s => s.Player + " - " + s.Score), lines);
                Assert.Equal(10, lines.Length);
                // The driver was created without full mode, so these scores are shown in trial
                // mode.
                Assert.True(Guide.IsTrialMode);
                driver.Press(Buttons.A);
                driver.Press(Buttons.A);
                driver.WaitFor<BeBoggledMenuScreen>();
            }
        }

        [Fact]
        public void PauseMenuResumesShowsRulesAndOptionsAndQuitsAfterConfirmation()
        {
            using (GameDriver driver = new GameDriver())
            {
                BeBoggledGameScreen game = StartEasyRound(driver);
                driver.Press(Buttons.Start);
                BeBoggledPauseMenuScreen pause = driver.WaitFor<BeBoggledPauseMenuScreen>();
                // The pause menu entries must appear in exactly this order.
                Assert.Equal(new[] { LanguageText.ResumeGame, LanguageText.Rules, LanguageText.Options, LanguageText.QuitGame }, GameDriver.Entries(pause));

                driver.Choose(LanguageText.Rules);
                driver.WaitFor<BeBoggledRulesScreen>();
                // As with the rules screen in the main menu, the first A skips the typing and the
                // second A goes back.
                driver.Press(Buttons.A);
                driver.Press(Buttons.A);
                driver.WaitFor<BeBoggledPauseMenuScreen>();

                driver.Choose(LanguageText.Options);
                driver.WaitFor<OptionsMenuScreen>();
                // B backs out of options to the pause menu.
                driver.Press(Buttons.B);
                driver.WaitFor<BeBoggledPauseMenuScreen>();

                driver.Choose(LanguageText.ResumeGame);
                // Resuming returns to the same round screen.
                Assert.Same(game, driver.WaitFor<BeBoggledGameScreen>());

                driver.Press(Buttons.Start);
                driver.WaitFor<BeBoggledPauseMenuScreen>();
                driver.Choose(LanguageText.QuitGame);
                Assert.Equal(LanguageText.QuitGameConfirmation + "\n\n", Message(driver.WaitFor<MessageBoxScreen>()));
                driver.Press(Buttons.A);
                driver.WaitFor<BeBoggledMenuScreen>();
                // Quitting removes the round screen from the manager, not only from the top.
                Assert.DoesNotContain(driver.Screens.GetScreens(), s => s is BeBoggledGameScreen);
            }
        }

        [Fact]
        public void FullModeRoundTotalEntersTheTopTenUnderTheGamertagAndIsSaved()
        {
            // fullMode clears the trial flag; Dispose sets trial mode again.
            using (GameDriver driver = new GameDriver(fullMode: true))
            {
                BeBoggledGameScreen game = StartEasyRound(driver);
                WaitForPossibleWords(driver);
                // The longest word: full mode has no four-letter cap.
                string word = driver.Screens.PossibleWords.Select(w => w.Word).OrderByDescending(w => w.Length).First();
                EnterWord(driver, game, word);
                Assert.Equal(word.Length, Assert.Single(EnteredWords(game)).Score);
                driver.Press(Buttons.Y);
                driver.WaitFor<BeBoggledScoreScreen>();

                string gamertag = Gamer.SignedInGamers[PlayerIndex.One].Gamertag;
                // The round total joins the top-ten table, which stays at ten entries.
                Assert.Contains(driver.Screens.AllScores.BeBoggled, s => s.Player == gamertag && s.Score == word.Length);
                Assert.Equal(10, driver.Screens.AllScores.BeBoggled.Count);
                // Reads the high-score file from this driver's own storage folder to confirm that
                // the score was saved, not only held in memory.
                using (FileStream stream = File.OpenRead(Path.Combine(driver.StorageFolder, "Puzzlez", "PuzzlezHighScores.xml")))
                {
                    AllTheScores saved = (AllTheScores)new XmlSerializer(typeof(AllTheScores)).Deserialize(stream);
                    Assert.Contains(saved.BeBoggled, s => s.Player == gamertag && s.Score == word.Length);
                }
            }
        }

        #endregion

        #region Rules

        [Fact]
        public void AWordMustBeMadeOfTheLettersFourToSixteenLongAndInTheDictionary()
        {
            WordHandler handler = new WordHandler();
            // Sixteen different letters, each usable once.
            List<LetterList> letters = Letters("seatrpoinlmdcuge");

            // The bounds 4 and 16 are inclusive; the third check uses all sixteen tiles.
            Assert.True(handler.CheckWordValidity("seat", letters, 4, 16));
            Assert.True(handler.CheckWordValidity("computed", letters, 4, 16));
            Assert.True(handler.CheckWordValidity("seatrpoinlmdcuge", letters, 4, 16));
            Assert.False(handler.CheckWordValidity("seats", letters, 4, 16));   // one s only
            Assert.False(handler.CheckWordValidity("bake", letters, 4, 16));    // no b or k
            Assert.False(handler.CheckWordValidity("sea", letters, 4, 16));     // too short

            // Loads the compressed game word list from disk.
            List<string> dictionary = new DictionaryHandler().LoadWL(@"Content\Assets\Dictionaries\Compressed\WordList", DictionaryHandler.FileTypes.GZ);
            Assert.True(SearchHelper.WordExists("seat", ref dictionary));
            // The first and last words test both ends of the search.
            Assert.True(SearchHelper.WordExists(dictionary[0], ref dictionary));
            Assert.True(SearchHelper.WordExists(dictionary[dictionary.Count - 1], ref dictionary));
            // Rearranged letters of a real word are not accepted.
            Assert.False(SearchHelper.WordExists("tsea", ref dictionary));
            Assert.False(SearchHelper.WordExists("zzzzz", ref dictionary));
        }

        [Fact]
        public void ARepeatedWordAndAShortOneAreRefusedWithAMessage()
        {
            using (GameDriver driver = new GameDriver())
            {
                BeBoggledGameScreen game = StartEasyRound(driver);
                string word = WordsOfLength(driver, ref game, 4, 1)[0];

                TypeWord(driver, game, word.Substring(0, 3));
                // X with only three letters shows the length rule, quoting the bounds 4 and 16.
                driver.Press(Buttons.X);
                Assert.Equal(LanguageText.TheWordMustBeBetween + " 4 " + LanguageText.And + " 16 " + LanguageText.LettersLong + "\n\n",
                    Message(driver.WaitFor<MessageBoxScreen>()));
                driver.Press(Buttons.A);
                driver.WaitFor<BeBoggledGameScreen>();
                // Nothing is entered, yet the three typed letters stay, so the rest of the word
                // completes them.
                Assert.Empty(EnteredWords(game));

                TypeWord(driver, game, word.Substring(3));
                driver.Press(Buttons.X);
                // Entering the same word again shows the already-used message and adds nothing.
                EnterWord(driver, game, word);
                Assert.Equal(Text.WrapUsingEsc(LanguageText.TheWord + word + LanguageText.HasAlreadyBeenUsed, 75) + "\n\n",
                    Message(driver.WaitFor<MessageBoxScreen>()));
                Assert.Single(EnteredWords(game));
            }
        }

        [Fact]
        public void ScoringGivesAPointPerLetterAndNothingForAWrongWord()
        {
            // Range(4, 13) gives correct words of lengths 4 to 16.
            List<EnteredWLWord> words = Enumerable.Range(4, 13)
                .Select(n => new EnteredWLWord { Word = new string('a', n), Status = EnteredWLWord.WordStatus.Correct }).ToList();
            // A word marked incorrect must score 0 whatever its length.
            words.Add(new EnteredWLWord { Word = "abcde", Status = EnteredWLWord.WordStatus.Incorrect });

            new WordHandler().DoScoring(words, Scoring());

            // The expected scores are 4 through 16, then 0.
            Assert.Equal(Enumerable.Range(4, 13).Append(0), words.Select(w => w.Score));
            Assert.All(words, w => Assert.True(w.ScoreCalculated));
        }

        [Fact]
        public void PossibleWordsAreExactlyTheDictionaryWordsTheLettersMake()
        {
            List<string> dictionary = new List<string> { "abbey", "babe", "bead", "bred", "deaf", "dread", "read", "reader", "tread" };
            // The letters give a two, b two, e two, d one, r one and y one, with seven x tiles as
            // filler.
            List<LetterList> letters = Letters("readbbeyxxxxxxxa");

            // The third argument is passed as an empty string.
            List<string> possible = new WordHandler().GetPossibleWordsWLTxt(dictionary, letters, "");

            // Not "dread" (one d), "deaf" (no f), "reader" (one r) or "tread" (no t).
            Assert.Equal(new[] { "abbey", "babe", "bead", "bred", "read" }, possible);
        }

        #endregion
    }
}
