namespace Puzzlez
{
    using Microsoft.Xna.Framework;
    using Puzzlez.Localizations;
    using Microsoft.Xna.Framework.GamerServices;
    /// <summary>
    /// This menu all the needed options where a user can select whatever he pleases
    /// from there, from resuming the games all the way to quitting it.
    /// </summary>
    internal class JumbledPauseMenuScreen : MenuScreen
    {
        /// <summary>
        /// Creates an object of the JumbledPauseMenuScreen and adds all the textbox options available.
        /// </summary>
        public JumbledPauseMenuScreen()
            : base(LanguageText.Paused) // base is used because this MenuScreen is the parent of the menu where the class we are using is calling. The templates (text, .cs, overridden functions, etc) are shared. (the constructor calls the constructor of the base class. its like calling a yourClassName() function in java).
        {
            IsPopup = true;

            MenuEntry resumeGameMenuEntry = new MenuEntry(LanguageText.ResumeGame);
            MenuEntry RulesMenuEntry = new MenuEntry(LanguageText.Rules);
            MenuEntry optionsMenuEntry = new MenuEntry(LanguageText.Options);
            MenuEntry quitGameMenuEntry = new MenuEntry(LanguageText.QuitGame);

            resumeGameMenuEntry.Selected += OnCancel; // recieving an event when the option is selected by the user.
            RulesMenuEntry.Selected += RulesGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            MenuEntries.Add(resumeGameMenuEntry); // adding the entry we just created to the list, very similar to adding a textBox in winForms.
            MenuEntries.Add(RulesMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }


        /// <summary>
        /// Recieves an event when the player select the menu option
        /// </summary>
        /// <param name="sender">sender and event (e), These are used to determine which asset sent the message being recieved and the action something else did on this asset. Very similar to winForms were an event is recieved when you click a button.</param>
        /// <param name="e"></param>
        private void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
        
           string message = LanguageText.QuitGameConfirmation; // Creates a fake message, but its not displayed yet because we didn't tell it to draw.

           MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message); //Creates a messageBoxScreen object and draws it. (the fake message we previously created) creates and draws are different here. You'll notice this MessageBoxScreen has to be called with ScreenManager.

           confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

           ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }
        
        private void RulesGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new JumbledRulesScreen(), ControllingPlayer);
        }

        /// <summary>
        /// recieves an event when the player select the Options menu option.
        /// </summary>
        /// <param name="sender">Recieving an event when the option is selected by the user.</param>
        /// <param name="e">Recieving an event when the option is selected by the user.</param>
        private void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new OptionsMenuScreen(ScreenManager.DeviceManager.Device, ScreenManager.GameConfiguration,ScreenManager.CurrentSongIndex,ScreenManager.SongList),e.PlayerIndex);
        }

        /// <summary>
        /// Loads the background screen and the menu screens.
        /// </summary>
        private void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // user is leaving the game
            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
            {
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = (GamerPresenceMode)46;
            }

            LoadingScreen.Load(ScreenManager, false, null, LanguageText.Loading, new GameScreen[] { new BackgroundScreen(), new MainMenuScreen(), new ChooseGameMenuScreen(), new JumbledMenuScreen() });
        }

        /// <summary>
        /// Draws the menu with a black background, brightened through the fade-in transition.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha);
            
            base.Draw(gameTime);
        }

        public override void LoadContent()
        {
            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
            {
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = (GamerPresenceMode)48;

            }
            base.LoadContent();
        }

    }
}
