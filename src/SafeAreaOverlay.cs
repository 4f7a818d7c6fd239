using Microsoft.Xna.Framework ;
using Microsoft.Xna.Framework.Content ;
using Microsoft.Xna.Framework.Graphics ;
using Microsoft.Xna.Framework.Input ;
using Microsoft.Xna.Framework.Storage ;

namespace Puzzlez
{
    /// <summary>
    /// This is a sample overlay drawable component that draws the title safe area
    /// and action safe area rectangles when active.
    /// </summary>
    public class SafeAreaOverlay : DrawableGameComponent
    {
        SpriteBatch spriteBatch ;
        Texture2D dummyTexture ;

        /// <summary>
        /// Creates a new instances of the overlay
        /// </summary>
        /// <param name="game">The game to show the overlay in</param>
        public SafeAreaOverlay(Game game)
            : base(game)
        {
            DrawOrder = 1000 ;
        }

        /// <summary>
        /// Loads all graphics content needed by the overlay
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice) ;
            dummyTexture = new Texture2D(GraphicsDevice, 1, 1) ;

            dummyTexture.SetData(new Color[] { Color.White });
        }

        /// <summary>
        /// Draws the overlay
        /// </summary>
        /// <param name="gameTime">The current game timing</param>
        public override void Draw(GameTime gameTime)
        {
            Viewport viewport = GraphicsDevice.Viewport ;
            Rectangle titleSafeArea = viewport.TitleSafeArea ;
            int screenX2 = viewport.X + viewport.Width;
            int screenY2 = viewport.Y + viewport.Height;

            Rectangle leftArea = new Rectangle(viewport.X,
                                                viewport.Y,
                                                titleSafeArea.X - viewport.X,
                                                viewport.Height);
            Rectangle rightArea = new Rectangle(titleSafeArea.Right,
                                        viewport.Y,
                                         screenX2 - titleSafeArea.Right,
                                        viewport.Height);
            Rectangle topArea = new Rectangle(titleSafeArea.Left,
                                                viewport.Y,
                                                titleSafeArea.Width,
                                                titleSafeArea.Top - viewport.Y);
            Rectangle bottomArea = new Rectangle(titleSafeArea.Left,
                                                    titleSafeArea.Bottom,
                                                    titleSafeArea.Width,
                                                    screenY2 - titleSafeArea.Bottom) ;

            Color drawColor = new Color(Color.Red,0.5f);

            spriteBatch.Begin() ;
            spriteBatch.Draw(dummyTexture, leftArea, drawColor);
            spriteBatch.Draw(dummyTexture, rightArea, drawColor);
            spriteBatch.Draw(dummyTexture, topArea, drawColor);
            spriteBatch.Draw(dummyTexture, bottomArea, drawColor);
            spriteBatch.End() ;
        }
    }
}
