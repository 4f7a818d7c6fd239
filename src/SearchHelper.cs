/*
 * Decides whether a word is in an ordered word list by repeatedly comparing it with the first and
 * middle entries of a shrinking range. CalcTime is a separate helper that subtracts two times.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Puzzlez
{
    public class SearchHelper
    {
        /// <summary>
        /// Searches the sorted dictionary for the word.
        /// </summary>
        public static bool WordExists(string theWord, ref List<string> theDictionary)
        {


           #region binary search algorithm variables and initializations


            // The list must be sorted in the order that string.CompareTo uses and must not be
            // empty, because index 0 is read on the first pass.
            int first = 0;
            // For five words, middle starts at 2 and last at 4.
            int middle = (theDictionary.Count - 1) / 2;
            int middleTemp = 0;
            int last = theDictionary.Count - 1;
           
            int calls = 0;

            DateTime startSearch = DateTime.Now;

            #endregion

            #region binary search algorithm
            while (true)
            {
            
                // The loop ends only by returning; once first passes middle the range is empty and
                // the word is reported absent.
                calls++;
                // check to see if the first is > than exit

                // this case exits the first element of the sub list 
                // contains all elements less than it
                if (first > middle)
                    return false;                

                // search value greater than first element and less then middle element
                if (theWord.CompareTo(theDictionary[first]) > 0 && theWord.CompareTo(theDictionary[middle]) < 0)
                {
                    // The word lies strictly between the first and middle entries, so the range
                    // narrows to that stretch.
                    last = middle;

                    // update the middle element to have the middle element of this sublist
                    middle = middleTemp + ((middle - middleTemp) / 2);

                    // update the first element to the start of this sublist
                    first = middleTemp;
                    
                }
                // did we find a match
                else if (theWord.CompareTo(theDictionary[first]) == 0 || theWord.CompareTo(theDictionary[middle]) == 0)
                {
                    // A match at either the first or the middle index ends the search.
                    return true;
                }
                // otherwise search the part after the middle element
                else
                {
                    // Otherwise the search continues after the old middle, up to last. Example
                    // with ant, bee, cat, dog, eel and "zoo": the range 0..2 fails, then 3..4
                    // fails, then first is 5 and middle is 4, so the result is false. A search for
                    // "dog" matches at first on the 3..4 pass.
                    middleTemp = middle + 1;

                    first = middleTemp;

                    middle = last;
                }
            }
          #endregion
        }


        /// <summary>
        /// gets the time elapsed between start and end
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public static TimeSpan CalcTime(DateTime startTime, DateTime endTime)
        {
            // The result is negative when endTime is earlier than startTime.
            return endTime - startTime;
        }



    }
}
