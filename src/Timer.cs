 namespace Puzzlez
{
    /// <summary>
    /// used to create an amount of time in the form of a timer for the purpose of drawing a clock of 
    /// some sort to the screen
    /// </summary>
	public class Timer
	{
		/// <summary>
		/// gets or sets the current timer value (seconds)
		/// </summary>
		public float CurrentTimerValue {
			get { return currentTimerValue; }
			set { currentTimerValue = value; }
		}
			
        /// <summary>
        /// Gets a string representing the current value of CurrentTimerValue in Minutes and Seconds.
        /// </summary>
        public string CurrentTimerValueInMinutes
		{
			get { return TimeConversion.DisplayMS(currentTimerValue); }
		}
			
	    #region Fields

        //current timer value (in seconds)
        private float currentTimerValue;
		
		#endregion
		
		#region Constructors
		
        /// <summary>
        /// creates a new timer with a specified initial value
        /// </summary>
        /// <param name="initialValue">the initial timer value in seconds</param>
		public Timer(float initialValue)
		{
			currentTimerValue = initialValue;
		}
			
        /// <summary>
        /// create a new timer
        /// </summary>
		public Timer()
		{
			currentTimerValue = 0;
		}
		
		#endregion
		
		#region Public Methods

        /// <summary>
        /// update the timer by a certain ammount and specify whether you're incrementing or decrementing
        /// the timer.
        /// </summary>
        /// <param name="amount">the amount the timer will be updated by</param>
        /// <param name="add">true if incrementing, false if decrementing</param>
        public void Update(float amount, bool add)
		{
			if (add)
			{
                CurrentTimerValue += amount;
			}
			else
			{
				CurrentTimerValue -= amount;
			}
		}
		
		#endregion
		
	}
}
