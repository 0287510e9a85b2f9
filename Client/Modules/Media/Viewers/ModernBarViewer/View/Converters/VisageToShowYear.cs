/*
 * Turns a BarVisage into a Boolean for a one-way binding: true for the two column layouts,
 * OneColumn and TwoColumns, and false for the row layouts and any other value.
 */
using System;
using System.Windows;
using System.Windows.Data;

using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Enums;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View.Converters
{
	public class VisageToShowYear : IValueConverter
	{
		public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
		{
			// Non-BarVisage input, null included, throws.
			if (!(value is BarVisage))
				throw new ArgumentException("Bad value for conversion");

			var visage = (BarVisage) value;
			if (visage == BarVisage.TwoColumns || visage == BarVisage.OneColumn)
				return true;

			return false;
		}

		public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
