/*
 * Presents the Be Boggled difficulty menu with Easy, Medium, Hard and Back entries, and turns a
 * choice into a loading transition to a BeBoggledGameScreen built with that difficulty. The
 * constructor creates the entries, wires each Selected event to its handler and adds them to the
 * inherited MenuEntries list in display order. Easy is open in trial mode. Medium and Hard check
 * Guide.IsTrialMode first and show a not-available message instead of loading. Each handler sets
 * the selecting player's rich presence only when a gamer is signed in at that index.
 */
using Microsoft.Xna.Framework;
using Puzzlez.Localizations;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    /// <summary>
    /// Displays difficulty options.  
    /// </summary>
    class BeBoggledDifficultyScreen : MenuScreen
    {
        #region Fields

        MenuEntry easyEntry;
        MenuEntry mediumEntry;
        MenuEntry hardEntry;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public BeBoggledDifficultyScreen() : 
            base(LanguageText.BeBoggled + " " +  LanguageText.Difficulty)
        {

            // Create our menu entries.
            easyEntry = new MenuEntry(LanguageText.Easy);
            mediumEntry = new MenuEntry(LanguageText.Medium);
            hardEntry = new MenuEntry(LanguageText.Hard);

            // Reassigns the same localized strings the entries were built with. It must run after
            // the three entries exist, or it would dereference null fields.
            SetMenuEntryText();

            MenuEntry backEntry = new MenuEntry(LanguageText.Back);

            // Hook up menu event handlers.
            easyEntry.Selected += EasyEntrySelected;
            mediumEntry.Selected += MediumEntrySelected;
            hardEntry.Selected += HardEntrySelected;

            // Back has no handler of its own; it reuses the inherited OnCancel and is added last,
            // below the three difficulties.
            backEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(easyEntry);
            MenuEntries.Add(mediumEntry);
            MenuEntries.Add(hardEntry);
            MenuEntries.Add(backEntry);
        }


        /// <summary>
        /// Fills in the latest values for the options screen menu text.
        /// </summary>
        void SetMenuEntryText()
        {
            easyEntry.Text = LanguageText.Easy;
            mediumEntry.Text = LanguageText.Medium;
            hardEntry.Text = LanguageText.Hard;
        }

        #endregion Initialization

        #region Handle Input
        /// <summary>
        /// Event handler for when the Easy menu entry is selected.
        /// </summary>
        void EasyEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The player index comes from the event, so the player who picked the entry is the one
            // whose presence changes; the null check skips presence when nobody is signed in at
            // that index.
            if (Gamer.SignedInGamers[e.PlayerIndex] != null)
            {
                Gamer.SignedInGamers[e.PlayerIndex].Presence.PresenceMode = GamerPresenceMode.DifficultyEasy;
            }

            // Easy is never gated by trial mode; the loading screen gets the selecting player as
            // controlling player and a new game screen set to Easy.
            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, LanguageText.Loading, new BeBoggledGameScreen(Enumerations.DifficultySetting.Easy));
        }

        void MediumEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // In trial mode Medium is refused: the helper shows a not-available message to the
            // selecting player and nothing loads.
            if (!Guide.IsTrialMode)
            {
                if (Gamer.SignedInGamers[e.PlayerIndex] != null)
                {
                    Gamer.SignedInGamers[e.PlayerIndex].Presence.PresenceMode = GamerPresenceMode.DifficultyMedium;
                }

                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, LanguageText.Loading, new BeBoggledGameScreen(Enumerations.DifficultySetting.Medium));
            }
            else
            {
                MessageHelper.NotAvailInTrialMsg(e.PlayerIndex, ScreenManager);
            }
        }

        /// <summary>
        /// Same flow as Medium, with the Hard presence mode and Hard difficulty.
        /// </summary>
        void HardEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (!Guide.IsTrialMode)
            {
                if (Gamer.SignedInGamers[e.PlayerIndex] != null)
                {
                    Gamer.SignedInGamers[e.PlayerIndex].Presence.PresenceMode = GamerPresenceMode.DifficultyHard;
                }

                LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, LanguageText.Loading, new BeBoggledGameScreen(Enumerations.DifficultySetting.Hard));
            }
            else
            {
                MessageHelper.NotAvailInTrialMsg(e.PlayerIndex, ScreenManager);
            }
        }

        #endregion Handle Input                
    }
}
