/*
 * Formats plain strings for on-screen display. It centres a block of lines with left padding,
 * reads a whole file into a string, picks a random sentence within a length range, and breaks a
 * paragraph into lines by character count. The three wrap methods share one algorithm: they
 * normalise whitespace and punctuation, split on spaces and fill lines greedily. They keep any run
 * of tokens from one starting with "<" to one containing ">" on a single line, and differ only in
 * what they return. All members are static and keep no state between calls.
 */
using System.Collections.Generic;
using System.IO;
using System;

namespace Puzzlez
{
    public class Text
    {
        /// <summary>
        /// Every line gets a trailing "\n", including the last, so the result always ends in a
        /// newline. An empty input comes back as "\n".
        /// </summary>
        public static string CenterText(string theText)
        {
            string newString = "";
            string[] lines = theText.Split('\n');
            int lineLength = 0;
            // The first pass finds the widest line. Widths are counted in characters, not measured
            // in any font.
            foreach (string line in lines)
            {
                if (line.Length > lineLength)
                    lineLength = line.Length;
            }

            foreach (string line in lines)
            {
                if (line.Length < lineLength)
                {
                    // The padded width is lineLength minus half the shortfall, rounded down, so
                    // the line gains that half as leading spaces. For example, with a longest line
                    // of 10 and this line at 4, the width is 10 - (6 / 2) = 7, and PadLeft(7) puts
                    // 3 spaces in front. With an odd shortfall such as 5, the larger share (3
                    // spaces) goes on the left, and nothing is added on the right.
                    int paddedWidth = lineLength - ((lineLength - line.Length) / 2);
                    newString = newString + line.PadLeft(paddedWidth, ' ') + "\n";
                }
                else
                    newString = newString + line + "\n";
            }

            return newString;
        }

        /// <summary>
        /// Reads the whole file in one call, decoded as UTF-8 unless a byte-order mark says
        /// otherwise.
        /// </summary>
        public static string LoadText(string filePath)
        {
            StreamReader fileReader = new StreamReader(filePath);
            string theContent = fileReader.ReadToEnd();
            fileReader.Close();
            return theContent;
        }

        /// <summary>
        /// Keeps drawing random entries until one has a length between minLength and maxLength
        /// inclusive. The list must hold at least one such entry: if none fits, the loop never
        /// exits. An empty list makes Next(0, 0) return 0, so the index throws.
        /// </summary>
        public static string GetRandomSentence(int minLength, int maxLength, List<string> theSentences)
        {
            string theSentence = "";
            while (theSentence.Length < minLength || theSentence.Length > maxLength)
            {
                Random n = new Random();
                theSentence = theSentences[n.Next(0, theSentences.Count)];
            }
            return theSentence;
        }
        /// <summary>
        /// Same as the three-argument overload, with the range fixed at 20 to 100 characters
        /// inclusive.
        /// </summary>
        public static string GetRandomSentence(List<string> theSentences)
        {
            return GetRandomSentence(20, 100, theSentences);
        }
        /// <summary>
        /// Takes the supplied paragraph and splits it over 
        /// multiple lines so that it does not exceed the
        /// desired width. The wrap is purely done on a 
        /// character count.
        /// </summary>
        /// <param name="text">The text you wish to format</param>
        /// <param name="maxLength">The maximum number of characters
        /// per line</param>
        public static string[] Wrap(string text, int maxLength)
        {
            // Replace all line breaks with spaces
            text = text.Replace("\n", " ");
            // Line breaks, tabs and "<br>" become spaces, and a space is forced after ".", ">",
            // "," and ";", so those marks end a word for the split below.
            text = text.Replace("\r", " ");
            text = text.Replace(".", ". ");
            text = text.Replace(">", "> ");
            text = text.Replace("\t", " ");
            text = text.Replace(",", ", ");
            text = text.Replace(";", "; ");
            // "<br>" still matches here because the ">" replacement above only appended a space
            // after it. The "<br> " left behind becomes two spaces.
            text = text.Replace("<br>", " ");
            // This is a single pass: each pair of spaces becomes one, so a run of three becomes
            // two. The empty tokens left by the split are skipped by the length check in the loop.
            text = text.Replace("  ", " ");

            string[] paragraph = text.Split(' ');

            int currentLength = 0;

            System.Collections.ArrayList lines =
              new System.Collections.ArrayList(text.Length / maxLength);
            string currentLine = "";
            // True while inside a "<...>" run. Its tokens are appended without updating
            // currentLength, so such a run never forces a break and does not count toward the
            // width.
            bool processingHyperLink = false;

            // Lets iterate over the words in the paragraph
            for (int i = 0; i < paragraph.Length; i++)
            {
                if (paragraph[i].Length > 0)
                {
                    if (paragraph[i].Substring(0, 1) == "<")
                    {
                        processingHyperLink = true;
                    }
                    if (processingHyperLink)
                    {
                        // Inside a run, a token is joined to a line ending in "." with no space
                        // between them.
                        if (currentLine.EndsWith("."))
                        {
                            currentLine += paragraph[i];
                        }
                        else
                        {
                            currentLine += " " + paragraph[i];
                        }
                        if (paragraph[i].IndexOf(">") > -1)
                        {
                            processingHyperLink = false;
                        }
                    }

                    else if (currentLength + paragraph[i].Length + 1 < maxLength)
                    {
                        // A word fits only if the width used, plus the word, plus its leading
                        // space stays strictly below maxLength. Because currentLine starts empty,
                        // the first line begins with a space. With maxLength 10 and "the cat sat":
                        // "the" gives 0+3+1=4, so the line is " the"; "cat" gives 4+3+1=8, making
                        // " the cat"; "sat" gives 8+3+1=12, not below 10, so " the cat" is stored
                        // and "sat" starts the next line with width 3.
                        currentLine += " " + paragraph[i];
                        currentLength += (paragraph[i].Length + 1);
                    }
                    else
                    {
                        // Add the line to line array
                        lines.Add(currentLine);
                        // Update the variables with the new start values
                        currentLine = paragraph[i];
                        // A word longer than maxLength is never split and becomes its own
                        // over-long line. If it is the very first word, an empty line is stored
                        // before it.
                        currentLength = paragraph[i].Length;
                    }
                }
            }

            // Is there still something left over?
            if (currentLine != "")
                lines.Add(currentLine);

            // Create a string array of the correct size
            string[] theText = new string[lines.Count];
            // Copies the collected lines into a typed array in their original order.
            lines.CopyTo(theText, 0);

            // Return the wrapped text
            return theText;
        }
        /// <summary>
        /// Wraps exactly as Wrap does, but returns the lines joined by '\n' in one string. The
        /// first line keeps its leading space.
        /// </summary>
        public static string WrapUsingEsc(string text, int maxLength)
        {
            // Replace all line breaks with spaces
            text = text.Replace("\n", " ");
            text = text.Replace("\r", " ");
            text = text.Replace(".", ". ");
            text = text.Replace(">", "> ");
            text = text.Replace("\t", " ");
            text = text.Replace(",", ", ");
            text = text.Replace(";", "; ");
            text = text.Replace("<br>", " ");
            text = text.Replace("  ", " ");

            string[] paragraph = text.Split(' ');

            int currentLength = 0;

            System.Collections.ArrayList lines =
              new System.Collections.ArrayList(text.Length / maxLength);
            string currentLine = "";
            bool processingHyperLink = false;

            // Lets iterate over the words in the paragraph
            for (int i = 0; i < paragraph.Length; i++)
            {
                if (paragraph[i].Length > 0)
                {
                    if (paragraph[i].Substring(0, 1) == "<")
                    {
                        processingHyperLink = true;
                    }
                    if (processingHyperLink)
                    {
                        if (currentLine.EndsWith("."))
                        {
                            currentLine += paragraph[i];
                        }
                        else
                        {
                            currentLine += " " + paragraph[i];
                        }
                        if (paragraph[i].IndexOf(">") > -1)
                        {
                            processingHyperLink = false;
                        }
                    }

                    else if (currentLength + paragraph[i].Length + 1 < maxLength)
                    {
                        currentLine += " " + paragraph[i];
                        currentLength += (paragraph[i].Length + 1);
                    }
                    else
                    {
                        // Add the line to line array
                        lines.Add(currentLine);
                        // Update the variables with the new start values
                        currentLine = paragraph[i];
                        currentLength = paragraph[i].Length;
                    }
                }
            }

            // Is there still something left over?
            if (currentLine != "")
                lines.Add(currentLine);

            // Create a string of the correct size
            string theString = "";
            foreach (string s in lines)
            {
                // The only empty line possible is the one stored before an over-long first word.
                // That line is overwritten here by the next one, so no blank first line appears.
                if (theString == "")
                {
                    theString = s;
                }
                else
                {
                    theString = theString + '\n' + s;
                }
            }

            // Return the wrapped text
            return theString;
        }
        /// <summary>
        /// Wraps exactly as Wrap does, but joins the lines with "~ " as a break marker. The result
        /// is trimmed, which removes the first line's leading space.
        /// </summary>
        public static string WrapUsingTilde(string text, int maxLength)
        {
            // Replace all line breaks with spaces
            text = text.Replace("\n", " ");
            text = text.Replace("\r", " ");
            text = text.Replace(".", ". ");
            text = text.Replace(">", "> ");
            text = text.Replace("\t", " ");
            text = text.Replace(",", ", ");
            text = text.Replace(";", "; ");
            text = text.Replace("<br>", " ");
            text = text.Replace("  ", " ");

            string[] paragraph = text.Split(' ');

            int currentLength = 0;

            System.Collections.ArrayList lines =
              new System.Collections.ArrayList(text.Length / maxLength);
            string currentLine = "";
            bool processingHyperLink = false;

            // Lets iterate over the words in the paragraph
            for (int i = 0; i < paragraph.Length; i++)
            {
                if (paragraph[i].Length > 0)
                {
                    if (paragraph[i].Substring(0, 1) == "<")
                    {
                        processingHyperLink = true;
                    }
                    if (processingHyperLink)
                    {
                        if (currentLine.EndsWith("."))
                        {
                            currentLine += paragraph[i];
                        }
                        else
                        {
                            currentLine += " " + paragraph[i];
                        }
                        if (paragraph[i].IndexOf(">") > -1)
                        {
                            processingHyperLink = false;
                        }
                    }

                    else if (currentLength + paragraph[i].Length + 1 < maxLength)
                    {
                        currentLine += " " + paragraph[i];
                        currentLength += (paragraph[i].Length + 1);
                    }
                    else
                    {
                        // Add the line to line array
                        lines.Add(currentLine);
                        // Update the variables with the new start values
                        currentLine = paragraph[i];
                        currentLength = paragraph[i].Length;
                    }
                }
            }

            // Is there still something left over?
            if (currentLine != "")
                lines.Add(currentLine);

            // Create a string of the correct size
            string theString = "";
            foreach (string s in lines)
            {
                if (theString == "")
                {
                    theString = s;
                }
                else
                {
                    theString = theString + "~ " + s;
                }
            }

            // Return the wrapped text
            return theString.Trim();
        }
    }
}
