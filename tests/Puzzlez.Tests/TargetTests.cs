/*
 * Plays the Target word game through its screens with a GameDriver that presses pad buttons and
 * keys, waits for a given screen to appear and reads private fields by name, then checks the word
 * rules directly on WordHandler, SearchHelper and DictionaryHandler. Each round's grid varies, so
 * the screen tests read the round's own letters, target word and dictionary and pick real words
 * from them with TwoRealWords instead of using fixed answers. The rule tests use the fixed grid
 * "ondlcoing", whose tile at index 4 is 'c', and the scoring table loaded from TargetScoring.xml.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Puzzlez;
using Puzzlez.Localizations;
using Xunit;

namespace Puzzlez.Tests
{
    public class TargetTests
    {
        static List<Scores> TargetScoring()
        {
            // The path is relative, so it resolves against the test run's working directory, which
            // must hold the game's Content folder.
            return ControlConfigData.LoadScoring(@"Content\Assets\Config\TargetScoring.xml");
        }

        static List<LetterList> Grid(string letters)
        {
            // Builds one tile per character, in order, so for a nine-character string index 4 is
            // the tile these tests treat as the centre.
            return letters.Select(c => new LetterList { Letter = c.ToString() }).ToList();
        }

        /// <summary>
        /// Whether the word takes each of its letters from a tile of its own.
        /// </summary>
        static bool CanMake(string word, List<LetterList> grid)
        {
            // Removing from a copy of the letters uses up one tile per matched letter, and All
            // stops at the first letter that has no tile left. For "cool" on "ondlcoing" the two
            // o's take the two o tiles and the result is true, while "dolling" fails at its second
            // l.
            List<string> left = grid.Select(l => l.Letter).ToList();
            return word.All(c => left.Remove(c.ToString()));
        }

        /// <summary>
        /// Select Game, Target, Play, and the difficulty entry.
        /// </summary>
        static void ChooseDifficulty(GameDriver driver, string difficulty)
        {
            // Each Choose is followed by a WaitFor on the next screen, so the following choice is
            // made in that menu.
            driver.StartToMainMenu();
            driver.Choose(LanguageText.SelectGame);
            driver.WaitFor<ChooseGameMenuScreen>();
            driver.Choose(LanguageText.Target);
            driver.WaitFor<TargetMenuScreen>();
            driver.Choose(LanguageText.Play);
            driver.WaitFor<TargetDifficultyScreen>();
            // There is no wait after the difficulty, because in trial mode Medium and Hard open a
            // message box instead of a round; callers wait for whichever screen they expect.
            driver.Choose(difficulty);
        }

        static TargetGameScreen StartEasyRound(GameDriver driver)
        {
            ChooseDifficulty(driver, LanguageText.Easy);
            return driver.WaitFor<TargetGameScreen>();
        }

        static void Type(GameDriver driver, string word)
        {
            // The cast gives the right key for letters because the Keys values for A to Z equal
            // the upper-case character codes, so this holds only for letters.
            foreach (char c in word)
                driver.Key((Keys)char.ToUpperInvariant(c));
        }

        /// <summary>
        /// The grid's nine-letter word and the shortest other word with the centre letter.
        /// </summary>
        static string[] TwoRealWords(TargetGameScreen game)
        {
            List<LetterList> letters = GameDriver.Field<List<LetterList>>(game, "availableLetters");
            string theWord = GameDriver.Field<string>(game, "theWord");
            // The other word must differ from the nine-letter word, contain the letter of tile 4
            // and be makeable from the tiles; ordering by length picks the shortest, and First
            // throws if the dictionary holds no such word.
            string other = GameDriver.Field<List<string>>(game, "dictionary")
                .Where(w => w != theWord && w.Contains(letters[4].Letter) && CanMake(w, letters))
                .OrderBy(w => w.Length).First();
            return new[] { theWord, other };
        }

        static void EnterWord(GameDriver driver, string word)
        {
            Type(driver, word);
            // X submits the typed letters; the tests type the next word straight after, so they
            // rely on an accepted word leaving the current word empty.
            driver.Press(Buttons.X);
        }

        static string Message(GameDriver driver)
        {
            // Waits for the message box first, so the text is read only once the refusal has
            // opened it.
            return GameDriver.Field<string>(driver.WaitFor<MessageBoxScreen>(), "message");
        }

        #region Jobs, played through the screens

        [Fact]
        public void EasyRoundTakesLettersFromKeysAndPadAndListsAcceptedWordsWithTheirPoints()
        {
            using (GameDriver driver = new GameDriver())
            {
                TargetGameScreen game = StartEasyRound(driver);
                List<LetterList> letters = GameDriver.Field<List<LetterList>>(game, "availableLetters");
                // Nine tiles whose sorted letters equal the sorted target word, so the grid is
                // exactly an anagram of a dictionary word.
                Assert.Equal(9, letters.Count);
                Assert.Equal(GameDriver.Field<string>(game, "theWord").OrderBy(c => c), string.Concat(letters.Select(l => l.Letter)).OrderBy(c => c));
                Assert.Contains(GameDriver.Field<string>(game, "theWord"), GameDriver.Field<List<string>>(game, "dictionary"));

                // The stick and the D-pad move to the centre tile, A adds its letter, B and Delete remove.
                driver.Stick(1, 0);
                driver.Press(Buttons.DPadDown);
                driver.Press(Buttons.A);
                // The selector is now on tile 4, so one A adds just the centre letter.
                Assert.Equal(letters[4].Letter, GameDriver.Field<string>(game, "currentWord"));
                driver.Press(Buttons.B);
                // B removes the last letter, leaving the word empty again.
                Assert.Equal("", GameDriver.Field<string>(game, "currentWord"));
                driver.Press(Buttons.A);
                // After A adds the centre letter again, the Delete key removes it the same way B
                // does.
                driver.Key(Keys.Delete);
                Assert.Equal("", GameDriver.Field<string>(game, "currentWord"));

                string[] words = TwoRealWords(game);
                EnterWord(driver, words[0]);
                EnterWord(driver, words[1]);

                List<EnteredWLWord> entered = GameDriver.Field<List<EnteredWLWord>>(game, "enteredWordList");
                Assert.Equal(words, entered.Select(w => w.Word));
                // The nine-letter word scores 9 and the other its own length, one point per
                // letter.
                Assert.Equal(new[] { 9, words[1].Length }, entered.Select(w => w.Score));
                // The on-screen scrolling list holds the same words in the same order as the
                // entered list.
                Assert.Equal(words, GameDriver.Field<ScrollingList>(game, "scrollingWordList").TheList.Select(w => w.Word));

                // The timer ends the round.
                GameDriver.Field<Timer>(game, "gameTimer").CurrentTimerValue = 0;
                // With the timer at zero the round ends and the score screen follows.
                driver.WaitFor<TargetScoreScreen>();
            }
        }

        [Fact]
        public void ScoreScreenThenPossibleWordsScreenWhoseButtonsDoWhatItsHintsSay()
        {
            using (GameDriver driver = new GameDriver())
            {
                TargetGameScreen game = StartEasyRound(driver);
                List<LetterList> letters = GameDriver.Field<List<LetterList>>(game, "availableLetters");
                List<string> dictionary = GameDriver.Field<List<string>>(game, "dictionary");
                string[] words = TwoRealWords(game);
                EnterWord(driver, words[0]);
                EnterWord(driver, words[1]);
                // Y ends the round without waiting for the timer.
                driver.Press(Buttons.Y);

                TargetScoreScreen score = driver.WaitFor<TargetScoreScreen>();
                List<EnteredWLWord> scored = GameDriver.Field<List<EnteredWLWord>>(score, "enteredWordList");
                Assert.Equal(words, scored.Select(w => w.Word));
                Assert.All(scored, w => Assert.Equal(EnteredWLWord.WordStatus.Correct, w.Status));
                // 9 for the nine-letter word plus one point per letter of the other; with a
                // four-letter other word the total is 13.
                Assert.Equal(9 + words[1].Length, scored.Sum(w => w.Score));

                driver.Press(Buttons.X);
                TargetWordScreen possible = driver.WaitFor<TargetWordScreen>();
                ScrollingList list = GameDriver.Field<ScrollingList>(possible, "scrollingWordList");
                // The expected possible words are every dictionary word that contains the centre
                // letter and can be made from the tiles, in dictionary order, and the entered
                // words must be among them.
                string[] expected = dictionary.Where(w => w.Contains(letters[4].Letter) && CanMake(w, letters)).ToArray();
                Assert.Equal(expected, list.TheList.Select(w => w.Word));
                Assert.Subset(list.TheList.Select(w => w.Word).ToHashSet(), words.ToHashSet());
                // Each listed word scores its length, so the list total equals the sum of the word
                // lengths.
                Assert.Equal(expected.Sum(w => w.Length), list.TheList.Sum(w => w.Score));

                // The triggers page the list, when it is longer than a page.
                driver.Press(Buttons.RightTrigger);
                // The right trigger moves one page down but not past the last index: with
                // PageAmount 10 and MaxIndex 6 the index stops at 6, and with MaxIndex 25 it goes
                // to 10.
                Assert.Equal(Math.Min(list.PageAmount, list.MaxIndex), list.CurrentIndex);
                driver.Press(Buttons.LeftTrigger);
                // The left trigger pages back to the start.
                Assert.Equal(0, list.CurrentIndex);

                // A on the possible-words screen starts a new round.
                driver.Press(Buttons.A);
                TargetGameScreen again = driver.WaitFor<TargetGameScreen>();
                // The new round is a new game screen object, not the finished one reused.
                Assert.NotSame(game, again);

                driver.Press(Buttons.Y);
                driver.WaitFor<TargetScoreScreen>();
                driver.Press(Buttons.X);
                driver.WaitFor<TargetWordScreen>();
                // On the possible-words screen X leaves to the Target menu, while on the score
                // screen it opens the possible words.
                driver.Press(Buttons.X);
                driver.WaitFor<TargetMenuScreen>();
            }
        }

        [Fact]
        public void TrialShowsTheBoxForMediumAndHardAndRefusesAFifthLetterFromThePad()
        {
            using (GameDriver driver = new GameDriver())
            {
                ChooseDifficulty(driver, LanguageText.Medium);
                // In trial mode Medium opens the smaller box with the trial text followed by two
                // line breaks; A closes it and the difficulty menu is back.
                Assert.Equal(LanguageText.NotAvailInTrial + "\n\n", GameDriver.Field<string>(driver.WaitFor<SmallerMessageBoxScreen>(), "message"));
                driver.Press(Buttons.A);
                driver.WaitFor<TargetDifficultyScreen>();
                driver.Choose(LanguageText.Hard);
                driver.WaitFor<SmallerMessageBoxScreen>();
                driver.Press(Buttons.A);
                driver.WaitFor<TargetDifficultyScreen>();
                driver.Choose(LanguageText.Easy);
                TargetGameScreen game = driver.WaitFor<TargetGameScreen>();

                // Each A adds the tile under the selector and each move then steps to another
                // tile, so four different tiles are used and none is pressed twice.
                foreach (Buttons move in new[] { Buttons.DPadRight, Buttons.DPadRight, Buttons.DPadDown, Buttons.DPadDown })
                {
                    driver.Press(Buttons.A);
                    driver.Press(move);
                }
                Assert.Equal(4, GameDriver.Field<string>(game, "currentWord").Length);
                // This fifth A would make a five-letter word, which the trial refuses.
                driver.Press(Buttons.A);

                MessageBoxScreen buy = driver.WaitFor<MessageBoxScreen>();
                Assert.True(GameDriver.Field<bool>(buy, "drawTrial"));
                // Only the first 20 characters of the restriction text are compared, against the
                // message with its leading whitespace trimmed; the text must be at least 20
                // characters long or Substring throws.
                Assert.StartsWith(LanguageText.TrialWordLengthRestriction.Substring(0, 20), GameDriver.Field<string>(buy, "message").TrimStart());
                // The refused letter is not added to the current word.
                Assert.Equal(4, GameDriver.Field<string>(game, "currentWord").Length);
            }
        }

        [Fact]
        public void RulesHighScoresAndThePauseMenuWithItsQuitConfirmation()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                driver.Choose(LanguageText.SelectGame);
                driver.WaitFor<ChooseGameMenuScreen>();
                driver.Choose(LanguageText.Target);
                driver.WaitFor<TargetMenuScreen>();

                driver.Choose(LanguageText.Rules);
                driver.WaitFor<TargetRulesScreen>();
                // The first A shows the whole text, the second leaves.
                driver.Press(Buttons.A);
                driver.Press(Buttons.A);
                driver.WaitFor<TargetMenuScreen>();

                driver.Choose(LanguageText.HighScores);
                driver.WaitFor<TargetHighScoresScreen>();
                // The table holds ten entries even in trial mode.
                Assert.True(Guide.IsTrialMode);
                Assert.Equal(10, driver.Screens.AllScores.Target.Count);
                driver.Press(Buttons.B);
                driver.WaitFor<TargetMenuScreen>();

                driver.Choose(LanguageText.Play);
                driver.WaitFor<TargetDifficultyScreen>();
                driver.Choose(LanguageText.Easy);
                TargetGameScreen game = driver.WaitFor<TargetGameScreen>();

                driver.Press(Buttons.Start);
                TargetPauseMenuScreen pause = driver.WaitFor<TargetPauseMenuScreen>();
                // The Target pause menu lists these four entries in this order.
                Assert.Equal(new[] { LanguageText.ResumeGame, LanguageText.Rules, LanguageText.Options, LanguageText.QuitGame }, GameDriver.Entries(pause));
                driver.Choose(LanguageText.Rules);
                driver.WaitFor<TargetRulesScreen>();
                // B leaves rules opened from the pause menu and returns to the pause menu, not to
                // the Target menu.
                driver.Press(Buttons.B);
                driver.WaitFor<TargetPauseMenuScreen>();
                driver.Choose(LanguageText.Options);
                driver.WaitFor<OptionsMenuScreen>();
                driver.Press(Buttons.B);
                driver.WaitFor<TargetPauseMenuScreen>();
                driver.Choose(LanguageText.ResumeGame);
                // Resume returns to the same game screen object, so the round carries on.
                Assert.Same(game, driver.WaitFor<TargetGameScreen>());

                driver.Press(Buttons.Start);
                driver.WaitFor<TargetPauseMenuScreen>();
                driver.Choose(LanguageText.QuitGame);
                // Quitting asks first; the confirmation text ends with two line breaks.
                Assert.Equal(LanguageText.QuitGameConfirmation + "\n\n", Message(driver));
                // B cancels the quit and keeps the round.
                driver.Press(Buttons.B);
                driver.WaitFor<TargetPauseMenuScreen>();
                driver.Choose(LanguageText.QuitGame);
                driver.WaitFor<MessageBoxScreen>();
                driver.Press(Buttons.A);
                // A confirms, the game screen is removed from the stack and the Target menu is on
                // top.
                driver.WaitFor<TargetMenuScreen>();
                Assert.DoesNotContain(driver.Screens.GetScreens(), s => s is TargetGameScreen);
            }
        }

        [Fact]
        public void FullModeRoundTotalEntersTheTopTenUnderTheGamertagAndIsSaved()
        {
            using (GameDriver driver = new GameDriver(fullMode: true))
            {
                TargetGameScreen game = StartEasyRound(driver);
                string[] words = TwoRealWords(game);
                EnterWord(driver, words[0]);
                EnterWord(driver, words[1]);
                driver.Press(Buttons.Y);
                driver.WaitFor<TargetScoreScreen>();

                // 9 for the nine-letter word plus one point per letter of the second word, which
                // must be the top entry under the signed-in gamertag.
                int total = 9 + words[1].Length;
                string gamertag = Gamer.SignedInGamers[PlayerIndex.One].Gamertag;
                HighScore top = driver.Screens.AllScores.Target[0];
                Assert.Equal(gamertag, top.Player);
                Assert.Equal(total, top.Score);
                // The table stays at ten entries after the new score enters it.
                Assert.Equal(10, driver.Screens.AllScores.Target.Count);

                string saved = File.ReadAllText(Path.Combine(driver.StorageFolder, "Puzzlez", "PuzzlezHighScores.xml"));
                // The checks start at the first <Target> tag, so they cover that section and what
                // follows it; IndexOf returns -1 if the tag is missing and Substring then throws.
                string target = saved.Substring(saved.IndexOf("<Target>"));
                Assert.Contains("<Player>" + gamertag + "</Player>", target);
                Assert.Contains("<Score>" + total + "</Score>", target);
            }
        }

        #endregion

        #region Rules

        [Fact]
        public void WordsWithoutTheCentreLetterOrOfTheWrongLengthOrUsedAgainAreRefusedWithAMessage()
        {
            using (GameDriver driver = new GameDriver())
            {
                TargetGameScreen game = StartEasyRound(driver);
                List<LetterList> letters = GameDriver.Field<List<LetterList>>(game, "availableLetters");
                string centre = letters[4].Letter;
                string[] words = TwoRealWords(game);

                // Four letters from tiles that do not bear the centre letter make a word of valid
                // length lacking that letter, so the centre-letter rule is the one reported.
                EnterWord(driver, string.Concat(letters.Select(l => l.Letter).Where(l => l != centre).Take(4)));
                Assert.Contains("'" + centre + "' " + LanguageText.MustBeUsedInEachWord, Message(driver));
                driver.Press(Buttons.A);
                driver.WaitFor<TargetGameScreen>();
                // The refused letters stay in the current word, so four B presses clear them
                // before the next entry.
                for (int i = 0; i < 4; i++)
                    driver.Press(Buttons.B);

                // The centre letter and tile 0 make a two-letter word, below the minimum of 4, so
                // the length message with the bounds 4 and 9 appears.
                EnterWord(driver, centre + letters[0].Letter);
                Assert.StartsWith(LanguageText.TheWordMustBeBetween + " 4 " + LanguageText.And + " 9 ", Message(driver));
                driver.Press(Buttons.A);
                // Two B presses clear those two letters.
                driver.Press(Buttons.B);
                driver.Press(Buttons.B);

                EnterWord(driver, words[1]);
                // The same word a second time is refused as already used.
                EnterWord(driver, words[1]);
                Assert.Contains(words[1], Message(driver));
                Assert.Contains(LanguageText.HasAlreadyBeenUsed.Trim(), Message(driver));
                driver.Press(Buttons.A);

                // Only the single accepted word is kept.
                Assert.Equal(new[] { words[1] }, GameDriver.Field<List<EnteredWLWord>>(game, "enteredWordList").Select(w => w.Word));
            }
        }

        [Fact]
        public void AWordMayUseEachTileOnceAndOnlyTheGridsLetters()
        {
            WordHandler handler = new WordHandler();
            // The grid holds o twice, n twice, and d, l, c, i and g once each.
            List<LetterList> grid = Grid("ondlcoing");

            // "cooling" uses both o tiles, and "condoling" uses all nine tiles.
            Assert.True(handler.CheckWordValidity("cooling", grid, 4, 9));
            Assert.True(handler.CheckWordValidity("condoling", grid, 4, 9));
            // "clinic" needs two c's and two i's but the grid has one of each, and "dolling" needs
            // two l's.
            Assert.False(handler.CheckWordValidity("clinic", grid, 4, 9));
            Assert.False(handler.CheckWordValidity("dolling", grid, 4, 9));
            // "clown" needs a w, which no tile has, and "cog" is shorter than the minimum of 4.
            Assert.False(handler.CheckWordValidity("clown", grid, 4, 9));
            Assert.False(handler.CheckWordValidity("cog", grid, 4, 9));
        }

        [Fact]
        public void WordsNotInTheDictionaryAreFoundWrongAndScoreNothing()
        {
            List<string> dictionary = new DictionaryHandler().LoadWL(@"Content\Assets\Dictionaries\Compressed\WordList", DictionaryHandler.FileTypes.GZ);
            // The first and last entries of the loaded list check that both ends are found.
            Assert.True(SearchHelper.WordExists(dictionary[0], ref dictionary));
            Assert.True(SearchHelper.WordExists(dictionary[dictionary.Count - 1], ref dictionary));
            Assert.True(SearchHelper.WordExists("cooling", ref dictionary));
            // "ncoi" uses only grid letters but is not in the list.
            Assert.False(SearchHelper.WordExists("ncoi", ref dictionary));
            Assert.False(SearchHelper.WordExists("aaaa", ref dictionary));
            Assert.False(SearchHelper.WordExists("zzzzz", ref dictionary));

            List<EnteredWLWord> entered = new[] { "cooling", "ncoi" }.Select(w => new EnteredWLWord { Word = w }).ToList();
            WordHandler handler = new WordHandler();
            // The grid check with lengths 4 to 16 runs first, then the dictionary check, then
            // scoring with the Target table.
            entered = handler.CheckEnteredWordsWL(handler.CheckWordListValidity(entered, Grid("ondlcoing"), 4, 16), dictionary);
            entered = handler.DoScoring(entered, TargetScoring());

            Assert.Equal(new[] { EnteredWLWord.WordStatus.Correct, EnteredWLWord.WordStatus.Incorrect }, entered.Select(w => w.Status));
            // "cooling" scores 7, one per letter, and the wrong word scores 0.
            Assert.Equal(new[] { 7, 0 }, entered.Select(w => w.Score));
        }

        [Fact]
        public void ACorrectWordScoresOnePointPerLetter()
        {
            WordHandler handler = new WordHandler();
            List<Scores> scoring = TargetScoring();

            // Lengths 4 to 9 each score their length, and a wrong word scores 0 whatever its
            // length.
            for (int length = 4; length <= 9; length++)
            {
                EnteredWLWord word = new EnteredWLWord { Word = new string('a', length), Status = EnteredWLWord.WordStatus.Correct };
                Assert.Equal(length, handler.DoWordScoring(word, scoring).Score);
            }
            Assert.Equal(0, handler.DoWordScoring(new EnteredWLWord { Word = "abcde", Status = EnteredWLWord.WordStatus.Incorrect }, scoring).Score);
        }

        [Fact]
        public void PossibleWordsAreEveryDictionaryWordWithTheCentreLetterThatTheGridMakes()
        {
            List<string> dictionary = new DictionaryHandler().LoadWL(@"Content\Assets\Dictionaries\Compressed\WordList", DictionaryHandler.FileTypes.GZ);
            WordHandler handler = new WordHandler();

            // The centre letter "c" is the tile at index 4 of "ondlcoing".
            List<string> possible = handler.GetPossibleWordsWLTxt(dictionary, Grid("ondlcoing"), "c");

            // The 19 words come out in alphabetical order.
            Assert.Equal(new[] { "cling", "clod", "clog", "cloning", "coding", "coil", "coin", "cold", "colon", "condo",
                "condoling", "cooing", "cool", "cooling", "coon", "icon", "loci", "loco", "logic" }, possible);
            List<EnteredWLWord> scored = handler.DoScoring(possible.Select(w => new EnteredWLWord { Word = w, Status = EnteredWLWord.WordStatus.Correct }).ToList(), TargetScoring());
            // Ten four-letter words make 40, four five-letter words 20, two six-letter words 12,
            // two seven-letter words 14 and "condoling" 9, so 95 in all.
            Assert.Equal(95, scored.Sum(w => w.Score));
        }

        #endregion
    }
}
