/*
 * Reveals a string one character at a time for a typing effect. Update only adds elapsed seconds;
 * Draw renders the revealed prefix and then, once the pause has passed, reveals one more character
 * and restarts the timer. Both must be called each frame for the text to advance.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace Puzzlez
{
    public class TextDrawing
    {
        float pauseBetweenCharacters;
        float elapsedTime;

        string drawString;
        int currentCharIndex;

        public float PauseBetweenCharacters
        {
            get { return pauseBetweenCharacters; }
            set { pauseBetweenCharacters = value; }
        }
        public int CurrentCharIndex
        {
            get { return currentCharIndex; }
            set { currentCharIndex = value; }
        }
        public string DrawString
        {
            get { return drawString; }
            set { drawString = value; }
        }

        /// <summary> Initialises a new instance of the TextDrawing class </summary>
        /// <param name="theString"> Text to draw </param>
        /// <param name="thePause"> The amount of time the typing effect waits between each character </param>
        public TextDrawing(string theString, float thePause)
        {
            pauseBetweenCharacters = thePause;
            elapsedTime = 0f;

            drawString = theString;
            currentCharIndex = 0;
        }
        public void Update(GameTime gameTime)
        {
            elapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }
        public void Draw(SpriteBatch spriteBatch, SpriteFont spriteFont, Vector2 textPosition, Color textColor)
        {
            // CurrentCharIndex must stay between 0 and DrawString.Length. Replacing DrawString
            // with a shorter string without lowering the index makes Substring throw.
            spriteBatch.DrawString(spriteFont, drawString.Substring(0, currentCharIndex), textPosition, textColor);

            if (elapsedTime >= pauseBetweenCharacters && currentCharIndex < drawString.Length)
            {
                // Resetting to zero discards any surplus time, so at most one character appears
                // per Draw call. With a 0.05 s pause at 60 frames per second, a character appears
                // about every third or fourth frame.
                elapsedTime = 0f;
                currentCharIndex++;
            }
        }
    }
}
