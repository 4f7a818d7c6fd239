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
            int minutes = (int)time / 60;
			int secondsInt = (int)time % 60;
			return minutes.ToString() + ":" + secondsInt.ToString().PadLeft(2, '0');
		}
		public static int DisplaySInt(float time)
		{
			return (int)time % 60;
		}
	}
}
