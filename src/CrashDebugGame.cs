/*
 * Runs as a minimal game that reports an exception on screen. It loads one small font and draws
 * four text lines from the top-left of the title safe area: a crash notice with a contact value
 * from Parameters, an exit prompt, the exception message and its stack trace. It exits when Back
 * is pressed on any of the four gamepads. The exception is captured once in the constructor and
 * only read while drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using Puzzlez.Localizations;

namespace Puzzlez
{
    public class CrashDebugGame : Game
    {
        SpriteBatch spriteBatch;
        SpriteFont font;

        readonly Exception exception;

        public CrashDebugGame(Exception exception)
        {
            this.exception = exception;

            // The GraphicsDeviceManager is not kept in a field; constructing it attaches it to
            // this game, which is what gives the game a graphics device.
            new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            font = Content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\verysmallgamefont");

            spriteBatch = new SpriteBatch(GraphicsDevice);
        }

        protected override void Update(GameTime gameTime)
        {
            // go to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed ||
                GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed ||
                GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed)
            {
                // Polling all four pads means any connected controller can close the game, not
                // only player one.
                Exit();
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();
            // Lines are placed 20 pixels apart, starting at the safe area's top-left. The stack
            // trace goes last because it can span many lines.
            spriteBatch.DrawString(font, "***** A CRASH HAS OCCURED PLEASE REPORT TO " + Parameters.DeveloperEmail + " *****", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.X, GraphicsDevice.Viewport.TitleSafeArea.Y), Color.White);
            spriteBatch.DrawString(font, "***** Press Back to Exit *****", new Vector2(GraphicsDevice.Viewport.TitleSafeArea.X, GraphicsDevice.Viewport.TitleSafeArea.Y + 20), Color.White);

            spriteBatch.DrawString(font, string.Format("Exception : {0}", exception.Message), new Vector2(GraphicsDevice.Viewport.TitleSafeArea.X, GraphicsDevice.Viewport.TitleSafeArea.Y + 40), Color.White);
            spriteBatch.DrawString(font, string.Format("Stack Trace :\n{0}", exception.StackTrace), new Vector2(GraphicsDevice.Viewport.TitleSafeArea.X, GraphicsDevice.Viewport.TitleSafeArea.Y + 60), Color.White);
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
