/*
 * Builds the Target mode menu with Play, Rules, High Scores and Back entries. Each of the first
 * three pushes its own Target screen on top for the controlling player, and Back uses the cancel
 * handler.
 */
using Microsoft.Xna.Framework;
using Puzzlez.Localizations;

namespace Puzzlez
{
    class TargetMenuScreen : MenuScreen
    {
        /// <summary>
        /// These three are fields so SetMenuEntryText can reassign their labels; Back needs no
        /// field.
        /// </summary>
        MenuEntry playEntry;
        MenuEntry rulesEntry;
        MenuEntry highScoresEntry;
        public TargetMenuScreen()
            : base(LanguageText.Target)
        {
            playEntry = new MenuEntry(LanguageText.Play);
            rulesEntry = new MenuEntry(LanguageText.Rules);
            highScoresEntry = new MenuEntry(LanguageText.HighScores);
            // Assigns the same localized strings the constructor just used, so the labels are
            // unchanged at this point.
            SetMenuEntryText();

            MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);

            playEntry.Selected += PlayEntrySelected;
            rulesEntry.Selected += RulesEntrySelected;
            highScoresEntry.Selected += HighScoresEntrySelected;
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playEntry);
            MenuEntries.Add(rulesEntry);
            MenuEntries.Add(highScoresEntry);
            MenuEntries.Add(backMenuEntry);
        }

        private void SetMenuEntryText()
        {
            playEntry.Text = LanguageText.Play;
            rulesEntry.Text = LanguageText.Rules;
            highScoresEntry.Text = LanguageText.HighScores;
        }

        void PlayEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Uses ControllingPlayer rather than e.PlayerIndex, so the new screen belongs to this
            // menu's controlling player even if another pad made the choice.
            ScreenManager.AddScreen(new TargetDifficultyScreen(), ControllingPlayer);
        }

        void RulesEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TargetRulesScreen(), ControllingPlayer);
        }


        void HighScoresEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TargetHighScoresScreen(), ControllingPlayer);
        }
    }
}
