/*
 * Sets up the main game: a 1280 by 720 back buffer, a screen manager with StartScreen as the first
 * screen, gamer services, a MatrixComponent given the same size, and a storage device manager
 * whose events drive loading. The constructor loads seven songs and four sound effects and hands
 * them to the screen manager. When a storage device is first selected, DoLoad applies or seeds the
 * saved configuration, starts the current song and loads the score tables. Track advance is split
 * in two: the media player's song-changed event only sets a flag, and Update acts on it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Puzzlez.Localizations;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{

    public class MainGameClass : Game
    {
        GraphicsDeviceManager graphics;
        ScreenManager screenManager;
        StorageDeviceManager deviceManager;

        List<Song> songList;        

        bool isLoaded = false;
        bool changeSong;
        SafeAreaOverlay safeAreaOverlay;
        MatrixComponent matrixComponent;
        
        public MainGameClass()
        {
            Content.RootDirectory = "Content";
                        
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
                        
            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            // Activate the first screens.
            screenManager.AddScreen(new StartScreen(), null);

            // Gamer, Guide and presence calls made by the screens rely on gamer services, which
            // this component runs.
            Components.Add(new GamerServicesComponent(this));

            matrixComponent = new MatrixComponent(this, 1280f, 720f);

            screenManager.MatrixComponent = matrixComponent;
            Components.Add(matrixComponent);

            deviceManager = new StorageDeviceManager(this);
            Components.Add(deviceManager);
            deviceManager.DeviceSelectorCanceled += new EventHandler<StorageDeviceEventArgs>(DeviceSelectorCanceled);
            deviceManager.DeviceDisconnected += new EventHandler<StorageDeviceEventArgs>(DeviceDisconnected);
            // DeviceSelected is the only path into DoLoad, so nothing is read from storage until a
            // device is chosen.
            deviceManager.DeviceSelected += new EventHandler(DeviceSelected);

            screenManager.DeviceManager = deviceManager;
            screenManager.GraphicsDeviceManager = graphics;
            
            songList = new List<Song>();
            
            Song aSong;
            aSong = Content.Load<Song>(@"Assets\Audio\Songs\SingAlongWithJim");
            songList.Add(aSong);
            aSong = Content.Load<Song>(@"Assets\Audio\Songs\BalticLevity");
            songList.Add(aSong);
            aSong = Content.Load<Song>(@"Assets\Audio\Songs\FourBeersPolka");
            songList.Add(aSong);
            aSong = Content.Load<Song>(@"Assets\Audio\Songs\Narcissus");
            songList.Add(aSong);
            aSong = Content.Load<Song>(@"Assets\Audio\Songs\OldeTimey");
            songList.Add(aSong);
            aSong = Content.Load<Song>(@"Assets\Audio\Songs\PluckyDaisy");
            songList.Add(aSong);
            aSong = Content.Load<Song>(@"Assets\Audio\Songs\FeelinGood");
            songList.Add(aSong);


            screenManager.SongList = songList;            
            // Repeating is off so the player does not loop one song; moving to the next track is
            // handled in Update.
            MediaPlayer.IsRepeating = false;            
            MediaPlayer.ActiveSongChanged += new EventHandler<EventArgs>(MediaPlayerActiveSongChanged);

            screenManager.HornEffect = Content.Load<SoundEffect>(@"Assets\Audio\wavs\horn");
            screenManager.ClickEffect = Content.Load<SoundEffect>(@"Assets\Audio\wavs\click");
            screenManager.TickEffect = Content.Load<SoundEffect>(@"Assets\Audio\wavs\tick");
            screenManager.TockEffect = Content.Load<SoundEffect>(@"Assets\Audio\wavs\tock");
        }

        protected override void LoadContent()
        {
            base.LoadContent();
        }

        protected override void Update(GameTime gameTime)
        {
            if (changeSong == true)
            {
                // Work is done only once playback has stopped. If a song is still playing when the
                // flag is seen, the flag is cleared and nothing changes.
                if (MediaPlayer.State != MediaState.Playing)
                {
                    if (screenManager.GameConfiguration.RepeatMusic == true)
                    {
                        // The index wraps after the last song: with seven songs, index 6 advances
                        // to 7, which exceeds Count - 1 = 6, so it resets to 0.
                        screenManager.CurrentSongIndex = screenManager.CurrentSongIndex + 1;
                        if (screenManager.CurrentSongIndex > songList.Count - 1)
                            screenManager.CurrentSongIndex = 0;
                        MediaPlayer.Play(songList[screenManager.CurrentSongIndex]);
                        // Keeps the configuration's LastSong in step with the track now playing.
                        screenManager.GameConfiguration.LastSong = screenManager.CurrentSongIndex;
                    }
                    // Cleared whether or not RepeatMusic is on, so with it off, playback simply
                    // stays stopped.
                    changeSong = false;
                }
                else
                {
                    changeSong = false;
                }
                
            }

            base.Update(gameTime);
        }

        private void MediaPlayerActiveSongChanged(object sender, EventArgs e)
        {
            // Only sets a flag; the actual track change waits for the next Update.
            changeSong = true;
        }

        void DeviceDisconnected(object sender, StorageDeviceEventArgs e)
        {
            // Both disconnect and cancel answer Force on the event args, leaving the next step to
            // the storage device manager.
            e.EventResponse = StorageDeviceSelectorEventResponse.Force;
        }

        void DeviceSelectorCanceled(object sender, StorageDeviceEventArgs e)
        {
            e.EventResponse = StorageDeviceSelectorEventResponse.Force;
        }

        void DeviceSelected(object sender, EventArgs e)
        {
            // isLoaded makes DoLoad run once; a later device selection does not reload settings or
            // scores.
            if (isLoaded == false)
            {
                isLoaded = true;
                DoLoad();
            }
        }
                
        private void DoLoad()
        {
            screenManager.GameConfiguration.Load(deviceManager.Device);
            // If a configuration was read, its values overwrite the screen manager's. Otherwise
            // the screen manager's current values are copied into the configuration.
            if (screenManager.GameConfiguration.IsLoaded == true)
            {
                screenManager.MusicVolume = screenManager.GameConfiguration.MusicVolume;
                screenManager.SfxVolume = screenManager.GameConfiguration.SfxVolume;
                screenManager.RepeatMusic = screenManager.GameConfiguration.RepeatMusic;
                screenManager.LoopMusic = screenManager.GameConfiguration.LoopMusic;
                screenManager.CurrentSongIndex = screenManager.GameConfiguration.LastSong;
                // Volumes are stored on a 0 to 100 scale and converted to 0 to 1. The float cast
                // comes before the division so that 75 becomes 0.75 instead of integer 0.
                MediaPlayer.Volume = (float)screenManager.GameConfiguration.MusicVolume / 100;
                SoundEffect.MasterVolume = (float)screenManager.GameConfiguration.SfxVolume / 100;
            }
            else
            {
                screenManager.GameConfiguration.MusicVolume = (int)screenManager.MusicVolume;
                screenManager.GameConfiguration.SfxVolume = (int)screenManager.SfxVolume;
                screenManager.GameConfiguration.RepeatMusic = screenManager.RepeatMusic;
                screenManager.GameConfiguration.LoopMusic = screenManager.LoopMusic;
                screenManager.GameConfiguration.LastSong = screenManager.CurrentSongIndex;
                MediaPlayer.Volume = screenManager.MusicVolume / 100;
                SoundEffect.MasterVolume = screenManager.SfxVolume / 100;
            }

            // Plays the song at CurrentSongIndex, which comes from LastSong when a configuration
            // was loaded. The index must fall within the seven songs.
            MediaPlayer.Play(screenManager.SongList[screenManager.CurrentSongIndex]);

            // Blocks, sleeping 1 millisecond at a time, until the configuration's load flag
            // clears, and only then starts the score load.
            while (screenManager.GameConfiguration.LoadInProgress)
            {
                Thread.Sleep(1);
            }

            screenManager.AllScores.Load(deviceManager.Device);

            while (screenManager.AllScores.LoadInProgress)
            {
                Thread.Sleep(1);
            }
            // When no scores could be loaded, a fresh AllTheScores built with true replaces them
            // and is saved at once to the same device.
            if (screenManager.AllScores.IsLoaded == false)
            {
                screenManager.AllScores = new AllTheScores(true);
                screenManager.AllScores.SaveData(deviceManager.Device);
            }
            
        }

        protected override void Draw(GameTime gameTime)
        {
            // Clears to black before the components draw.
            graphics.GraphicsDevice.Clear(Color.Black);            

            base.Draw(gameTime);
        }
    }
}
