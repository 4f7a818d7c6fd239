/*
 * Messages that several screens show.
 */
using Microsoft.Xna.Framework;
using Puzzlez.Localizations;

namespace Puzzlez
{
    static class MessageHelper
    {
        /// <summary>
        /// Tells the player that the choice needs the full game, and offers to buy it with X.
        /// </summary>
        public static void NotAvailInTrialMsg(PlayerIndex playerIndex, ScreenManager screenManager)
        {
            SmallerMessageBoxScreen messageBox = new SmallerMessageBoxScreen(LanguageText.NotAvailInTrial, false, SmallerMessageBoxScreen.DisplayButtons.Ok, true);
            screenManager.AddScreen(messageBox, playerIndex);
        }
    }
}
