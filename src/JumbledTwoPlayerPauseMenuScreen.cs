/*
 * Shows a popup pause menu over a running two-player Jumbled game, with Resume, Rules, Options and
 * Quit. Loading the screen switches the controlling player's online presence to Paused. Quitting
 * first asks for confirmation in a MessageBoxScreen. Only when that box is accepted does it set
 * presence back to AtMenu and rebuild the menu screens through the loading screen. Rules and
 * Options are pushed on top of this menu, so backing out of them returns here.
 */
#region Using Statements

using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Puzzlez.Localizations;

#endregion // Using Statements

namespace Puzzlez
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class JumbledTwoPlayerPauseMenuScreen : MenuScreen
    {
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public JumbledTwoPlayerPauseMenuScreen()
            : base(LanguageText.Paused)
        {
            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.
            IsPopup = true;

            // Create our menu entries.
            MenuEntry resumeGameMenuEntry = new MenuEntry(LanguageText.ResumeGame);
            // Resume is wired to OnCancel further down, so choosing it behaves the same as backing
            // out of the pause menu.
            MenuEntry rulesGameMenuEntry = new MenuEntry(LanguageText.Rules);
            MenuEntry optionsMenuEntry = new MenuEntry(LanguageText.Options);
            MenuEntry quitGameMenuEntry = new MenuEntry(LanguageText.QuitGame);

            // Hook up menu event handlers.
            resumeGameMenuEntry.Selected += new EventHandler<PlayerIndexEventArgs>(OnCancel);
            // The handlers run only when the menu raises Selected for the entry, and they receive
            // the pad that made the choice.
            rulesGameMenuEntry.Selected += RulesGameMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(rulesGameMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }
        #endregion

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {
            // ControllingPlayer.Value is read directly, so this screen must be added with a
            // controlling player. Presence is changed only when that slot has a signed-in gamer.
            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
            {
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.Paused;
            }

            base.LoadContent();
        }


        #region Handle Input

        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            string message = LanguageText.QuitGameConfirmation;

            // Nothing is torn down here. The quit takes effect only through
            // ConfirmQuitMessageBoxAccepted, and cancelling the box leaves the pause menu as it
            // was.
            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);
        }

        /// <summary>
        /// Event handler for when the Rules Game menu entry is selected.
        /// </summary>
        void RulesGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The rules screen is opened for the controlling player, not for e.PlayerIndex.
            ScreenManager.AddScreen(new JumbledRulesScreen(), ControllingPlayer);
        }

        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The options screen is given the device, configuration, current song index and song
            // list held by ScreenManager. It is opened for the pad that selected the entry.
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
            // Presence is reset before loading so the status shows AtMenu while the menus are
            // rebuilt.
            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
            {
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.AtMenu;
            }

            // The screens are listed in stacking order, ending with the Jumbled menu. Backing out
            // from there passes through the game choice and the main menu. The game screens
            // beneath the pause menu are replaced rather than revealed.
            LoadingScreen.Load(ScreenManager, false, null, LanguageText.Loading, new BackgroundScreen(), new MainMenuScreen(), new ChooseGameMenuScreen(), new JumbledMenuScreen());
        }

        #endregion

        #region Draw

        /// <summary>
        /// Draw the pause menu.
        /// </summary>
        public override void  Draw(GameTime gameTime)
        {
            // FadeBackBufferToBlack convienience function provided by this custom version of ScreenManager.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha);

            // The back buffer is darkened by TransitionAlpha before the entries are drawn, so the
            // paused game shows dimmed behind the menu.
            base.Draw(gameTime);
        }

        #endregion - Draw    
    }
}
