/*
 * Pops up a pause menu over the running game with resume, rules, options and quit entries, each
 * wired to a handler in the constructor. Resume reuses the menu's cancel behaviour, and rules and
 * options push further screens on top of this one. Quit first asks for confirmation in a message
 * box. Only when that box is accepted are the main menu screens loaded back in. Drawing darkens
 * whatever lies underneath before the base menu draws the entries.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Linq;

using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class TargetPauseMenuScreen : MenuScreen
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public TargetPauseMenuScreen()
            : base(LanguageText.Paused)
        {
            // Marks the screen as a popup so it appears over the game, which Draw then dims.
            IsPopup = true;

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry(LanguageText.ResumeGame);
            MenuEntry rulesGameMenuEntry = new MenuEntry(LanguageText.Rules);
            MenuEntry optionsMenuEntry = new MenuEntry(LanguageText.Options);
            MenuEntry quitGameMenuEntry = new MenuEntry(LanguageText.QuitGame);
            
            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += OnCancel;
            rulesGameMenuEntry.Selected += RulesGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(rulesGameMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }

        public override void LoadContent()
        {
            // ControllingPlayer is cast directly, so this screen must be added with a controlling
            // player; presence changes only when that player has a signed-in profile.
            if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] != null)
                Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode = GamerPresenceMode.AtMenu;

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

            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            // Only Accepted is handled; nothing is hooked for a refusal, so the quit happens only
            // through ConfirmQuitMessageBoxAccepted.
            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            // The box is added for the same ControllingPlayer as this menu.
            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        /// <summary>
        /// Event handler for when the Rules menu entry is selected.
        /// </summary>
        void RulesGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The rules screen is added on top of this menu, not in its place.
            ScreenManager.AddScreen(new TargetRulesScreen(), ControllingPlayer);
        }

        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Options receive the device, the game configuration and the current song state from
            // ScreenManager, and the screen is added for e.PlayerIndex, the player who chose the
            // entry, rather than for ControllingPlayer.
            ScreenManager.AddScreen(new OptionsMenuScreen(ScreenManager.DeviceManager.Device,
                ScreenManager.GameConfiguration, ScreenManager.CurrentSongIndex,
                ScreenManager.SongList), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Presence is switched to ChoosingGame before the load because the player is heading
            // back to the menus.
            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.ChoosingGame;

            // The four screens are passed in order, with the background first and TargetMenuScreen
            // last, and null is given for the controlling player.
            LoadingScreen.Load(ScreenManager, false, null, LanguageText.Loading,
                               new BackgroundScreen(),
                               new MainMenuScreen(),
                               new ChooseGameMenuScreen(),
                               new TargetMenuScreen());
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draws the pause menu screen. This darkens down the gameplay screen
        /// that is underneath us, and then chains to the base MenuScreen.Draw.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha);

            // Draw the menu.
            base.Draw(gameTime);
        }

        #endregion
    }
}
