/*
 * Supplies a fixed dark colour scheme. The theme exposes the keyboard's border and background
 * brushes and hands out one palette for ordinary keys and one for special keys. The special
 * palette derives from the standard one, replaces only its background and border brushes, and
 * inherits the rest.
 */
using System.Windows;
using System.Windows.Media;

using Lorvalor.Platform.Modules.IO.Keyboard.Model.KeyAssignmentSets;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes.Dark
{
    /// <summary>
    /// Represents a dark colored keyboard theme.
    /// </summary>
    internal class DarkKeyboardTheme : IKeyboardTheme
    {
        /// <summary>
        /// Each read creates a new palette with new brushes, so two reads never return the same
        /// instance.
        /// </summary>
        public IButtonPalette StandardKey
        {
            get
            {
                return new DarkStandardKeyPalette();
            }
        }

        public IButtonPalette SpecialKey
        {
            get
            {
                return new DarkSpecialKeyPalette();
            }
        }

        public Brush Border { get; } = new SolidColorBrush(Color.FromRgb(40, 40, 40));

        public Brush Background { get; } = new SolidColorBrush(Color.FromRgb(20, 20, 20));
    }

    /// <summary>
    /// Listing IButtonPalette again maps the interface to the members declared here, so reads
    /// through the interface get the darker backgrounds and border. Through a
    /// DarkStandardKeyPalette reference the base values are returned instead, because these members
    /// hide the base ones rather than override them.
    /// </summary>
    internal class DarkSpecialKeyPalette : DarkStandardKeyPalette, IButtonPalette
    {
        public Brush BackgroundNormal { get; } = new SolidColorBrush(Color.FromRgb(10, 10, 10));

        public Brush BackgroundPressed { get; } = new SolidColorBrush(Color.FromRgb(50, 50, 50));

        public Brush Border { get; } = new SolidColorBrush(Color.FromRgb(30, 30, 30));

        // ForegroundPressed + ForegroundDisabled values are same for all keys

        // Shadow values are same for all keys
    }

    internal class DarkStandardKeyPalette : IButtonPalette
    {
        public Brush BackgroundNormal { get; } = new SolidColorBrush(Color.FromRgb(40, 40, 40));

        public Brush BackgroundPressed { get; } = new SolidColorBrush(Color.FromRgb(20, 20, 20));

        public Brush BackgroundDisabled { get; } = new SolidColorBrush(Color.FromRgb(20, 20, 20));

        public Brush ForegroundNormal { get; } = new SolidColorBrush(Color.FromRgb(240, 240, 240));

        public Brush ForegroundPressed { get; } = new SolidColorBrush(Color.FromRgb(240, 240, 240));

        public Brush ForegroundDisabled { get; } = new SolidColorBrush(Color.FromRgb(90, 90, 90));

        public Brush Border { get; } = new SolidColorBrush(Color.FromRgb(50, 50, 50));

        public Brush Shadow { get; } = new SolidColorBrush(Color.FromRgb(0, 0, 0));
    }
}
