/*
 * Keeps four separate high-score tables, one per word game, and stores them together as one XML
 * file in the storage device's save container. The bool constructor builds the tables, optionally
 * fills them with ten descending default entries, and marks them for saving; the parameterless one
 * leaves them null for the serializer. Load and SaveData follow the same flag protocol as the
 * settings class: neither starts while the other is running, Load reads only once and takes over
 * the four deserialized lists, and SaveData writes only when marked dirty.
 */
using System.IO;
using System.Collections.Generic;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using Puzzlez.Localizations;

namespace Puzzlez
{
    public class AllTheScores
    {
        // hiscores for Be Boggled
        List<HighScore> beBoggled;
        // hiscores for Decrypt
        List<HighScore> decrypt;
        // hiscores for Jumbled
        List<HighScore> jumbled;
        // hiscores for Target
        List<HighScore> target;

        /// <summary>
        /// Bookkeeping state; the public wrappers below carry XmlIgnore so only the four tables
        /// reach the file.
        /// </summary>
        private bool needsToSave = false;
        private bool saveInProgress = false;
        private bool loadInProgress = false;
        private bool isLoaded = false;

        public List<HighScore> BeBoggled
        {
            get { return beBoggled; }
            set { beBoggled = value; }
        }

        public List<HighScore> Decrypt
        {
            get { return decrypt; }
            set { decrypt = value; }
        }

        public List<HighScore> Jumbled
        {
            get { return jumbled; }
            set { jumbled = value; }
        }

        public List<HighScore> Target
        {
            get { return target; }
            set { target = value; }
        }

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

        /// <summary>
        /// Leaves every table null; XmlSerializer needs a public parameterless constructor to
        /// rebuild the object from the file.
        /// </summary>
        public AllTheScores()
        {
        }

        public AllTheScores(bool defaultScores)
        {
            beBoggled = new List<HighScore>();
            decrypt = new List<HighScore>();
            jumbled = new List<HighScore>();
            target = new List<HighScore>();

            // Fills each table with ten entries in descending order: the first gets the player
            // text plus 1 and score 10, the tenth gets the text plus 10 and score 1.
            if (defaultScores)
            {
                int ordinal = 0;
                for (int score = 10; score > 0; score--)
                {
                    ordinal++;
                    string player = LanguageText.Player + ordinal.ToString();
                    // Each table gets its own HighScore objects because AddNewScore overwrites
                    // entries in place; shared objects would change all four tables at once.
                    beBoggled.Add( CreateScore( player, score ) );
                    decrypt.Add( CreateScore( player, score ) );
                    jumbled.Add( CreateScore( player, score ) );
                    target.Add( CreateScore( player, score ) );
                }
            }

            // Set even when no defaults are added, so a newly built set of tables is written by
            // the next SaveData call.
            needsToSave = true;
        }

        private static HighScore CreateScore(string player, int score)
        {
            HighScore hs = new HighScore();
            hs.Player = player;
            hs.Score = score;
            return hs;
        }

        public void Load(StorageDevice storageDevice)
        {
            if (!loadInProgress && !saveInProgress)
            {
                loadInProgress = true;

                using (StorageContainer container = storageDevice.OpenContainer(Parameters.SaveContainer))
                {
                    string filename = Path.Combine(container.Path, Parameters.PuzzlezHighScores);

                    if (File.Exists(filename))
                    {
                        // This empty instance is immediately replaced by the deserialized one.
                        AllTheScores savedData = new AllTheScores(false);

                        if (!isLoaded)
                        {
                            using (FileStream stream = File.OpenRead(filename))
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(AllTheScores));
                                savedData = (AllTheScores)serializer.Deserialize(stream);
                                // The loaded lists are taken by reference rather than copied, so
                                // anything holding a previous list keeps the old one rather than
                                // the current table.
                                beBoggled = savedData.BeBoggled;
                                decrypt = savedData.decrypt;
                                jumbled = savedData.jumbled;
                                target = savedData.target;

                                needsToSave = false;
                                isLoaded = true;
                            }
                        }
                    }
                }

                loadInProgress = false;
            }
        }

        public void SaveData(StorageDevice storageDevice)
        {
            if (needsToSave && !saveInProgress && !loadInProgress)
            {
                saveInProgress = true;

                using (StorageContainer container = storageDevice.OpenContainer(Parameters.SaveContainer))
                {
                    string filename = Path.Combine(container.Path, Parameters.PuzzlezHighScores);

                    // File.Create truncates the existing file, so all four tables are rewritten
                    // together on each save.
                    using (FileStream stream = File.Create(filename))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(AllTheScores));
                        serializer.Serialize(stream, this);
                    }

                    needsToSave = false;
                }

                saveInProgress = false;
            }
        }
    }
}
