/*
 * Builds the Jumbled submenu with Play, Rules, High Scores and Back entries; each selection pushes
 * the matching screen for the player who chose it, and Back runs the base cancel handler.
 */
using Microsoft.Xna.Framework;
using Puzzlez.Localizations;

namespace Puzzlez
{
	class JumbledMenuScreen : MenuScreen
	{
		MenuEntry playEntry;
		MenuEntry rulesEntry;
		MenuEntry highScoresEntry;

		public JumbledMenuScreen() : base (LanguageText.Jumbled)
		{
			playEntry = new MenuEntry(LanguageText.Play);
			rulesEntry = new MenuEntry(LanguageText.Rules);
			highScoresEntry = new MenuEntry(LanguageText.HighScores);

			// Assigns the localized captions to the three entries kept as fields; Back is not
			// covered because it exists only as a local in the constructor.
			SetMenuEntryText();

			// create Back Menu option
			MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);

			// hook up menu events
			playEntry.Selected +=PlayEntrySelected;
			rulesEntry.Selected += RulesEntrySelected;
			highScoresEntry.Selected += HighScoresEntrySelected;
			backMenuEntry.Selected += OnCancel;

			// add entries to list
			MenuEntries.Add(playEntry);
            MenuEntries.Add(rulesEntry);
            MenuEntries.Add(highScoresEntry);
			MenuEntries.Add(backMenuEntry);
		}

		void SetMenuEntryText()
		{
			playEntry.Text = LanguageText.Play;
			rulesEntry.Text = LanguageText.Rules;
			highScoresEntry.Text = LanguageText.HighScores;
		}

		/// <summary>
		/// Each handler passes e.PlayerIndex on, so the new screen is controlled by whichever
		/// player selected the entry.
		/// </summary>
		void PlayEntrySelected(object sender, PlayerIndexEventArgs e)
		{
            ScreenManager.AddScreen(new JumbledNumPlayersScreen(), e.PlayerIndex);
		}
		void RulesEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			ScreenManager.AddScreen(new JumbledRulesScreen(), e.PlayerIndex);
		}

		void HighScoresEntrySelected(object sender, PlayerIndexEventArgs e)
		{
			ScreenManager.AddScreen(new JumbledHighScoresScreen(), e.PlayerIndex);
		}
	}
}
