using Microsoft.Xna.Framework;

namespace Puzzlez
{
    /// <summary>
    /// A GameComponent that is capable of displaying messages.
    /// </summary>
    interface IMessageDisplay : IDrawable, IUpdateable
    {
        /// <summary>
        /// Shows a message to the user.
        /// </summary>
        /// <param name="message">The message to be shown to the user.</param>
        /// <param name="parameters">Any string formatting parameters.</param>
        void ShowMessage( string message, params object[] parameters );
    }
}
