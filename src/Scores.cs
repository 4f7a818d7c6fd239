/*
 * Pairs a word length with a score value; both start at zero.
 */
namespace Puzzlez
{
    public class Scores
    {
        private int theWordLength;
        private int theScore;

        public int TheWordLength { get => theWordLength; set => theWordLength = value; }
        public int TheScore { get => theScore; set => theScore = value; }
    }
}
