/*
 * Stand-in for Microsoft.Xna.Framework.Net, Live networking, which has no counterpart here.
 * TicTacToeGameScreen takes a NetworkSession parameter that it never reads; nothing creates one.
 */
namespace Microsoft.Xna.Framework.Net
{
    public class NetworkSession
    {
    }
}
