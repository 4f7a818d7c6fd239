/*
 * Main menu for BeBoggled with Play, Rules, High Scores and Back. Play, Rules and High Scores each
 * push a new screen on top for the same controlling player, so this menu stays underneath. Back
 * runs the base OnCancel, which exits this menu.
 */
using Microsoft.Xna.Framework;
using Puzzlez.Localizations;

namespace Puzzlez
{
    class BeBoggledMenuScreen : MenuScreen
    {
        MenuEntry playEntry;
        MenuEntry rulesEntry;
        MenuEntry highScoresEntry;
        public BeBoggledMenuScreen() : base(LanguageText.BeBoggled)
        {

            playEntry = new MenuEntry(LanguageText.Play);
            rulesEntry = new MenuEntry(LanguageText.Rules);
            highScoresEntry = new MenuEntry(LanguageText.HighScores);

            SetMenuEntryText();

            MenuEntry cancelEntry = new MenuEntry(LanguageText.Back);


            #region hook up events

            playEntry.Selected += PlayEntrySelected;
            rulesEntry.Selected += RulesEntrySelected;
            highScoresEntry.Selected += HighScoresEntrySelected;

            cancelEntry.Selected += OnCancel;

            #endregion

            MenuEntries.Add(playEntry);
            MenuEntries.Add(rulesEntry);
            MenuEntries.Add(highScoresEntry);

            MenuEntries.Add(cancelEntry);
        }

        /// <summary>
        /// Sets the labels again from the current localized text after the entries are constructed.
        /// </summary>
        void SetMenuEntryText()
        {

            playEntry.Text = LanguageText.Play;
            rulesEntry.Text = LanguageText.Rules;
            highScoresEntry.Text = LanguageText.HighScores;
        }

        void PlayEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The new screen is tied to ControllingPlayer rather than to the player who pressed
            // select; the rules and high-score handlers do the same.
            ScreenManager.AddScreen(new BeBoggledDifficultyScreen(),
                                                   ControllingPlayer);
                                 
        }

        void RulesEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new BeBoggledRulesScreen(),
                                                    ControllingPlayer);
        }

        void HighScoresEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new BeBoggledHighScoresScreen(),
                                                   ControllingPlayer);
        }


    }
}
