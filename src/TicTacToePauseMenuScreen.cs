/*
 * Shows a popup pause menu over the tic-tac-toe game with resume, options and quit entries, and
 * dims the screens beneath it by two thirds of the current transition alpha when drawing. Loading
 * content switches the controlling player's online presence to LocalGame. Quitting opens a
 * confirmation box, and only its Accepted event sets presence back to PlayingGame and loads the
 * background and main menu screens through LoadingScreen. ControllingPlayer must hold a value
 * before LoadContent or the quit confirmation runs, since both read ControllingPlayer.Value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;


namespace Puzzlez
{
    /// <summary>
    /// The in-game pause menu screen. Because this screen only exists on top of the gameplay
    /// screen, the PlayerIndex stored within the base MenuScreen will always be player one.
    /// </summary>
    internal class TicTacToePauseMenuScreen : MenuScreen
    {
        /// <summary>
        /// initialize a new instance of TicTacToePauseMenuScreen
        /// </summary>
        public TicTacToePauseMenuScreen()
            : base(Localizations.LanguageText.Paused)
        {
            // Flag that there is no need for the game to transition
            // off when the pause menu is on top of it.
            IsPopup = true;

            #region 创建暂停菜单的按钮

            MenuEntry resumeGameMenuEntry = new MenuEntry(Localizations.LanguageText.ResumeGame);
            MenuEntry optionsGameMenuEntry = new MenuEntry(Localizations.LanguageText.Options);
            MenuEntry quitGameMenuEntry = new MenuEntry(Localizations.LanguageText.QuitGame);

            #endregion

            #region 菜单按钮事件处理

            // Resume reuses the base OnCancel handler, so it has no handler of its own here.
            resumeGameMenuEntry.Selected += OnCancel;
            optionsGameMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;            

            #endregion 

            #region 添加三个菜单按钮

            MenuEntries.Add(resumeGameMenuEntry);
            MenuEntries.Add(optionsGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);

            #endregion
        }

        #region 加载游戏资源

        /// <summary>
        /// Reading ControllingPlayer.Value throws if no controlling player is set; when no profile
        /// is signed in on that controller, the presence change is skipped and only the base load
        /// runs.
        /// </summary>
        public override void LoadContent()
        {
            // in our game we only want LocalGames
            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.LocalGame;

            base.LoadContent();
        }

        #endregion         

        #region QuitGameMenuEntry事件处理

        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            string message = Localizations.LanguageText.QuitGameConfirmation;

            MessageBoxScreen confirmQuitMessageBox = new MessageBoxScreen(message);

            // Only the Accepted event is hooked, so declining the box leaves the pause menu and
            // presence unchanged.
            confirmQuitMessageBox.Accepted += ConfirmQuitMessageBoxAccepted;

            // Uses ControllingPlayer rather than e.PlayerIndex, so the box is tied to the player
            // who owns this screen.
            ScreenManager.AddScreen(confirmQuitMessageBox, ControllingPlayer);                       
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Hands the options screen the ScreenManager's graphics device, game configuration,
            // current song index and song list.
            ScreenManager.AddScreen(new OptionsMenuScreen(ScreenManager.DeviceManager.Device,ScreenManager.GameConfiguration,ScreenManager.CurrentSongIndex,ScreenManager.SongList), e.PlayerIndex);                       
        }

        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            #region 退出时,从LocalGame恢复为PlayingGame,而不是Idle

            // Restores PlayingGame rather than Idle, undoing the LocalGame mode set in
            // LoadContent; skipped when no profile is signed in on the controller.
            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.PlayingGame;

            #endregion

            // Presence is set before loading starts; the new BackgroundScreen and MainMenuScreen
            // are passed to LoadingScreen.Load with the localized loading text.
            LoadingScreen.Load(ScreenManager, false, null,Localizations.LanguageText.Loading, new BackgroundScreen(), new MainMenuScreen());
        }
        #endregion

        /// <summary>
        /// Draws the pause menu screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Darken down any other screens that were drawn beneath the pause menu.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);

            // Draw the menu.
            base.Draw(gameTime);
        }
    }
}
