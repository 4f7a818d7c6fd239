/*
 * Holds one on-screen keyboard key: its text and whether it can be chosen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using ProjectMercury.Emitters;
using Microsoft.Xna.Framework.Input;

namespace Puzzlez
{
    /// <summary>
    /// Plain data holder; callers read and set both properties freely.
    /// </summary>
    public class KeyboardKey
    {
        string keyValue;
        public string KeyValue
        {
            get
            {
                return keyValue;
            }
            set
            {
                keyValue = value;
            }
        }

        /// <summary>
        /// A new key starts available until a caller marks it otherwise.
        /// </summary>
        bool isAvailable = true;
        public bool IsAvailable
        {
            get
            {
                return isAvailable;
            }
            set
            {
                isAvailable = value;
            }
        }
    }
}
