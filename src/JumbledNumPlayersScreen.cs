/*
 * Menu screen that asks how many players will play Jumbled, offering one player, two players and
 * back, in that order. Choosing one player sets the controlling gamer's presence to single player
 * when that gamer is signed in, then pushes the single-player difficulty screen. Choosing two
 * players pushes the two-player difficulty screen only outside trial mode; otherwise it shows the
 * trial-mode message. Back is wired to the base menu's cancel handler.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    class JumbledNumPlayersScreen : MenuScreen
    {
        #region Initialization
        MenuEntry onePlayerEntry;
        MenuEntry twoPlayerEntry;

        public JumbledNumPlayersScreen() : base(Localizations.LanguageText.Jumbled)
        {
            // Create our menu entries.
            onePlayerEntry = new MenuEntry(Localizations.LanguageText.OnePlayer);
            twoPlayerEntry = new MenuEntry(Localizations.LanguageText.TwoPlayers);

            SetMenuEntryText();

            MenuEntry backMenuEntry = new MenuEntry(Localizations.LanguageText.Back);

            // Hook up menu event handlers.
            onePlayerEntry.Selected += OnePlayerEntrySelected;
            twoPlayerEntry.Selected += TwoPlayerEntrySelected;

            backMenuEntry.Selected += OnCancel;
            // Add entries to the menu.
            MenuEntries.Add(onePlayerEntry);
            MenuEntries.Add(twoPlayerEntry);
            MenuEntries.Add(backMenuEntry);
        }
        #endregion
        #region Handle Input Event
        /// <summary>
        /// Reassigns both player-count labels from the localized text; the constructor calls it
        /// right after creating the entries.
        /// </summary>
        void SetMenuEntryText()
        {
            onePlayerEntry.Text = Localizations.LanguageText.OnePlayer;
            twoPlayerEntry.Text = Localizations.LanguageText.TwoPlayers;
        }

        void OnePlayerEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if(ControllingPlayer != null)
            {
                // SignedInGamers returns null for a player index with nobody signed in, so
                // presence is set only for a signed-in gamer. The difficulty screen is pushed
                // either way, for the pad that made the selection.
                if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                {
                    Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.SinglePlayer;
                }
            }            
            ScreenManager.AddScreen(new JumbledDifficultyScreen(), e.PlayerIndex);
        }
        void TwoPlayerEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if(!(Guide.IsTrialMode))
            {
                ScreenManager.AddScreen(new JumbledTwoPlayerDifficultyScreen(), e.PlayerIndex);
            }
            else
            {
                // The message goes to the player who made the selection, taken from the event
                // arguments.
                MessageHelper.NotAvailInTrialMsg(e.PlayerIndex, ScreenManager);
            }
        }
        #endregion
    }
}
