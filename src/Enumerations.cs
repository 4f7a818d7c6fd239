/*
 * Nested enum giving the three difficulty levels: Easy, Medium and Hard.
 */
using Puzzlez.Localizations;

namespace Puzzlez
{
    public class Enumerations
    {
        public enum DifficultySetting
        {
            Easy,
            Medium,
            Hard
        }
    }
}
