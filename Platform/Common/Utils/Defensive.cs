using System;
using System.Windows;

namespace Lorvalor.Platform.Common.Utils
{
    /// <summary>
    /// Checks that guard against calls from the wrong place.
    /// </summary>
    public static class Defensive
    {
        /// <summary>
        /// Throws unless called on the application's main (UI) thread.
        /// </summary>
        public static void VerifyMainThread()
        {
            var application = Application.Current;
            if (application != null && !application.Dispatcher.CheckAccess())
            {
                throw new InvalidOperationException("Volano mimo hlavni vlakno aplikace.");
            }
        }
    }
}
