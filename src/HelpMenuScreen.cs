/*
 * Builds a help menu whose entries each push another screen through the ScreenManager on top of
 * this one. Each new screen is tagged with the player index of whoever selected the entry. The
 * constructor creates the entries, fills their text from the localized strings, wires each
 * Selected event to a handler, and then adds the entries to MenuEntries, whose order sets the
 * on-screen order.
 */
using Microsoft.Xna.Framework;


namespace Puzzlez
{
    /// <summary>
    /// help screen
    /// </summary>
    internal class HelpMenuScreen : MenuScreen
    {
        #region Fields

        /// <summary>
        /// Kept as fields rather than locals so SetMenuEntryText can reassign their text after
        /// construction.
        /// </summary>
        MenuEntry aboutEntry;
        MenuEntry controlsEntry;
        MenuEntry creditsEntry;

        #endregion

        public HelpMenuScreen()
            : base(Localizations.LanguageText.Help)
        {
            // Create our menu entries.
            aboutEntry = new MenuEntry(Localizations.LanguageText.About);
            controlsEntry = new MenuEntry(Localizations.LanguageText.Controls);
            creditsEntry = new MenuEntry(Localizations.LanguageText.Credits);

            // Must run after the three entries are created above, since it writes to their Text;
            // the constructor arguments already hold the same strings, so here it only repeats
            // them.
            SetMenuEntryText();
            
            MenuEntry backMenuEntry = new MenuEntry(Localizations.LanguageText.Back);

            // Hook up menu event handlers.
            aboutEntry.Selected += AboutEntrySelected;
            controlsEntry.Selected += ControlsEntrySelected;
            creditsEntry.Selected += CreditsEntrySelected;
            // Back reuses the base screen's OnCancel handler instead of a handler of its own.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(aboutEntry);
            // Entries show in the order added: about, controls, credits, then back.
            MenuEntries.Add(controlsEntry);
            MenuEntries.Add(creditsEntry);
            MenuEntries.Add(backMenuEntry);
        }

        /// <summary>
        /// set up menu entries text
        /// </summary>
        void SetMenuEntryText()
        {
            aboutEntry.Text = Localizations.LanguageText.About;
            controlsEntry.Text = Localizations.LanguageText.Controls;
            creditsEntry.Text = Localizations.LanguageText.Credits;
        }

        /// <summary>
        /// Event handler for when the about menu entry is selected.
        /// </summary>
        void AboutEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Add the about Screen.
            ScreenManager.AddScreen(new AboutScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the controls menu entry is selected.
        /// </summary>
        void ControlsEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Add the controls Screen.
            ScreenManager.AddScreen(new ControlsScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the credits menu entry is selected.
        /// </summary>
        void CreditsEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Add the credits Screen.
            ScreenManager.AddScreen(new CreditsScreen(), e.PlayerIndex);          
        }
    }
}
