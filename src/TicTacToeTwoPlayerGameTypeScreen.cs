 /*
  * Lets a Tic-Tac-Toe two-player game be set up as hot seat on one console, over system link or
  * over Live. Hot seat goes straight to the screen that accepts a second player. The two network
  * choices share CreateOrFindSession, which pushes a profile sign-in screen and pushes the session
  * screen for the same session type only after that screen's ProfileSignedIn event.
  */
 using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Net;
using Puzzlez.Localizations;

namespace Puzzlez
{
    internal class TicTacToeTwoPlayerGameTypeScreen : MenuScreen
    {
        private MenuEntry hotSeatEntry;
        private MenuEntry localGameEntry;
        private MenuEntry liveGameEntry;

        public TicTacToeTwoPlayerGameTypeScreen()
            : base(LanguageText.TicTacToe)
        {
            // Entries start with empty text, and SetMenuEntryText fills in the labels right after.
            hotSeatEntry = new MenuEntry(string.Empty);
            localGameEntry = new MenuEntry(string.Empty);
            liveGameEntry = new MenuEntry(string.Empty);

            SetMenuEntryText();

            MenuEntry backMenuEntry = new MenuEntry(LanguageText.Back);

            hotSeatEntry.Selected += HotSeatEntrySelected;
            localGameEntry.Selected += LocalGameEntrySelected;
            liveGameEntry.Selected += LiveGameEntrySelected;
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(hotSeatEntry);
            MenuEntries.Add(localGameEntry);
            MenuEntries.Add(liveGameEntry);
            MenuEntries.Add(backMenuEntry);
        }

        private void SetMenuEntryText()
        {
            hotSeatEntry.Text = LanguageText.HotSeat;
            localGameEntry.Text = LanguageText.SystemLink;
            liveGameEntry.Text = LanguageText.Live;
        }

        private void HotSeatEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new TicTacToeAcceptPlayerTwoScreen(), e.PlayerIndex);
        }

        private void LocalGameEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // System link maps to NetworkSessionType.SystemLink, and Live below maps to
            // PlayerMatch.
            CreateOrFindSession(NetworkSessionType.SystemLink, e.PlayerIndex);
        }

        private void LiveGameEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            CreateOrFindSession(NetworkSessionType.PlayerMatch, e.PlayerIndex);
        }

        private void CreateOrFindSession(NetworkSessionType sessionType, PlayerIndex playerIndex)
        {
            // sessionType is given to both the sign-in screen and the later session screen, so
            // both work with one kind of session.
            ProfileSignInScreen profileSignInScreen = new ProfileSignInScreen(sessionType);

            // This event will be raised when the sign in process completes successfully, and will
            // give us a PlayerIndex representing the signed in player. Responding to this event
            // lets us carry on with whatever we were doing after the sign in completed.
            profileSignInScreen.ProfileSignedIn += (sender, e) =>
                                                       {
                                                           // Once signed in, they are ready to create
                                                           // or join a network session.
                                                               GameScreen createOrFindSessionScreen =
                                                                   new TicTacToeCreateOrFindSessionScreen(sessionType);

                                                               // The handler ignores the event's own arguments and
                                                               // uses the captured playerIndex of the pad that made
                                                               // the menu choice.
                                                               ScreenManager.AddScreen(createOrFindSessionScreen,
                                                                                       playerIndex);
                                                       };

            // Nothing else here adds the session screen, so reaching it depends wholly on the
            // ProfileSignedIn event attached above.
            ScreenManager.AddScreen(profileSignInScreen, playerIndex);
        }
    }
}
