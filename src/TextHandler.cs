/*
 * Builds lists of LetterList items holding either random lowercase letters or the letters of a
 * given word in scrambled order. Each method creates its own Random and returns a new list.
 */
namespace Puzzlez
{
    using System.Collections.Generic;
    using System;
    using System.Linq;

    public class TextHandler
    {
        private const int minAscii = 97;
        private const int maxAscii = 122;

        /// <summary>
        /// Returns a random set of letters, no need to worry about these being valid.
        /// </summary>
        public List<LetterList> GetLetters(int numberOfLetters)
        {
            Random r = new Random();
            List<LetterList> theListLetters = new List<LetterList>();
            LetterList theLetter = new LetterList();

            for (int i = 0; i < numberOfLetters; i++)
            {
                theLetter = new LetterList();

                // The upper bound of Next is exclusive, so the +1 lets 122 ('z') be drawn as well
                // as 97 ('a').
                int theRandomLetter = r.Next(minAscii, maxAscii + 1);
                theLetter.Letter = Convert.ToString(Convert.ToChar(theRandomLetter));

                theListLetters.Add(theLetter);
            }

            return theListLetters;
        }

        public List<LetterList> MixLetters(string word)
        {
            List<LetterList> theListLetters = new List<LetterList>();

            Random random = new Random();
            // The shuffle sorts each character on a random true/false key. OrderBy is stable, so
            // characters keyed false keep their order and come first, followed by those keyed
            // true. The result can equal the input word.
            string shuffled = new string(word.ToCharArray()
                           .OrderBy(s => (random.Next(2) % 2) == 0)
                           .ToArray());

            for (int i = 0; i < shuffled.Length; i++)
            {
                LetterList l = new LetterList();
                l.Letter = shuffled[i].ToString();

                theListLetters.Add(l);
            }

            return theListLetters;
        }
    }
}
