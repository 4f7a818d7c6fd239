/*
 * Asks whether noughts and crosses is played by one or two players. One player sets the signed-in
 * gamer's presence to single player and starts a slow load of the game screen, which replaces
 * every current screen. Two players, outside trial mode, sets local versus presence and pushes a
 * second screen over this menu; in trial mode it only shows a message.
 */
using ThePlayer = Puzzlez.TictactoeFunctions.ThePlayer;
using Microsoft.Xna.Framework;
using Puzzlez.Localizations;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    class TicTacToeNumPlayersScreen : MenuScreen
    {
        MenuEntry onePlayerEntry;
        MenuEntry twoPlayerEntry;
        public TicTacToeNumPlayersScreen() : base(LanguageText.TicTacToe)
        {
            this.onePlayerEntry = new MenuEntry(LanguageText.OnePlayer);
            this.twoPlayerEntry = new MenuEntry(LanguageText.TwoPlayers);


            SetMenuEntryText();

            MenuEntry back = new MenuEntry(LanguageText.Back);


            #region hook up events

            onePlayerEntry.Selected += OnePlayerEntrySelected;
            twoPlayerEntry.Selected += TwoPlayerEntrySelected;


            back.Selected += OnCancel;

            #endregion

            MenuEntries.Add(onePlayerEntry);
            MenuEntries.Add(twoPlayerEntry);

            MenuEntries.Add(back);
        }

        /// <summary>
        /// Resets both entry labels from the current localized text; the constructor calls it after
        /// creating the entries.
        /// </summary>
        void SetMenuEntryText()
        {

            onePlayerEntry.Text = LanguageText.OnePlayer;
            twoPlayerEntry.Text = LanguageText.TwoPlayers;


        }

        private void OnePlayerEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // ControllingPlayer.Value requires this screen to have been added with a controlling
            // player; presence is set only when a gamer is signed in at that index.
            if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ControllingPlayer.Value] != null)
            {
                Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode
                                                                                  = GamerPresenceMode.SinglePlayer;
            }
             
            // Load exits all screens, this menu included, and passing true for loadingIsSlow makes
            // the animation play while the game screen loads.
            LoadingScreen.Load(ScreenManager,true, e.PlayerIndex, LanguageText.Loading,
                             new TicTacToeGameScreen(ThePlayer.PlayerOne, null, null, null));
         }

        private void TwoPlayerEntrySelected(object sender, PlayerIndexEventArgs e)
        {

            if (!Guide.IsTrialMode )
            {
                if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                {
                    Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode
                                                                                      = GamerPresenceMode.LocalVersus;
                }
                // Added on top rather than through LoadingScreen, so this menu stays underneath
                // it.
                ScreenManager.AddScreen(new TicTacToeAcceptPlayerTwoScreen(),
                                                  e.PlayerIndex);
            }

            else
            {
                // In trial mode the two-player option shows a message only and nothing is loaded.
                MessageHelper.NotAvailInTrialMsg(e.PlayerIndex,ScreenManager);
            }
        }
    }
}
