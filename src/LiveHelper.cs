/*
 * Decides whether the gamer signed in on a given pad may buy content: they must exist, be signed
 * in to Xbox LIVE, and have the content-purchase privilege.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Puzzlez
{
    /// <summary>
    /// A class that defines useful helper methods for working with Xbox LIVE.
    /// </summary>
    public class LiveHelper
    {

        /// <summary>
        /// Helper method to determine if a player can purchase something.
        /// </summary>
        public static bool PlayerCanBuy(PlayerIndex playerIndex)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];

            // An empty slot gives null, and each later check returns false on the first condition
            // that fails. A result of true needs all three conditions to hold.
            if (gamer == null)
                return false;

            if (!gamer.IsSignedInToLive)
                return false;

            if (!gamer.Privileges.AllowPurchaseContent)
                return false;

            return true;
        }

    }
}
