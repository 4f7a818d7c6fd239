/*
 * Provides an empty backdrop screen, loaded together with the main menu, that takes half a second
 * to transition on and off. It creates its own content manager but loads nothing into it. Update
 * passes coveredByOtherScreen as false, so menus pushed on top do not make it transition off. Draw
 * opens and closes a sprite batch with blending turned off and draws nothing in between.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace Puzzlez
{
    class BackgroundScreen : GameScreen
    {
        #region Private Fields
        ContentManager content;
        

        #endregion

        #region Initializaion
        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
        }

        public override void UnloadContent()
        {
            content.Unload();
        }
        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Forcing coveredByOtherScreen to false keeps the screen active beneath the menus.
            base.Update(gameTime, otherScreenHasFocus, false);

           
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The batch is empty, so nothing is rendered here.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Opaque);
            spriteBatch.End();

            
        }
        #endregion
    }
}
