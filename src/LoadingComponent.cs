#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion
namespace Puzzlez
{
    public class LoadingComponent : DrawableGameComponent
    {
        const float degreeIncrement = 1f;

        SpriteBatch spriteBatch;
        // Texture for the imageBackdrop
        Texture2D loadingImage;

        // Variables for image drawing
        float rotation;
        

        // is the spinner running or not?
        bool isRunning;
        public bool IsRunning
        { 
            get{return isRunning;}
            set { isRunning = value;}
        }

        public LoadingComponent(Game game)
            : base(game)
        {
        }
        // Loads the spinner image
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            
            loadingImage = Game.Content.Load<Texture2D>("Assets\\Images\\Sprites\\SmallCircle");

            base.LoadContent();
        }
        public override void Update(GameTime gameTime)
        {
            // Update the rotation angle for the image
            if (isRunning)
            {
              rotation += MathHelper.ToRadians(degreeIncrement);
            }
            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            if (isRunning)
            {
                spriteBatch.Begin();
                spriteBatch.Draw
                      (loadingImage,    // texture to draw
                        GraphicsDeviceExtensions.ViewPortCenter(Game.GraphicsDevice),   // position on sprite batch
                        null,   // do not need a source rectangle (that is only used for sprite sheets)
                        Color.White, // no color to tint
                        rotation, // angle of rotation
                        new Vector2(loadingImage.Width/2,loadingImage.Height/2),// origin is center
                        1,      // scale is 100%
                        SpriteEffects.None, // do not flip horizontally 
                        1.0f);  // layer depth

                spriteBatch.End();
            }
            base.Draw(gameTime);
        }
    }
}
