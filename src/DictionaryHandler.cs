#region using statements
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml;
using System.IO.Compression;
using Puzzlez.Localizations;
#endregion

namespace Puzzlez
{
    /// <summary>
    /// This is the class that has methods to handle
    /// reading and writing the dictionary with compression
    /// or without.
    /// </summary>
    public class DictionaryHandler
    {
      #region Defaults
      /// <summary>
      /// List of my default constants
      /// </summary>
      private const String defaultGzExtension = "gz";
      private const String defaultXmlExtension = "xml";
      #endregion
      #region Variables
      // List of my local variables to this class
      // They will normally default to defaults constants
      private String gzExtension;
      private String xmlExtension;
      #endregion
      #region Properties
      /// <summary>
      /// Gets or Sets the compressed file extension
      /// </summary>
      public string GzExtension
      {
        get { return gzExtension; }
        set { gzExtension = value; }
      }
      /// <summary>
      /// Gets or Sets the uncompressed file extension
      /// </summary>
      public string XmlExtension
      {
        get { return xmlExtension; }
        set { xmlExtension = value; }
      }
      #endregion
      #region Enumerations
      /// <summary>
      /// List of automatic file extensions.
      /// </summary>
      public enum FileTypes
      {
        XML = 0,
        GZ = 1,
        Both = 2
      }
      /// <summary>
      /// Gets the automatic file extensions.
      /// </summary>
      public enum FileOptions
      {
        Compress = 0,
        Decompress = 1
      }
      #endregion
      #region Constructor
      /// <summary>
      /// Default constructor for this class using the
      /// default extensions.
      /// </summary>
      public DictionaryHandler()
      {
        gzExtension = defaultGzExtension;
        xmlExtension = defaultXmlExtension;
      }
      /// <summary>
      /// Constructor that accepts custom file extensions
      /// </summary>
      /// <param name="gz">Compressed file extension</param>
      /// <param name="xml">Uncompressed file extension</param>
      public DictionaryHandler(string gz, string xml)
      {
        gzExtension = gz;
        xmlExtension = xml;
      }
      /// <summary>
      /// Constructor that accepts custom file extensions
      /// </summary>
      /// <param name="fileType">The Enumeration filetype</param>
      /// <param name="ext">The string extenstion</param>
      public DictionaryHandler(FileTypes fileType, string ext)
      {
        if (fileType == FileTypes.GZ)
        {
          gzExtension = ext;
          xmlExtension = defaultXmlExtension;
        }
        if (fileType == FileTypes.XML)
        {
          gzExtension = defaultGzExtension;
          xmlExtension = ext;
        }
      }
      #endregion
      #region Methods
      #region Save
      /// <summary>
      /// Saves the XML to the specified file.
      /// </summary>
      /// <param name="filename">The filename.</param>
      /// <param name="myData">The XML data.</param>
      /// <param name="toTypes">To types to save to.</param>
      public void Save(string filename, List<DictionaryData> myData, FileTypes toTypes)
      {
        FileStream fs ;
        XmlSerializer dataObjectSerializer ;
        // Define the two file extension
        String gzFile = filename + "." + gzExtension;
        String xmlFile = filename + "." + xmlExtension;
        if ((toTypes == FileTypes.GZ) || (toTypes == FileTypes.Both))
        {
          fs = new FileStream(gzFile, FileMode.Create, FileAccess.Write);
          using (GZipStream gzip = new GZipStream(fs, CompressionMode.Compress, false))
          {
            dataObjectSerializer = new XmlSerializer(typeof(List<DictionaryData>));
            dataObjectSerializer.Serialize(gzip, myData);

          }
        }

        if ((toTypes == FileTypes.XML) || (toTypes == FileTypes.Both))
        {
          fs = new FileStream(xmlFile, FileMode.Create, FileAccess.Write);
          dataObjectSerializer = new XmlSerializer(typeof(List<DictionaryData>));
          dataObjectSerializer.Serialize(fs, myData);
          fs.Close();
        }
      }
      #endregion
      #region Load
      /// <summary>
      /// Loads the file.
      /// </summary>
      /// <param name="filename">The file name.</param>
      /// <param name="fromType">Type of from.</param>
      /// <returns>returns a Dictionary grouped filled with Words and their Definitions</returns>
      public List<DictionaryData> Load(string filename, FileTypes fromType)
      {
        List<DictionaryData> dictionary = new List<DictionaryData>();
        FileStream fs;
        bool foundWord = false;
        bool foundDefinition = false;
        String getWord = "";
        String getDef = "";
        String dictionaryFile = "";

        if (fromType == FileTypes.GZ)
        {
          dictionaryFile = filename + "." + gzExtension;
        }
        if (fromType == FileTypes.XML)
        {
          dictionaryFile = filename + "." + xmlExtension;
        }

        if (fromType == FileTypes.GZ)
        {
          if (File.Exists(dictionaryFile))
          {
            fs = new FileStream(dictionaryFile, FileMode.Open, FileAccess.Read);
            using (Stream reader = new GZipStream(fs, CompressionMode.Decompress))
            {
              XmlTextReader myreader = new XmlTextReader(reader);
              myreader.XmlResolver = null;
              // Parse the file and display each of the nodes.
              while (myreader.Read())
              {
                if (myreader.Name == "Word" && foundWord == false)
                {
                  getWord = myreader.ReadElementString("Word");
                  foundWord = true;
                }
                if (myreader.Name == "Definition" && foundDefinition == false)
                {
                  getDef = myreader.ReadElementString("Definition");
                  foundDefinition = true;
                }
                if (foundWord)
                {
                  if (foundDefinition)
                  {
                    DictionaryData dict = new DictionaryData();
                    dict.Word = getWord;
                    dict.Definition = getDef;
                    dictionary.Add(dict);
                    foundWord = false;
                    getWord = "";
                    foundDefinition = false;
                    getDef = "";
                  }
                }
              }
            }
          }
          else
          {
            DictionaryData dict = new DictionaryData();
            dict.Word = "Error: ";
            dict.Definition = "Cannot find a compressed file.";
            dictionary.Add(dict);
          }
        }
        else if (fromType == FileTypes.XML)
        {
          if (File.Exists(dictionaryFile))
          {
            fs = new FileStream(dictionaryFile, FileMode.Open, FileAccess.Read);
            XmlTextReader myreader = new XmlTextReader(fs);
            myreader.XmlResolver = null;
            // Parse the file and display each of the nodes.
            while (myreader.Read())
            {
              if (myreader.Name == "Word" && foundWord == false)
              {
                getWord = myreader.ReadElementString("Word");
                foundWord = true;
              }
              if (myreader.Name == "Definition" && foundDefinition == false)
              {
                getDef = myreader.ReadElementString("Definition");
                foundDefinition = true;
              }
              if (foundWord)
              {
                if (foundDefinition)
                {
                  DictionaryData dict = new DictionaryData();
                  dict.Word = getWord;
                  dict.Definition = getDef;
                  dictionary.Add(dict);
                  foundWord = false;
                  getWord = "";
                  foundDefinition = false;
                  getDef = "";
                }
              }
            }
            myreader.Close(); // also closes the file
          }
          else
          {
            DictionaryData dict = new DictionaryData();
            dict.Word = "Error: ";
            dict.Definition = "Cannot find an XML file.";
            dictionary.Add(dict);
          }
        }
        else if (fromType == FileTypes.Both)
        {
          DictionaryData dict = new DictionaryData();
          dict.Word = "Error: ";
          dict.Definition = "Cannot return data from both a compressed and an XML file.";
          dictionary.Add(dict);
        }
        return dictionary; // return the dictionary full of the word list and definitions.
      }
      /// <summary>
      /// Saves the wordlist.
      /// </summary>
      /// <param name="filename">The filename.</param>
      /// <param name="myData">My data or word list.</param>
      /// <param name="toTypes">To types.</param>
      public void SaveWL(string filename, List<WordList> myData, FileTypes toTypes)
      {
        FileStream fs ;
        XmlSerializer dataObjectSerializer ;
        // Define the two file extension
        String gzFile = filename + "." + gzExtension;
        String xmlFile = filename + "." + xmlExtension;
        if ((toTypes == FileTypes.GZ) || (toTypes == FileTypes.Both))
        {
          fs = new FileStream(gzFile, FileMode.Create, FileAccess.Write);
          using (GZipStream gzip = new GZipStream(fs, CompressionMode.Compress, false))
          {
            dataObjectSerializer = new XmlSerializer(typeof(List<WordList>));
            dataObjectSerializer.Serialize(gzip, myData);

          }
        }

        if ((toTypes == FileTypes.XML) || (toTypes == FileTypes.Both))
        {
          fs = new FileStream(xmlFile, FileMode.Create, FileAccess.Write);
          dataObjectSerializer = new XmlSerializer(typeof(List<WordList>));
          dataObjectSerializer.Serialize(fs, myData);
          fs.Close();
        }
      }
      /// <summary>
      /// Loads the word list.
      /// </summary>
      /// <param name="filename">The filename.</param>
      /// <param name="fromType">Type of from.</param>
      /// <returns>returns a list of words</returns>
      public List<String> LoadWL(string filename, FileTypes fromType)
      {
        // The names are relative to the game's folder, with Windows separators.
        filename = Path.Combine(AppContext.BaseDirectory, filename.Replace('\\', '/'));
        List<String> wordlist = new List<string>();
        FileStream fs;
        String wordListFile = "";

        if (fromType == FileTypes.GZ)
        {
          wordListFile = filename + "." + gzExtension;
        }
        if (fromType == FileTypes.XML)
        {
          wordListFile = filename + "." + xmlExtension;
        }

        if (fromType == FileTypes.GZ)
        {
          if (File.Exists(wordListFile))
          {
            fs = new FileStream(wordListFile, FileMode.Open, FileAccess.Read);
            using (Stream reader = new GZipStream(fs, CompressionMode.Decompress))
            {
              XmlTextReader myreader = new XmlTextReader(reader);
              myreader.XmlResolver = null;
              // Parse the file and display each of the nodes.
              while (myreader.Read())
              {
                if (myreader.Name == "Word")
                {
                  wordlist.Add(myreader.ReadElementString("Word"));
                }
              }
            }
          }
          else
          {
            String err = "Error: Cannot find a compressed file.";
            wordlist.Add(err);
          }
        }
        else if (fromType == FileTypes.XML)
        {
          if (File.Exists(wordListFile))
          {
            fs = new FileStream(wordListFile, FileMode.Open, FileAccess.Read);
            XmlTextReader myreader = new XmlTextReader(fs);
            myreader.XmlResolver = null;
            // Parse the file and display each of the nodes.
            while (myreader.Read())
            {
              if (myreader.Name == "Word")
              {
                wordlist.Add(myreader.ReadElementString("Word"));
              }
            }
            myreader.Close(); // also closes the file
          }
          else
          {
            String err = "Error: Cannot find an XML file.";
            wordlist.Add(err);
          }
        }
        else if (fromType == FileTypes.Both)
        {
          String err = "Error: Cannot return data from both a compressed and an XML file.";
          wordlist.Add(err);
        }
        return wordlist; // return the dictionary full of the words list
      }
      #endregion
      #region Display
      /// <summary>
      /// Gets all definitions as per the word.
      /// </summary>
      /// <param name="dictionary">The dictionary.</param>
      /// <param name="theWord">The word.</param>
      /// <returns>a string filled with definitions of theWord</returns>
      public string GetAllDefinitions(List<DictionaryData> dictionary, String theWord)
      {
        String def = "";
        int count = 1;
        def = def + LanguageText.DefinitionOf + " " + theWord + ":" + "\n";
        foreach (DictionaryData dict in dictionary)
        {
          if (dict.Word == theWord)
          {
            // addition of each definition if we find the matching word
            def = def + count + ". " + dict.Definition + "\n";
            count++;
          }
        }
        return def; // send back the string of definitions.
      }
      /// <summary>
      /// Gets some definitions as per the word.
      /// </summary>
      /// <param name="dictionary">The dictionary.</param>
      /// <param name="theWord">The word.</param>
      /// <param name="numerOfDefinitions">number of definitions to retrieve.</param>
      /// <returns>A string filled with definitions of theWord</returns>
      public string GetSomeDefinitions(List<DictionaryData> dictionary, String theWord, int numerOfDefinitions)
      {
        String def = "";
        int count = 1;
        def = def + LanguageText.DefinitionOf + " " + theWord + ":" + "\n";
        foreach (DictionaryData dict in dictionary)
        {
          if (dict.Word == theWord)
          {
            // addition of each definition if we find the matching word
            def = def + count + ". " + dict.Definition + "\n";
            if (count == numerOfDefinitions)
            {
              break;
            }
            count++;
          }
        }
        return def; // send back the string of definitions.
      }
      #endregion
      #region Wrap Text
      //Wrap the text of new lines and where to spill off.
      /// <summary>
      /// Wraps the text.
      /// </summary>
      /// <param name="spriteFont">The sprite font.</param>
      /// <param name="text">The text.</param>
      /// <param name="maxLineWidth">Width of the max line.</param>
      /// <param name="maxTextHeight">Height of the max text.</param>
      /// <returns>Returns a string of wrapped text to fit inside of area</returns>
      public string WrapText(SpriteFont spriteFont, string text, float maxLineWidth, float maxTextHeight)
      {
        string[] words = text.Split(' ');	// Split the text into words
        StringBuilder sb = new StringBuilder();	// used to store the new sentences
        float lineWidth = 0f;	// The width of the line so far
        float textHeight = 0f;	// The height of the total text so far
        float spaceWidth = spriteFont.MeasureString(" ").X;	// Store the size of a space
        textHeight = spriteFont.MeasureString(" ").Y;	// Store the size of a space

        foreach (string word in words)	// Go through each word
        {
          Vector2 size = spriteFont.MeasureString(word);	// Measure the word

          if (lineWidth + size.X < maxLineWidth)		// If adding the word will not go over the line width add the word & a space onto the line
          {
            sb.Append(word + " ");
            lineWidth += size.X + spaceWidth;
            if (word.Contains("\n"))	// If word contains a new line start a new line
            {
              lineWidth = 0;
              textHeight += spriteFont.MeasureString(" ").Y;
            }
          }
          else
          {
            if (textHeight + size.Y < maxTextHeight)	// Check to see if I can still fit text in new block
            {
              sb.Append("\n" + word + " ");	// Else start a new line
              lineWidth = size.X + spaceWidth;	// And add the word to that new line
              textHeight += size.Y;
            }
            else
            {
              break; // No more room on the stupid thing to fit anything else from the definition.
            }
          }
        }
        return sb.ToString();		// return the final wrapped string
      }
      #endregion
      #endregion
    }
    //-----------------------------------------
    // the data, or word & definition
    /// <summary>
    /// This data is mainly for the massive dictionary to fit
    /// the Word with it's Definition
    /// </summary>
    public class DictionaryData
    {
      #region Variables
      /// <summary>
      /// The words local to this class
      /// </summary>
      private String word;
      /// <summary>
      /// the defintion of words local to this class
      /// </summary>

      private String definition;
      #endregion
      #region Properties
      /// <summary>
      /// The words local to this class
      /// </summary>
      public String Word
      {
        get { return word; }
        set { word = value; }
      }
      /// <summary>
      /// the defintion of words local to this class
      /// </summary>
      public String Definition
      {
        get { return definition; }
        set { definition = value; }
      }
      #endregion
    }
    /// <summary>
    /// This word/definition pairing is used during gameplay for definitions
    /// </summary>
    public class WordDefinition
    {
      #region Variables
      /// <summary>
      /// The words local to this class
      /// </summary>
      private String word;
      /// <summary>
      /// the defintion of words local to this class
      /// </summary>
      private String definition;
      #endregion
      #region Properties
      /// <summary>
      /// The words local to this class
      /// </summary>
      public String Word
      {
        get { return word; }
        set { word = value; }
      }
      /// <summary>
      /// the defintion of words local to this class
      /// </summary>
      public String Definition
      {
        get { return definition; }
        set { definition = value; }
      }
      #endregion
    }
    //-----------------------------------------
    // the data, or word & language
    /// <summary>
    /// This data is specifically used for words and word lists
    /// during gameplay.
    /// </summary>
    public class WordList
    {

      #region Variables
      /// <summary>
      /// The words local to this class 
      /// </summary>
      private String word;
      /// <summary>
      /// The language of the word.
      /// </summary>
      private String language;
      #endregion
      #region Properties
      /// <summary>
      /// The words local to this class
      /// </summary>
      public String Word
      {
        get { return word; }
        set { word = value; }
      }
      /// <summary>
      /// the language of the word
      /// </summary>
      public String Language
      {
        get { return language; }
        set { language = value; }
      }
      #endregion
    }
}
