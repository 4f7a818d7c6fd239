 /*
  * Builds the pause popup for a BeBoggled game, offering resume, rules, options and quit entries
  * whose Selected handlers push further screens onto the ScreenManager. Loading the screen marks
  * the controlling player's presence as paused. Quitting goes through a confirmation message box,
  * and only that box's Accepted event resets presence to the menu and reloads the menu screens.
  * Draw dims whatever lies underneath before the menu itself is drawn.
  */
 using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Puzzlez.Localizations;

namespace Puzzlez
{
    internal class BeBoggledPauseMenuScreen : MenuScreen
    {
        public BeBoggledPauseMenuScreen()
            : base(LanguageText.Paused)
        {
            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.
            IsPopup = true;
            
            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry(LanguageText.ResumeGame);
            MenuEntry rulesMenuEntry = new MenuEntry(LanguageText.Rules);
            MenuEntry optionsMenuEntry = new MenuEntry(LanguageText.Options);
            MenuEntry quitGameMenuEntry = new MenuEntry(LanguageText.QuitGame);

            //attach event handlers
            resumeGameMenuEntry.Selected += OnCancel;
            rulesMenuEntry.Selected += RulesGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Entries are shown in the order they are added, so resume comes first and quit last.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(rulesMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        public override void LoadContent()
        {
				// The cast of ControllingPlayer requires a player to have been assigned before
				// content loads; the null check only skips a pad with no signed-in profile.
				if (Gamer.SignedInGamers[(PlayerIndex) ControllingPlayer] != null)
				{
                    Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode = GamerPresenceMode.Paused;
				}
				base.LoadContent();
        }

        private void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            string message = LanguageText.QuitGameConfirmation;

            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            // The box is owned by the same controlling player, and nothing happens on quit unless
            // its Accepted event fires.
            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        private void RulesGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new BeBoggledRulesScreen(), ControllingPlayer);
        }

        private void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Unlike the other handlers, this one hands on the pad from the event rather than
            // ControllingPlayer, along with the ScreenManager's device, configuration and song
            // state.
            ScreenManager.AddScreen(new OptionsMenuScreen(ScreenManager.DeviceManager.Device, ScreenManager.GameConfiguration,ScreenManager.CurrentSongIndex,ScreenManager.SongList), e.PlayerIndex);
        }

        private void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
				if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
				{
                    Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.AtMenu; 
				}

            // No controlling player is passed, and the four screens are listed background first to
            // rebuild the menus the game was entered from.
            LoadingScreen.Load(ScreenManager, false, null, LanguageText.Loading,
                               new BackgroundScreen(),
                               new MainMenuScreen(),
                               new ChooseGameMenuScreen(),
                               new BeBoggledMenuScreen());
        }

        public override void Draw(GameTime gameTime)
        {
            // TransitionAlpha darkens the paused game behind the popup in step with this screen's
            // fade; that game is still drawn because IsPopup keeps it from transitioning off.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha);

            base.Draw(gameTime);
        }
    }
}
