/*
 * Shows a full-screen sell image from which a trial player can buy the game. X from any pad checks
 * that pad's purchase rights through LiveHelper. If it passes, the Marketplace opens unless the
 * Guide is already showing, and the menus are reloaded. If it fails, a message box names the gamer
 * who cannot buy. Back from any pad exits the game. Content is loaded into this screen's own
 * ContentManager and released in UnloadContent.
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
    /// This is the screen that the player can purchase the game from.
    /// </summary>
    class PurchaseScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// A private content manager, so UnloadContent releases only the sell image and not assets
        /// shared with other screens.
        /// </summary>
        ContentManager content;
        Texture2D purchaseImage;
        bool startPressed;

        #endregion - Fields

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void LoadContent()
        {
            // The manager is created lazily, so a repeated LoadContent reuses it instead of making
            // a second one.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            purchaseImage = content.Load<Texture2D>(@"Assets\Images\Backgrounds\PuzzlezSellScreen");
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void UnloadContent()
        {
            // This assumes LoadContent has run, since content is created only there.
            content.Unload();
        }

        #endregion

        #region Update and Handle Input

        /// <summary>
        /// Updates the purchase screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen means the base update never treats this
            // screen as covered. The sell image stays active while the cannot-buy message box sits
            // on top.
            base.Update(gameTime, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Lets the game respond to player input.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            // A null controlling player lets any pad trigger these presses. The out value names
            // the pad, and that pad, not ControllingPlayer, is the one checked and sent to the
            // Marketplace.
            PlayerIndex playerIndex;

            // We are controlling the purchase
            if (input.IsNewButtonPress(Buttons.X, null, out playerIndex))
            {
                // Check to see if the player can buy
                if (Puzzlez.LiveHelper.PlayerCanBuy(playerIndex))
                {
                    // Only show the fill-in form if the guide UI is not active.
                    if (!Guide.IsVisible)
                    {
                        // Whether or not the Marketplace was shown, the next step reloads the
                        // background and main menu. ControllingPlayer is passed through, and the
                        // first argument to Load is true.
                        Guide.ShowMarketplace(playerIndex);
                    }

                    // In either case, go back to the main menu.
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, Localizations.LanguageText.Loading, new BackgroundScreen(), new MainMenuScreen());
                }
                else // this player can't buy?!?!?
                {
                    SignedInGamer gamer = Gamer.SignedInGamers[playerIndex];
                    // PlayerCanBuy also fails for an empty slot, so the gamertag falls back to an
                    // empty string in that case.
                    string gamertag = gamer != null ? gamer.Gamertag : string.Empty;
                    // The localized PlayerCannotBuy text takes the gamertag as its format
                    // argument. The result is then passed to Text.WrapUsingEsc with 75 before
                    // display.
                    string message = String.Format(Localizations.LanguageText.PlayerCannotBuy, gamertag);
                    message = Text.WrapUsingEsc(message, 75);

                    MessageBoxScreen messageBox = new MessageBoxScreen(message);
                    // The message box belongs to the pad that pressed X, so only that pad can
                    // dismiss it.
                    ScreenManager.AddScreen(messageBox, playerIndex);
                }
            }

            // Exit the purchase screen and back to the dashboard.
            if (input.IsNewButtonPress(Buttons.Back, null, out playerIndex))
            {
                // Back ends the whole game rather than returning to a menu.
                ScreenManager.Game.Exit();
            }
        }
        #endregion

        #region Draw
        /// <summary>
        /// Draw the purchase screen to the screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Spritebatch for convenience
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Only the background image is drawn. It is placed at the top-left at its own size
            // with no tint.
            spriteBatch.Begin();

            // Draw the background image.
            spriteBatch.Draw(purchaseImage, Vector2.Zero, Color.White);


            spriteBatch.End();
        }
        #endregion - Draw
    }
}
