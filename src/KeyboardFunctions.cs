/*
 * Builds the list of letter keys for an on-screen alphabet keyboard, either upper or lower case,
 * with every key marked available.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using ProjectMercury.Emitters;
using Microsoft.Xna.Framework.Input;



namespace Puzzlez
{
    public class KeyboardFunctions
    {
        /// <summary>
        /// Loops over the inclusive character-code range, 65–90 for A–Z or 97–122 for a–z. Each
        /// call returns a new list of 26 keys in alphabetical order.
        /// </summary>
        public static List<KeyboardKey> PopulateKeyboard(bool upperCase)
        {
            int asciiStart = 0;
            int asciiFinish = 0;
            if (upperCase)
            {
                asciiStart = 65;
                asciiFinish = 90;
            }
            else
            {
                asciiStart = 97;
                asciiFinish = 122;
            }

            List<KeyboardKey> keyboard = new List<KeyboardKey>();
            for (int index = asciiStart; index < asciiFinish + 1; index++)
            {
                KeyboardKey k = new KeyboardKey();
                k.KeyValue = Convert.ToChar(index).ToString();
                k.IsAvailable = true;
                keyboard.Add(k);
            }

            

            return keyboard;
        }
    }
}
