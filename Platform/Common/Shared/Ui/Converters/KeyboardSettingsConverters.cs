/*
 * Three WPF value converters turn setting text into a colour, a fraction and a culture, and turn
 * them back into text. Each Convert parses the value's string form with no fallback, so malformed
 * text throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Lorvalor.Platform.Common.Shared.Ui.Converters
{
    /// <summary>
    /// Turns a colour written in hex ("#RRGGBB" or "#AARRGGBB") into a colour.
    /// </summary>
    public class ColorHexToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (Color)ColorConverter.ConvertFromString(value?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not a Color gives null. A red given as "#FF0000" comes back with its
            // alpha, as "#FFFF0000".
            return (value as Color?)?.ToString();
        }
    }

    /// <summary>
    /// Turns a percentage ("50" or "50%") into a fraction (0.5).
    /// </summary>
    public class PercentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Trimming first lets "50% " still lose its sign; "50%" becomes "50", which parses
            // invariantly, so the decimal separator is always a dot, then 50 / 100 = 0.5.
            return double.Parse(value?.ToString().Trim().TrimEnd('%'), NumberStyles.Float, CultureInfo.InvariantCulture) / 100;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 0.5 gives 50, with no percent sign added; a null value gives 0.
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * 100;
        }
    }

    /// <summary>
    /// Turns a culture name ("cs-CZ") into the culture.
    /// </summary>
    public class StringToCultureInfoConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Trimming lets " cs-CZ " work; an unknown name throws.
            return new CultureInfo(value?.ToString().Trim());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as CultureInfo)?.Name;
        }
    }
}
