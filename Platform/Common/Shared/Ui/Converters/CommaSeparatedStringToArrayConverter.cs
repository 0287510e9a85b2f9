using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Lorvalor.Platform.Common.Shared.Ui.Converters
{
    /// <summary>
    /// Splits a comma separated text into its trimmed, non-empty parts.
    /// </summary>
    public class CommaSeparatedStringToArrayConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value?.ToString()
                .Split(',')
                .Select(part => part.Trim())
                .Where(part => part.Length > 0)
                .ToArray();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is string[] parts ? string.Join(",", parts) : null;
        }
    }
}
