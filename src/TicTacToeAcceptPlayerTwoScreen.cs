/*
 * Waits on a black screen for another controller to press A, then loads a two-player
 * noughts-and-crosses match with that pad as player two. Update swaps between two controller
 * pictures every half second so the image flashes. Draw centres whichever picture is current and
 * puts a prompt under it. HandleInput checks the other three pads each frame, while B from the
 * controlling player, or that player's pad being unplugged, leaves the screen instead. Content
 * goes into the screen's own ContentManager, so UnloadContent frees all of it in one call.
 */
using System;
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
    /// <summary>
    /// Provides functionality for accepting player two.
    /// </summary>
    class TicTacToeAcceptPlayerTwoScreen : GameScreen
    {
        #region Fields

        ContentManager content;

        SpriteFont largeGameFont;
        SpriteFont veryLargeGameFont;

        /// <summary>
        /// Filled through the out parameter of IsNewButtonPress when B is checked; the pad that
        /// starts the match reaches the game screen through the loop index instead.
        /// </summary>
        PlayerIndex cancelPlayerIndex;

        Texture2D controllerTex;
        Texture2D controllerTex1;
        /// <summary>
        /// The texture drawn this frame; it is always one of the two above and starts as
        /// controllerTex.
        /// </summary>
        Texture2D currentControllerTex;

        /// <summary>
        /// True while currentControllerTex is controllerTex; Update flips this flag and the texture
        /// together.
        /// </summary>
        bool origController = true;

        /// <summary>
        /// Seconds gathered since the controller picture last changed.
        /// </summary>
        float elapsedTime = 0.0f;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public TicTacToeAcceptPlayerTwoScreen()
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        #endregion

        #region Load and Unload Content

        /// <summary>
        /// Loads graphics content for this screen.
        /// </summary>
        public override void LoadContent()
        {
            // The manager is created once and reused if LoadContent runs again.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            largeGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\largegamefont");
            veryLargeGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\verylargegamefont");

            controllerTex = content.Load<Texture2D>(@"Assets\Images\Buttons\ControllerFront");
            controllerTex1 = content.Load<Texture2D>(@"Assets\Images\Buttons\ControllerFront1");
            currentControllerTex = controllerTex;

            // Tells the game loop to drop the time spent loading, so the first Update does not
            // receive one large elapsed value.
            ScreenManager.Game.ResetElapsedTime();
        }

        /// <summary>
        /// Unloads graphics content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            content.Unload();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen); // For transition off

            // Update only when not covered
            if (IsActive)
            {
                elapsedTime += (float)(gameTime.ElapsedGameTime.TotalSeconds);
                // The count is reset to zero rather than reduced by 0.5, so any overshoot is
                // dropped: a frame ending at 0.52 s starts the next count at 0, not at 0.02.
                if (elapsedTime >= 0.5f)
                {
                    elapsedTime = 0.0f;
                    if (origController)
                    {
                        origController = false;
                        currentControllerTex = controllerTex1;
                    }
                    else
                    {
                        origController = true;
                        currentControllerTex = controllerTex;
                    }
                }
            }
        }
        
        /// <summary>
        /// Handles user input.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // Counts as disconnected only when the controlling pad is not connected now but
            // InputState records it as connected before, so unplugging it backs out of the screen.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out cancelPlayerIndex) || gamePadDisconnected)
            {
                ExitScreen();
            }
            else
            {
                // Pads 0 to 3 are scanned, and the controlling player's own pad is skipped so it
                // cannot accept itself; A is tested as held down rather than as a new press.
                for (int i = 0; i < InputState.MaxInputs; ++i)
                {
                    if (i != playerIndex)
                    {
                        GamePadState otherGamePadState = input.CurrentGamePadStates[i];
                        if (otherGamePadState.IsButtonDown(Buttons.A))
                        {
                            // Presence is set to a trivial session for each player who has a
                            // signed-in profile; a pad with no profile can still join.
                            if (Gamer.SignedInGamers[(PlayerIndex)i] != null)
                                Gamer.SignedInGamers[(PlayerIndex)i].Presence.PresenceMode = GamerPresenceMode.InTrivialSession;
                            if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                                Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.InTrivialSession;
                            // The loading screen is given ControllingPlayer, while the pad at
                            // index i goes to the new game screen as player two.
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                LanguageText.Loading, CreateGameScreen((PlayerIndex)i));
                            // Only the first pad found joins.
                            break;
                        }
                    }
                }
            }
        }
            
        /// <summary>
        /// The game that player two joins.
        /// </summary>
        protected virtual GameScreen CreateGameScreen(PlayerIndex playerTwo)
        {
            return new TicTacToeGameScreen(TictactoeFunctions.ThePlayer.PlayerTwo,
                                playerTwo, null, null);
        }

        /// <summary>
        /// Draws the screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 
                0, 0);

            // Draw the components.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();

            // Integer halves of the texture size centre it on ViewPortCenter; for a texture 301
            // pixels wide the offset is 150.
            spriteBatch.Draw(currentControllerTex, new Vector2(ScreenManager.GraphicsDevice.ViewPortCenter().X -
                currentControllerTex.Width / 2, ScreenManager.GraphicsDevice.ViewPortCenter().Y -
                currentControllerTex.Height / 2), Color.White);

            // The prompt is centred across the screen and centred vertically on the texture's
            // bottom edge, so half of its height sits above that edge.
            spriteBatch.DrawString(largeGameFont, LanguageText.PlayerTwoPress, new Vector2(ScreenManager.GraphicsDevice.ViewPortCenter().X -
                largeGameFont.MeasureString(LanguageText.PlayerTwoPress).X / 2, ScreenManager.GraphicsDevice.ViewPortCenter().Y -
                largeGameFont.MeasureString(LanguageText.PlayerTwoPress).Y / 2 + currentControllerTex.Height / 2), Color.Red);

            // The fade is applied after the batch ends and only while TransitionPosition is above
            // zero, using 255 minus TransitionAlpha as its strength.
            spriteBatch.End();
            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
           ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }

        #endregion
    }
}
