/*
 * Draws a tic-tac-toe board and finds its winner from a cell array read row by row, so indices 0
 * to 8 run left to right, top to bottom. DrawGrid centers the grid texture in the title-safe area,
 * writes a symbol in each cell holding the player or computer marker, outlines one chosen cell,
 * and, when a winner is passed, draws a rotated line texture over the winning cells. GameStatus
 * and CheckGameStatus report the winning line's first and last cells through ref parameters, which
 * the caller then hands to DrawGrid as startSq and endSq. Cells are 147 pixels square with a
 * 4-pixel gap between them.
 */
namespace Puzzlez {
    using System;
    using System.Collections.Generic;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Puzzlez.Localizations;

    public class TictactoeFunctions {
        public enum ThePlayer {
            PlayerOne,
            PlayerTwo,
        }

        /// <summary>
        /// Draws the grid, marks, selection box and win line in one pass into a SpriteBatch the
        /// caller has already begun; row and column pick the outlined cell, while startSq and endSq
        /// only matter when winner is non-null.
        /// </summary>
        public static void DrawGrid(
            PrimitiveLine primitiveLine,
            Rectangle safeScreenRect,
            SpriteBatch spriteBatch,
            SpriteFont spriteFont,
            Texture2D grid,
            int row,
            int column,
            Color boxColor,
            string[] gridContents,
            string playerSymbol,
            string computerSymbol,
            Color playerColor,
            Color computerColor,
            Texture2D line,
            int startSq,
            int endSq,
            ThePlayer? winner) {
            primitiveLine.Colour = Color.Black;
            primitiveLine.Thickness = 10;
            int yOffset = 0;
            int xOffset = 0;
            float scale = 1.0f;
            {
                // Top-left corner of the centered grid, used to shift the selection box onto the
                // texture; for example, a safe-area center X of 640 and a grid 453 wide gives 640
                // - 226 = 414.
                xOffset = (int)(safeScreenRect.Center.X - (grid.Width / 2) * scale);
                yOffset = (int)(safeScreenRect.Center.Y - (grid.Height / 2) * scale);
            }
            // The origin is the texture's center and the position is the safe-area center, so at
            // scale 1 the top-left lands on the same xOffset and yOffset computed above.
            spriteBatch.Draw(grid,
                            new Vector2(safeScreenRect.Center.X,
                                        safeScreenRect.Center.Y),
                            new Rectangle(
                                0,
                                0,
                                grid.Width,
                                grid.Height),
                            Color.White,
                            0,
                            new Vector2(grid.Width / 2,
                                        grid.Height / 2),
                            scale,
                            SpriteEffects.None,
                            1.0f);
            // The rectangle is relative to the grid's top-left and gets the offsets added when its
            // corners are built.
            Rectangle r = GetGridRectangle(row, column);

            // Cells holding anything other than the two markers, including null, draw nothing.
            for (int i = 0; i < gridContents.Length; i++) {
                string contents = gridContents[i];
                Vector2 position = CalculateGridPosition(i, grid);
                if (contents == Parameters.PlayerMarker) {
                    spriteBatch.DrawString(
                        spriteFont,
                        playerSymbol,
                        position,
                        playerColor);
                }

                if (contents == Parameters.ComputerMarker) {
                    spriteBatch.DrawString(
                        spriteFont,
                        computerSymbol,
                        position,
                        computerColor);
                }
            }

            primitiveLine.Colour = boxColor;
            // Five points, with the last repeating the first, so the outline closes into a full
            // rectangle.
            primitiveLine.AddVector(new Vector2(r.X + xOffset, r.Y + yOffset));
            primitiveLine.AddVector(new Vector2(r.X + r.Width + xOffset, r.Y + yOffset));
            primitiveLine.AddVector(new Vector2(r.X + r.Width + xOffset, r.Y + r.Height + yOffset));
            primitiveLine.AddVector(new Vector2(r.X + xOffset, r.Y + r.Height + yOffset));
            primitiveLine.AddVector(new Vector2(r.X + xOffset, r.Y + yOffset));
            // The points are already in screen coordinates, so the line itself is placed at the
            // origin.
            primitiveLine.Position = new Vector2();
            primitiveLine.Render(spriteBatch);
            // Clearing the points keeps the next frame from appending a second outline to this
            // one.
            primitiveLine.ClearVectors();
            if (winner != null) {
                Vector2 start = CalculateGridPosition(startSq, grid);
                Vector2 end = CalculateGridPosition(endSq, grid);
                float rotation = 0;
                // The rotation comes from the pair of end cells: 0 to 8 is the falling diagonal
                // (45), 0 to 6 and the columns starting at 1 or 2 are vertical (90), 2 to 6 is the
                // rising diagonal (135), and every row, including 0 to 2, stays horizontal (0).
                if (startSq == 0) {
                    if (endSq == 8) {
                        rotation = 45;
                    }
                    if (endSq == 6) {
                        rotation = 90;
                    }
                } else if (startSq == 1 || startSq == 2) {
                    if (endSq == 6) {
                        rotation = 135;
                    } else {
                        rotation = 90;
                    }
                } else {
                    rotation = 0;
                }
                // The start point is nudged by fractions of the font's "X" size so the line begins
                // near the symbol rather than at its drawing corner.
                if (rotation == 90) {
                    start.X = start.X + spriteFont.MeasureString("X").X / 2;
                } else if (rotation == 45) {
                    start.Y = start.Y + spriteFont.MeasureString("X").Y / 4;
                } else if (rotation == 0) {
                    start.X = start.X - spriteFont.MeasureString("X").X / 2;
                    start.Y = start.Y + spriteFont.MeasureString("X").Y / 2;
                } else if (rotation == 135) {
                    start.X = start.X + spriteFont.MeasureString("X").X;
                    start.Y = start.Y + spriteFont.MeasureString("X").Y / 4;
                }
                Color lineColor = Color.Red;
                // The initial red is always replaced, because any non-null winner other than
                // PlayerOne takes the computer color.
                if (winner == ThePlayer.PlayerOne) {
                    lineColor = playerColor;
                } else {
                    lineColor = computerColor;
                }
                // SpriteBatch expects radians; with the origin at zero, the line texture turns
                // about its top-left at the start point.
                rotation = MathHelper.ToRadians(rotation);
                spriteBatch.Draw(line, start, new Rectangle(0, 0, line.Width, line.Height), lineColor, rotation, Vector2.Zero, 1, SpriteEffects.None, 1);
            }
        }

        /// <summary>
        /// Maps a cell index to its row (index / 3) and column (index % 3); an index outside 0 to 8
        /// falls back to row 0, column 0. For index 5 it uses row 1, column 2, so GetGridVector
        /// gives (449, 298), which is then moved right by two thirds of the grid width and up by a
        /// tenth of its height.
        /// </summary>
        private static Vector2 CalculateGridPosition(int index, Texture2D grid) {
            int row = 0;
            int column = 0;
            if (index == 0) {
                row = 0;
                column = 0;
            }
            if (index == 1) {
                row = 0;
                column = 1;
            }
            if (index == 2) {
                row = 0;
                column = 2;
            }
            if (index == 3) {
                row = 1;
                column = 0;
            }
            if (index == 4) {
                row = 1;
                column = 1;
            }
            if (index == 5) {
                row = 1;
                column = 2;
            }
            if (index == 6) {
                row = 2;
                column = 0;
            }
            if (index == 7) {
                row = 2;
                column = 1;
            }
            if (index == 8) {
                row = 2;
                column = 2;
            }
            Vector2 position = GetGridVector(row, column);
            position.X = position.X + ((grid.Width / 3) * 2);
            position.Y = position.Y - (grid.Height / 10);
            return position;
        }

        /// <summary>
        /// Returns the far corner of a cell relative to the grid: (147 + 4) times the column, plus
        /// 147. For example, row 0, column 0 gives (147, 147), and row 2, column 2 gives (449,
        /// 449).
        /// </summary>
        public static Vector2 GetGridVector(
            int row,
            int column) {
            int squareWidth = 147;
            int squareHeight = 147;
            int amountBuffer = 4;
            return new Vector2(
                squareWidth * column + ((amountBuffer * column)) + squareWidth,
                squareHeight * row + (amountBuffer * row) + squareHeight);
        }

        /// <summary>
        /// Returns a cell's box with its top-left at 151 times the column and row. For example, row
        /// 1, column 2 gives (302, 151) with size 147 by 147.
        /// </summary>
        public static Rectangle GetGridRectangle(
            int row,
            int column) {
            int squareWidth = 147;
            int squareHeight = 147;
            int amountBuffer = 4;
            return new Rectangle(
                (squareWidth + amountBuffer) * column,
                (squareHeight + amountBuffer) * row,
                squareWidth,
                squareHeight);
        }

        /// <summary>
        /// Sorts the filled cells into the two markers' index lists. The player is checked first,
        /// so if both markers somehow have a line, the player's is reported. The method returns an
        /// empty string when neither has one, and in that case startSq and endSq keep whatever
        /// values they had.
        /// </summary>
        public static string GameStatus(string[] gridContents, ref int startSq, ref int endSq) {
            List<int> playerSquares = new List<int>();
            List<int> computerSquares = new List<int>();
            for (int i = 0; i < gridContents.Length; i++) {
                if (gridContents[i] == Parameters.PlayerMarker) {
                    playerSquares.Add(i);
                }

                if (gridContents[i] == Parameters.ComputerMarker) {
                    computerSquares.Add(i);
                }
            }

            string result = CheckForLine(ref startSq, ref endSq, playerSquares, Parameters.PlayerMarker);
            if (result == string.Empty) {
                result = CheckForLine(ref startSq, ref endSq, computerSquares, Parameters.ComputerMarker);
            }

            return result;
        }

        /// <summary>
        /// Tests the eight lines in order: rows, then columns, then the two diagonals. The first
        /// full line sets startSq and endSq to its lowest and highest index; for example, cells {2,
        /// 4, 6} give 2 and 6.
        /// </summary>
        private static string CheckForLine(ref int startSq, ref int endSq, List<int> playerSquares, string playerMarker) {
            if (
                playerSquares.Contains(0) &&
                playerSquares.Contains(1) &&
                playerSquares.Contains(2)) {
                startSq = 0;
                endSq = 2;
                return playerMarker;
            }

            if (
                playerSquares.Contains(3) &&
                playerSquares.Contains(4) &&
                playerSquares.Contains(5)) {
                startSq = 3;
                endSq = 5;
                return playerMarker;
            }

            if (
                playerSquares.Contains(6) &&
                playerSquares.Contains(7) &&
                playerSquares.Contains(8)) {
                startSq = 6;
                endSq = 8;
                return playerMarker;
            }

            if (
                playerSquares.Contains(0) &&
                playerSquares.Contains(3) &&
                playerSquares.Contains(6)) {
                startSq = 0;
                endSq = 6;
                return playerMarker;
            }

            if (
                playerSquares.Contains(1) &&
                playerSquares.Contains(4) &&
                playerSquares.Contains(7)) {
                startSq = 1;
                endSq = 7;
                return playerMarker;
            }

            if (
                playerSquares.Contains(2) &&
                playerSquares.Contains(5) &&
                playerSquares.Contains(8)) {
                startSq = 2;
                endSq = 8;
                return playerMarker;
            }

            if (
                playerSquares.Contains(0) &&
                playerSquares.Contains(4) &&
                playerSquares.Contains(8)) {
                startSq = 0;
                endSq = 8;
                return playerMarker;
            }

            if (
                playerSquares.Contains(2) &&
                playerSquares.Contains(4) &&
                playerSquares.Contains(6)) {
                startSq = 2;
                endSq = 6;
                return playerMarker;
            }

            return string.Empty;
        }

        /// <summary>
        /// GameStatus may run twice here, and the second call repeats the same scan, so the ref
        /// values end up from the line that decided the result. The method returns null when
        /// neither marker has a full line.
        /// </summary>
        public static ThePlayer? CheckGameStatus(string[] gridContents, ref int startSq, ref int endSq) {
            if (GameStatus(gridContents, ref startSq, ref endSq) == Parameters.PlayerMarker) {
                return ThePlayer.PlayerOne;
            }

            if (GameStatus(gridContents, ref startSq, ref endSq) == Parameters.ComputerMarker) {
                return ThePlayer.PlayerTwo;
            }
            return null;
        }

        /// <summary>
        /// A grid counts as full when no cell is null, whatever the cells hold; an empty array is
        /// also reported as full.
        /// </summary>
        public static bool IsGridFull(string[] gridContents) {
            bool res = true;
            for (int i = 0; i < gridContents.Length; i++) {
                if (gridContents[i] == null) {
                    res = false;
                }
            }
            return res;
        }
    }
}
