/*
 * Waits for another controller to press A, as TicTacToeAcceptPlayerTwoScreen does, then loads a
 * two-player Jumbled game at the chosen difficulty with that pad as player two.
 */
using Microsoft.Xna.Framework;

namespace Puzzlez
{
    class JumbledAcceptPlayerTwoScreen : TicTacToeAcceptPlayerTwoScreen
    {
        Enumerations.DifficultySetting difficulty;

        public JumbledAcceptPlayerTwoScreen(Enumerations.DifficultySetting difficulty)
        {
            this.difficulty = difficulty;
        }

        protected override GameScreen CreateGameScreen(PlayerIndex playerTwo)
        {
            return new JumbledTwoPlayerGameScreen(difficulty, playerTwo);
        }
    }
}
