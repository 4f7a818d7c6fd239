using System.Collections.Generic;
using System.Linq;

namespace Puzzlez
{
    /// <summary>
    /// Stores a list of moves that can be searched by matching list of input actions, 
    /// and sorts so that it will return the longest matching move.
    /// </summary>
    class MoveList
    {
        public MoveList(IEnumerable<Move> moves)
        {
            this.moves = moves.OrderByDescending(m => m.Sequence.Length).ToArray();
        }

        /// <summary>
        /// Finds the longest move in the list that matches the given input.
        /// </summary>
        public Move DetectMove(InputManager input)
        {
            foreach (Move move in moves)
            {
                if (input.Matches(move))
                    return move;
            }

            return null;
        }

        public int LongestMoveLength
        {
            get { return moves[0].Sequence.Length; }
        }

        Move[] moves;
    }
}
