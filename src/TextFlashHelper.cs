/*
 * A drawable component that, while enabled and holding at least one word, picks a random word and
 * alpha on every update. It shows the word in green at the viewport centre only in the frame where
 * its timer reaches the flash interval. Update owns the timer and the flashOn flag, and Draw only
 * reads them, so each flash lasts one update and draw pair. Update measures text with the font
 * that LoadContent loads, so words must not be added before content is loaded.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Net;

namespace Puzzlez
{
    public class TextFlashHelper : DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        SpriteFont font;
        List<string> theWordList;
        string theCurrentWord;
        int fontAlpha;
        Vector2 position;
        float screenWidth;
        float screenHeight;
        bool flashEnabled = true;
        /// <summary>
        /// The constructor overwrites this value; it is measured in seconds of game time.
        /// </summary>
        float flashEvery = 5f; //5 seconds
        float elapsedTime;
        bool flashOn = false;

        /// <summary>
        /// These are the bounds for the random alpha; Random.Next excludes the upper bound, so
        /// alpha runs from 100 to 219.
        /// </summary>
        int minFontAlpha = 100;
        int maxFontAlpha = 220;

        Random random = new Random();

        /*
         * Properties
         */ 
        public bool FlashEnabled
        {
            get { return flashEnabled; }
            set { flashEnabled = value; }
        }

        public List<string> TheWordList
        {
            get { return theWordList; }
            set { theWordList = value; }
        }

        public TextFlashHelper(Game game, float screenWidth, float screenHeight, float flashEvery) : base(game)
        {
            this.screenWidth = screenWidth;
            this.screenHeight = screenHeight;
            this.flashEvery = flashEvery;
            
            fontAlpha = minFontAlpha;

            theWordList = new List<string>();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            font = Game.Content.Load<SpriteFont>("Arial");
            base.LoadContent();
        }


        

        public override void Update(GameTime gameTime)
        {
            if (flashEnabled && theWordList.Count > 0)
            {
                // Clearing the flag first limits each flash to the single frame in which the timer
                // fired.
                if (flashOn)
                {
                    flashOn = false;
                }
                

                elapsedTime += (float )gameTime.ElapsedGameTime.TotalSeconds;
                if (elapsedTime >= flashEvery)
                {
                    // Resetting to zero drops any overshoot, so with an interval of 5, a timer at
                    // 4.99 plus a 0.0167-second frame restarts from 0, not from 0.0067.
                    elapsedTime = 0;
                    flashOn = true;
                }

                //Get random alpha for the font color
                fontAlpha = random.Next(minFontAlpha, maxFontAlpha);

                //Get the next word
                theCurrentWord = GetNextWord();
                
                //Get Random Position
                position = new Vector2(random.Next(0, (int)screenWidth) - font.MeasureString(theCurrentWord).X,
                    random.Next(0, (int)screenHeight) - font.MeasureString(theCurrentWord).Y);
            }
            
            base.Update(gameTime);
        }

        
        /// <summary>
        /// Draw the words
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            if (flashEnabled && theWordList.Count > 0)
            {
                if (flashOn)
                {
                    //Draw your words here
                    spriteBatch.Begin();
                    Color newColor = new Color(Color.Green.R, Color.Green.G, Color.Green.B, (byte)fontAlpha);
                    // The word's top-left corner is placed at the viewport centre, and its alpha
                    // is the one picked in the latest update.
                    spriteBatch.DrawString(font, theCurrentWord,
                        new Vector2(Game.GraphicsDevice.Viewport.Width / 2, Game.GraphicsDevice.Viewport.Height / 2),
                        newColor);

                    spriteBatch.End();  
                }
            }
        }

        private string GetNextWord()
        {
            Random random = new Random();
            // The index is uniform over 0 to Count-1, so a one-word list always returns that word.
            return theWordList[random.Next(0, theWordList.Count)];
        }

        
    }
}
