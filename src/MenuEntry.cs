/*
 * Represents one line of a menu screen. It holds the label and raises Selected, Increased or
 * Decreased when the owning screen calls the matching On method with the player who pressed. It
 * draws itself centred on a position the screen supplies, in the menu font. Each Update, given
 * whether this entry is the current selection, eases selectionFade toward 1 or back toward 0.
 * Visibility and enablement are separate flags: a hidden entry draws nothing but still reports a
 * full line of height, and a disabled entry keeps whatever fade value it last had.
 */
#region Using Statements

using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#endregion // Using Statements

namespace Puzzlez
{
    /// <summary>
    /// Helper class represents a single entry in a MenuScreen. By default this
    /// just draws the entry text string, but it can be customized to display menu
    /// entries in different ways.
    /// </summary>
    class MenuEntry
    {
        #region Fields

        /// <summary>
        /// The text rendered for this entry.
        /// </summary>
        string text;

        /// <summary>
        /// Tracks a fading selection effect on the entry.
        /// The entries transition out of the selection effect when they are deselected.
        /// </summary>
        float selectionFade;

        /// <summary>
        /// whether the menu entry should be drawn at all
        /// </summary>
        bool isVisible = true;

        /// <summary>
        /// whether the menu entry should be selectable
        /// </summary>
        bool isEnabled = true;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the text of this menu entry.
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        /// <summary>
        /// When false, Draw skips the entry entirely, while GetHeight still returns a full line, so
        /// a hidden entry leaves its gap in place.
        /// </summary>
        public bool IsVisible
        {
            get { return isVisible; }
            set { isVisible = value; }
        }

        /// <summary>
        /// When false, Update stops changing selectionFade and leaves it frozen at its current
        /// value.
        /// </summary>
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// Event raised when the menu entry is increased.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Increased;

        /// <summary>
        /// Event raised when the menu entry is decreased.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Decreased;
        #endregion

        #region Events
        /// <summary>
        /// Method for raising the Selected event.
        /// </summary>
        protected internal virtual void OnSelectEntry(PlayerIndex playerIndex)
        {
            // Handlers receive this entry as the sender and a fresh PlayerIndexEventArgs naming
            // the pad that pressed; with no subscribers the call does nothing.
            if (Selected != null)
                Selected(this, new PlayerIndexEventArgs(playerIndex));
        }

        /// <summary>
        /// Method for raising the Increased event.
        /// </summary>
        protected internal virtual void OnIncreaseEntry(PlayerIndex playerIndex)
        {
            if (Increased != null)
                Increased(this, new PlayerIndexEventArgs(playerIndex));
        }

        /// <summary>
        /// Method for raising the Decreased event.
        /// </summary>
        protected internal virtual void OnDecreaseEntry(PlayerIndex playerIndex)
        {
            if (Decreased != null)
                Decreased(this, new PlayerIndexEventArgs(playerIndex));
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Constructs a new menu entry with the specified text.
        /// </summary>
        public MenuEntry(string text)
        {
            this.text = text;
        }

        #endregion

        #region Virtual ProtectedMethods

        /// <summary>
        /// Updates the menu entry.
        /// </summary>
        public virtual void Update(MenuScreen screen, bool isSelected, GameTime gameTime)
        {
            // only do selection logic if we can be selected
            if (isEnabled)
            {
                // When the menu selection changes, entries gradually fade between
                // their selected and deselected appearance, rather than instantly
                // popping to the new state.
                float fadeSpeed = (float)gameTime.ElapsedGameTime.TotalSeconds * 4;

                // fadeSpeed is four units per second, so a full 0-to-1 fade takes a quarter
                // second. At 60 frames per second each frame adds or removes about 0.067, and Min
                // and Max clamp the value to the range 0 to 1.
                if (isSelected)
                    selectionFade = Math.Min(selectionFade + fadeSpeed, 1f);
                else
                    selectionFade = Math.Max(selectionFade - fadeSpeed, 0f);
            }
        }


        /// <summary>
        /// Draws the menu entry. This can be overridden to customize the appearance.
        /// </summary>
        public virtual void Draw(MenuScreen screen, Vector2 position,
                                 bool isSelected, GameTime gameTime)
        {
            // The colour is chosen from the isSelected argument passed in by the screen, and
            // TransitionAlpha replaces the alpha so the text fades together with the screen's
            // transition.
            if (isVisible)
            {
                // Draw the selected entry in yellow, otherwise red.
                Color color = isSelected ? Color.Yellow : Color.Red;

                // With rotation 0 and scale 1, the text is drawn at its natural size.
                float scale = 1;

                // Modify the alpha to fade text out during transitions.
                color = new Color(color.R, color.G, color.B, screen.TransitionAlpha);

                // Draw text, centered on the middle of each line.
                ScreenManager screenManager = screen.ScreenManager;
                SpriteBatch spriteBatch = screenManager.SpriteBatch;
                SpriteFont font = screenManager.MenuFont;

                // The origin is the centre of the text's first line. For text 200 pixels wide and
                // a LineSpacing of 40, the origin is (100, 20), so the text spans position.X - 100
                // to position.X + 100 and sits vertically centred on position.Y.
                Vector2 origin = new Vector2(0, font.LineSpacing / 2);
                origin.X = font.MeasureString(text).X / 2;

                spriteBatch.DrawString(font, text, position, color, 0,
                                       origin, scale, SpriteEffects.None, 0);
            }
        }


        /// <summary>
        /// Queries how much space this menu entry requires.
        /// </summary>
        public virtual int GetHeight(MenuScreen screen)
        {
            // The height is always one line of the menu font, whatever the text, visibility or
            // selection state.
            return screen.ScreenManager.MenuFont.LineSpacing;
        }

        #endregion
    }
}
