namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View.Converters
{
    using System.Windows.Data;
    using System;
    using System.Globalization;
    using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Enums;

    /// <summary>
    /// Převod z <see cref="BarVisage"/> na <see cref="bool"/> pro <see cref="ViewModel.GadgetsViewModel.Date"/> ve <see cref="Panels.TemplatedBarPanel"/>
    /// </summary>
    public class VisageToShowYear : IValueConverter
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

            // Null or any value that is not a BarVisage throws rather than hiding the year.
            if (!(value is BarVisage))
            {
                throw new ArgumentException("Bad value for conversion");
            }

            BarVisage visage = (BarVisage)value;
            // Only the column layouts have room for the year, so every row layout, flexi included,
            // returns false.
            if (visage == BarVisage.TwoColumns || visage == BarVisage.OneColumn)
            {
                return true;
            }
            else
            {
                return false;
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
