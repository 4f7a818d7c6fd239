/*
 * Lists the four games, BeBoggled, Jumbled, Target and TicTacToe, plus a Back entry. Choosing one
 * pushes that game's menu screen for the pad that made the choice. The game entries start with
 * empty labels and get their localized names from SetMenuEntryText.
 */
namespace Puzzlez
{
    class ChooseGameMenuScreen : MenuScreen
    {
        /// <summary>
        /// The game entries are fields so SetMenuEntryText can assign their labels after
        /// construction.
        /// </summary>
        MenuEntry beboggledEntry;
        MenuEntry jumbleEntry;
        MenuEntry targetEntry;
        MenuEntry ticTacToeEntry;

        public ChooseGameMenuScreen()
            : base(Localizations.LanguageText.SelectGame)
        {
            // Create our menu entries.
            beboggledEntry = new MenuEntry(string.Empty);
            jumbleEntry = new MenuEntry(string.Empty);
            targetEntry = new MenuEntry(string.Empty);
            ticTacToeEntry = new MenuEntry(string.Empty);

            SetMenuEntryText();

            MenuEntry backMenuEntry = new MenuEntry(Localizations.LanguageText.Back);

            // Hook up menu event handlers.
            beboggledEntry.Selected += BeBoggledEntrySelected;
            jumbleEntry.Selected += JumbleEntrySelected;
            targetEntry.Selected += TargetEntrySelected;
            ticTacToeEntry.Selected += TicTacToeEntrySelected;
            // Back uses the base cancel handling.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(beboggledEntry);
            MenuEntries.Add(jumbleEntry);
            MenuEntries.Add(targetEntry);
            MenuEntries.Add(ticTacToeEntry);
            MenuEntries.Add(backMenuEntry);
        }

        /// <summary>
        /// Reads each name from LanguageText when called, so calling it again refreshes the labels.
        /// </summary>
        private void SetMenuEntryText()
        {
            beboggledEntry.Text = Puzzlez.Localizations.LanguageText.BeBoggled;
            jumbleEntry.Text = Puzzlez.Localizations.LanguageText.Jumbled;
            targetEntry.Text = Puzzlez.Localizations.LanguageText.Target;
            ticTacToeEntry.Text = Puzzlez.Localizations.LanguageText.TicTacToe;
        }

        /// <summary>
        /// Event handler for when the BeBoggled menu entry is selected.
        /// </summary>
        void BeBoggledEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Each game menu is opened for e.PlayerIndex, the pad that chose, which becomes that
            // screen's controlling player.
            ScreenManager.AddScreen(new BeBoggledMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the Jumble menu entry is selected.
        /// </summary>
        void JumbleEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new JumbledMenuScreen(), e.PlayerIndex);
        }

        /// <summary>
        /// Event handler for when the Target menu entry is selected.
        /// </summary>
        void TargetEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TargetMenuScreen(), e.PlayerIndex);
        }
        
        /// <summary>
        /// Event handler for when the TicTacToe menu entry is selected.
        /// </summary>
        void TicTacToeEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TicTacToeMenuScreen(), e.PlayerIndex);
        }
    }
}
