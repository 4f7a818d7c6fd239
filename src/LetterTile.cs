/*
 * Holds one letter tile that slides towards a target in fixed steps and draws its letter centred
 * on its texture. Setting NavigateTo also sets the step to one thirtieth of the gap from the
 * current position, so Position should be set before NavigateTo. Each Update call then moves the
 * tile by one step, snapping an axis once it is within two pixels of the target. OriginalPosition
 * and IsNavigable are only stored here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzlez
{
    public class LetterTile
    {
        private Vector2 position;
        private Vector2 originalPosition;
        private Vector2 navigateTo;
        private Vector2 direction;
        private string letter;
        private Texture2D texture;
        private bool isNavigable;

        /// <summary>
        /// Current Position of Tile
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Original Position of Tile
        /// </summary>
        public Vector2 OriginalPosition
        {
            get { return originalPosition; }
            set { originalPosition = value; }
        }

        public Vector2 NavigateTo
        {
            get
            {
                return navigateTo;
            }
            set
            {
                navigateTo = value;
                // Moving from (0,0) to (300,150) gives a step of (10,5), which reaches the target
                // in thirty updates. The step uses the position at the moment of assignment, so a
                // later Position change does not recompute it.
                direction = (navigateTo - position) / 30;
            }
        }

        public Vector2 Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value;
            }
        }

        public string Letter
        {
            get
            {
                return letter;
            }
            set
            {
                letter = value;
            }
        }

        public Texture2D Texture
        {
            get
            {
                return texture;
            }
            set
            {
                texture = value;
            }
        }

        public bool IsNavigable
        {
            get { return isNavigable; }
            set { isNavigable = value; }
        }

        /// <summary>
        /// The ref parameters are only read; the tile keeps the texture reference and starts out
        /// navigable.
        /// </summary>
        public LetterTile(ref Texture2D texture, string letter)
        {
            this.texture = texture;
            this.letter = letter;
            isNavigable = true;

        }

        /// <summary>
        /// Update the position of the tile
        /// </summary>
        public void Update()
        {
            //If the position is within 2 pixels of destination set the position equal to the destination
            if (position.X <= NavigateTo.X + 2 && position.X >= NavigateTo.X - 2)
                position.X = NavigateTo.X;
            // The two-pixel window absorbs floating-point drift so that the equality test below
            // can become true.
            if (position.Y <= NavigateTo.Y + 2 && position.Y >= NavigateTo.Y - 2)
                position.Y = NavigateTo.Y;

            //if the tile is not at the destination Add the directional vector to the tile's position
            if (position != NavigateTo)
            {
                // The tile moves by the step fixed when NavigateTo was last assigned.
                position += direction;
            }
        }

        public void Draw(ref SpriteBatch spriteBatch, ref SpriteFont font)
        {
            spriteBatch.Draw(texture, position, Color.White);
            //Begin centering the text on the tile
            //Get the length of the width of the letters
            float midX = (texture.Width - font.MeasureString(letter).X) / 2;
            // A 64x64 tile with a letter measuring 20x30 gives offsets of (22,17) from the tile's
            // top-left corner.
            float midY = (texture.Height - font.MeasureString(letter).Y) / 2;
            //Set the vector's x and y to the x and y of the tile(left most corner) then add the midpoints
            Vector2 midPoint = new Vector2(position.X + midX, position.Y + midY);
            //draw the letters on the tile
            spriteBatch.DrawString(font, letter, midPoint, Color.Black);
        }
    }
}
