/*
 * Record of an entered word with its definition text, outcome and points. It has its own
 * WordStatus enum, distinct from the one in EnteredWLWord, so values do not convert between the
 * two without a cast. Status starts at Unknown.
 */
namespace Puzzlez
{   public class EnteredDictWord
    {
        private string word = "";
        private string definition = "";
        private WordStatus status;
        private int score;

        public string Word
        {
            get { return word; }
            set { word = value; }
        }
        public string Definition
        {
            get { return definition; }
            set { definition = value; }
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

        public enum WordStatus
        {
            Unknown,
            Correct,
            Incorrect,
            Ignored
        }
    }
}
