/*
 * One letter with a flag marking whether it has been used; the letter starts empty and the flag
 * false.
 */
namespace Puzzlez
{
    public class LetterList
    {
        private string letter = "";
        private bool isUsed = false;

        public string Letter
        {
            get { return letter; }
            set { letter = value; }
        }
        public bool IsUsed
        {
            get { return isUsed; }
            set { isUsed = value; }
        }
    }
}
