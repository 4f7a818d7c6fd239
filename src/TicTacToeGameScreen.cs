/*
 * Runs one game of tic-tac-toe between player one and either the computer or a second local
 * player. Update asks TictactoeFunctions for a winner or a full grid and, on the computer's turn,
 * lets TictactoeAI fill a square. HandleInput sends pad input to whoever's turn it is, and
 * PlayerUpdates then moves the selector, places a marker, fires particles and passes the turn. The
 * nine-cell gridContents, currentTurn, winner and currentGameStatus are shared by these paths and
 * by Draw, which shows the grid, the turn or result text and, once the game is decided, the new
 * game and exit buttons. A new game builds a fresh screen that carries over who started, so the
 * first move alternates.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using ProjectMercury.Emitters;
using ProjectMercury.Renderers;
using Puzzlez.Localizations;

namespace Puzzlez
{
    internal class TicTacToeGameScreen : GameScreen
    {
        #region Fields
        private NetworkSession networkSession;
        private ContentManager content;
        private SpriteFont largeGameFont;
        private SpriteFont veryLargeGameFont;
        private SpriteFont mediumGameFont;
        /// <summary>
        /// Whose move is awaited. PlayerUpdates and the computer move in Update switch it, and
        /// HandleInput forces it to PlayerOne once the game is decided.
        /// </summary>
        private TictactoeFunctions.ThePlayer currentTurn;
        /// <summary>
        /// When the constructor ends this holds who starts the current game. It is passed to the
        /// next screen, so that game starts with the other player.
        /// </summary>
        private TictactoeFunctions.ThePlayer whoStartedFirstLastGame;
        private PlayerIndex? playerTwoIndex;
        private PrimitiveLine primitiveLine;
        private Texture2D grid;
        private Texture2D line;
        private Texture2D background;
        /// <summary>
        /// Stored only to rebuild the screen for a new game; PlayerTwo here means two human
        /// players.
        /// </summary>
        private TictactoeFunctions.ThePlayer numPlayers;
        /// <summary>
        /// Selector row and column, each kept in 0 to 2 by the wrap-around in PlayerUpdates.
        /// </summary>
        private int row;
        private int column;
        /// <summary>
        /// Cell under the selector, column + row * 3, so row 1, column 2 is cell 5.
        /// </summary>
        private int gridIndex;
        private Color gridSelectorColor;
        private bool fullGrid;
        /// <summary>
        /// Filled by CheckGameStatus through ref and handed to DrawGrid together with the winner.
        /// </summary>
        private int startSq;
        private int endSq;
        private RectEmitter rectEmitter;
        private PointSpriteRenderer pointRenderer;
        private SecondPlayer secondPlayer = SecondPlayer.Computer;
        /// <summary>
        /// Null while the game is being played. It is set once and never cleared, since a new game
        /// uses a new screen.
        /// </summary>
        private GameStatus? currentGameStatus = null;
        private TictactoeFunctions.ThePlayer? winner = null;
        private Random random = new Random();
        /// <summary>
        /// Nine cells indexed column + row * 3. Null means free; otherwise the cell holds the
        /// marker string of whoever took it.
        /// </summary>
        private string[] gridContents = new string[9];
        private Color playerColor = Color.Purple;
        private Color computerColor = Color.LightSteelBlue;
        #endregion

        #region Initialization
        public TicTacToeGameScreen(TictactoeFunctions.ThePlayer numberOfPlayers, PlayerIndex? pTwoIndex,
            NetworkSession networkSession, TictactoeFunctions.ThePlayer? lastTurn)
        {
            // Only PlayerTwo as the player count turns on a human second player, and the pad index
            // and network session are kept only in that case.
            if (numberOfPlayers == TictactoeFunctions.ThePlayer.PlayerTwo)
            {
                secondPlayer = SecondPlayer.Human;
                playerTwoIndex = pTwoIndex;
                this.networkSession = networkSession;
            }

            numPlayers = numberOfPlayers;

            // Without a last turn, the field keeps the enum's default value and the switch below
            // works from that.
            if (lastTurn.HasValue)
            {
                whoStartedFirstLastGame = lastTurn.Value;
            }

            // the players take turns at starting a game
            switch (whoStartedFirstLastGame)
            {
                case TictactoeFunctions.ThePlayer.PlayerOne:
                    currentTurn = TictactoeFunctions.ThePlayer.PlayerTwo;
                    break;
                case TictactoeFunctions.ThePlayer.PlayerTwo:
                    currentTurn = TictactoeFunctions.ThePlayer.PlayerOne;
                    break;
                default:
                    currentTurn = TictactoeFunctions.ThePlayer.PlayerOne;
                    break;
            }

            // Example: PlayerOne started the last game, so PlayerTwo starts now and this becomes
            // PlayerTwo, which makes the next game start with PlayerOne.
            whoStartedFirstLastGame = currentTurn;

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            // The manager is created once and reused if LoadContent runs again.
            if (content == null)
            {
                content = new ContentManager(ScreenManager.Game.Services, "Content");
            }

            largeGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\largegamefont");
            veryLargeGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\verylargegamefont");
            mediumGameFont = content.Load<SpriteFont>("Assets\\Fonts\\spritefonts\\mediumgamefont");
            grid = content.Load<Texture2D>("Assets\\Images\\Backgrounds\\Grid");
            line = content.Load<Texture2D>("Assets\\Images\\Line");
            background = content.Load<Texture2D>("Assets\\Images\\Backgrounds\\CrumpledPaper");

            primitiveLine = new PrimitiveLine(ScreenManager.GraphicsDevice);

            // particles shown when a square is taken
            rectEmitter = Emitters.RectEmitter();
            rectEmitter.Initialize();

            pointRenderer = new PointSpriteRenderer();
            pointRenderer.GraphicsDeviceService = ScreenManager.GraphicsDeviceManager;
            pointRenderer.BlendMode = BlendState.Additive;

            // The emitter gets both the loaded texture and its asset name before its own
            // LoadContent runs with the same content manager.
            rectEmitter.ParticleTexture = content.Load<Texture2D>("Assets\\Images\\Particles\\blueStar");
            rectEmitter.ParticleTextureAssetName = "Assets\\Images\\Particles\\blueStar";
            rectEmitter.LoadContent(content);
            pointRenderer.LoadContent(content);

            // Resets the game clock so the time spent loading is not handed to the next Update as
            // one long frame.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void UnloadContent()
        {
            content.Unload();
        }
        #endregion

        #region Update
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base update runs first so IsActive reflects this frame's state before the game
            // logic checks it.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // Game logic and particles advance only while this screen is active and the game is
            // undecided; once a status is set, the particles stop advancing.
            if (IsActive && !currentGameStatus.HasValue)
            {
                CheckStatus();

                rectEmitter.Update((float)gameTime.TotalGameTime.TotalSeconds,
                    (float)gameTime.ElapsedGameTime.TotalSeconds);

                // the computer moves as soon as it is its turn
                if (!fullGrid && currentTurn == TictactoeFunctions.ThePlayer.PlayerTwo &&
                    secondPlayer == SecondPlayer.Computer)
                {
                    // ComputerMove fills a cell of gridContents in place. The next CheckStatus
                    // call judges the result, and control returns to player one at once.
                    TictactoeAI.AIFunctions.ComputerMove(ref gridContents);
                    currentTurn = TictactoeFunctions.ThePlayer.PlayerOne;
                }
            }
            else if (winner.HasValue)
            {
                // After a win, gamer presence is set on every frame: the winner's profile shows
                // WonTheGame and the loser's shows GameOver. Player two's profile is touched only
                // for a signed-in human. A draw leaves winner null and sets nothing.
                if (winner == TictactoeFunctions.ThePlayer.PlayerOne)
                {
                    if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                    {
                        Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.WonTheGame;
                    }

                    if (secondPlayer != SecondPlayer.Computer && playerTwoIndex.HasValue &&
                        Gamer.SignedInGamers[playerTwoIndex.Value] != null)
                    {
                        Gamer.SignedInGamers[playerTwoIndex.Value].Presence.PresenceMode = GamerPresenceMode.GameOver;
                    }
                }
                else
                {
                    if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                    {
                        Gamer.SignedInGamers[ControllingPlayer.Value].Presence.PresenceMode = GamerPresenceMode.GameOver;
                    }

                    if (secondPlayer != SecondPlayer.Computer && playerTwoIndex.HasValue &&
                        Gamer.SignedInGamers[playerTwoIndex.Value] != null)
                    {
                        Gamer.SignedInGamers[playerTwoIndex.Value].Presence.PresenceMode = GamerPresenceMode.WonTheGame;
                    }
                }
            }
        }

        private void CheckStatus()
        {
            // A null result means nobody has won yet. For a win, the end cells of the winning line
            // come back through startSq and endSq.
            winner = TictactoeFunctions.CheckGameStatus(gridContents, ref startSq, ref endSq);
            if (winner.HasValue)
            {
                currentGameStatus = GameStatus.Win;
            }

            // The full-grid test runs after the win test. A winning last move that fills the grid
            // therefore leaves the status as Draw with winner still set. Draw and the presence
            // code check winner first, so it still counts as a win there.
            fullGrid = TictactoeFunctions.IsGridFull(gridContents);
            if (fullGrid)
            {
                currentGameStatus = GameStatus.Draw;
            }
        }
        #endregion

        #region Handle Input
        public override void HandleInput(InputState input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            // once the game is over player one handles the menu
            if (winner.HasValue || currentGameStatus == GameStatus.Draw || currentGameStatus == GameStatus.Win)
            {
                currentTurn = TictactoeFunctions.ThePlayer.PlayerOne;
            }

            // On the computer's turn neither branch runs, so no pad input, pause included, is read
            // until Update has made the computer's move.
            if (currentTurn == TictactoeFunctions.ThePlayer.PlayerOne)
            {
                HandlePlayerInput(input, ControllingPlayer.Value);
            }
            else if (currentTurn == TictactoeFunctions.ThePlayer.PlayerTwo && secondPlayer == SecondPlayer.Human)
            {
                HandlePlayerInput(input, playerTwoIndex.Value);
            }

            // Checking again here judges a move made in this call without waiting for the check in
            // Update.
            CheckStatus();
        }

        private bool HandlePlayerInput(InputState input, PlayerIndex playerIndex)
        {
            // Pause and disconnect checks use only the pad of the player passed in.
            GamePadState gamePadState = input.CurrentGamePadStates[(int)playerIndex];

            // the game pauses if the gamepad was unplugged
            bool gamePadDisconnected = !gamePadState.IsConnected && input.GamePadWasConnected[(int)playerIndex];

            PlayerIndex pressingPlayer;

            if (!currentGameStatus.HasValue)
            {
                // Opening the pause menu ends this call with false before any move is read.
                // HandleInput ignores the returned value.
                if (input.IsPauseGame(playerIndex) || gamePadDisconnected)
                {
                    ScreenManager.AddScreen(new TicTacToePauseMenuScreen(), playerIndex);
                    return false;
                }

                string playerMarker;
                TictactoeFunctions.ThePlayer nextPlayer;

                // Player one places PlayerMarker, and a human player two places ComputerMarker,
                // the same marker the computer uses.
                if (currentTurn == TictactoeFunctions.ThePlayer.PlayerOne)
                {
                    playerMarker = Parameters.PlayerMarker;
                    nextPlayer = TictactoeFunctions.ThePlayer.PlayerTwo;
                }
                else
                {
                    playerMarker = Parameters.ComputerMarker;
                    nextPlayer = TictactoeFunctions.ThePlayer.PlayerOne;
                }

                PlayerUpdates(input, playerIndex, playerMarker, currentTurn, nextPlayer);
            }
            else
            {
                // new game
                if (input.IsNewButtonPress(Buttons.A, playerIndex, out pressingPlayer) ||
                    input.IsNewButtonPress(Buttons.A, playerTwoIndex, out pressingPlayer))
                {
                    // After a decided game either pad may answer. The new screen gets no network
                    // session and the starter of this game, so the next game begins with the other
                    // player.
                    LoadingScreen.Load(ScreenManager, true, ControllingPlayer, LanguageText.Loading,
                        new GameScreen[] { new TicTacToeGameScreen(numPlayers, playerTwoIndex, null, whoStartedFirstLastGame) });
                }

                // back to the menus
                if (input.IsNewButtonPress(Buttons.B, playerIndex, out pressingPlayer) ||
                    input.IsNewButtonPress(Buttons.B, playerTwoIndex, out pressingPlayer))
                {
                    // The menu screens are loaded as a full stack in this order, with no
                    // controlling player.
                    LoadingScreen.Load(ScreenManager, false, null, LanguageText.Loading,
                        new GameScreen[] { new BackgroundScreen(), new MainMenuScreen(), new ChooseGameMenuScreen(), new TicTacToeMenuScreen() });
                }
            }

            return true;
        }

        private void PlayerUpdates(InputState input, PlayerIndex? playerIndex, string playerMarker,
            TictactoeFunctions.ThePlayer currentPlayer, TictactoeFunctions.ThePlayer nextPlayer)
        {
            // Once the grid is full, no selector move or placement is accepted.
            if (fullGrid)
            {
                return;
            }

            PlayerIndex pressingPlayer;

            // Callers pass currentTurn as currentPlayer, so the selector moves for whoever's turn
            // it is.
            if (currentTurn == currentPlayer)
            {
                // move the selector, wrapping around the edges of the grid
                if (input.IsNewButtonPress(Buttons.LeftThumbstickLeft, playerIndex, out pressingPlayer) ||
                    input.IsNewButtonPress(Buttons.DPadLeft, playerIndex, out pressingPlayer))
                {
                    // Example: at column 0, pressing left wraps to column 2. The other three
                    // directions wrap the same way.
                    if (column != 0)
                        column--;
                    else
                        column = 2;
                }

                if (input.IsNewButtonPress(Buttons.LeftThumbstickRight, playerIndex, out pressingPlayer) ||
                    input.IsNewButtonPress(Buttons.DPadRight, playerIndex, out pressingPlayer))
                {
                    if (column != 2)
                        column++;
                    else
                        column = 0;
                }

                if (input.IsNewButtonPress(Buttons.LeftThumbstickUp, playerIndex, out pressingPlayer) ||
                    input.IsNewButtonPress(Buttons.DPadUp, playerIndex, out pressingPlayer))
                {
                    if (row != 0)
                        row--;
                    else
                        row = 2;
                }

                if (input.IsNewButtonPress(Buttons.LeftThumbstickDown, playerIndex, out pressingPlayer) ||
                    input.IsNewButtonPress(Buttons.DPadDown, playerIndex, out pressingPlayer))
                {
                    if (row != 2)
                        row++;
                    else
                        row = 0;
                }
            }

            // Recomputed on every call, so the selector colour follows the cell under it even when
            // no direction was pressed.
            gridIndex = column + row * 3;

            // a taken square can't be chosen
            if (gridContents[gridIndex] != null)
            {
                // A red selector marks a taken cell, and returning here stops A from overwriting
                // it.
                gridSelectorColor = Color.Red;
                return;
            }

            gridSelectorColor = Color.Green;

            if (input.IsNewButtonPress(Buttons.A, playerIndex, out pressingPlayer))
            {
                gridContents[gridIndex] = playerMarker;

                // GetGridRectangle gives the cell relative to the grid's top-left corner, which
                // lies half the grid texture's size left of and above the safe-area center.
                // Example: center (640, 360) and a 300 by 300 grid give (490, 210), so a 100 by
                // 100 cell at (100, 0) triggers particles at (640, 260).
                Rectangle square = TictactoeFunctions.GetGridRectangle(row, column);
                Rectangle safeArea = ScreenManager.GraphicsDevice.Viewport.TitleSafeArea;
                int gridLeft = safeArea.Center.X - grid.Width / 2;
                int gridTop = ScreenManager.GraphicsDevice.Viewport.TitleSafeArea.Center.Y - grid.Height / 2;

                // The emitter's size matches the cell, so particles spread over the whole square.
                rectEmitter.Width = square.Width;
                rectEmitter.Height = square.Height;
                rectEmitter.Trigger(new Vector2(square.X + gridLeft + square.Width / 2,
                    square.Y + gridTop + square.Height / 2));

                // Handing over the turn makes the next HandleInput read the other pad or, against
                // the computer, makes Update play the reply.
                currentTurn = nextPlayer;
            }
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.White, 0f, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            spriteBatch.Begin();

            spriteBatch.Draw(background, Vector2.Zero, Color.White);

            // DrawGrid receives the selector position and colour, the cells with each marker's
            // colour, and the line texture with startSq, endSq and winner.
            TictactoeFunctions.DrawGrid(primitiveLine, ScreenManager.GraphicsDevice.SafeArea(), spriteBatch,
                veryLargeGameFont, grid, row, column, gridSelectorColor, gridContents,
                Parameters.PlayerMarker, Parameters.ComputerMarker, playerColor, computerColor,
                line, startSq, endSq, winner);

            var centerBottom = ScreenManager.GraphicsDevice.SafeAreaCenterBottom();

            if (!currentGameStatus.HasValue)
            {
                // whose turn it is
                if (currentTurn == TictactoeFunctions.ThePlayer.PlayerOne)
                {
                    // The signed-in gamertag is used when there is one; otherwise the localized
                    // player name is used.
                    string turnText;
                    if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                    {
                        turnText = Gamer.SignedInGamers[ControllingPlayer.Value].Gamertag + "'s " + LanguageText.Turn;
                    }
                    else
                    {
                        turnText = LanguageText.PlayerOne + "'s " + LanguageText.Turn;
                    }

                    // Turn text starts at half the bottom-center X and is raised by the height of
                    // a reference turn string in the same font.
                    spriteBatch.DrawString(largeGameFont, turnText,
                        new Vector2(centerBottom.X / 2f,
                            centerBottom.Y - largeGameFont.MeasureString(LanguageText.PlayerOne + "'s " + LanguageText.Turn).Y),
                        Color.Navy);
                }

                if (currentTurn == TictactoeFunctions.ThePlayer.PlayerTwo)
                {
                    if (secondPlayer == SecondPlayer.Human)
                    {
                        string turnText;
                        if (Gamer.SignedInGamers[playerTwoIndex.Value] != null)
                        {
                            turnText = Gamer.SignedInGamers[playerTwoIndex.Value].Gamertag + "'s " + LanguageText.Turn;
                        }
                        else
                        {
                            turnText = LanguageText.PlayerTwo + "'s " + LanguageText.Turn;
                        }

                        spriteBatch.DrawString(largeGameFont, turnText,
                            new Vector2(centerBottom.X / 2f,
                                centerBottom.Y - largeGameFont.MeasureString(LanguageText.PlayerOne + "'s " + LanguageText.Turn).Y),
                            Color.Navy);
                    }
                    else if (secondPlayer == SecondPlayer.Computer)
                    {
                        string turnText = LanguageText.Computer + "'s " + LanguageText.Turn;

                        spriteBatch.DrawString(largeGameFont, turnText,
                            new Vector2(centerBottom.X / 2f,
                                centerBottom.Y - largeGameFont.MeasureString(turnText).Y),
                            Color.Navy);
                    }
                }
            }
            else
            {
                // result of the game
                if (winner == TictactoeFunctions.ThePlayer.PlayerOne)
                {
                    // Result text is moved left of the bottom center by a quarter of its width and
                    // raised by its own height.
                    string wonText;
                    if (Gamer.SignedInGamers[ControllingPlayer.Value] != null)
                    {
                        wonText = Gamer.SignedInGamers[ControllingPlayer.Value].Gamertag + " " + LanguageText.Won;
                    }
                    else
                    {
                        wonText = LanguageText.PlayerOne + " " + LanguageText.Won;
                    }

                    spriteBatch.DrawString(largeGameFont, wonText,
                        new Vector2(centerBottom.X - largeGameFont.MeasureString(wonText).X / 4f,
                            centerBottom.Y - largeGameFont.MeasureString(wonText).Y),
                        Color.Navy);
                }
                else if (winner == TictactoeFunctions.ThePlayer.PlayerTwo)
                {
                    if (secondPlayer == SecondPlayer.Human)
                    {
                        string wonText;
                        if (Gamer.SignedInGamers[playerTwoIndex.Value] != null)
                        {
                            wonText = Gamer.SignedInGamers[playerTwoIndex.Value].Gamertag + " " + LanguageText.Won;
                        }
                        else
                        {
                            wonText = LanguageText.PlayerTwo + " " + LanguageText.Won;
                        }

                        spriteBatch.DrawString(largeGameFont, wonText,
                            new Vector2(centerBottom.X - largeGameFont.MeasureString(wonText).X / 4f,
                                centerBottom.Y - largeGameFont.MeasureString(wonText).Y),
                            Color.Navy);
                    }
                    else if (secondPlayer == SecondPlayer.Computer)
                    {
                        string wonText = LanguageText.Computer + " " + LanguageText.Won;

                        spriteBatch.DrawString(largeGameFont, wonText,
                            new Vector2(centerBottom.X - largeGameFont.MeasureString(wonText).X / 4f,
                                centerBottom.Y - largeGameFont.MeasureString(wonText).Y),
                            Color.Navy);
                    }
                }
                else
                {
                    // Reached when winner is null, which, with a status set, means a draw.
                    spriteBatch.DrawString(largeGameFont, LanguageText.Draw,
                        new Vector2(centerBottom.X - largeGameFont.MeasureString(LanguageText.Draw).X / 4f,
                            centerBottom.Y - largeGameFont.MeasureString(LanguageText.Draw).Y),
                        Color.Navy);
                }

                // new game and exit buttons
                Vector2 buttonPosition = new Vector2(
                    ScreenManager.GraphicsDevice.SafeAreaTopRight().X - ScreenManager.SmallA.Width * 2f,
                    centerBottom.Y - ScreenManager.SmallA.Height * 2.2f);

                // The A button sits two button widths left of the safe area's right edge and 2.2
                // button heights above the bottom center. The B button goes 1.1 heights below it.
                ButtonHelper.Draw(ScreenManager.SmallA, LanguageText.NewGame, spriteBatch,
                    ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left,
                    buttonPosition, mediumGameFont, Color.Black);

                buttonPosition = new Vector2(buttonPosition.X, buttonPosition.Y + ScreenManager.SmallA.Height * 1.1f);

                ButtonHelper.Draw(ScreenManager.SmallB, LanguageText.Exit, spriteBatch,
                    ButtonHelper.TextAlignment.Middle, ButtonHelper.TextPosition.Left,
                    buttonPosition, mediumGameFont, Color.Black);
            }

            spriteBatch.End();

            // Particles are rendered after the batch ends, with additive blending, so they draw on
            // top of the grid and the text.
            pointRenderer.RenderEmitter(rectEmitter);

            // While the screen is still transitioning, the back buffer is faded by the complement
            // of TransitionAlpha.
            if (TransitionPosition > 0f)
            {
                ScreenManager.FadeBackBufferToBlack(255 - TransitionAlpha);
            }
        }
        #endregion

        #region Nested types
        /// <summary>
        /// Set only after the game ends; a null currentGameStatus stands for a game in progress.
        /// </summary>
        private enum GameStatus
        {
            Draw = 0,
            Win = 1,
        }

        /// <summary>
        /// Computer unless the constructor is told there are two players.
        /// </summary>
        private enum SecondPlayer
        {
            Human = 0,
            Computer = 1,
        }
        #endregion
    }
}
