using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

using Lorvalor.Platform.Modules.IO.Keyboard.Enums;
using Lorvalor.Platform.Modules.IO.Keyboard.Model.Themes;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Converters
{
    /// <summary>
    /// Converter between <see cref="KeyboardThemeType" /> and <see cref="string" />.
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class StringToKeyboardThemeTypeConverter : IValueConverter
    {
        /// <summary>
        /// Keys must be lowercase because Convert lowercases input before lookup. "onecolor" and
        /// "color" both map to OneColor; ConvertBack returns whichever of the two enumerates first.
        /// </summary>
        private readonly Dictionary<string, KeyboardThemeType> _themeTypes = new Dictionary<string, KeyboardThemeType>
        {
            { "light", KeyboardThemeType.Light },
            { "dark", KeyboardThemeType.Dark },
            { "onecolor", KeyboardThemeType.OneColor },
            { "color", KeyboardThemeType.OneColor },
            { "monte_carlo", KeyboardThemeType.MonteCarlo },
            { "black_white", KeyboardThemeType.BlackNWhite }
        };

        /// <summary>
        /// Converts a theme name to a <see cref="KeyboardThemeType" />.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// Converted object.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An IKeyboardTheme instance passes through unchanged, so the binding can carry either
            // a theme object or a KeyboardThemeType.
            if (value is IKeyboardTheme)
            {
                return value;
            }

            var key = (value as string)?.ToLowerInvariant();
            if (key != null && _themeTypes.ContainsKey(key))
            {
                return _themeTypes[key];
            }

            // Null, non-string values and unknown names all fall back to Dark rather than failing.
            return KeyboardThemeType.Dark;
        }

        /// <summary>
        /// Converts a <see cref="KeyboardThemeType" /> back to a theme name.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The string.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// Converted object.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var converted = value as KeyboardThemeType?;
            if (!converted.HasValue) return null;

            // Linear scan by value because the map is keyed by name; with duplicate values the
            // first match wins.
            foreach (var kvp in _themeTypes)
            {
                if (converted == kvp.Value)
                {
                    return kvp.Key;
                }
            }

            // Reached only by a value that no name maps to, such as a cast integer outside the
            // enum.
            return null;
        }
    }
}
