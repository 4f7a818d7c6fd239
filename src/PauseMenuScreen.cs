/*
 * Provides the pause popup shown over gameplay, with Resume and Quit entries. Resume uses the
 * cancel handler, so it behaves like backing out of the menu. Quit opens a confirmation box, and
 * only accepting it loads the main menu with a fresh background. Gamer presence for the
 * controlling player is set to Playing, and Draw dims whatever lies beneath before drawing the
 * menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// This menu screen is popped up over the gameplay screen.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public PauseMenuScreen() : base(LanguageText.Paused)
        {

            // Marks it as a popup, so it is drawn over the gameplay screen rather than replacing
            // it.
            IsPopup = true;

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry(LanguageText.ResumeGame);
            MenuEntry quitGameMenuEntry = new MenuEntry(LanguageText.QuitGame);




            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            // Quitting is not immediate; it only queues the confirmation box.
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;


            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            // The screen manager sets the controlling player only when it adds the screen, so
            // until then LoadContent sets presence instead.
            if (ControllingPlayer.HasValue && Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode = GamerPresenceMode.Playing;
        }
        public override void LoadContent()
        {
            // Sets presence once the screen is loaded, skipping it when no profile is signed in on
            // that pad.
            if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode = GamerPresenceMode.Playing;
            base.LoadContent();
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            string message = LanguageText.QuitGameConfirmation;

            // If the box is cancelled, only the box closes and the pause menu stays.
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Loads with no controlling player, so the main menu can be driven from any pad.
            LoadingScreen.Load(ScreenManager, false, null, LanguageText.Loading, new BackgroundScreen(), new MainMenuScreen());
        }
        #endregion
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);
            // Dimming happens first so the menu itself is drawn at full strength on top.
            base.Draw(gameTime);
        }
    }
}
