/*
 * Checks TictactoeFunctions.CheckGameStatus and IsGridFull on fixed nine-cell grids, and the
 * square TictactoeAI.AIFunctions.ComputerMove fills with the O marker. Grids are written row by
 * row as nine characters, '.' for an empty cell, so index 0 is top left and index 8 bottom right.
 */
using Puzzlez;
using Xunit;

namespace Puzzlez.Tests
{
    public class TicTacToeRulesTests
    {
        static string[] Grid(string cells)
        {
            string[] grid = new string[9];
            for (int i = 0; i < 9; i++)
                grid[i] = cells[i] == '.' ? null : cells[i].ToString();
            return grid;
        }

        [Theory]
        [InlineData("XXX......", 0, 2)]
        [InlineData("...XXX...", 3, 5)]
        [InlineData("......XXX", 6, 8)]
        [InlineData("X..X..X..", 0, 6)]
        [InlineData(".X..X..X.", 1, 7)]
        [InlineData("..X..X..X", 2, 8)]
        [InlineData("X...X...X", 0, 8)]
        [InlineData("..X.X.X..", 2, 6)]
        public void EachLineOfThreeWinsAndIsReported(string cells, int start, int end)
        {
            int startSq = -1, endSq = -1;

            // X lines count for PlayerOne, and the reported start and end are the line's two ends,
            // for example 2 and 6 on the diagonal "..X.X.X..".
            Assert.Equal(TictactoeFunctions.ThePlayer.PlayerOne, TictactoeFunctions.CheckGameStatus(Grid(cells), ref startSq, ref endSq));
            Assert.Equal(start, startSq);
            Assert.Equal(end, endSq);
            // The same line in O is reported for PlayerTwo.
            Assert.Equal(TictactoeFunctions.ThePlayer.PlayerTwo, TictactoeFunctions.CheckGameStatus(Grid(cells.Replace('X', 'O')), ref startSq, ref endSq));
        }

        [Fact]
        public void FullGridWithNoLineIsADraw()
        {
            int startSq = -1, endSq = -1;
            // Rows XOX, XOO and OXX: no line of three, and every cell is taken.
            string[] grid = Grid("XOXXOOOXX");

            Assert.Null(TictactoeFunctions.CheckGameStatus(grid, ref startSq, ref endSq));
            Assert.True(TictactoeFunctions.IsGridFull(grid));
            Assert.False(TictactoeFunctions.IsGridFull(Grid("XOXXOOOX.")));
        }

        [Fact]
        public void ComputerTakesItsWinOverABlock()
        {
            // O can win at 2 or block the X row at 5; it takes the win and leaves 5 empty.
            string[] grid = Grid("OO.XX....");

            TictactoeAI.AIFunctions.ComputerMove(ref grid);

            Assert.Equal("O", grid[2]);
            Assert.Null(grid[5]);
        }

        [Fact]
        public void ComputerBlocksWhenItCannotWin()
        {
            string[] grid = Grid("O..XX....");

            TictactoeAI.AIFunctions.ComputerMove(ref grid);

            Assert.Equal("O", grid[5]);
        }

        [Fact]
        public void ComputerWithTwoCornersTakesTheThirdThatLeavesTwoLinesOpen()
        {
            // With O on 0 and 2 and X on 1 and 3, square 8 opens both 2-5-8 and 0-4-8 for O.
            string[] grid = Grid("OXOX.....");

            TictactoeAI.AIFunctions.ComputerMove(ref grid);

            Assert.Equal("O", grid[8]);
        }
    }
}
