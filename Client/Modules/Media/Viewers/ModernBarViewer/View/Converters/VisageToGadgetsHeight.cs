/*
 * Turns a BarVisage into a star-sized GridLength for a one-way binding: TwoRows yields 0.43*, and
 * every other visage 0.86*, which is twice as much space.
 */
using System;
using System.Windows;
using System.Windows.Data;

using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Enums;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View.Converters
{
	public class VisageToGadgetsHeight : IValueConverter
	{
		public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
		{
			// Anything but a BarVisage, null included, throws.
			if (!(value is BarVisage))
				throw new ArgumentException("Bad value for conversion");

			return (BarVisage) value == BarVisage.TwoRows
				? new GridLength(0.43, GridUnitType.Star)
				: new GridLength(0.86, GridUnitType.Star);
		}

		public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
