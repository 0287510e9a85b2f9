using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Lorvalor.Platform.Common.Shared.Ui.Converters
{
    /// <summary>
    /// Turns a colour written in hex ("#RRGGBB" or "#AARRGGBB") into a solid brush.
    /// </summary>
    public class ColorHexToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(value?.ToString()));
            brush.Freeze();
            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as SolidColorBrush)?.Color.ToString();
        }
    }
}
