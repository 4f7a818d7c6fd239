 namespace Puzzlez
{
	public class TimeConversion
	{
        /// <summary>
        /// take a time in seconds (hopefully game time) and convert it into a nice
        /// human readable minutes : seconds format.
        /// </summary>
        /// <param name="time">time in seconds</param>
        /// <returns>time in human readable form</returns>
		public static string DisplayMS(float time)
		{
			float milliseconds = time;
            int minutes = (int)milliseconds / 60;
			int secondsInt = (int)milliseconds % 60;
			return minutes.ToString() + ":" + secondsInt.ToString().PadLeft(2, '0');
		}
		public static int DisplaySInt(float time)
		{
			float millseconds = time;
            int seconds = (int)millseconds % 60;
			return seconds;
		}
	}
}
