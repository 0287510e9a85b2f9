/*
 * Describes a place on a screen where content tasks are shown, joining a screen name and a target
 * name into a system name of the form screen.target. Static helpers turn a bare name into that
 * form and split a full name back into its parts, defaulting to display1 and primary.
 * ScreenTargetSet fills Tasks from settings, and WindowsController keys its windows by
 * SystemTargetName.
 */
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Configuration.Types.Settings;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Lorvalor.Platform.Modules.Controllers.Modern.Types
{
    /// <summary>
    /// Screen Targets are mapped from screen and configured content tasks
    /// </summary>
    internal class ScreenTarget
    {
        #region Private Data Members

        private readonly object _windowLock = new object();
        private Window _wrapWindow;

        #endregion

        #region Properties

        public List<ContentTaskSettings> Tasks { get; set; } = new List<ContentTaskSettings>();
        public ScreenInfo Screen { get; }
        /// <summary>
        /// The test is case-sensitive, so "display1.Primary" does not count as primary.
        /// </summary>
        public bool IsPrimary => (UserTargetName?.EndsWith(".primary") ?? false) || UserTargetName == "primary";
        public bool IsRunning { get; set; }
        public bool IsHidden => false;
        public string UserTargetName { get; }

        public string SystemTargetName
        {
            get
            {
                // The prefix test uses the screen name as given, but the fallback lowercases it.
                // For screen "Display2", user name "main" gives "display2.main", while
                // "Display2.main" is returned unchanged.
                if (UserTargetName.StartsWith(Screen.Name + "."))
                {
                    return UserTargetName;
                }
                return Screen.Name.ToLowerInvariant() + "." + UserTargetName;
            }
        }

        #endregion

        #region Constructors

        public ScreenTarget(string userTargetName, string screenName)
        {
            UserTargetName = userTargetName;
            Screen = new ScreenInfo(screenName);
        }

        /// <summary>
        /// The name is normalized first and then stored as the user name. "display2" becomes
        /// "display2.primary" on screen "display2", and "logo" becomes "display1.logo" on
        /// "display1".
        /// </summary>
        public ScreenTarget(string systemTargetName)
        {
            systemTargetName = GetSystemTargetName(systemTargetName);
            UserTargetName = systemTargetName;
            Screen = new ScreenInfo(ScreenNameFromTarget(systemTargetName));
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Any name that contains a dot is returned unchanged. Otherwise a name starting with
        /// "display" in any case is read as a screen and gets ".primary", so "DISPLAY3" gives
        /// "display3.primary". Any other name is read as a target on display1.
        /// </summary>
        public static string GetSystemTargetName(string userTargetName)
        {
            if (userTargetName == null) throw new ArgumentNullException(nameof(userTargetName));

            if (userTargetName.ToLowerInvariant().StartsWith(ScreenInfo.DISPLAY_IDENT_WORD))
            {
                return userTargetName.Contains(".")
                    ? userTargetName
                    : userTargetName.ToLowerInvariant() + ".primary";
            }

            return userTargetName.Contains(".") ? userTargetName : "display1." + userTargetName;
        }

        /// <summary>
        /// Blank parts take the defaults and no casing is changed. (null, "logo") gives
        /// "display1.logo", and ("Display2", " ") gives "Display2.primary".
        /// </summary>
        public static string GetSystemTargetName(string displayName, string targetName)
        {
            if (string.IsNullOrWhiteSpace(displayName))
            {
                displayName = ScreenInfo.DEFAULT_DISPLAY;
            }
            if (string.IsNullOrWhiteSpace(targetName))
            {
                targetName = ScreenInfo.DEFAULT_TARGET;
            }
            return displayName + ScreenInfo.TARGET_NAME_SEPARATOR + targetName;
        }

        /// <summary>
        /// Splits at the first dot only, so "display2.a.b" gives "display2". A name without a dot
        /// gives display1.
        /// </summary>
        public static string ScreenNameFromTarget([NotNull] string targetName)
        {
            if (targetName == null) throw new ArgumentNullException(nameof(targetName));

            var idx = targetName.IndexOf(ScreenInfo.TARGET_NAME_SEPARATOR, StringComparison.InvariantCulture);
            return idx < 0 ? ScreenInfo.DEFAULT_DISPLAY : targetName.Substring(0, idx);
        }

        /// <summary>
        /// Counterpart of ScreenNameFromTarget: "display2.a.b" gives "a.b", and a name without a
        /// dot is returned whole.
        /// </summary>
        public static string GetUserArgumentName([NotNull] string targetName)
        {
            if (targetName == null) throw new ArgumentNullException(nameof(targetName));

            var idx = targetName.IndexOf(ScreenInfo.TARGET_NAME_SEPARATOR, StringComparison.InvariantCulture);
            return idx < 0 ? targetName : targetName.Substring(idx + 1);
        }

        public static string GetSystemDefaultTargetName()
        {
            // Both parts default, giving "display1.primary".
            return GetSystemTargetName(null, null);
        }

        public override string ToString()
        {
            return SystemTargetName;
        }
        #endregion
    }
}
