/*
 * Supplies a fixed light colour scheme built the same way as the dark one: the theme exposes
 * border and background brushes and creates standard and special key palettes on each read. The
 * special palette derives from the standard one and redeclares its normal and pressed backgrounds,
 * normal foreground and shadow. BackgroundDisabled, ForegroundPressed, ForegroundDisabled and
 * Border come from the base class.
 */
using System.ComponentModel;
using System.Windows.Media;

using Lorvalor.Platform.Modules.IO.Keyboard.Model.KeyAssignmentSets;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes.Light
{
    /// <summary>
    /// Represents an immutable white colored keyboard theme.
    /// </summary>
    [ImmutableObject(true)]
    internal class LightKeyboardTheme : IKeyboardTheme
    {
        /// <summary>
        /// A new palette is built on every read, so reads never share an instance.
        /// </summary>
        public IButtonPalette StandardKey
        {
            get
            {
                return new LightStandardKeyPalette();
            }
        }

        public IButtonPalette SpecialKey
        {
            get
            {
                return new LightSpecialKeyPalette();
            }
        }

        public Brush Border { get; } = Brushes.White;

        public Brush Background { get; } = new SolidColorBrush(Color.FromRgb(235, 235, 235));
    }

    /// <summary>
    /// Redeclaring IButtonPalette maps the interface to the hiding members here, while a
    /// LightStandardKeyPalette reference still returns the base brushes.
    /// </summary>
    [ImmutableObject(true)]
    internal class LightSpecialKeyPalette : LightStandardKeyPalette, IButtonPalette
    {
        public Brush BackgroundNormal { get; } = new SolidColorBrush(Color.FromRgb(240, 240, 240));

        public Brush BackgroundPressed { get; } = new SolidColorBrush(Color.FromRgb(220, 220, 220));

        // ForegroundPressed + ForegroundDisabled values are same for all keys

        public Brush ForegroundNormal { get; } = new SolidColorBrush(Color.FromRgb(60, 60, 60));

        // Border values are same for all keys

        public Brush Shadow { get; } = new SolidColorBrush(Color.FromRgb(150, 150, 150));
    }

    [ImmutableObject(true)]
    internal class LightStandardKeyPalette : IButtonPalette
    {
        public Brush BackgroundNormal { get; } = Brushes.White;

        public Brush BackgroundPressed { get; } = new SolidColorBrush(Color.FromRgb(240, 240, 240));

        public Brush BackgroundDisabled { get; } = new SolidColorBrush(Color.FromRgb(240, 240, 240));

        public Brush ForegroundNormal { get; } = Brushes.Black;

        public Brush ForegroundPressed { get; } = Brushes.Black;

        public Brush ForegroundDisabled { get; } = new SolidColorBrush(Color.FromRgb(150, 150, 150));

        public Brush Border { get; } = new SolidColorBrush(Color.FromRgb(200, 200, 200));

        public Brush Shadow { get; } = new SolidColorBrush(Color.FromRgb(170,170,170));
    }
}
