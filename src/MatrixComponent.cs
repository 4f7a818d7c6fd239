 using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace Puzzlez
{
	/// <summary>
	/// This sets up the MatrixScreen to show the cool falling characters effect that was in
	/// the movie.
	/// </summary>
	public class MatrixComponent : DrawableGameComponent

    {
        //Matrix screen class which builds a screen which we can use to do the matrix effect
        private MatrixScreen theScreen;
        public MatrixScreen TheScreen
        {
            get { return theScreen; }
            set { theScreen = value; }
        }
        //Controls matrix enable or disabled
        private bool matrixEnabled;
        public bool MatrixEnabled
        {
            get { return matrixEnabled; }
            set
            {
                if (matrixEnabled == false)//if enable == disabled
                {
                    if (value == true)//if requested value == enabled
                    {
                        //Reset all line positions to top
                        for (int i = 0; i < theScreen.Lines.Count; i++)
                        {
                            theScreen.Lines[i].position.Y = 0;
                        }
                        //Reset font transparency
                        fontAlpha = minFontAlpha;
                    }
                }
                matrixEnabled = value;
            }
        }
		/// <summary>
		/// font alpha set min and max, and momentary internal seed
		/// </summary>
		int minFontAlpha = 100;
		int maxFontAlpha = 220;
		int fontAlpha;//Alpha value for the font, increases or decreases w/ each diff. frame
		int alphaChange = 3;
        int flashProbability = 1000; //Random chance for a yellow or red letter when redrawn
        System.Random random = new System.Random();
		
        //some graphics variables for screen height width, letter width and height
		float screenWidth;
		float screenHeight;
		float letterWidth;
		float letterHeight;

		//numLines is the total amount of lines on the screen, numLetters is the total
		//possible and /probable/ amount of letters on each line.
		int numLines;
		int numLetters;
		
        //Sprites and whatnot
		SpriteBatch spriteBatch;
		SpriteFont font;
        GetRandomChar randomChars = new GetRandomChar();
		
		//Text control
		string displayText = "Loading";
		float textScale = 1;
		float letterScale = .25f;
		
		
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="game">needs to know what game is calling this</param>
        /// <param name="screenWidth">How wide the rendering window is</param>
        /// <param name="screenHeight">How high the rendering window is</param>
        public MatrixComponent(Game game, float screenWidth, float screenHeight):
            base(game)
        {
            this.screenWidth = screenWidth;
            this.screenHeight = screenHeight;
            this.fontAlpha = minFontAlpha;
        }

        protected override void LoadContent()
        {
            base.LoadContent();
            spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            font = Game.Content.Load<SpriteFont>(@"Assets\Fonts\bmps\ScoreFont");

            //Standard letter W is used both to calculate a base letter width and letter height. 
            letterWidth = (font.MeasureString("W").X * letterScale) * 3;
            letterHeight = (font.MeasureString("W").Y * letterScale) * 2;

            //by the time any line falls off the screen there will be numLetters number of letters on the screen
            //choose 50 here and we're content with the results.
            numLetters = 50;

            //calculate the total amount of lines that it will take to fill the screen. Divide the screen width
            //by the letter width to get the # of lines, pad it by two lines so you'll always have enough lines
            numLines = (int)(screenWidth / letterWidth) + 2;

            //create the matrix screen with the lines and letters calculated above.
            theScreen = new MatrixScreen(letterWidth, numLines, numLetters);
        }

        /// <summary>
        /// Allows game component to update itself
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            if (!matrixEnabled)
                return;
            if (fontAlpha >= maxFontAlpha)
            {
                alphaChange *= -1;
            }
            else if (fontAlpha < minFontAlpha)
            {
                alphaChange *= -1;
            }

            fontAlpha = fontAlpha + alphaChange;
            //This is called once for each frame, so one pass through this loop each frame will 
            //update the screen if any lines have fallen off and drawn it.
            for (int i = 0; i < theScreen.Lines.Count; i++)
            {
                theScreen.Lines[i].position.Y -= theScreen.Lines[i].moveSpeed; //move the line by its move speed

                if ((theScreen.Lines[i].position.Y + (letterHeight * theScreen.Lines[i].letter.Count)) <= screenHeight)//if this line is
                {
                    int letterCaseDraw = random.Next(0, 2);//choose a random number between 0 and 1, inclusive

                    //if the calculation in the if leads me to believe that the beginning of the line has fallen off the
                    //bottom of the screen, add another letter to the end of that line.
                    if (letterCaseDraw == 0)//if current random #'s value is 0
                    {
                        theScreen.Lines[i].letter.Add(randomChars.GetNextConsonant(random.Next()));
                       
                    }
                    else//if current random #'s value is 1
                    {
                        theScreen.Lines[i].letter.Add(randomChars.GetNextConsonant(random.Next()));
                    }
                }

            }
        }

        /// <summary>
        /// Allows game component to draw itself
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            if (!matrixEnabled)
                return;
            //Start the spritebatch for matrix drawing
            
            spriteBatch.Begin();

			Color color = Color.White;

            //draw the (re-calculated) screen here
            for (int i = 0; i < theScreen.Lines.Count; i++)
            {
                for (int j = 0; j < theScreen.Lines[i].letter.Count; j++)
                {
                    switch (random.Next(flashProbability)) //Pick a number between 0 - flashProbability
                    {
                        case 0: //Each number has probability of 1 out of flashProbability of being selected
                            {
                                color = Color.Yellow;
                                break;
                            }
                        case 1:
                            {
                                color = Color.Red;
                                break;
                            }
                        case 2:
                            {
                                color = Color.Orange;
                                break;
                            }
                        default:
                            {
                                color = Color.White;
                                break;
                            }
                    }
                    //Draw a string at the position of each line (x coord) and with y coord equal to the position of
                    //the line plus an offset calculated from letter height and the position of this letter in the line
                    spriteBatch.DrawString(font, theScreen.Lines[i].letter[j].ToString(),
                        new Vector2(theScreen.Lines[i].position.X, (theScreen.Lines[i].position.Y + (letterHeight * j))),
                        color, 0f, Vector2.Zero, letterScale, SpriteEffects.None, 0f);
                }
            }

            //Draw the text
            var baseColor = Color.White;            
            var textAlpha = new Color(baseColor.R, Color.White.G, Color.White.B, (byte)fontAlpha);
			spriteBatch.DrawString(font, displayText, new Vector2(Game.GraphicsDevice.Viewport.Width/2, Game.GraphicsDevice.Viewport.Height/2), textAlpha, 0f, new Vector2((font.MeasureString(displayText).X*textScale)/2, (font.MeasureString(displayText).Y*textScale)/2),textScale , SpriteEffects.None, 0f);
			spriteBatch.End();
            
        }


    }

    /// <summary>
    /// Represents a single line of dropping letters that we show in the matrix screen (sorta like columns)
    /// </summary>
    public class MatrixLine
    {
        /// <summary>
        /// Unadjusted position of line
        /// </summary>
        public Vector2 position;
        /// <summary>
        /// List of letters on this line
        /// </summary>
        public List<char> letter = new List<char>();
        /// <summary>
        /// Movespeed of this line (dictates how quickly the line drops down the screen)
        /// </summary>
        public float moveSpeed = 1;
    }

    /// <summary>
    /// Represents the entire screen with lines and letters for lines and letters for initial display.
    /// </summary>
    public class MatrixScreen
    {
        private float letterWidth;
        private int numLines;
        private int numLetters;
        private Random random = new Random();

        private GetRandomChar randomChars = new GetRandomChar(); 

        /// <summary>
        /// Accessor for Lines
        /// </summary>
        public List<MatrixLine> Lines
        {
            get { return lines; }
            set { lines = value; }
        }
        private List<MatrixLine> lines = new List<MatrixLine>();

        /// <summary>
        /// Constructor, makes a matrix screen
        /// </summary>
        /// <param name="letterWidth">Letter width</param>
        /// <param name="numLines">Amount of lines</param>
        /// <param name="numLetters">Amount of letters</param>
        public MatrixScreen(float letterWidth, int numLines, int numLetters)
        {
            //some basic things we need to know
            this.letterWidth = letterWidth;
            this.numLines = numLines;
            this.numLetters = numLetters;

            for (int i = 0; i < numLines; i++)
            {
                MatrixLine line = new MatrixLine();
                for (int j = 0; j < numLetters; j++)
                {

                    int letterCaseDraw = random.Next(0, 2);//choose a random number between 0 and 1, inclusive

                    if (letterCaseDraw == 0)//if current random #'s value is 0
                    {
                        line.letter.Add(randomChars.GetNextConsonant(random.Next()));
                        
                    }
                    else//if current random #'s value is 1
                    {
                        line.letter.Add(randomChars.GetNextConsonant(random.Next()));
                    }
                }

                line.moveSpeed = (float)random.NextDouble() + 0.5f;
                line.position = new Vector2(letterWidth * i, 0);
                this.lines.Add(line);
            }
        }
    }

	public class GetRandomChar
	{
		//Random seed generator
		System.Random random = new System.Random();

		//Arrays for picking, denominations added for new types of ciphers
		//and for future reference
		private static readonly char[] VOWELS = new char[] { 'a', 'e', 'i', 'o', 'u' };
		private static readonly char[] CONSONANTS = new char[] { 'b', 'c', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'm', 'n', 'p', 'q', 'r', 's', 't', 'v', 'w', 'x', 'y', 'z' };
		private static readonly char[] NUMBERS = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };

		//Where used: Tutorial, for lowercase and uppercase selection with %65 & 97 (dec)
		public static char LowerCase(int seed)
		{
			int seedHolder = new System.Random(seed).Next(26);
			seedHolder += 97;//97 = lowercase a in decimal, and lowercase a is the first letter of the alphabet
			return (char)(seedHolder);
		}
		//Pick and return a number 0-25, and add 65 (for a being first)
		//65 = uppercase A
		public static char UpperCase(int seed)
		{
			return (char)(65 + new System.Random(seed).Next(26));//65 = uppercase A in decimal, Uppercase A is the first uppercase letter of the alphabet
		}
		//Where used: Tutorial
		public char GetNextVowel(int seed)
		{
			//Return a vowel each loop
			char newCharacter = VOWELS[new System.Random(seed).Next(5)];
			if (random.Next(0, 2) == 0)
			{
				newCharacter = char.ToUpper(newCharacter);
			}
			return newCharacter;
		}
		//Where used: Tutorial, also get used by MatrixComponent
		public char GetNextConsonant(int seed)
		{
			//Return a consonant each looop
			char newCharacter = CONSONANTS[new System.Random(seed).Next(21)];//Pick a number between 0-20, and pick letter from CONSONANTS
			//Pick uppercase or lowercase
			if (random.Next(0, 2) == 0)
			{
				newCharacter = char.ToUpper(newCharacter);
			}
			return newCharacter;
		}
		public char GetNextNumber(int seed)
		{
			return NUMBERS[new System.Random(seed).Next(10)];
		}
	}
}
