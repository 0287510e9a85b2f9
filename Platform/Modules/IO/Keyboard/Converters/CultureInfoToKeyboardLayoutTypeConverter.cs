using System;
using System.Globalization;
using System.Windows.Data;

using Lorvalor.Platform.Modules.IO.Keyboard.Enums;

namespace Lorvalor.Platform.Modules.IO.Keyboard.Converters
{
    /// <summary>
    /// Converter between <see cref="KeyboardLayoutType" /> and <see cref="CultureInfo" />.
    /// </summary>
    /// <seealso cref="System.Windows.Data.IValueConverter" />
    public class CultureInfoToKeyboardLayoutTypeConverter : IValueConverter
    {
        /// <summary>
        /// Converts a <see cref="CultureInfo" /> to a <see cref="KeyboardLayoutType" />.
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
            // Any non-CultureInfo value, including null, yields null rather than a layout.
            var v = value as CultureInfo;
            if (v == null)
            {
                return null;
            }

            return Convert(v);
        }

        public KeyboardLayoutType Convert(CultureInfo ci)
        {
            // Specific cultures fall back to their parent, e.g. "de-AT" gives "de" and maps to
            // GermanAustrian; the invariant culture yields an empty name and hits Unknown. A null
            // ci throws here.
            var key = ci.IsNeutralCulture ? ci.Name : ci.Parent.Name;
            switch (key)
            {
                // Only these four neutral names are recognised; every other language maps to
                // Unknown.
                case "cs":
                    return KeyboardLayoutType.Czech;
                case "en":
                    return KeyboardLayoutType.English;
                case "sk":
                    return KeyboardLayoutType.Slovak;
                case "de":
                    return KeyboardLayoutType.GermanAustrian;
                default:
                    return KeyboardLayoutType.Unknown;
            }
        }

        /// <summary>
        /// Converts a <see cref="KeyboardLayoutType" /> back to a <see cref="CultureInfo" />.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">The type.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// Converted object.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A boxed KeyboardLayoutType unboxes here; any other value type or null gives null.
            var v = value as KeyboardLayoutType?;
            if (!v.HasValue) return null;

            return ConvertBack(v.Value);
        }

        /// <summary>
        /// Not an exact inverse of Convert: GermanAustrian returns "de-DE", yet Convert accepts any
        /// "de" culture, so "de-AT" round-trips to "de-DE".
        /// </summary>
        public CultureInfo ConvertBack(KeyboardLayoutType keyboardLayout)
        {
            switch (keyboardLayout)
            {
                case KeyboardLayoutType.Czech:
                    return new CultureInfo("cs-CZ");
                case KeyboardLayoutType.English:
                    return new CultureInfo("en-US");
                case KeyboardLayoutType.Slovak:
                    return new CultureInfo("sk-SK");
                case KeyboardLayoutType.GermanAustrian:
                    return new CultureInfo("de-DE");
                default:
                    // Unknown and any undefined enum value map to the invariant culture.
                    return CultureInfo.InvariantCulture;
            }
        }
    }
}
