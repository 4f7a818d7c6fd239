/*
 * Record of a word the player entered. It holds the language the word was checked against, its
 * outcome, its points and a flag for whether the points have been worked out yet. Until the caller
 * sets them, the strings are empty, the status is Unknown (the enum's first value), the score is
 * zero and the flag is false.
 */
namespace Puzzlez
{
    public class EnteredWLWord
    {
        private string word = "";
        private string language = "";
        private WordStatus status;
        private int score;
        private bool scoreCalculated;

        public string Word
        {
            get { return word; }
            set { word = value; }
        }
        public string Language
        {
            get { return language; }
            set { language = value; }
        }
        public WordStatus Status
        {
            get { return status; }
            set { status = value; }
        }
        public int Score
        {
            get { return score; }
            set { score = value; }
        }
        public bool ScoreCalculated
        {
            get { return scoreCalculated; }
            set { scoreCalculated = value; }
        }

        public enum WordStatus
        {
            Unknown,
            Correct,
            Incorrect,
            Ignored
        }
    }
}
