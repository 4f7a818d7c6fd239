/*
 * Runs a networked play screen. The player marker moves from keyboard or thumbstick input, an
 * enemy marker wanders near a fixed point, and both are drawn as text along with the session's
 * player count. Update moves the enemy while the screen counts as active and sends everyone to a
 * lobby screen when the session returns to the lobby state. HandleInput sends input either to the
 * controlling player or to each local gamer in turn, stopping once one of them opens the pause
 * menu. Content lives in a screen-owned manager that UnloadContent releases.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Puzzlez.Localizations;
using CommonLibrary.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// This screen is shown when the game is actually playing.
    /// </summary>
    internal class MPGameplayScreen : GameScreen
    {
        private NetworkSession networkSession;
        ContentManager content;
        SpriteFont gameFont;
        /// <summary>
        /// With a session, activity depends only on whether the screen is exiting; without one, the
        /// base property decides. This private property hides the base one within this class.
        /// </summary>
        private bool IsActive
        {
            get
            {
                if (networkSession == null)
                {
                    return base.IsActive;
                }

                return !IsExiting;
            }
        }

        /// <summary>
        /// Both markers start at (100,100); only the player marker responds to input.
        /// </summary>
        Vector2 playerPosition = new Vector2(100, 100);
        Vector2 enemyPosition = new Vector2(100, 100);

        private Random random = new Random();

        /// <summary>
        /// A null session means offline play throughout: the base activity rule, no lobby check and
        /// no player count.
        /// </summary>
        public MPGameplayScreen(NetworkSession networkSession)
        {
            this.networkSession = networkSession;

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

        }

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            gameFont = content.Load<SpriteFont>("gamefont");

			//Pause briefly so the loading screen stays visible.
            Thread.Sleep(1000);

            // Resetting elapsed time after the one-second sleep stops the next update from
            // treating the pause as one long frame.
            ScreenManager.Game.ResetElapsedTime();
        }


        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (IsActive)
            {
                // Each axis moves by a random step between -5 and 5 pixels per update.
                enemyPosition.X += ((float)random.NextDouble() - 0.5f) * 10;
                enemyPosition.Y += ((float)random.NextDouble() - 0.5f) * 10;

                // Also pull it back towards a point near the middle of the screen,
                // to stop it drifting off too far into the void.
                Vector2 hoverPoint = new Vector2(200, 200);

                // Moving 5% of the way towards (200,200) each update keeps the random walk close
                // to that point; an enemy at (100,100) moves to (105,105).
                enemyPosition = Vector2.Lerp(enemyPosition, hoverPoint, 0.05f);
            }

            if ((networkSession != null) && !IsExiting)
            {
                // Only the Lobby state is handled, and it passes the same session to a new lobby
                // screen behind a loading screen; every other state leaves this screen running.
                switch (networkSession.SessionState)
                {
                    case NetworkSessionState.Lobby:
                    //Go back to the lobby
                    LoadingScreen.Load(ScreenManager, true, null, LanguageText.Loading,
                                                    new BackgroundScreen(),
                                                    new LobbyScreen(networkSession));
                        break;
                }
            }
        }
        
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Check for any of the various exit buttons.
            PlayerIndex? player = ControllingPlayer;

            if (player != null)
            {
                // A controlling player takes all input; the session's local gamers are used only
                // when no player is set.
                HandlePlayerInput(input, ControllingPlayer.Value);
            }

            else if (networkSession != null)
            {
                // Gamers are handled in order, and the loop stops after the first one who pauses,
                // so only one pause menu opens.
                foreach (LocalNetworkGamer gamer in networkSession.LocalGamers)
                {
                    // Only the first local player uses the GamePads.
                    if (!HandlePlayerInput(input, gamer.SignedInGamer.PlayerIndex))
                        break;
                }
            }
        }
        
        /// <summary>
        /// Returns false only after opening the pause menu, which tells the caller to stop handling
        /// further gamers; otherwise it moves the player and returns true.
        /// </summary>
        private bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {
            // Look up inputs for the active player profile.
            KeyboardState keyboardState = input.CurrentKeyboardStates[(int)playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[(int)playerIndex];

            // A pad counts as disconnected only if it was connected before, so a pad that never
            // connected does not keep pausing the game.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                        input.GamePadWasConnected[(int)playerIndex];

            if (input.IsPauseGame(playerIndex) || gamePadDisconnected)
            {
                // The pause menu receives the session and is owned by the player who paused.
                ScreenManager.AddScreen(new MPPauseMenuScreen(networkSession), playerIndex);

                // Only display the pause menu once.
                return false;
            }

            Vector2 playerMovement = Vector2.Zero;

            // Otherwise move the player position.

            if (keyboardState.IsKeyDown(Keys.Left))
                playerMovement.X--;

            if (keyboardState.IsKeyDown(Keys.Right))
                playerMovement.X++;

            if (keyboardState.IsKeyDown(Keys.Up))
                playerMovement.Y--;

            if (keyboardState.IsKeyDown(Keys.Down))
                playerMovement.Y++;

            Vector2 thumbstick = gamePadState.ThumbSticks.Left;

            playerMovement.X += thumbstick.X;
            // The thumbstick's Y is positive upward while screen Y grows downward, so the value is
            // subtracted.
            playerMovement.Y -= thumbstick.Y;

            // Capping the length at 1 stops diagonal or combined key and stick input from moving
            // faster: Right plus Down gives (1,1), with a length of about 1.41, which becomes
            // about (0.71,0.71).
            if (playerMovement.Length() > 1)
                playerMovement.Normalize();

            // The player moves at most 2 pixels per update.
            playerPosition += playerMovement * 2;

            return true;
        }
        
        public override void Draw(GameTime gameTime)
        {
            // Only the colour target is cleared.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

                SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
                spriteBatch.Begin();

                spriteBatch.DrawString(gameFont, "// TODO", playerPosition, Color.Green);
                spriteBatch.DrawString(gameFont, "Insert Gameplay Here",
                                       enemyPosition, Color.DarkRed);

                // In a network game, display the number of players in the session.
                if (networkSession != null)
                {
                    // The count covers every gamer in the session, both local and remote.
                    string message = "Players: " + networkSession.AllGamers.Count;
                    Vector2 messagePosition = new Vector2(100, 480);
                    spriteBatch.DrawString(gameFont, message, messagePosition, Color.White);
                }

                spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
                 ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
        }
    }
}
