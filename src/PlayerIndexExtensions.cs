/*
 * Reports whether a player may buy the game. It returns true only when that player slot has a
 * signed-in gamer who is on Xbox LIVE and whose privileges allow purchasing content; in every
 * other case it returns false.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    public static class PlayerIndexExtensions
    {
        public static bool CanBuyGame(this PlayerIndex player)
        {
            // Look up the SignedInGamer for this player
            // If no-one is signed in yet, return false.
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            if (gamer == null) return false;

            // If this gamer is not signed-in to Xbox LIVE
            // return false
            if (!gamer.IsSignedInToLive)
                return false;

            // return whether the gamer can purchase content
            return gamer.Privileges.AllowPurchaseContent;
        }
    }
}
