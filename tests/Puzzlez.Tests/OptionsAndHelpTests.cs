/*
 * Checks that options act as soon as they change, are written to storage when the menu closes, and
 * are read back by a new game using the same storage folder. It also checks that saving still
 * works after repeated loads, and that each help screen types out its text, completes it on the
 * first A and leaves on the second.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Puzzlez;
using Puzzlez.Localizations;
using Xunit;

namespace Puzzlez.Tests
{
    public class OptionsAndHelpTests
    {
        [Fact]
        public void SettingsActAtOnceAreSavedOnLeavingAndComeBackAtTheNextStart()
        {
            string storage;
            using (GameDriver driver = new GameDriver())
            {
                // The folder is kept so the second driver below can start from the same saved
                // settings.
                storage = driver.StorageFolder;
                driver.StartToMainMenu();
                driver.Choose(LanguageText.Options);
                OptionsMenuScreen options = driver.WaitFor<OptionsMenuScreen>();

                // Three right presses on the volume entry must land MediaPlayer on 0.30. After the
                // restart the same setting reads 30, a hundred times the player's value.
                for (int i = 0; i < 3; i++)
                    driver.Press(Buttons.DPadRight);
                Assert.Equal(0.30f, MediaPlayer.Volume, 2);

                // Two downs reach the song entry. Right moves to the next song, wrapping to index
                // 0 after the last, and makes it the playing song at once.
                driver.Press(Buttons.DPadDown);
                driver.Press(Buttons.DPadDown);
                int song = driver.Screens.CurrentSongIndex;
                driver.Press(Buttons.DPadRight);
                Assert.Equal((song + 1) % driver.Screens.SongList.Count, driver.Screens.CurrentSongIndex);
                Assert.Same(driver.Screens.SongList[driver.Screens.CurrentSongIndex], MediaPlayer.Queue.ActiveSong);

                driver.Press(Buttons.DPadDown);
                driver.Press(Buttons.DPadRight);
                Assert.Contains(LanguageText.Repeat + " " + LanguageText.Music + " : No", GameDriver.Entries(options));

                // Leaving the options with B writes PuzzlezData.xml into the Puzzlez folder of the
                // storage.
                driver.Press(Buttons.B);
                driver.WaitFor<MainMenuScreen>();
                Assert.True(File.Exists(Path.Combine(storage, "Puzzlez", "PuzzlezData.xml")));

                // With Repeat Music off, the game plays no other song when this one ends. The end
                // is told as MediaPlayer tells it (the player stops and the active song changes):
                // MonoGame's song streaming does not survive the earlier games of a test run.
                song = driver.Screens.CurrentSongIndex;
                MediaPlayer.Stop();
                // The game's private changeSong flag is set through reflection, after the player
                // was stopped, to tell it the song ended. Five frames later playback must still be
                // stopped on the same song index.
                typeof(MainGameClass).GetField("changeSong", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(driver.Game, true);
                driver.Frames(5);
                Assert.Equal(MediaState.Stopped, MediaPlayer.State);
                Assert.Equal(song, driver.Screens.CurrentSongIndex);
            }

            using (GameDriver driver = new GameDriver(1, storage))
            {
                driver.StartToMainMenu();
                Assert.Equal(30, driver.Screens.MusicVolume);
                Assert.False(driver.Screens.RepeatMusic);

                driver.Choose(LanguageText.Options);
                OptionsMenuScreen options = driver.WaitFor<OptionsMenuScreen>();
                Assert.Contains(LanguageText.MusicVolume + " 30", GameDriver.Entries(options));
                Assert.Contains(LanguageText.Repeat + " " + LanguageText.Music + " : No", GameDriver.Entries(options));
            }
        }

        [Fact]
        public void SettingsChangedAfterASecondLoadAreStillSaved()
        {
            Environment.SetEnvironmentVariable("PUZZLEZ_STORAGE", Directory.CreateTempSubdirectory("puzzlez-tests").FullName);
            StorageDevice device = Guide.EndShowStorageDeviceSelector(Guide.BeginShowStorageDeviceSelector(PlayerIndex.One, null, null));
            // Save, then two loads, then a change and a second save. A fresh GameConfig must read
            // the later value, so loading twice must not stop the later save from taking effect.
            GameConfig config = new GameConfig();
            config.MusicVolume = 40;
            config.SaveData(device);
            config.Load(device);
            config.Load(device);

            config.MusicVolume = 70;
            config.SaveData(device);

            GameConfig saved = new GameConfig();
            saved.Load(device);
            Assert.Equal(70, saved.MusicVolume);
        }

        [Fact]
        public void EachHelpScreenTypesItsTextAndLeavesWithTheSecondBack()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartToMainMenu();
                driver.Choose(LanguageText.Help);
                driver.WaitFor<HelpMenuScreen>();

                HelpScreen<AboutScreen>(driver, LanguageText.About);
                HelpScreen<ControlsScreen>(driver, LanguageText.Controls);
                HelpScreen<CreditsScreen>(driver, LanguageText.Credits);
            }
        }

        /// <summary>
        /// Typing is under way when the screen first shows, since the index is still inside the
        /// text. The first A completes the text without leaving, and the second returns to the help
        /// menu.
        /// </summary>
        static void HelpScreen<T>(GameDriver driver, string entry) where T : MenuScreen
        {
            driver.Choose(entry);
            TextDrawing text = GameDriver.Field<TextDrawing>(driver.WaitFor<T>(), "textDrawing");
            Assert.InRange(text.CurrentCharIndex, 0, text.DrawString.Length - 1);

            driver.Press(Buttons.A);
            Assert.Equal(text.DrawString.Length, text.CurrentCharIndex);
            Assert.IsType<T>(driver.Top);

            driver.Press(Buttons.A);
            driver.WaitFor<HelpMenuScreen>();
        }
    }
}
