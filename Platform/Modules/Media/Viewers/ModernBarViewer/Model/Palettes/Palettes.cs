/*
 * Holds the bar's colours as bindable brushes: GeneralPalette groups one palette per bar part, and
 * each part starts from static default brushes that its setters can replace, raising property
 * change so bound views repaint. StatePalette holds the normal, pressed and disabled brush of one
 * element and is reused by the button and language palettes. Date and time each get their own
 * DateTimePalette, so they can be recoloured separately although they start with the same
 * defaults.
 */
using System.Windows.Media;
using Lorvalor.Platform.Common.Types;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model.Palettes
{
    /// <summary>
    /// Every colour of the bar.
    /// </summary>
    public class GeneralPalette : ViewModelBase
    {
        public BarPalette Bar { get; } = new BarPalette();

        public ButtonPalette Button { get; } = new ButtonPalette();

        public LanguagePalette Language { get; } = new LanguagePalette();

        public DateTimePalette Date { get; } = new DateTimePalette();

        /// <summary>
        /// This is a separate instance from Date, so setting Time.Number leaves the date's numbers
        /// unchanged.
        /// </summary>
        public DateTimePalette Time { get; } = new DateTimePalette();

        public ActiveLogoPalette ActiveLogo { get; } = new ActiveLogoPalette();

        /// <summary>
        /// A frozen brush can no longer be changed and can be used from any thread, which lets one
        /// static default be shared by every palette instance; Color.FromRgb gives full alpha, so
        /// each brush is opaque.
        /// </summary>
        internal static Brush Solid(byte r, byte g, byte b)
        {
            var brush = new SolidColorBrush(Color.FromRgb(r, g, b));
            brush.Freeze();
            return brush;
        }
    }

    /// <summary>
    /// Colours of something shown normal, pressed or disabled.
    /// </summary>
    public class StatePalette : ViewModelBase
    {
        private Brush _normal;
        private Brush _pressed;
        private Brush _disabled;

        /// <summary>
        /// The three brushes are taken as given with no default, so a null argument leaves that
        /// state without a brush until its setter is used.
        /// </summary>
        public StatePalette(Brush normal, Brush pressed, Brush disabled)
        {
            _normal = normal;
            _pressed = pressed;
            _disabled = disabled;
        }

        public Brush Normal
        {
            get { return _normal; }
            // Each setter calls OnPropertyChanged every time, even when the new brush is the same
            // object as the old one.
            set { _normal = value; OnPropertyChanged(nameof(Normal)); }
        }

        public Brush Pressed
        {
            get { return _pressed; }
            set { _pressed = value; OnPropertyChanged(nameof(Pressed)); }
        }

        public Brush Disabled
        {
            get { return _disabled; }
            set { _disabled = value; OnPropertyChanged(nameof(Disabled)); }
        }
    }

    /// <summary>
    /// Background of the bar and its decorative lines.
    /// </summary>
    public class BarPalette : ViewModelBase
    {
        /// <summary>
        /// Static defaults are built once per type and shared by every BarPalette; Solid freezes
        /// them, so the shared objects cannot be altered through one palette.
        /// </summary>
        public static readonly Brush DefBackground = GeneralPalette.Solid(30, 30, 30);
        public static readonly Brush DefDecorativeLine = GeneralPalette.Solid(80, 80, 80);

        private Brush _background = DefBackground;
        private Brush _decorativeLine = DefDecorativeLine;

        public Brush Background
        {
            get { return _background; }
            set { _background = value; OnPropertyChanged(nameof(Background)); }
        }

        public Brush DecorativeLine
        {
            get { return _decorativeLine; }
            set { _decorativeLine = value; OnPropertyChanged(nameof(DecorativeLine)); }
        }
    }

    /// <summary>
    /// Colours of the bar buttons.
    /// </summary>
    public class ButtonPalette : ViewModelBase
    {
        /// <summary>
        /// Brushes.White and Brushes.Transparent are WPF's predefined frozen brushes, so they are
        /// shared under the same rule as the Solid ones.
        /// </summary>
        public static readonly Brush DefFgNormal = Brushes.White;
        public static readonly Brush DefFgActive = GeneralPalette.Solid(255, 192, 0);
        public static readonly Brush DefFgDisabled = GeneralPalette.Solid(110, 110, 110);
        public static readonly Brush DefBgNormal = Brushes.Transparent;
        public static readonly Brush DefBgActive = GeneralPalette.Solid(60, 60, 60);
        public static readonly Brush DefBgDisabled = Brushes.Transparent;

        /// <summary>
        /// Get-only: the StatePalette object itself is never swapped, so a new colour is set
        /// through Foreground.Normal and the like, and the change is raised on the StatePalette,
        /// not on ButtonPalette.
        /// </summary>
        public StatePalette Foreground { get; } = new StatePalette(DefFgNormal, DefFgActive, DefFgDisabled);

        public StatePalette Background { get; } = new StatePalette(DefBgNormal, DefBgActive, DefBgDisabled);
    }

    /// <summary>
    /// Colours of the language selector: the language sign and the bubble around it.
    /// </summary>
    public class LanguagePalette : ViewModelBase
    {
        public static readonly Brush DefTextNormal = Brushes.White;
        public static readonly Brush DefTextActive = GeneralPalette.Solid(30, 30, 30);
        public static readonly Brush DefSymbolNormal = GeneralPalette.Solid(0, 120, 215);
        public static readonly Brush DefSymbolActive = Brushes.White;

        /// <summary>
        /// The disabled state reuses the normal brush, so by default a disabled language selector
        /// looks like a normal one.
        /// </summary>
        public StatePalette Text { get; } = new StatePalette(DefTextNormal, DefTextActive, DefTextNormal);

        public StatePalette Symbol { get; } = new StatePalette(DefSymbolNormal, DefSymbolActive, DefSymbolNormal);
    }

    /// <summary>
    /// Colours of a date or time: its numbers and the separators between them.
    /// </summary>
    public class DateTimePalette : ViewModelBase
    {
        public static readonly Brush DefColorNumber = Brushes.White;
        public static readonly Brush DefColorSeparator = GeneralPalette.Solid(255, 192, 0);

        private Brush _number = DefColorNumber;
        private Brush _separator = DefColorSeparator;

        public Brush Number
        {
            get { return _number; }
            set { _number = value; OnPropertyChanged(nameof(Number)); }
        }

        public Brush Separator
        {
            get { return _separator; }
            set { _separator = value; OnPropertyChanged(nameof(Separator)); }
        }
    }

    /// <summary>
    /// Colours of the logo and of its loading indicator.
    /// </summary>
    public class ActiveLogoPalette : ViewModelBase
    {
        public static readonly Brush DefFgLogoNormal = Brushes.White;
        public static readonly Brush DefFgLogoPressed = GeneralPalette.Solid(190, 190, 190);
        public static readonly Brush DefFgIndicatorActive = GeneralPalette.Solid(0, 120, 215);
        public static readonly Brush DefFgIndicatorInactive = GeneralPalette.Solid(80, 80, 80);

        /// <summary>
        /// Normal and Pressed colour the logo, while Active and Inactive colour its loading
        /// indicator.
        /// </summary>
        private Brush _normal = DefFgLogoNormal;
        private Brush _pressed = DefFgLogoPressed;
        private Brush _active = DefFgIndicatorActive;
        private Brush _inactive = DefFgIndicatorInactive;

        public Brush Normal
        {
            get { return _normal; }
            set { _normal = value; OnPropertyChanged(nameof(Normal)); }
        }

        public Brush Pressed
        {
            get { return _pressed; }
            set { _pressed = value; OnPropertyChanged(nameof(Pressed)); }
        }

        public Brush Active
        {
            get { return _active; }
            set { _active = value; OnPropertyChanged(nameof(Active)); }
        }

        public Brush Inactive
        {
            get { return _inactive; }
            set { _inactive = value; OnPropertyChanged(nameof(Inactive)); }
        }
    }
}
