/*
 * A single high-score table entry: a player name and a score, defaulting to a placeholder name and
 * 100.
 */
namespace Puzzlez
{
    public class HighScore
    {
        // hiscore for game 
        int score = 100;
        string player = "PuzzlezPlayer";

        public int Score
        {
            get { return score; }
            set { score = value; }
        }

        public string Player
        {
            get { return player; }
            set { player = value; }
        }
    }
}
