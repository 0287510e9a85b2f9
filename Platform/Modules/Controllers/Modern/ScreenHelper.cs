/*
 * Works out the screen, size and position of a target's window from GlobalSettings and the
 * matching Windows Forms screen. The fullscreen, borderless and topmost answers come only from
 * global settings; in those methods the ScreenInfo argument is only checked for null. A fullscreen
 * window covers its screen's bounds. A windowed window takes ResolutionX/Y as its size and
 * PositionX/Y as an offset from the screen's top-left corner.
 */
namespace Lorvalor.Platform.Modules.Controllers.Modern
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    using Lorvalor.Platform.Common.Attributes;
    using Lorvalor.Platform.Configuration.Settings;
    using Lorvalor.Platform.Modules.Controllers.Modern.Types;

    internal static class ScreenHelper
    {
        internal static bool IsFullscreen([NotNull] ScreenInfo screenInfo)
        {
            if (screenInfo == null) throw new ArgumentNullException(nameof(screenInfo));

            // True unless WindowedMode is set, whichever screen is passed.
            return GlobalSettings.Instance.WindowedMode==false;
        }

        internal static bool IsBorderless([NotNull] ScreenInfo screenInfo)
        {
            if (screenInfo == null) throw new ArgumentNullException(nameof(screenInfo));

            return GlobalSettings.Instance.Borderless;
        }

        internal static bool IsAlwaysOnTop([NotNull] ScreenInfo screenInfo)
        {
            if (screenInfo == null) throw new ArgumentNullException(nameof(screenInfo));

            return GlobalSettings.Instance.AlwaysOnTop;
        }


        internal static Size GetWindowSize([NotNull] ScreenInfo screenInfo)
        {
            if (screenInfo == null) throw new ArgumentNullException(nameof(screenInfo));

            // The windowed size is taken as-is from settings, not clamped to the screen, and
            // fractions are truncated by the cast.
            if (IsFullscreen(screenInfo) == false)
            {
                // Custom size of the window
                return new Size((int)GlobalSettings.Instance.ResolutionX, (int)GlobalSettings.Instance.ResolutionY);
            }

            // FULLSCREEN
            var associatedScreen = GetAssociatedScreen(screenInfo);

            return new Size(associatedScreen.Bounds.Width, associatedScreen.Bounds.Height);
        }

        internal static Point GetWindowPosition([NotNull] ScreenInfo screenInfo)
        {
            if (screenInfo == null) throw new ArgumentNullException(nameof(screenInfo));

            var associatedScreen = GetAssociatedScreen(screenInfo);

            if (IsFullscreen(screenInfo))
            {
                return new Point(associatedScreen.Bounds.X, associatedScreen.Bounds.Y);
            }

            // Example: a screen at X=1920, Y=0 with PositionX=100 and PositionY=50 gives (2020,
            // 50).
            return new Point(associatedScreen.Bounds.X + (int)GlobalSettings.Instance.PositionX, associatedScreen.Bounds.Y + (int)GlobalSettings.Instance.PositionY);

            
        }

        internal static Screen GetAssociatedScreen([NotNull] ScreenInfo screenInfo)
        {
            if (screenInfo == null) throw new ArgumentNullException(nameof(screenInfo));


            if (screenInfo.IsDefault)
            {
                // If its the default device, then it cannot be composed by its name (the device name doesnt match override "\\.\$name). So we search the primary one
                return Screen.PrimaryScreen;
            }

            // Builds the device name in the form Screen.DeviceName uses, for example "display2"
            // becomes \\.\DISPLAY2. The comparisons below are ordinal, so case matters.
            string osScreenName = @"\\.\" + screenInfo.Name.ToUpperInvariant();

            // A non-default ScreenInfo whose name maps to the primary device is looked up under
            // the DEFAULT_DISPLAY name instead.
            if (osScreenName == Screen.PrimaryScreen.DeviceName)
            {
                osScreenName = @"\\.\" + ScreenInfo.DEFAULT_DISPLAY.ToUpperInvariant();
            }

            // With no matching device, the primary screen is returned, so callers never get null.
            return Screen.AllScreens.FirstOrDefault(s => s.DeviceName == osScreenName) ?? Screen.PrimaryScreen;
        }
    }
}
