/*
 * Turns a networking exception into a localized message and shows it in a message box. A static
 * method picks the text before the base constructor runs. It tests exception types from most to
 * least specific and falls back to an unknown-error text.
 */
using System;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;
using Puzzlez.Localizations;

namespace Puzzlez
{
    /// <summary>
    /// Specialized message box for displaying networking errors.
    /// </summary>
    internal class NetworkErrorScreen : MessageBoxScreen
    {
        /// <summary>
        /// Constructor looks at the type of exception to generate a friendlier error message.
        /// </summary>
        /// <param name="exception"></param>
        public NetworkErrorScreen(Exception exception): base(GetErrorMessage(exception), false, DisplayButtons.OkCancel, false)
        {
        }

        static string GetErrorMessage(Exception exception)
        {
            // Write details to the debug log.
            System.Diagnostics.Trace.WriteLine("Network operation threw " + exception);

            // A privilege failure is reported with a separate text when the game runs in trial
            // mode.
            if (exception is GamerPrivilegeException)
            {
                if (Guide.IsTrialMode)
                    return LanguageText.ErrorTrialMode;
                else
                    return LanguageText.ErrorGamerPrivilege;
            }

            NetworkSessionJoinException joinError = exception as NetworkSessionJoinException;
            if (joinError != null)
            {
                // Join errors not listed here fall through to the more general checks below.
                switch (joinError.JoinError)
                {
                    case NetworkSessionJoinError.SessionFull:
                        return LanguageText.ErrorSessionFull;

                    case NetworkSessionJoinError.SessionNotFound:
                        return LanguageText.ErrorSessionNotFound;

                    case NetworkSessionJoinError.SessionNotJoinable:
                        return LanguageText.ErrorSessionNotJoinable;
                }
            }

            // This is tested before the general NetworkException case so that its specific text is
            // used.
            if (exception is NetworkNotAvailableException)
                return LanguageText.ErrorNetworkNotAvailable;

            if (exception is NetworkException)
                return LanguageText.ErrorNetwork;

            // A null exception also ends here, because every type test and the cast fail on null.
            return LanguageText.ErrorUnknown;
        }
    }
}
