namespace Puzzlez
{
    /// <summary>
    /// Enum describes the screen transition state.
    /// </summary>
    public enum ScreenState
    {
        /// <summary>
        /// Transitioning
        /// </summary>
        TransitionOn,
        /// <summary>
        /// Active
        /// </summary>
        Active,
        /// <summary>
        /// Transitioning Off
        /// </summary>
        TransitionOff,
        /// <summary>
        /// Not Visible
        /// </summary>
        Hidden,
    }
}
