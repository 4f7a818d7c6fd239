/*
 * Reads the game settings kept as XML under Assets\Config.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Puzzlez
{
    public static class ControlConfigData
    {
        /// <summary>
        /// Loads the points for each word length from the passed XML.
        /// </summary>
        public static List<Scores> LoadScoring(string filename)
        {
            TextReader textReader = null;
            List<Scores> scoreList = new List<Scores>();

            try
            {
                textReader = new StreamReader(Path.Combine(AppContext.BaseDirectory, filename.Replace('\\', '/')));

                XmlSerializer serializer = new XmlSerializer(typeof(List<Scores>));
                scoreList = (List<Scores>)serializer.Deserialize(textReader);
            }
            finally
            {
                if (textReader != null)
                    textReader.Close();
            }

            return scoreList;
        }
    }
}
