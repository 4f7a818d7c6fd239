/*
 * Loads letters paired with probability ranges from an XML file and draws random letters by
 * mapping a uniform random number onto those ranges. LoadLetters deserializes the whole list, and
 * GetLetterList then calls GetLetter once per requested letter with a fresh NextDouble value in
 * [0, 1), wrapping each result in a LetterList marked unused. The draw only behaves as a weighted
 * pick when the MinValue/MaxValue ranges cover [0, 1) without gaps.
 */
namespace Puzzlez
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml.Serialization;

    /// <summary>
    /// Holds a letter and the probability range in which it is drawn.
    /// </summary>
    public class LetterFrequencyType
    {
        private string letter;

        public string Letter
        {
            get { return letter; }
            set { letter = value; }
        }

        private double frequency;

        public double Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }

        private double minValue;

        public double MinValue
        {
            get { return minValue; }
            set { minValue = value; }
        }

        private double maxValue;

        public double MaxValue
        {
            get { return maxValue; }
            set { maxValue = value; }
        }

        /// <summary>
        /// Load from the passed XML and return it as a list.
        /// </summary>
        public static List<LetterFrequencyType> LoadLetters(string filename)
        {
            TextReader textReader = null;
            List<LetterFrequencyType> allLetters = new List<LetterFrequencyType>();

            try
            {
                // Backslashes in the file name become forward slashes, and the path is resolved
                // against the application base directory, so "Content\letters.xml" is opened as
                // "Content/letters.xml" under that folder.
                textReader = new StreamReader(Path.Combine(AppContext.BaseDirectory, filename.Replace('\\', '/')));

                XmlSerializer serializer = new XmlSerializer(typeof(List<LetterFrequencyType>));
                allLetters = (List<LetterFrequencyType>)serializer.Deserialize(textReader);
            }
            finally
            {
                // The reader is closed even when deserialization throws; the exception still
                // reaches the caller, so the list is only returned after a successful read.
                if (textReader != null)
                    textReader.Close();
            }

            return allLetters;
        }

        public static string GetLetter(double probability,
            List<LetterFrequencyType> letterList)
        {
            foreach (LetterFrequencyType l in letterList)
            {
                // Ranges are half-open, with MinValue inclusive and MaxValue exclusive. With a =
                // [0, 0.3) and b = [0.3, 1.0), the value 0.3 gives "b" and 0.29 gives "a". If
                // ranges overlap, the first match in list order wins.
                if (l.MinValue <= probability && l.MaxValue > probability)
                {
                    return l.Letter;
                }
            }

            // An empty string comes back when no range holds the probability, for example in a gap
            // between ranges.
            return "";
        }

        public static List<LetterList> GetLetterList(int numLetters, List<LetterFrequencyType> letterList)
        {
            Random r = new Random();
            List<LetterList> theListLetters = new List<LetterList>();

            for (int i = 0; i < numLetters; i++)
            {
                LetterList theLetter = new LetterList();
                string theRandomLetter = GetLetter(r.NextDouble(), letterList);

                theLetter.IsUsed = false;
                theLetter.Letter = theRandomLetter;

                theListLetters.Add(theLetter);
            }

            return theListLetters;
        }
    }
}
