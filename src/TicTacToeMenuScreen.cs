using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// The tic tac toe menu gives the player options to start a game
    /// or go back.
    /// </summary>
    class TicTacToeMenuScreen : MenuScreen
    {
        #region Fields

        private MenuEntry playEntry;
        
        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public TicTacToeMenuScreen()
            : base(LanguageText.TicTacToe)
        {            
            // Create our menu entries.
            playEntry = new MenuEntry(LanguageText.Play);            

            SetMenuEntryText();

            MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);

            // Hook up menu event handlers.
            playEntry.Selected += PlayEntrySelected;
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(playEntry);            
            MenuEntries.Add(backMenuEntry);
        }

        #endregion

        #region Handle Input
        
        private void SetMenuEntryText()
        {
            playEntry.Text = LanguageText.Play;            
        }


        /// <summary>
        /// Event handler for when the Play menu entry is selected.
        /// </summary>
        void PlayEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TicTacToeNumPlayersScreen(), e.PlayerIndex);
        }

        #endregion
    }
}
