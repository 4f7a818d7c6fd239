/*
 * Shows the title screen, where seven title letters move in from off-screen, a start button with a
 * prompt sits below them, and a wrapped warning text is drawn. LoadContent loads the fonts and
 * button, creates the letters and gives each a start point and a target. Update and Draw then
 * advance and render them every frame. Pressing Start on any controller makes that pad the
 * controlling player and opens the sign-in Guide if needed. Update then checks each frame for that
 * player's sign-in; once it is found, it asks for a storage device, sets presence and loads the
 * main menu.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace Puzzlez
{
    /// <summary>
    /// The start screen shows the animated title and waits for a player to press start.
    /// </summary>
    class StartScreen : GameScreen
    {
        #region Private Fields
        /// <summary>
        /// Created once, in the first LoadContent, and emptied by UnloadContent, so everything this
        /// screen loads is freed together.
        /// </summary>
        ContentManager content;
        Texture2D startButtonTexture;
        SpriteFont largeGameFont;
        SpriteFont forteFont;
        SpriteFont smallGameFont;

        /// <summary>
        /// Set by HandleInput and never cleared; from then on, Update polls each frame for the
        /// controlling player's sign-in.
        /// </summary>
        bool startPressed;

        /// <summary>
        /// Title letters in display order; InitializeLetters fills it, and SetupLetters relies on
        /// indices 0 to 6.
        /// </summary>
        List<MovingObject> theLetters = new List<MovingObject>();
        /// <summary>
        /// Draws the warning text; Draw assigns its string every frame and Update advances it.
        /// </summary>
        TextDrawing textDrawing;
        #endregion

        #region Initializaion

        /// <summary>
        /// Constructor.
        /// </summary>
        public StartScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // Starts empty because the wrapped warning text is only set in Draw.
            textDrawing = new TextDrawing("",.01f);
            
        }

        

        /// <summary>
        /// Loads graphics content for this screen, using our own local ContentManager
        /// so that it can be unloaded when leaving this screen.
        /// </summary>
        public override void LoadContent()
        {
            // Reuses an existing manager if LoadContent runs again.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            startButtonTexture = content.Load<Texture2D>(@"Assets\Images\Buttons\largestart");
            largeGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\largegamefont");
            forteFont = content.Load<SpriteFont>(@"Assets\Fonts\bmps\Forte");
            smallGameFont = content.Load<SpriteFont>(@"Assets\Fonts\spritefonts\smallgamefont");

            // Must run before SetupLetters, which indexes the seven entries added here.
            InitializeLetters();
            SetupLetters();
            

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
        /// Updates the start screen. This overload forces the
        /// coveredByOtherScreen parameter to false in order to stop the base Update
        /// method wanting to transition off.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);

            textDrawing.Update(gameTime);
            UpdateLetters(gameTime);

            if (startPressed)
            {
                // The SignedInGamers indexer gives null while nobody is signed in on that pad, so
                // LoggedInGamer stays null until the sign-in Guide finishes.
                ScreenManager.LoggedInGamer = Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer];
            }
            // Runs only when Start was pressed and the gamer is found, so a player who dismisses
            // the Guide without signing in stays on this screen.
            if (ScreenManager.LoggedInGamer != null && startPressed)
            {                
                ScreenManager.DeviceManager.PlayerToPrompt = (PlayerIndex)ControllingPlayer;
                ScreenManager.DeviceManager.PromptForDevice();
                Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer].Presence.PresenceMode = GamerPresenceMode.AtTheMenu;
                // Hands over to the loading screen, which brings up a background screen and the
                // main menu for the same controlling player.
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, Localizations.LanguageText.Loading, new BackgroundScreen(), new MainMenuScreen());
            }
            
        }
        
        
        /// <summary>
        /// Handles user input to the start screen. We detect any presses of the start
        /// button. If so, the player is asked to sign in and we move on to the main menu.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            // Passing null listens on every controller; playerIndex reports which pad pressed
            // Start.
            if (input.IsNewButtonPress(Buttons.Start, null, out playerIndex))
            {
                ControllingPlayer = playerIndex;
                // Once a gamer is logged in, further Start presses are ignored here.
                if (ScreenManager.LoggedInGamer == null)
                {
                    // Shows a single sign-in pane, not limited to online profiles, and only when
                    // that pad has no profile and the Guide is not already open.
                    if (Gamer.SignedInGamers[(PlayerIndex)ControllingPlayer] == null && !Guide.IsVisible)
                        Guide.ShowSignIn(1, false);
                    startPressed =  true;
                }
            }
        }

        /// <summary>
        /// Draws the start screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The letters are drawn before this screen's own Begin, outside its sprite batch.
            DrawLetters(gameTime);

            spriteBatch.Begin();
            // Centres the button horizontally and puts its top 1.5 button heights below the
            // viewport centre.
            spriteBatch.Draw(startButtonTexture, new Vector2(ScreenManager.GraphicsDevice.ViewPortCenter().X - startButtonTexture.Width / 2, ScreenManager.GraphicsDevice.ViewPortCenter().Y + startButtonTexture.Height * 1.5f), Color.White);
            // Centred on its measured width, starting 2.5 button heights below centre, which is
            // exactly the button's bottom edge, so the prompt sits just under the button.
            spriteBatch.DrawString(largeGameFont, Localizations.LanguageText.PressStartToBegin, new Vector2(ScreenManager.GraphicsDevice.ViewPortCenter().X - largeGameFont.MeasureString(Localizations.LanguageText.PressStartToBegin).X / 2, ScreenManager.GraphicsDevice.ViewPortCenter().Y + startButtonTexture.Height * 2.5f), Color.Red);
            string theText = Localizations.LanguageText.WarningText;
            // The wrap width of 60 matches the 60-character string measured on the draw call
            // below.
            theText = Text.WrapUsingEsc(theText, 60);
            textDrawing.DrawString = theText;
            // X is the safe-area centre minus a quarter of the width of a full 60-character line.
            // Y centres the whole wrapped block vertically on the safe-area centre.
            textDrawing.Draw(spriteBatch, smallGameFont, new Vector2(ScreenManager.GraphicsDevice.SafeAreaCenter().X - smallGameFont.MeasureString("123456789012345678901234567890123456789012345678901234567890").X / 4, ScreenManager.GraphicsDevice.SafeAreaCenter().Y - smallGameFont.MeasureString(theText).Y / 2), Color.WhiteSmoke);

            spriteBatch.End();
            
        }
        #endregion


        #region Drawing

        /// <summary>
        /// Helper method to create the title letters.
        /// </summary>
        void InitializeLetters()
        {
            // Their order spells the title, and each index is positioned separately in
            // SetupLetters.
            theLetters.Add(new MovingObject(ScreenManager.Game, "P", forteFont));
            theLetters.Add(new MovingObject(ScreenManager.Game, "u", forteFont));
            theLetters.Add(new MovingObject(ScreenManager.Game, "z", forteFont));
            theLetters.Add(new MovingObject(ScreenManager.Game, "z", forteFont));
            theLetters.Add(new MovingObject(ScreenManager.Game, "l", forteFont));
            theLetters.Add(new MovingObject(ScreenManager.Game, "e", forteFont));
            theLetters.Add(new MovingObject(ScreenManager.Game, "?", forteFont));
            
            
        }

        /// <summary>
        /// Gives each letter an off-screen start and one waypoint on the title row. A letter's
        /// target x is centerX plus the summed widths of the letters before it. Example: a
        /// 1280-wide viewport where "Puzzle?" measures 400 gives centerX = 640 - 200 = 440; if "P"
        /// is 60 wide, "u" targets x = 500.
        /// </summary>
        void SetupLetters()
        {
            float currentX = 0;
            // Start points sit 100 pixels beyond a viewport edge, so letters begin out of sight.
            int offScreenOffSet = 100;

            Rectangle renderSpace = new Rectangle(0, 0, ScreenManager.GraphicsDevice.Viewport.Width, ScreenManager.GraphicsDevice.Viewport.Height);

            // Left edge that centres the whole word horizontally in the viewport.
            int centerX = (int)((float)renderSpace.Width / 2 - forteFont.MeasureString("Puzzle?").X / 2);
            // Title row placed one line-height (the word's measured height) below the top.
            int topY = (int)(renderSpace.Top + (forteFont.MeasureString("Puzzle?").Y));

            // Comes in from the left along the title row.
            theLetters[0].StartPosition = new Vector2(-offScreenOffSet,  topY);
            theLetters[0].AddWayPoint(new Vector2(centerX, topY));
            currentX += forteFont.MeasureString(theLetters[0].TheText).X;

            // Starts above the screen at its final x, so it drops straight down.
            theLetters[1].StartPosition = new Vector2(centerX + currentX, -offScreenOffSet);
            theLetters[1].AddWayPoint(new Vector2(centerX + currentX, topY));
            currentX += forteFont.MeasureString(theLetters[1].TheText).X;

            // This letter and letters 4 and 5 get their own speeds; the others keep MovingObject's
            // default.
            theLetters[2].Speed = 2.5F;
            // Starts off the right edge at mid-height, so it travels diagonally to its slot.
            theLetters[2].StartPosition = new Vector2(renderSpace.Width + offScreenOffSet, renderSpace.Height / 2);
            theLetters[2].AddWayPoint(new Vector2(centerX + currentX, topY));
            currentX += forteFont.MeasureString(theLetters[2].TheText).X;

            // Starts below the screen at its final x, so it rises straight up.
            theLetters[3].StartPosition = new Vector2(centerX + currentX, renderSpace.Height + offScreenOffSet);
            theLetters[3].AddWayPoint(new Vector2(centerX + currentX, topY));
            currentX += forteFont.MeasureString(theLetters[3].TheText).X;

            theLetters[4].Speed = 2.25F;
            theLetters[4].StartPosition = new Vector2(centerX + currentX, -offScreenOffSet);
            theLetters[4].AddWayPoint(new Vector2(centerX + currentX, topY));
            currentX += forteFont.MeasureString(theLetters[4].TheText).X;

            theLetters[5].Speed = 2.25F;
            theLetters[5].StartPosition = new Vector2(centerX + currentX, renderSpace.Height + offScreenOffSet);
            theLetters[5].AddWayPoint(new Vector2(centerX + currentX, topY));
            currentX += forteFont.MeasureString(theLetters[5].TheText).X;

            // Comes in from the right along the title row to take the last slot.
            theLetters[6].StartPosition = new Vector2(renderSpace.Width + offScreenOffSet, topY);
            theLetters[6].AddWayPoint(new Vector2(centerX + currentX, topY));
            currentX += forteFont.MeasureString(theLetters[6].TheText).X;
            
        }

        /// <summary>
        /// Helper method to update the title letters.
        /// </summary>
        void UpdateLetters(GameTime gameTime)
        {
            // Run from Update after the base update, so the letters keep moving during screen
            // transitions.
            foreach (MovingObject currentLetter in theLetters)
            {
                //let the letter perform it's own game logic
                currentLetter.Update(gameTime);
            }
        }

        /// <summary>
        /// Helper method to draw the title letters.
        /// </summary>
        void DrawLetters(GameTime gameTime)
        {
            // Draw each sprite.
            foreach (MovingObject currentLetter in theLetters)
            {
                currentLetter.Draw(gameTime);
            }            

        }

        #endregion
    }
}
