/*
 * Holds the music and sound settings and stores them as an XML file in the storage device's save
 * container. Every setting setter marks the object dirty, and SaveData writes the whole object
 * only while that flag is set, then clears it. Load reads the file into a scratch instance and
 * copies its values into this one's fields, so the instance the game holds stays the same object.
 * The in-progress flags stop Load and SaveData from starting while the other is running.
 */
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using Puzzlez.Localizations;

namespace Puzzlez
{
    public class GameConfig
    {
        /// <summary>
        /// Defaults used when no saved file has been read; Load overwrites them.
        /// </summary>
        int musicVolume = 30;
        int sfxVolume = 25;
        int lastSong = 0;
        bool repeatMusic = true;
        bool loopMusic = true;

        private bool needsToSave = false;
        private bool saveInProgress = false;
        private bool isLoaded = false;
        private bool loadInProgress = false;

        /// <summary>
        /// The bookkeeping flags carry XmlIgnore so the serializer, which writes public read/write
        /// properties, leaves them out of the saved file.
        /// </summary>
        [XmlIgnore]
        public bool NeedsToSave
        {
            get { return needsToSave; }
            set { needsToSave = value; }
        }

        [XmlIgnore]
        public bool IsLoaded
        {
            get { return isLoaded; }
            set { isLoaded = value; }
        }

        [XmlIgnore]
        public bool LoadInProgress
        {
            get { return loadInProgress; }
            set { loadInProgress = value; }
        }

        public int MusicVolume
        {
            get { return musicVolume; }
            // Any assignment, even of the same value, marks the settings as needing a save.
            set
            {
                musicVolume = value;
                needsToSave = true;
            }
        }

        public int SfxVolume
        {
            get { return sfxVolume; }
            set
            {
                sfxVolume = value;
                needsToSave = true;
            }
        }

        public int LastSong
        {
            get { return lastSong; }
            set 
            { 
                lastSong = value;
                needsToSave = true;
            }
        }

        public bool RepeatMusic
        {
            get { return repeatMusic; }
            set
            {
                repeatMusic = value;
                needsToSave = true;
            }
        }

        public bool LoopMusic
        {
            get { return loopMusic; }
            set
            {
                loopMusic = value;
                needsToSave = true;
            }
        }

        public void Load(StorageDevice storageDevice)
        {
            // Does nothing while a load or save is under way; the flag is raised before the
            // container is opened.
            if (!loadInProgress && !saveInProgress)
            {
                loadInProgress = true;
                using (StorageContainer container = storageDevice.OpenContainer(Parameters.SaveContainer))
                {
                    string filename = Path.Combine(container.Path, Parameters.PuzzlezData);

                    // With no saved file the defaults stay as they are.
                    if (File.Exists(filename))
                    {
                        GameConfig savedData = new GameConfig();

                        // Reads the file only once per instance; after a successful load isLoaded
                        // blocks further reads.
                        if (!isLoaded)
                        {
                            using (FileStream stream = File.OpenRead(filename))
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(GameConfig));
                                savedData = (GameConfig)serializer.Deserialize(stream);
                                // Fields are assigned directly rather than through the setters,
                                // and needsToSave is cleared afterwards, so freshly loaded values
                                // are not treated as changes.
                                musicVolume = savedData.MusicVolume;
                                sfxVolume = savedData.sfxVolume;
                                lastSong = savedData.lastSong;
                                repeatMusic = savedData.repeatMusic;
                                loopMusic = savedData.loopMusic;

                                needsToSave = false;
                                isLoaded = true;
                            }
                        }
                    }
                }

                // Cleared whatever was found, so later loads and saves are not blocked.
                loadInProgress = false;
            }
        }

        public void SaveData(StorageDevice storageDevice)
        {
            // Writes only when a setter has marked a change, and never while a load or another
            // save is running.
            if (needsToSave && !saveInProgress && !loadInProgress)
            {
                saveInProgress = true;

                using (StorageContainer container = storageDevice.OpenContainer(Parameters.SaveContainer))
                {
                    string filename = Path.Combine(container.Path, Parameters.PuzzlezData);

                    // File.Create truncates any existing file, so each save replaces the whole
                    // settings document.
                    using (FileStream stream = File.Create(filename))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(GameConfig));
                        serializer.Serialize(stream, this);
                    }

                    needsToSave = false;
                }

                saveInProgress = false;
            }
        }
    }
}
