/*
 * Fixed texts that are not translated: the save container and file names, the two tic-tac-toe
 * marks, and where crash reports go.
 */
namespace Puzzlez.Localizations
{
    internal static class Parameters
    {
        internal const string SaveContainer = "Puzzlez";
        internal const string PuzzlezData = "PuzzlezData.xml";
        internal const string PuzzlezHighScores = "PuzzlezHighScores.xml";

        internal const string PlayerMarker = "X";
        internal const string ComputerMarker = "O";

        /// <summary>
        /// No address is known, so reports go to the developer by name.
        /// </summary>
        internal const string DeveloperEmail = "the developer";
    }
}
