 /*
  * Draws a frame-rate readout at the top-left of the title-safe area. Draw counts frames, and
  * Update divides that running count by total game time, so the figure is an average since the
  * game started rather than a per-second rate.
  */
 using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Puzzlez
{
    public class FPSComponent : DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        SpriteFont spriteFont;
        int frames;
        //frames per second
        double framesPerSecond;

        public FPSComponent(Game game)
            : base(game)
        {

        }
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            spriteFont = Game.Content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\smallgamefont");
            base.LoadContent();
        }
        public override void Update(GameTime gameTime)
        {
            // E.g. 1800 frames after 30 seconds gives 60; early on the value moves quickly because
            // the elapsed time is small.
            framesPerSecond = frames / gameTime.TotalGameTime.TotalSeconds;
            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            frames++;
            spriteBatch.Begin();
            //draw fps curr units
            //this is at the top of the screen always
            spriteBatch.DrawString(spriteFont, String.Format("{0} fps", Math.Round(framesPerSecond)),
                new Vector2(GraphicsDevice.Viewport.TitleSafeArea.X, GraphicsDevice.Viewport.TitleSafeArea.Y), Color.White);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
