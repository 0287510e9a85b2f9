namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View.Converters
{
    using System.Windows;
    using System.Windows.Data;
    using System;
    using System.Globalization;
    using Enums;

    /// <summary>
    /// Převod z <see cref="BarVisage"/> na <see cref="GridLength"/> pro výšku gadgetů ve <see cref="Panels.TemplatedBarPanel"/>
    /// </summary>
    public class VisageToGadgetsHeight : IValueConverter
    {
        /// <summary>
        /// Převádí hodnotu
        /// </summary>
        /// <param name="value">Vizáž</param>
        /// <param name="targetType">Typ cíle převodu (ignorován u tohoto převodu)</param>
        /// <param name="parameter">Parametr (ignorován u tohoto převodu)</param>
        /// <param name="culture">Kultura (např.: jazyk, ...)</param>
        /// <returns>Převedená hodnota</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // Bindings must pass a BarVisage; null or any other type throws instead of falling
            // back to a default height.
            if (!(value is BarVisage))
            {
                throw new ArgumentException("Bad value for conversion");
            }

            // Two rows halve the star weight, 0.43 instead of 0.86, so each gadget row takes half
            // the height a single row would.
            if ((BarVisage)value == BarVisage.TwoRows)
            {
                return new GridLength(0.43, GridUnitType.Star);
            }
            else
            {
                return new GridLength(0.86, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Převod zpět není podporován
        /// </summary>
        /// <param name="value">Hodnota</param>
        /// <param name="targetType">Typ cíle převodu</param>
        /// <param name="parameter">Parametr</param>
        /// <param name="culture">Kultura (např.: jazyk, ...)</param>
        /// <returns>Převedená hodnota</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
