namespace TictactoeAI
{
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Class that holds all the necessary methods to do a Tictactoe AI
    /// </summary>
    public class AIFunctions
    {
        /// <summary>
        /// Plays a winning move if there's one available
        /// </summary>
        /// <param name="checkIndicator">
        /// Holds the text the technique should look for so that a winning move is played
        /// </param>
        /// <param name="placeIndicator">
        /// Holds the text the technique should place so that a winning move is played
        /// </param>
        /// <param name="grid">
        /// The grid being passed by reference so that it can be modified if a winning
        /// move is available
        /// 
        /// Note: The grid of the game is only modified when a move is played.
        /// If there are no winning moves nothing is done, therefore the grid is 
        /// never corrupt.
        /// </param>
        public static bool PlayWinningMove(string checkIndicator, string placeIndicator, ref string[] grid)
        {
            string empty = null;

            if (grid[0] == checkIndicator
                && grid[1] == checkIndicator
                && grid[2] == empty)
            {
                grid[2] = placeIndicator;
                return true;
            }

            if (grid[1] == checkIndicator
                && grid[2] == checkIndicator
                && grid[0] == empty)
            {
                grid[0] = placeIndicator;
                return true;
            }

            if (grid[0] == checkIndicator
                && grid[2] == checkIndicator
                && grid[1] == empty)
            {
                grid[1] = placeIndicator;
                return true;
            }

            if (grid[3] == checkIndicator
                && grid[4] == checkIndicator
                && grid[5] == empty)
            {
                grid[5] = placeIndicator;
                return true;
            }

            if (grid[4] == checkIndicator
                && grid[5] == checkIndicator
                && grid[3] == empty)
            {
                grid[3] = placeIndicator;
                return true;
            }

            if (grid[3] == checkIndicator
                && grid[5] == checkIndicator
                && grid[4] == empty)
            {
                grid[4] = placeIndicator;
                return true;
            }

            if (grid[6] == checkIndicator
                && grid[7] == checkIndicator
                && grid[8] == empty)
            {
                grid[8] = placeIndicator;
                return true;
            }

            if (grid[7] == checkIndicator
                && grid[8] == checkIndicator 
                && grid[6] == empty)
            {
                grid[6] = placeIndicator;
                return true;
            }

            if (grid[6] == checkIndicator 
                && grid[8] == checkIndicator
                && grid[7] == empty)
            {
                grid[7] = placeIndicator;
                return true;
            }

            if (grid[0] == checkIndicator
                && grid[3] == checkIndicator 
                && grid[6] == empty)
            {
                grid[6] = placeIndicator;
                return true;
            }

            if (grid[3] == checkIndicator
                && grid[6] == checkIndicator
                && grid[0] == empty)
            {
                grid[0] = placeIndicator;
                return true;
            }

            if (grid[0] == checkIndicator
                && grid[6] == checkIndicator 
                && grid[3] == empty)
            {
                grid[3] = placeIndicator;
                return true;
            }

            if (grid[1] == checkIndicator
                && grid[4] == checkIndicator
                && grid[7] == empty)
            {
                grid[7] = placeIndicator;
                return true;
            }

            if (grid[4] == checkIndicator
                && grid[7] == checkIndicator 
                && grid[1] == empty)
            {
                grid[1] = placeIndicator;
                return true;
            }

            if (grid[1] == checkIndicator
                && grid[7] == checkIndicator
                && grid[4] == empty)
            {
                grid[4] = placeIndicator;
                return true;
            }

            if (grid[2] == checkIndicator
                && grid[5] == checkIndicator
                && grid[8] == empty)
            {
                grid[8] = placeIndicator;
                return true;
            }

            if (grid[5] == checkIndicator
                && grid[8] == checkIndicator
                && grid[2] == empty)
            {
                grid[2] = placeIndicator;
                return true;
            }

            if (grid[2] == checkIndicator 
                && grid[8] == checkIndicator
                && grid[5] == empty)
            {
                grid[5] = placeIndicator;
                return true;
            }

            if (grid[0] == checkIndicator
                && grid[4] == checkIndicator
                && grid[8] == empty)
            {
                grid[8] = placeIndicator;
                return true;
            }

            if (grid[4] == checkIndicator
                && grid[8] == checkIndicator
                && grid[0] == empty)
            {
                grid[0] = placeIndicator;
                return true;
            }

            if (grid[0] == checkIndicator
                && grid[8] == checkIndicator
                && grid[4] == empty)
            {
                grid[4] = placeIndicator;
                return true;
            }

            if (grid[2] == checkIndicator
                && grid[4] == checkIndicator
                && grid[6] == empty)
            {
                grid[6] = placeIndicator;
                return true;
            }

            if (grid[4] == checkIndicator
                && grid[6] == checkIndicator
                && grid[2] == empty)
            {
                grid[2] = placeIndicator;
                return true;
            }

            if (grid[2] == checkIndicator
                && grid[6] == checkIndicator
                && grid[4] == empty)
            {
                grid[4] = placeIndicator;
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// This plays a hotspot winning combination if there's one available.
        /// A hotspot winning combination is a mix of two sides such as (0,1,2) and (3,4,5) giving the 
        /// result (0,1,2,3,4,5).
        /// </summary>
        /// <param name="checkIndicator">
        /// Holds the text the technique should look for so that a winning combination move is played
        /// </param>
        /// <param name="placeIndicator">
        /// Holds the text the technique should place so that a winning combination move is played
        /// </param>
        /// <param name="grid">
        /// The grid being passed by reference so that it can be modified if a winning
        /// combination is available
        /// 
        /// Note: The grid of the game is only modified when a move is played.
        /// If there are no winning moves nothing is done, therefore the grid is 
        /// never corrupt.
        /// </param>
        public static bool PlayHotSpotCombination(
            string checkIndicator,
            string placeIndicator,
            ref string[] grid)
        {
            string empty = null;
            int index = 0;
            int score = 0;

            if (grid[0] == checkIndicator
                && grid[2] == checkIndicator)
            {
                if (grid[6] == empty)
                {
                    int checkScore = CheckHotSpotScore(1, 3, 4, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 6;
                    }
                }

                if (grid[8] == empty)
                {
                    int checkScore = CheckHotSpotScore(1, 4, 5, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 8;
                    }
                }
            }

            if (grid[6] == checkIndicator
                && grid[8] == checkIndicator)
            {
                if (grid[0] == empty)
                {
                    int checkScore = CheckHotSpotScore(3, 4, 7, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 0;
                    }
                }

                if (grid[2] == empty)
                {
                    int checkScore = CheckHotSpotScore(4, 5, 7, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 2;
                    }
                }
            }

            if (grid[0] == checkIndicator
                && grid[6] == checkIndicator)
            {
                if (grid[2] == empty)
                {
                    int checkScore = CheckHotSpotScore(1, 3, 4, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 2;
                    }
                }

                if (grid[8] == empty)
                {
                    int checkScore = CheckHotSpotScore(3, 4, 7, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 8;
                    }
                }
            }

            if (grid[2] == checkIndicator
                && grid[8] == checkIndicator)
            {
                if (grid[0] == empty)
                {
                    int checkScore = CheckHotSpotScore(1, 4, 5, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 0;
                    }
                }

                if (grid[6] == empty)
                {
                    int checkScore = CheckHotSpotScore(4, 5, 7, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 6;
                    }
                }
            }

            if (grid[0] == checkIndicator
                && grid[8] == checkIndicator)
            {
                if (grid[2] == empty)
                {
                    int checkScore = CheckHotSpotScore(1, 4, 5, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 2;
                    }
                }

                if (grid[6] == empty)
                {
                    int checkScore = CheckHotSpotScore(3, 4, 7, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 6;
                    }
                }
            }

            if (grid[2] == checkIndicator
                && grid[6] == checkIndicator)
            {
                if (grid[0] == empty)
                {
                    int checkScore = CheckHotSpotScore(1, 3, 4, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 0;
                    }
                }

                if (grid[8] == empty)
                {
                    int checkScore = CheckHotSpotScore(4, 5, 7, grid);

                    if (checkScore > 0
                        && checkScore > score)
                    {
                        score = checkScore;
                        index = 8;
                    }
                }
            }

            if (score > 0)
            {
                grid[index] = placeIndicator;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks the score of the Hotspot corners combination
        /// </summary>
        /// <param name="gridPos1">
        /// The first position of the technique
        /// </param>
        /// <param name="gridPos2">
        /// The second position of the technique
        /// </param>
        /// <param name="gridPos3">
        /// The third position of the technique
        /// </param>
        /// <param name="grid">
        /// The grid to check
        /// </param>
        /// <returns>
        /// Returns a number to determine the priority based on the available moves.
        /// </returns>
        public static int CheckHotSpotScore(int gridPos1, int gridPos2, int gridPos3, string[] grid)
        {
            int score = 0;
            string empty = null;

            if (grid[gridPos1] == empty)
            {
                score++;
            }

            if (grid[gridPos2] == empty)
            {
                score++;
            }

            if (grid[gridPos3] == empty)
            {
                score++;
            }

            return score;
        }

        /// <summary>
        /// Goes through all the corners and checks to see which is
        /// winnable for the AI.
        /// </summary>
        /// <param name="checkIndicator">
        /// Holds the text the technique should look for so that a winning corner move is played
        /// </param>
        /// <param name="placeIndicator">
        /// Holds the text the technique should place so that a winning corner move is played
        /// </param>
        /// <param name="grid">
        /// The array is passed by reference so that it can be modified if a winning corner move
        /// is available.
        ///
        /// The grid of the game is only modified when a move is played.
        /// </param>
        public static bool PlayCorners(string checkIndicator, string placeIndicator,
            ref string[] grid)
        {
            bool isPlayed = false;

            // Check the corners of the first diagonal
            isPlayed = CheckCorners(checkIndicator, placeIndicator, 0, 8, ref grid);

            if (isPlayed == true)
            {
                return true;
            }

            // Check the corners of the second diagonal
            isPlayed = CheckCorners(checkIndicator, placeIndicator, 2, 6, ref grid);

            if (isPlayed == true)
            {
                return true;
            }

            return isPlayed;
        }

        public static bool PlayHotSpot(string checkIndicator, string placeIndicator, ref string[] grid)
        {
            List<string> primary = new List<string>();
            List<string> secondary = new List<string>();
            List<string> tertiary = new List<string>();
            string hotSpot = "";
            bool isPossible = false;

            // Add primary hotspots
            primary.Add("0");
            primary.Add("2");
            primary.Add("6");
            primary.Add("8");

            // Add secondary hotspots
            secondary.Add("4");

            // Add tertiary hotspots
            tertiary.Add("1");
            tertiary.Add("3");
            tertiary.Add("5");
            tertiary.Add("7");

            // Play on any primary
            isPossible = CheckHotspot(primary, grid, ref hotSpot);

            if (isPossible == true)
            {
                grid[Convert.ToInt16(hotSpot)] = placeIndicator;
                return true;
            }

            // Play on any secondary
            isPossible = CheckHotspot(secondary, grid, ref hotSpot);

            if (isPossible == true)
            {
                grid[Convert.ToInt16(hotSpot)] = placeIndicator;
                return true;
            }

            // Play on any tertiary
            isPossible = CheckHotspot(tertiary, grid, ref hotSpot);

            if (isPossible == true)
            {
                grid[Convert.ToInt16(hotSpot)] = placeIndicator;
                return true;
            }

            return false;
        }

        public static int GetHotSpotIndex(string[] grid, string hotSpot)
        {
            for (int i = 0; i < grid.Length; i++)
            {
                if (grid[i] == hotSpot)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Check any 2 corners and sees if one is winnable for the AI.
        /// </summary>
        /// <param name="checkIndicator">
        /// Holds the text the technique should look for so that a winning corner move is played
        /// </param>
        /// <param name="placeIndicator">
        /// Holds the text the technique should place so that a winning corner move is played
        /// </param>
        /// <param name="firstCorner">
        /// Holds the position of the first corner
        /// </param>
        /// <param name="secondCorner">
        /// Holds the position of the second corner
        /// </param>
        /// <param name="grid">
        /// The array is passed by reference so that it can be modified if a winning corner move
        /// is available.
        ///
        /// The grid of the game is only modified when a move is played.
        /// </param>
        /// <returns>
        /// Returns true if the AI can win among the 2 corners provided or false if it can't.
        /// </returns>
        public static bool CheckCorners(string checkIndicator, string placeIndicator, int firstCorner,
            int secondCorner, ref string[] grid)
        {
            string empty = null;

            if (grid[firstCorner] == checkIndicator
                && grid[secondCorner] == empty)
            {
                grid[secondCorner] = placeIndicator;
                return true;
            }

            if (grid[secondCorner] == checkIndicator
                && grid[firstCorner] == empty)
            {
                grid[firstCorner] = placeIndicator;
                return true;
            }

            return false;
        }

        public static bool CheckHotspot(List<string> hotSpots, string[] grid, ref string hotSpot)
        {
            string empty = null;
            Random random = new System.Random();
            List<string> shuffledHotSpot = new List<string>();

            while (hotSpots.Count > 0)
            {
                int r = random.Next(hotSpots.Count);

                shuffledHotSpot.Add(hotSpots[r]);
                hotSpots.RemoveAt(r);
            }

            for (int i = 0; i < shuffledHotSpot.Count; i++)
            {
                if (grid[Convert.ToInt16(shuffledHotSpot[i])] == empty)
                {
                    hotSpot = shuffledHotSpot[i];
                    return true;
                }
            }

            return false;
        }

        public static void RandomMove(ref string[] grid)
        {
            Random r = new Random();
            int randomPos;
            bool possibleMove = false;

            while (possibleMove == false)
            {
                randomPos = r.Next(0, 9);

                if (grid[randomPos] == null)
                {
                    grid[randomPos] = Puzzlez.Localizations.Parameters.ComputerMarker;
                    possibleMove = true;
                }
            }
        }

        public static void ComputerMove(ref string[] grid)
        {
            bool succeeded = false;

            if (succeeded == false)
            { 
                succeeded = PlayWinningMove(
                    Puzzlez.Localizations.Parameters.ComputerMarker,
                    Puzzlez.Localizations.Parameters.ComputerMarker,
                    ref grid);
            }

            if (succeeded == false)
            {
                succeeded = PlayWinningMove(
                    Puzzlez.Localizations.Parameters.PlayerMarker,
                    Puzzlez.Localizations.Parameters.ComputerMarker,
                    ref grid);
            }

            if (succeeded == false)
            {
                succeeded = PlayHotSpotCombination(
                    Puzzlez.Localizations.Parameters.ComputerMarker,
                    Puzzlez.Localizations.Parameters.ComputerMarker,
                    ref grid);
            }

            if (succeeded == false)
            {
                succeeded = PlayCorners(Puzzlez.Localizations.Parameters.ComputerMarker,
                    Puzzlez.Localizations.Parameters.ComputerMarker,
                    ref grid);
            }

            if (succeeded == false)
            {
                succeeded = PlayHotSpot(Puzzlez.Localizations.Parameters.ComputerMarker,
                    Puzzlez.Localizations.Parameters.ComputerMarker,
                    ref grid);
            }

            // Else put the mark in a random position
            if (succeeded == false)
            {
                RandomMove(ref grid);
            }

        }
    }
}
