/*
 * Lets the player change the music volume, the sound-effect volume, the current song and the
 * repeat-music setting, applying each change at once. The constructor copies values from the
 * supplied GameConfig into static fields, builds the menu entries and wires their Increased,
 * Decreased and Selected events to handlers. Each handler changes one field and then calls
 * SetMenuEntryText. That method clamps the volumes, writes every value back into gameConfig,
 * refreshes the labels, switches songs and applies the volumes. Leaving through Back or cancel
 * calls DoSave, which stores gameConfig through the storage device and hands it to ScreenManager.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// The options screen is brought up over the top of the main menu
    /// screen, and gives the user a chance to configure the game
    /// in various ways.
    /// </summary>
    class OptionsMenuScreen : MenuScreen
    {
        #region Fields

        /// <summary>
        /// These settings are static, so all instances share them, but the constructor overwrites
        /// each of them from the passed GameConfig.
        /// </summary>
        private static float musicVolume = 15f;
        private static float sfxVolume = 20f;
        private static string currentSong = "";
        private static bool repeatSong = true;
        private static bool loopSong = true;

        MenuEntry musicVolumeEntry;
        MenuEntry sfxVolumeEntry;
        MenuEntry currentSongEntry;
        MenuEntry repeatSongEntry;
        StorageDevice storageDevice;
        GameConfig gameConfig = new GameConfig();

        int currentSongIndex = 0;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public OptionsMenuScreen(StorageDevice storeDevice, GameConfig gameConfiguration, int songIndex, List<Song> songList)
            : base(LanguageText.Options)
        {
            storageDevice = storeDevice;
            currentSongIndex = songIndex;
            /* Load config for config data */
            gameConfig = gameConfiguration;
            musicVolume = gameConfig.MusicVolume;
            sfxVolume = gameConfig.SfxVolume;
            // The saved LastSong replaces the songIndex argument assigned above, so the screen
            // starts from the stored song.
            currentSongIndex = gameConfig.LastSong;
            // The label is one-based: index 0 shows as "Song : 1".
            currentSong = LanguageText.Song + " : " + (currentSongIndex + 1);
            repeatSong = gameConfig.RepeatMusic;
            loopSong = gameConfig.LoopMusic;

            // Create our menu entries.
            musicVolumeEntry = new MenuEntry(LanguageText.MusicVolume);
            sfxVolumeEntry = new MenuEntry(LanguageText.SFXVolume);
            currentSongEntry = new MenuEntry(LanguageText.Song);
            repeatSongEntry = new MenuEntry(LanguageText.Repeat);
            // While ScreenManager is still null, SetMenuEntryText skips the song switch and keeps
            // the song label built above. It also writes the loaded values straight back into
            // gameConfig.
            SetMenuEntryText();

            MenuEntry back = new MenuEntry(LanguageText.Back);

            // Hook up menu event handlers.
            musicVolumeEntry.Increased += MusicVolumeEntryIncreased;
            sfxVolumeEntry.Increased += SFXVolumeEntryIncreased;
            musicVolumeEntry.Decreased += MusicVolumeEntryDecreased;
            sfxVolumeEntry.Decreased += SFXVolumeEntryDecreased;
            currentSongEntry.Increased += CurrentSongEntryIncreased;
            currentSongEntry.Decreased += CurrentSongEntryDecreased;
            // Both directions toggle repeat, since the setting has only two states.
            repeatSongEntry.Increased += RepeatSongEntryChanged;
            repeatSongEntry.Decreased += RepeatSongEntryChanged;
            back.Selected += BackEntrySelected;


            // Add entries to the menu.
            MenuEntries.Add(musicVolumeEntry);
            MenuEntries.Add(sfxVolumeEntry);
            MenuEntries.Add(currentSongEntry);
            MenuEntries.Add(repeatSongEntry);
            MenuEntries.Add(back);
        }


        /// <summary>
        /// Load graphics content for the menu.
        /// </summary>
        public override void LoadContent()
        {
            // Presence is set only when a gamer is signed in at the controlling player's index.
            // DoSave sets it back to InMenus on exit.
            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
            {
                //presence updated
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode =
                    GamerPresenceMode.ConfiguringSettings;
            }

            base.LoadContent();
        }

        #endregion

        #region Handle Input

        private void SetMenuEntryText()
        {
            // Clamping here covers every volume handler, since they step by 5 without bounds
            // checks. For example, 100 + 5 = 105 becomes 100, and 0 - 5 = -5 becomes 0.
            musicVolume = MathHelper.Clamp(musicVolume, 0, 100);
            sfxVolume = MathHelper.Clamp(sfxVolume, 0, 100);
            // gameConfig is updated on every change, so DoSave only has to persist it.
            gameConfig.MusicVolume = (int)musicVolume;
            gameConfig.SfxVolume = (int)sfxVolume;
            gameConfig.RepeatMusic = repeatSong;
            gameConfig.LoopMusic = loopSong;
            gameConfig.LastSong = currentSongIndex;

            musicVolumeEntry.Text = LanguageText.MusicVolume + " " + Convert.ToInt32(musicVolume);
            sfxVolumeEntry.Text = LanguageText.SFXVolume + " " + Convert.ToInt32(sfxVolume);
            if (ScreenManager != null)
            {
                currentSong = LanguageText.Song + " : " + (currentSongIndex + 1);

                // A song is started only when the index differs from the one ScreenManager holds,
                // so relabelling without a song change does not restart the music.
                if (ScreenManager.CurrentSongIndex != currentSongIndex)
                {
                    ScreenManager.CurrentSongIndex = currentSongIndex;
                    MediaPlayer.Play(ScreenManager.SongList[currentSongIndex]);
                }
            }
            currentSongEntry.Text = currentSong;

            string repeatText;

            if (repeatSong)
            {
                repeatText = "Yes";
            }
            else
            {
                repeatText = "No";
            }
            repeatSongEntry.Text = LanguageText.Repeat + " " + LanguageText.Music + " : " + repeatText;
            // Volumes are applied live by scaling the 0 to 100 setting to 0 to 1; for example, 15
            // becomes 0.15.
            SoundEffect.MasterVolume = sfxVolume / 100f;
            MediaPlayer.Volume = musicVolume / 100f;
        }

        #endregion

        #region Handle Input

        void RepeatSongEntryChanged(object sender, PlayerIndexEventArgs e)
        {
            if (repeatSong)
            {
                repeatSong = false;
            }
            else
            {
                repeatSong = true;
            }
            SetMenuEntryText();
        }

        void LoopSongEntryChanged(object sender, PlayerIndexEventArgs e)
        {
            if (loopSong)
            {
                loopSong = false;
            }
            else
            {
                loopSong = true;
            }
            SetMenuEntryText();
        }

        /// <summary>
        /// Stepping down from the first song wraps to the last; with three songs, index 0 becomes
        /// 2.
        /// </summary>
        void CurrentSongEntryDecreased(object sender, PlayerIndexEventArgs e)
        {
            if (currentSongIndex > 0)
            {
                currentSongIndex--;
            }
            else
            {
                currentSongIndex = ScreenManager.SongList.Count - 1;
            }
            SetMenuEntryText();
        }

        /// <summary>
        /// Stepping up from the last song wraps to the first; with three songs, index 2 becomes 0.
        /// </summary>
        void CurrentSongEntryIncreased(object sender, PlayerIndexEventArgs e)
        {
            if ((ScreenManager.SongList.Count - 1) > currentSongIndex)
            {
                currentSongIndex++;
            }
            else
            {
                currentSongIndex = 0;
            }
            SetMenuEntryText();
        }


        /// <summary>
        /// Event handler for when the music volume menu entry is increased.
        /// </summary>
        void MusicVolumeEntryIncreased(object sender, PlayerIndexEventArgs e)
        {
            musicVolume += 5;
            SetMenuEntryText();
        }

        void MusicVolumeEntryDecreased(object sender, PlayerIndexEventArgs e)
        {
            musicVolume -= 5;
            SetMenuEntryText();
        }


        /// <summary>
        /// Event handler for when the sound effects volume menu entry is increased.
        /// </summary>
        void SFXVolumeEntryIncreased(object sender, PlayerIndexEventArgs e)
        {
            sfxVolume += 5;
            SetMenuEntryText();
        }

        void SFXVolumeEntryDecreased(object sender, PlayerIndexEventArgs e)
        {
            sfxVolume -= 5;
            SetMenuEntryText();
        }

        void BackEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            DoSave();
            ExitScreen();
        }

        /// <summary>
        /// When the user cancels the options screen, go back to the main menu.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Cancelling saves too, so changes are kept however the screen is left.
            DoSave();
            base.OnCancel(playerIndex);
        }

        /// <summary>
        /// Shared by the Back entry and cancel. It persists gameConfig, publishes it to
        /// ScreenManager, and re-applies the volumes from the stored integer values.
        /// </summary>
        void DoSave()
        {
            gameConfig.SaveData(storageDevice);
            ScreenManager.GameConfiguration = gameConfig;
            SoundEffect.MasterVolume = gameConfig.SfxVolume / 100f;
            MediaPlayer.Volume = gameConfig.MusicVolume / 100f;

            // Presence returns to InMenus, replacing the ConfiguringSettings mode set in
            // LoadContent.
            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
            {
                //presence updated
                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode =
                    GamerPresenceMode.InMenus;
            }
        }

        #endregion
    }
}
