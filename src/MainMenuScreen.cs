/*
 * Builds the main menu: select game, buy (trial only), options, help and exit. Each entry's
 * handler pushes another screen for the pad that chose it. The buy entry is added only in trial
 * mode, and Update removes it once the game is no longer a trial, for example after a purchase.
 * Exit and the back button both go through OnCancel, which asks for confirmation. Accepting it
 * leads to the purchase screen in trial mode or quits the game otherwise.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// The 'main' menu screen
    /// </summary>
    class MainMenuScreen : MenuScreen
    {
        #region Initialization
        /// <summary>
        /// Kept as a field so Update can remove this exact entry after the trial ends.
        /// </summary>
        MenuEntry buyMenuEntry;
        /// <summary>
        /// Constructor.
        /// </summary>
        public MainMenuScreen() : base(LanguageText.MainMenu)
        {


            // Create our menu entries.
            MenuEntry playGameMenuEntry = new MenuEntry(LanguageText.SelectGame);
            buyMenuEntry = new MenuEntry(LanguageText.BuyGame);
            MenuEntry optionsMenuEntry = new MenuEntry(LanguageText.Options);
            MenuEntry helpMenuEntry = new MenuEntry(LanguageText.Help);
            MenuEntry exitMenuEntry = new MenuEntry(LanguageText.Exit);

            // Hook up menu event handlers.
            playGameMenuEntry.Selected += PlayGameMenuEntrySelected;
            // The handler is attached even when the entry is not added, which costs nothing
            // because it can only be chosen while listed.
            buyMenuEntry.Selected += BuyMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            helpMenuEntry.Selected += HelpMenuEntrySelected;
            // Exit shares the back-button path, so both ask for confirmation.
            exitMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            //If we're on Trial, give them the option of buying the game
            if (Guide.IsTrialMode) MenuEntries.Add(buyMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(helpMenuEntry);            
            MenuEntries.Add(exitMenuEntry);
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Runs every frame; once the entry is gone, Remove finds nothing and changes nothing.
            if (!Guide.IsTrialMode)
                MenuEntries.Remove(buyMenuEntry);
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion
        #region Handle Input

        /// <summary>
        /// Event handler for when the Play Game menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {

            // Pushed on top, so backing out of game selection returns here.
            ScreenManager.AddScreen(new ChooseGameMenuScreen(), e.PlayerIndex);

        }

      
        void BuyMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The Marketplace opens only if the Guide is not already showing; otherwise the player
            // sees a message box naming their gamertag.
            if (LiveHelper.PlayerCanBuy(e.PlayerIndex))
            {
                if (!Guide.IsVisible)
                    Guide.ShowMarketplace(e.PlayerIndex);
            }
            else
            {
                // Inserts the gamertag of the profile on that pad into the localized message, then
                // wraps it at 75.
                string message = Text.WrapUsingEsc(string.Format(LanguageText.PlayerCannotBuy, Gamer.SignedInGamers[e.PlayerIndex].Gamertag), 75);
                MessageBoxScreen playerCannotBuy = new MessageBoxScreen(message);
                ScreenManager.AddScreen(playerCannotBuy, e.PlayerIndex);
            }
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Passes the current storage device, configuration, song index and song list so the
            // options screen starts from the present settings.
            ScreenManager.AddScreen(new OptionsMenuScreen(ScreenManager.DeviceManager.Device, ScreenManager.GameConfiguration, ScreenManager.CurrentSongIndex, ScreenManager.SongList), e.PlayerIndex);
        }

        void HelpMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new HelpMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// When the user cancels the main menu, ask if they want to exit the game.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            string message = LanguageText.ExitConfirmation;

            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen(message);

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode)
            {
                // A trial player who confirms is shown the purchase screen through the loading
                // screen instead of leaving straight away.
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, LanguageText.Loading, new PurchaseScreen());
            }
            else
            ScreenManager.Game.Exit();
        }


        #endregion
    }
}
