using System;

namespace Puzzlez
{
    /// <summary>
    /// Type of Character Behavior
    /// </summary>
    public enum BehaviorType
    {
        /// <summary>
        /// Linear.
        /// </summary>
        Linear,
        /// <summary>
        /// Steering.
        /// </summary>
        Steering
    }
}
