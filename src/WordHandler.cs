/*
 * Word-game helpers that work on two dictionary forms: DictionaryData entries carrying
 * definitions, and plain string word lists used by the WL variants. To test whether a word can be
 * built, the methods remove one matching character from a copy of the word for each available
 * letter, and the word qualifies when nothing is left. Entered list words move through states:
 * CheckWordListValidity marks each one Ignored, Incorrect or Unknown, CheckEnteredWordsWL turns
 * Unknown into Correct or Incorrect, and DoScoring or DoWordScoring then assign points by status
 * and length. The class also picks random words, lists definitions, wraps text for a SpriteFont
 * and jumbles letters.
 */
namespace Puzzlez
{
    using System.Collections.Generic;
    using System.Text;
    using Microsoft.Xna.Framework.Graphics;

    using System;
    using System.Linq;

    public class WordHandler
    {
        /// <summary>
        /// 32, 65 and 90 are the character codes of space, 'A' and 'Z'. GetRandomWord uses them to
        /// find characters outside A–Z in an upper-cased word.
        /// </summary>
        private const int asciiSpace = 32;
        private const int minAsciiNoUpper = 65;
        private const int maxAsciiNoUpper = 90;

        /// <summary>
        /// Collects every definition whose Word equals theWord exactly (case-sensitive) and numbers
        /// them from 1. If nothing matches, only the header line is returned.
        /// </summary>
        public string GetAllDefinitions(List<DictionaryData> dictionary, string theWord)
        {
            string allDefinitions = "";
            int i = 1;
            allDefinitions += "Definitions for " + theWord + ":\n";

            foreach (DictionaryData d in dictionary)
            {
                if (d.Word == theWord)
                {
                    allDefinitions += i + ". " + d.Definition + "\n";
                    i++;
                }
            }

            return allDefinitions;
        }

        public string WrapText(SpriteFont spriteFont,
            string text,
            float maxLineWidth,
            float maxTextHeight)
        {
            // Words are split on spaces only, so a newline inside the text stays attached to its
            // word.
            var words = text.Split(' ');
            var sb = new StringBuilder();
            float lineWidth = 0;
            float lineHeight = 0;
            var spaceWidth = spriteFont.MeasureString(" ").X;
            // lineHeight starts at one line's height, so the first line already counts against
            // maxTextHeight.
            lineHeight = spriteFont.MeasureString(" ").Y;

            foreach (var word in words)
            {
                var size = spriteFont.MeasureString(word);

                // A word fits when the current width plus its width stays under maxLineWidth. It
                // is then appended with a trailing space, and the space's width is counted as
                // well.
                if (lineWidth + size.X < maxLineWidth)
                {
                    sb.Append(word + " ");
                    lineWidth += size.X + spaceWidth;
                    // A word containing "\n" already breaks the line in the output, so the width
                    // resets and one more line height is counted.
                    if (word.Contains("\n"))
                    {
                        lineWidth = 0;
                        lineHeight += spriteFont.MeasureString(" ").Y;
                    }
                }
                else
                {
                    // A word that would start a line beyond maxTextHeight stops the loop, and
                    // every remaining word is dropped. With a line height of 20 and maxTextHeight
                    // 50, the second line passes (20 + 20 = 40 < 50), but a third fails (40 + 20 =
                    // 60), so at most two lines are returned.
                    if (lineHeight + size.Y < maxTextHeight)
                    {
                        sb.Append("\n" + word + " ");
                        lineWidth = size.X + spaceWidth;
                        lineHeight += size.Y;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the dictionary words that contain requiredLetter, or any word when
        /// requiredLetter is empty, and that can be spelled from availableLetters with each letter
        /// used at most once.
        /// </summary>
        public List<EnteredDictWord> GetPossibleWords(List<DictionaryData> dictionary,
            List<LetterList> availableLetters, string requiredLetter)
        {
            List<EnteredDictWord> possibleWords = new List<EnteredDictWord>();
            EnteredDictWord singleWord;

            foreach (DictionaryData word in dictionary)
            {
                string tmp = word.Word;
                if (tmp.Contains(requiredLetter) || requiredLetter == "")
                {
                    foreach (LetterList l in availableLetters)
                    {
                        string letter = l.Letter;
                        if (tmp.Contains(letter) == true)
                        {
                            // Each available letter removes only its first occurrence. For "tree"
                            // with letters t, r, e, x, the copy goes "ree", "ee", "e", and x finds
                            // nothing, so "e" remains and the word is rejected. A second e would
                            // empty it.
                            tmp = tmp.Remove(tmp.IndexOf(letter), 1);
                        }
                    }

                    // Only a fully consumed word qualifies. Leftover available letters do not
                    // matter.
                    if (tmp.Length == 0)
                    {
                        bool alreadyListed = false;
                        // Results are checked by a linear scan, so a word that appears several
                        // times in the dictionary is listed once, with the definition of its first
                        // entry.
                        foreach (EnteredDictWord word2 in possibleWords)
                        {
                            if (word2.Word == word.Word)
                            {
                                alreadyListed = true;
                            }
                        }

                        if (alreadyListed == false)
                        {
                            singleWord = new EnteredDictWord();
                            singleWord.Word = word.Word;
                            singleWord.Definition = word.Definition;
                            singleWord.Status = EnteredDictWord.WordStatus.Correct;
                            possibleWords.Add(singleWord);
                        }
                    }
                }
            }

            return possibleWords;
        }

        /// <summary>
        /// Applies the same spelling test to a plain word list and returns each match as an
        /// EnteredWLWord already marked Correct.
        /// </summary>
        public List<EnteredWLWord> GetPossibleWordsWL(List<string> dictionary,
            List<LetterList> availableLetters, string requiredLetter)
        {
            List<EnteredWLWord> possibleWords = new List<EnteredWLWord>();
            EnteredWLWord singleWord;

            foreach (string word in dictionary)
            {
                string tmp = word;
                if (tmp.Contains(requiredLetter) || requiredLetter == "")
                {
                    foreach (LetterList l in availableLetters)
                    {
                        string letter = l.Letter;
                        if (tmp.Contains(letter) == true)
                        {
                            tmp = tmp.Remove(tmp.IndexOf(letter), 1);
                        }
                    }

                    if (tmp.Length == 0)
                    {
                        bool alreadyListed = false;
                        foreach (EnteredWLWord word2 in possibleWords)
                        {
                            if (word2.Word == word)
                            {
                                alreadyListed = true;
                            }
                        }

                        if (alreadyListed == false)
                        {
                            singleWord = new EnteredWLWord();
                            singleWord.Word = word;
                            singleWord.Status = EnteredWLWord.WordStatus.Correct;
                            possibleWords.Add(singleWord);
                        }
                    }
                }
            }

            return possibleWords;
        }

        /// <summary>
        /// Applies the same spelling test and duplicate check, but returns the matching strings
        /// themselves.
        /// </summary>
        public List<string> GetPossibleWordsWLTxt(List<string> dictionary,
            List<LetterList> availableLetters, string requiredLetter)
        {
            List<string> possibleWords = new List<string>();

            foreach (string word in dictionary)
            {
                string tmp = word;
                if (tmp.Contains(requiredLetter) || requiredLetter == "")
                {
                    foreach (LetterList l in availableLetters)
                    {
                        string letter = l.Letter;
                        if (tmp.Contains(letter) == true)
                        {
                            tmp = tmp.Remove(tmp.IndexOf(letter), 1);
                        }
                    }

                    if (tmp.Length == 0)
                    {
                        bool alreadyListed = false;
                        foreach (string word2 in possibleWords)
                        {
                            if (word2 == word)
                            {
                                alreadyListed = true;
                            }
                        }

                        if (alreadyListed == false)
                        {
                            possibleWords.Add(word);
                        }
                    }
                }
            }

            return possibleWords;
        }

        /// <summary>
        /// The dictionary must hold at least one word of wordLength, because the loop only ends
        /// once such a word is drawn.
        /// </summary>
        public DictionaryData GetRandomWordByLength(List<DictionaryData> dictionary, int wordLength)
        {
            Random rnd = new Random();
            DictionaryData d = new DictionaryData();
            int i = rnd.Next(0, dictionary.Count);
            d = dictionary[i];

            while (d.Word.Length != wordLength)
            {
                rnd = new Random();
                d = new DictionaryData();
                i = rnd.Next(0, dictionary.Count);
                d = dictionary[i];
            }

            return d;
        }

        /// <summary>
        /// Same draw-until-match rule as GetRandomWordByLength, reusing one Random for every draw.
        /// </summary>
        public string GetRandomWordByLengthWL(List<string> dictionary, int wordLength)
        {
            Random rnd = new Random();
            string d;
            int i = rnd.Next(0, dictionary.Count);
            d = dictionary[i];

            while (d.Length != wordLength)
            {
                i = rnd.Next(0, dictionary.Count);
                d = dictionary[i];
            }

            return d;
        }

        public DictionaryData GetRandomWord(List<DictionaryData> dictionary,
            bool toUpperCase, bool filterOutNonAtoZ)
        {
            Random rnd = new Random();
            DictionaryData d = new DictionaryData();
            int i = 0;
            bool found = false;

            // When filterOutNonAtoZ is false, the first drawn index is accepted. Otherwise,
            // drawing repeats until a word has no counted characters.
            while (found == false)
            {
                i = rnd.Next(0, dictionary.Count);
                int count = 0;
                foreach (char c in dictionary[i].Word.ToUpper())
                {
                    // Characters of the upper-cased word outside 'A'–'Z' are counted, except
                    // spaces. "ice-cream" counts one for '-' and is rejected when filtering, while
                    // "ice cream" counts zero.
                    if (Convert.ToInt32(c) > maxAsciiNoUpper || Convert.ToInt32(c) < minAsciiNoUpper)
                    {
                        if (Convert.ToInt32(c) != asciiSpace)
                        {
                            count++;
                        }
                    }
                }

                if (count == 0 || !filterOutNonAtoZ)
                {
                    found = true;
                }
            }

            d = dictionary[i];
            if (toUpperCase == true)
            {
                d.Definition = d.Definition.ToUpper();
                d.Word = d.Word.ToUpper();
            }

            return d;
        }

        /// <summary>
        /// Only used for all together, definition to answer.
        /// </summary>
        /// <param name="enteredWords"></param>
        /// <param name="dictionary"></param>
        /// <returns></returns>
        public List<EnteredDictWord> CheckEnteredWords(List<EnteredDictWord> enteredWords,
            List<DictionaryData> dictionary)
        {
            // Only entries still Unknown are compared. A match sets the entry to Correct and
            // copies the definition, so later dictionary entries with the same word leave it alone
            // and the first definition wins.
            foreach (DictionaryData d in dictionary)
            {
                foreach (EnteredDictWord enteredWord in enteredWords)
                {
                    if (enteredWord.Status == EnteredDictWord.WordStatus.Unknown)
                    {
                        if (d.Word == enteredWord.Word)
                        {
                            enteredWord.Status = EnteredDictWord.WordStatus.Correct;
                            enteredWord.Definition = d.Definition;
                        }
                    }
                }
            }

            // Every entry still Unknown after the dictionary pass becomes Incorrect. Entries that
            // came in with another status, such as Ignored, are left as they were.
            foreach (EnteredDictWord enteredWord in enteredWords)
            {
                if (enteredWord.Status == EnteredDictWord.WordStatus.Unknown)
                {
                    enteredWord.Status = EnteredDictWord.WordStatus.Incorrect;
                }
            }

            return enteredWords;
        }

        public List<EnteredWLWord> CheckEnteredWordsWL(List<EnteredWLWord> enteredWords,
            List<string> dictionary)
        {
            // Same two-pass resolution as CheckEnteredWords, for a plain word list without
            // definitions.
            foreach (string d in dictionary)
            {
                foreach (EnteredWLWord enteredWord in enteredWords)
                {
                    if (enteredWord.Status == EnteredWLWord.WordStatus.Unknown)
                    {
                        if (d == enteredWord.Word)
                        {
                            enteredWord.Status = EnteredWLWord.WordStatus.Correct;
                        }
                    }
                }
            }

            foreach (EnteredWLWord enteredWord in enteredWords)
            {
                if (enteredWord.Status == EnteredWLWord.WordStatus.Unknown)
                {
                    enteredWord.Status = EnteredWLWord.WordStatus.Incorrect;
                }
            }

            return enteredWords;
        }

        public List<EnteredWLWord> CheckWordListValidity(List<EnteredWLWord> enteredWords,
                    List<LetterList> availableLetters,
                    int minWordLength, int maxWordLength)
        {
            foreach (EnteredWLWord word in enteredWords)
            {
                // Each word starts as Incorrect. It becomes Ignored when its length falls outside
                // the inclusive [minWordLength, maxWordLength] range, or Unknown when the letters
                // can spell it, which leaves it for CheckEnteredWordsWL to check against the
                // dictionary.
                word.Status = EnteredWLWord.WordStatus.Incorrect;

                string tmp = word.Word;

                if (tmp.Length <= maxWordLength && tmp.Length >= minWordLength)
                {
                    foreach (LetterList l in availableLetters)
                    {
                        // Each available letter removes the first occurrence of itself from the
                        // copy, as in GetPossibleWords.
                        if (tmp.IndexOf(l.Letter) != -1)
                        {
                            tmp = tmp.Remove(tmp.IndexOf(l.Letter), 1);
                        }
                    }

                    if (tmp.Length == 0)
                    {
                        word.Status = EnteredWLWord.WordStatus.Unknown;
                    }
                }
                else
                {
                    word.Status = EnteredWLWord.WordStatus.Ignored;
                }
            }



            return enteredWords;
        }

        public bool CheckWordValidity(string enteredWord,
            List<LetterList> availableLetters,
            int minWordLength, int maxWordLength)
        {
            string tmp = enteredWord;

            // The result is true only when the length is within the inclusive bounds and the
            // available letters consume the whole word.
            if (tmp.Length <= maxWordLength && tmp.Length >= minWordLength)
            {
                foreach (LetterList l in availableLetters)
                {
                    if (tmp.IndexOf(l.Letter) != -1)
                    {
                        tmp = tmp.Remove(tmp.IndexOf(l.Letter), 1);
                    }
                }

                if (tmp.Length == 0)
                {
                    return true;
                }
            }
            else
            {
                return false;
            }

            return false;
        }


        /// <summary>
        /// Returns a list of EnteredWLWord with scores in them
        /// </summary>
        public List<EnteredWLWord> DoScoring(List<EnteredWLWord> enteredWords,
            List<Scores> scores)
        {
            foreach (EnteredWLWord enteredWord in enteredWords)
            {
                if (enteredWord.Status == EnteredWLWord.WordStatus.Correct)
                {
                    // A Correct word takes the score of the Scores entry whose TheWordLength
                    // equals its length. If several match, the last one in the list wins; if none
                    // match, Score is left unchanged.
                    foreach (Scores s in scores)
                    {
                        if (s.TheWordLength != -1 &&
                            enteredWord.Word.Length == s.TheWordLength)
                        {
                            enteredWord.Score = s.TheScore;
                        }
                    }
                }
                else if (enteredWord.Status ==
                    EnteredWLWord.WordStatus.Incorrect)
                {
                    foreach (Scores s in scores)
                    {
                        // The entry with TheWordLength of -1 supplies the score for Incorrect
                        // words.
                        if (s.TheWordLength == -1)
                        {
                            enteredWord.Score = s.TheScore;
                        }
                    }
                }

                // The flag is set whatever the status, including Ignored and Unknown words whose
                // Score was not touched.
                enteredWord.ScoreCalculated = true;
            }

            return enteredWords;
        }

        public EnteredWLWord DoWordScoring(EnteredWLWord enteredWord,
            List<Scores> scores)
        {
            // Scores one word with the same rules as DoScoring.
            if (enteredWord.Status == EnteredWLWord.WordStatus.Correct)
            {
                foreach (Scores s in scores)
                {
                    if (s.TheWordLength != -1 &&
                        enteredWord.Word.Length == s.TheWordLength)
                    {
                        enteredWord.Score = s.TheScore;
                    }
                }
            }
            else if (enteredWord.Status ==
                EnteredWLWord.WordStatus.Incorrect)
            {
                foreach (Scores s in scores)
                {
                    if (s.TheWordLength == -1)
                    {
                        enteredWord.Score = s.TheScore;
                    }
                }
            }

            enteredWord.ScoreCalculated = true;

            return enteredWord;
        }

        public string JumbleLetters(string theWord)
        {
            string jumbledWord = theWord;
            Random r = new Random();

            // Reshuffling repeats until the result differs from the input, so the word must have
            // at least two different characters. "aa" or a single letter can never change.
            while (jumbledWord == theWord)
            {
                char[] word = theWord.ToCharArray();
                // Each character gets a random key. Those whose draw is 1 (key false) come first
                // in their original order, then the rest. In "abc", if a and c draw 1 and b draws
                // 0, the result is "acb".
                jumbledWord = new string(word.OrderBy(s => (r.Next(2) % 2) == 0).ToArray());
            }

            return jumbledWord;
        }
    }
}
