/*
 * Offers Easy, Medium and Hard for two-player Jumbled, plus a Back entry. Picking one sets the
 * picking player's online presence to that difficulty. It then pushes a
 * JumbledAcceptPlayerTwoScreen carrying the chosen DifficultySetting. In trial mode only Easy goes
 * ahead; Medium and Hard show the not-available-in-trial message instead. The title is three
 * localized words joined by spaces.
 */
#region Using Statements


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion // Using Statements

namespace Puzzlez
{
    /// <summary>
    /// The entries are kept as fields, so SetMenuEntryText can reassign their labels after
    /// construction.
    /// </summary>
    class JumbledTwoPlayerDifficultyScreen : MenuScreen
    {
        #region Fields

        /// <summary>
        /// These three hold the difficulty entries in menu order; Back is local because its label
        /// is never reassigned.
        /// </summary>
        MenuEntry easyEntry;
        MenuEntry mediumEntry;
        MenuEntry hardEntry;

        #endregion - Fields

        #region Initialization
        public JumbledTwoPlayerDifficultyScreen() : 
            base(Localizations.LanguageText.Jumbled + " "
                + Localizations.LanguageText.TwoPlayer + " "
                + Localizations.LanguageText.Difficulty)
        {
            // Create our menu entries.
            easyEntry = new MenuEntry(Localizations.LanguageText.Easy);
            mediumEntry = new MenuEntry(Localizations.LanguageText.Medium);
            hardEntry = new MenuEntry(Localizations.LanguageText.Hard);

            // Each entry already has its localized label at this point, so this call sets the same
            // strings again through the shared method.
            SetMenuEntryText();

            MenuEntry backMenuEntry = new MenuEntry(Localizations.LanguageText.Back);

            // Hook up menu event handlers.
            easyEntry.Selected += EasyEntrySelected;
            mediumEntry.Selected += MediumEntrySelected;
            hardEntry.Selected += HardEntrySelected;
            // Back uses the base cancel handling, so it acts the same as the cancel button on this
            // screen.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(easyEntry);
            MenuEntries.Add(mediumEntry);
            MenuEntries.Add(hardEntry);
            MenuEntries.Add(backMenuEntry);
        }
        #endregion

        #region Handle Input

        /// <summary>
        /// Event handler for when the Easy menu entry is selected.
        /// </summary>
        void EasyEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Presence is set for e.PlayerIndex, the pad that chose, and only if that slot has a
            // signed-in gamer.
            if (Gamer.SignedInGamers[e.PlayerIndex] != null)
            {
                Gamer.SignedInGamers[e.PlayerIndex].Presence.PresenceMode = GamerPresenceMode.DifficultyEasy;
            }
        
            // The next screen is opened for the same pad.
            ScreenManager.AddScreen(new JumbledAcceptPlayerTwoScreen(Enumerations.DifficultySetting.Easy), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the Medium menu entry is selected.
        /// </summary>
        void MediumEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Guide.IsTrialMode is checked at selection time, so after a purchase the full
            // difficulties open without rebuilding this screen.
            if (Guide.IsTrialMode == false)
            {
                if (Gamer.SignedInGamers[e.PlayerIndex] != null)
                {
                    Gamer.SignedInGamers[e.PlayerIndex].Presence.PresenceMode = GamerPresenceMode.DifficultyMedium;
                }

                ScreenManager.AddScreen(new JumbledAcceptPlayerTwoScreen(Enumerations.DifficultySetting.Medium), e.PlayerIndex);
            }
            else
            {
                MessageHelper.NotAvailInTrialMsg(e.PlayerIndex, ScreenManager);
            }
        }

        /// <summary>
        /// Event handler for when the Hard menu entry is selected.
        /// </summary>
        void HardEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Guide.IsTrialMode == false)
            {
                if (Gamer.SignedInGamers[e.PlayerIndex] != null)
                {
                    Gamer.SignedInGamers[e.PlayerIndex].Presence.PresenceMode = GamerPresenceMode.DifficultyHard;
                }

                ScreenManager.AddScreen(new JumbledAcceptPlayerTwoScreen(Enumerations.DifficultySetting.Hard), e.PlayerIndex);
            }
            else
            {
                MessageHelper.NotAvailInTrialMsg(e.PlayerIndex, ScreenManager);
            }
        }

        #endregion - Handle Input

        /// <summary>
        /// Reads the labels from LanguageText every time it runs, so calling it again refreshes
        /// them from the current localized text.
        /// </summary>
        private void SetMenuEntryText()
        {
            easyEntry.Text = Localizations.LanguageText.Easy;
            mediumEntry.Text = Localizations.LanguageText.Medium;
            hardEntry.Text = Localizations.LanguageText.Hard;
        }
    }
}
