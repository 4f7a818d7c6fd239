 /*
  * Menu for choosing a Target game difficulty. Easy always loads a TargetGameScreen, while Medium
  * and Hard first check trial mode and show a not-available message instead when it is on. Before
  * loading, each allowed choice sets the selecting player's presence to match the difficulty if
  * that pad has a signed-in profile. Back cancels to the previous screen.
  */
 using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Puzzlez.Localizations;

namespace Puzzlez
{
    internal class TargetDifficultyScreen : MenuScreen
    {


        private MenuEntry easyEntry;
        private MenuEntry mediumEntry;
        private MenuEntry hardEntry;
     
        public TargetDifficultyScreen()
            : base(LanguageText.Target + " " + LanguageText.Difficulty)
        {
            easyEntry = new MenuEntry(LanguageText.Easy);
            mediumEntry = new MenuEntry(LanguageText.Medium);
            hardEntry = new MenuEntry(LanguageText.Hard);

            // Assigns the same localized labels already passed to the constructors.
            SetMenuEntryText();

            MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);

            easyEntry.Selected += EasyEntrySelected;
            mediumEntry.Selected += MediumEntrySelected;
            hardEntry.Selected += HardEntrySelected;
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(easyEntry);
            MenuEntries.Add(mediumEntry);
            MenuEntries.Add(hardEntry);
            MenuEntries.Add(backMenuEntry);
        }

        private void SetMenuEntryText()
        {
            easyEntry.Text = LanguageText.Easy;
            mediumEntry.Text = LanguageText.Medium;
            hardEntry.Text = LanguageText.Hard;
        }

        private void EasyEntrySelected(object sender, PlayerIndexEventArgs e)
        {
				if (Gamer.SignedInGamers[e.PlayerIndex] != null)
				{
					Gamer.SignedInGamers[e.PlayerIndex].Presence.PresenceMode = GamerPresenceMode.DifficultyEasy;
				}

            // e.PlayerIndex is handed on as the controlling player, so the pad that picked the
            // difficulty is tied to the new game.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, LanguageText.Loading,
                               new TargetGameScreen(Enumerations.DifficultySetting.Easy));
        }

        private void MediumEntrySelected(object sender, PlayerIndexEventArgs e)
        {
				// In trial mode neither the presence change nor the load happens; the same check
				// guards Hard below.
				if (!Guide.IsTrialMode)
				{
                 if (Gamer.SignedInGamers[e.PlayerIndex] != null)
                 {
                    Gamer.SignedInGamers[e.PlayerIndex].Presence.PresenceMode = GamerPresenceMode.DifficultyMedium;
                 }

                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, LanguageText.Loading,
                                   new TargetGameScreen(Enumerations.DifficultySetting.Medium));       
				}
				else
				{
					 // The message is shown for the selecting pad on this screen's ScreenManager,
					 // and this menu stays in place.
					 MessageHelper.NotAvailInTrialMsg(e.PlayerIndex, this.ScreenManager);
				}
        }

        private void HardEntrySelected(object sender, PlayerIndexEventArgs e)
        {
				if (!Guide.IsTrialMode)
				{
                 if (Gamer.SignedInGamers[e.PlayerIndex] != null)
                 {
                    Gamer.SignedInGamers[e.PlayerIndex].Presence.PresenceMode = GamerPresenceMode.DifficultyHard;
                 }

                 LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, LanguageText.Loading,
                                    new TargetGameScreen(Enumerations.DifficultySetting.Hard));
				}
				else
				{
					 MessageHelper.NotAvailInTrialMsg(e.PlayerIndex, this.ScreenManager);
				}
        }
    }
}
