/*
 * Base for list menus. It keeps an ordered list of entries and a selected index, turns controller
 * input into selection moves and per-entry actions, and lays the entries out beneath a title.
 * HandleInput moves selectedEntry and forwards left, right and select to the selected entry
 * through virtual methods that subclasses may override; cancel exits the screen by default. Update
 * and Draw both tell each entry whether it is the selected one on an active screen, and Draw
 * recomputes all positions every frame from the viewport and the transition state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzlez
{
    abstract class MenuScreen : GameScreen
    {

        /// <summary>
        /// Available menu entries
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            // Subclasses add entries through this in their constructors; the order added is the
            // order shown and navigated.
            get { return menuEntries; }
        }

        // Menu entries
        List<MenuEntry> menuEntries = new List<MenuEntry>();
        /// <summary>
        /// Index into menuEntries; HandleInput keeps it in the range 0 to Count - 1 by wrapping.
        /// </summary>
        int selectedEntry = 0;
        string menuTitle;

        // Horizontal and vertical position of menu pieces
        Vector2 menuPosition;
        Vector2 titlePosition;


        public MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // Starting values only; Draw overwrites both from the viewport centre before use.
            menuPosition = new Vector2(1280 / 2, 150);
            titlePosition = new Vector2(1280 / 2, 80);
        }


 

        /// <summary>
        /// Handler handle user input
        /// </summary>
        public override void HandleInput(InputState input)
        {

            if (input.IsMenuUp(ControllingPlayer))
            {
               
                selectedEntry--;

                // Wraps to the last entry; with three entries, pressing up on index 0 gives 2.
                if (selectedEntry < 0)
                    selectedEntry = menuEntries.Count - 1;

                ScreenManager.ClickEffect.Play();
            }

            if (input.IsMenuDown(ControllingPlayer))
            {
                selectedEntry++;

                // Wraps to the top; pressing down on index 2 of three entries gives 0.
                if (selectedEntry >= menuEntries.Count)
                    selectedEntry = 0;

                ScreenManager.ClickEffect.Play();
            }

            PlayerIndex leftPlayerIndex;
            if (input.IsMenuLeft(ControllingPlayer, out leftPlayerIndex))
            {

                ScreenManager.ClickEffect.Play();


                // Left and right are handed to the selected entry, which decides what changing its
                // value means.
                OnDecreaseEntry(selectedEntry, leftPlayerIndex);

            }

            PlayerIndex rightPlayerIndex;
            if (input.IsMenuRight(ControllingPlayer, out rightPlayerIndex))
            {

                ScreenManager.ClickEffect.Play();


                OnIncreaseEntry(selectedEntry, rightPlayerIndex);


            }


            PlayerIndex playerIndex;
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
               
                ScreenManager.ClickEffect.Play();

                OnSelectEntry(selectedEntry, playerIndex);

                // Returning here means a select and a cancel pressed in the same frame never both
                // run.
                return;  
            }

            PlayerIndex cancelPlayerIndex;
            if (input.IsMenuCancel(ControllingPlayer, out cancelPlayerIndex))
            {
                ScreenManager.ClickEffect.Play();

                OnCancel(cancelPlayerIndex);
            }

       
        }


        /// <summary>
        /// Override always do base.OnSelectEntry(entryIndex, playerIndex) at the bottem of the override
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex, PlayerIndex playerIndex)
        {

            // Indexes by selectedEntry rather than the entryIndex argument; HandleInput passes the
            // same value, so the two agree there.
            menuEntries[selectedEntry].OnSelectEntry(playerIndex);

        }

        /// <summary>
        /// Override always do base.OnSelectEntry(entryIndex, playerIndex) at the bottem of the override
        /// </summary>
        protected virtual void OnDecreaseEntry(int entryIndex, PlayerIndex playerIndex)
        {

            menuEntries[selectedEntry].OnDecreaseEntry(playerIndex);

        }
        /// <summary>
        /// Override always do base.OnSelectEntry(entryIndex, playerIndex) at the bottem of the override
        /// </summary>
        protected virtual void OnIncreaseEntry(int entryIndex, PlayerIndex playerIndex)
        {
            menuEntries[selectedEntry].OnIncreaseEntry(playerIndex);

        }



        /// <summary>
        /// Handles a "back out of menu"-esque action
        /// after backout menu screen gets poped (deleted) and
        /// control returnes back to previous menu screenabstract you needs
        /// to call base.onCancel(playerIndex) or ExitScreen() for event handlers
        /// </summary>
        /// <param name="playerIndex"></param>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // Default back action exits this screen; overrides that skip the base call must exit
            // the screen themselves.
            ExitScreen();
        }


        /// <summary>
        /// Event handler for when the Cancel entry is selected.
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            // Matches the EventHandler<PlayerIndexEventArgs> signature, so a Back entry's Selected
            // event can be wired straight to it.
            OnCancel(e.PlayerIndex);
        }


        /// <summary>
        /// Update each entry to know if has focus while updating
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Each entry is then told whether it is the selected one and the screen is active, so
            // an inactive menu highlights nothing.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Update each nested MenuEntry object. We want an optimized call cause it gets called a lot 
            for (int i = 0; i < menuEntries.Count; i++)
            {
                // We only want to give a selected entry focus
                bool isSelected = IsActive && (i == selectedEntry);

                // Also send selected entry to knows it's hover
                menuEntries[i].Update(this, isSelected, gameTime);
            }

            

        }


        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.MenuFont;

           
                Vector2 origin = font.MeasureString(menuTitle) / 2;

            // Draw each menu entry in turn.

            Color white = new Color(255, 255, 255, (int)TransitionAlpha);

            // Squaring the transition position eases the slide; at a position of 0.5 the offset is
            // 0.25.
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

                float titleScale = 1.25f;

                titlePosition = new Vector2(GraphicsDeviceExtensions.ViewPortCenter(ScreenManager.GraphicsDevice).X,
                                                                                  80);
                menuPosition = new Vector2(titlePosition.X, 150);

                // With an offset of 0.25, the menu sits 64 px right of and 64 px below its place
                // while transitioning on; in other states it is moved 128 px left and up. When the
                // offset is 0 nothing moves.
                if (ScreenState == ScreenState.TransitionOn)
                    menuPosition.X += transitionOffset * 256;
                else
                    menuPosition.X -= transitionOffset * 512;
                if (ScreenState == ScreenState.TransitionOn) 
                    menuPosition.Y += transitionOffset * 256;
                else
                    menuPosition.Y -= transitionOffset * 512;

            // The black pixel is stretched across the whole viewport first, so the entries and
            // title are drawn over an opaque background.
            spriteBatch.Begin();

            // fade in curtain
            spriteBatch.Draw(
                            ScreenManager.BlackOpaquePixel,
                            GraphicsDeviceExtensions.ViewPortRect(ScreenManager.GraphicsDevice),
                            Color.White
                            );

            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = (IsActive) && (i == selectedEntry);

                menuEntry.Draw(this, menuPosition, isSelected, gameTime);

                // Entries stack downward, each one starting where the previous entry's height
                // ends.
                menuPosition.Y += menuEntry.GetHeight(this);
            }

            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
       

                titlePosition.Y -= transitionOffset * 100;

            // The origin is half the title's measured size, so the title is centred on
            // titlePosition and scaled 1.25 around that point. It was first raised by 100 ×
            // offset, which is 25 px at 0.25, and its alpha follows TransitionAlpha.
            spriteBatch.DrawString(font, menuTitle, titlePosition, white, 0,
                               origin, titleScale, SpriteEffects.None, 0);
            spriteBatch.End();

        }
    }
}
