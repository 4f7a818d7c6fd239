/*
 * Keeps a cursor and a visible window over a list of entered words, drawing only the rows inside
 * that window and highlighting the row under the cursor. The window runs from minDisplayIndex to
 * maxDisplayIndex inclusive, so it holds displayAmount plus one rows: with the default of 4 it
 * shows indices 0 to 4. MoveUp and MoveDown step the cursor by one and slide the window only when
 * the cursor leaves it. PageUp and PageDown jump by pageAmount and pin the window to either end of
 * the list. Callers make these moves and call Draw each frame.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Puzzlez.Localizations;

namespace Puzzlez
{
    public class ScrollingList
    {

        private int currentIndex;
        private int maxDisplayIndex;
        private int minDisplayIndex;

        /// <summary>
        /// The cached last index, refreshed only by the TheList setter; the move and page methods
        /// read this field.
        /// </summary>
        private int maxIndex;

        private int pageAmount;
        private int displayAmount;

        private Vector2 listStartPosition;

        private List<EnteredWLWord> theList;

        private Color listItemColor;
        private Color selectedListItemColor;

        public int CurrentIndex
        {
            get { return currentIndex; }
            set { currentIndex = value; }
        }

        public int MaxDisplayIndex
        {
            get { return maxDisplayIndex; }
            set { maxDisplayIndex = value; }
        }

        public int MinDisplayIndex
        {
            get { return minDisplayIndex; }
            set { minDisplayIndex = value; }
        }

        public int MaxIndex
        {
            // Computed from the list's current Count, unlike the cached maxIndex field.
            get { return theList.Count - 1; }
        }

        public int PageAmount
        {
            get { return pageAmount; }
            set { pageAmount = value; }
        }

        public int DisplayAmount
        {
            get { return displayAmount; }
            set { displayAmount = value; }
        }

        public List<EnteredWLWord> TheList
        {
            get { return theList; }
            // Assigning a list refreshes maxIndex, so the list must not be null; an empty list
            // gives -1, so MoveDown never advances.
            set { theList = value; maxIndex = theList.Count - 1; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public ScrollingList(List<EnteredWLWord> theList,
            Vector2 listStartPosition, int displayAmount, int pageAmount,
            Color listItemColor, Color selectedListItemColor)
        {
            // Goes through the property so that maxIndex is set before any move.
            this.TheList = theList;
            this.listStartPosition = listStartPosition;
            this.displayAmount = displayAmount;
            this.pageAmount = pageAmount;
            this.listItemColor = listItemColor;
            this.selectedListItemColor = selectedListItemColor;
            currentIndex = 0;
            // The window starts at rows 0 to displayAmount inclusive.
            maxDisplayIndex = displayAmount;
            minDisplayIndex = 0;
        }

        public ScrollingList(List<EnteredWLWord> theList,
            Vector2 listStartPosition)
            : this(theList, listStartPosition, 4, 4, Color.Black, Color.Red)
        {
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont font)
        {
            Vector2 nextPos = listStartPosition;
            // Every item is visited but only the ones inside the window are drawn; each drawn row
            // moves the next position down by the measured height of its text.
            for (int i = 0; i < theList.Count; ++i)
            {
                if (i >= minDisplayIndex && i <= maxDisplayIndex)
                {
                    Color itemColor = listItemColor;
                    if (currentIndex == i)
                    {
                        itemColor = selectedListItemColor;
                    }
                    // An item whose score is not calculated yet shows "?" in place of its points.
                    string pts = "?";
                    if (theList[i].ScoreCalculated)
                    {
                        pts = theList[i].Score.ToString();
                    }
                    // Row numbers count from 1, so index 0 reads as item 1 of Count.
                    string theItem = (i + 1) + " " + LanguageText.Of + " " + theList.Count + " " + theList[i].Word + " " +
                        LanguageText.Worth + " " + pts + " " + LanguageText.Points;
                    spriteBatch.DrawString(font, theItem, nextPos, itemColor);
                    nextPos.Y += font.MeasureString(theItem).Y;
                }
            }
        }

        public void MoveDown()
        {
            if (currentIndex < maxIndex)
            {
                currentIndex++;
                // The window slides by one only when the cursor steps past its last row.
                if (currentIndex > maxDisplayIndex)
                {
                    maxDisplayIndex++;
                    minDisplayIndex++;
                }
            }
        }

        public void MoveUp()
        {
            if (currentIndex > 0)
            {
                currentIndex--;
                if (currentIndex < minDisplayIndex)
                {
                    minDisplayIndex--;
                    maxDisplayIndex--;
                }
            }
        }

        public void PageDown()
        {
            // Example with 20 words (maxIndex 19) and pageAmount 4: the cursor at 14 with window
            // 12 to 16 moves to 18, the window moves to 16 to 20, and the clamp below pins it to
            // 15 to 19.
            if ((currentIndex + pageAmount) < maxIndex)
            {
                currentIndex += pageAmount;
                minDisplayIndex += pageAmount;
                maxDisplayIndex += pageAmount;
                if (maxDisplayIndex > maxIndex)
                {
                    maxDisplayIndex = maxIndex;
                    minDisplayIndex = maxIndex - displayAmount;
                }
            }
            else
            {
                // When a full page does not fit, the cursor goes to the last item; for a list
                // shorter than displayAmount the lower bound becomes negative, and Draw then shows
                // every index from 0.
                currentIndex = maxIndex;
                minDisplayIndex = maxIndex - displayAmount;
                maxDisplayIndex = maxIndex;
            }
        }

        public void PageUp()
        {
            // Example with pageAmount 4: the cursor at 5 with window 3 to 7 moves to 1, the window
            // moves to -1 to 3, and the clamp resets it to 0 to displayAmount.
            if (currentIndex > pageAmount)
            {
                currentIndex -= pageAmount;
                minDisplayIndex -= pageAmount;
                maxDisplayIndex -= pageAmount;
                if (minDisplayIndex < 0)
                {
                    maxDisplayIndex = displayAmount;
                    minDisplayIndex = 0;
                }
            }
            else
            {
                // A cursor at or below pageAmount goes straight to the top, and the window returns
                // to its starting range.
                currentIndex = 0;
                minDisplayIndex = 0;
                maxDisplayIndex = displayAmount;
            }
        }

    }
}
