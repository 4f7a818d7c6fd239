/*
 * Inserts a score into a fixed-length high-score table kept in descending order by shifting lower
 * entries down.
 */
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.Collections.Generic;
using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// A helper class for finding and creating high scores.
    /// </summary>
    public class SaveHighScores
    {
        
        #region Helper Methods for finding and creating high scores

        /// <summary>
        /// The new score goes above the first entry it strictly beats, so ties rank below older
        /// scores. From the bottom up, each entry then takes the values of the one above, and the
        /// last entry is dropped. With scores 10, 8, 5, 3 and a new 7, the index is 2, giving 10,
        /// 8, 7, 5. The length never changes, and a score that beats nothing leaves the table
        /// untouched.
        /// </summary>
        public static void AddNewScore( ref List<HighScore> theHighscores, HighScore newHighScore) {
            List<HighScore> highscores = theHighscores;
            int newScoreIndex = -1;

            for ( int i = 0; i < highscores.Count; i++ )
                if ( newHighScore.Score > highscores[ i ].Score ) {
                    newScoreIndex = i;
                    break;
                }

            if ( newScoreIndex > -1 ) {
                for ( int i = highscores.Count - 1; i > newScoreIndex; i-- ) {
                    highscores[ i ].Player = highscores[ i - 1 ].Player;
                    highscores[ i ].Score = highscores[ i - 1 ].Score;
                }

                highscores[ newScoreIndex ].Player = newHighScore.Player;
                highscores[ newScoreIndex ].Score = newHighScore.Score;
            }

            theHighscores = highscores;

        }
        #endregion
    }
}
