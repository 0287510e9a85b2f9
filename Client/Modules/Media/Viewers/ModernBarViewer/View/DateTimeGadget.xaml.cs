/*
 * Renders the current time as a row of text runs built from a custom format string: each block of
 * format letters is formatted with DateTime and painted with the palette's number brush, and each
 * block of other characters is shown as written with the separator brush. The runs are rebuilt on
 * construction, on every Format change and on each UpdateInformation call.
 */
namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Common.Attributes;
    using Common.Attributes.Enums;

    /// <summary>
    ///     DateTimeGadget.xaml
    /// </summary>
    public partial class DateTimeGadget
    {
        public static readonly DependencyProperty FormatProperty = DependencyProperty.Register(
            "Format",
            typeof(string),
            typeof(DateTimeGadget),
            new FrameworkPropertyMetadata(string.Empty, FormatPropertyChangedCallback));

        /// <summary>
        /// When true, separators turn transparent during even seconds, so they flash as the clock
        /// refreshes.
        /// </summary>
        public static readonly DependencyProperty BlinkProperty = DependencyProperty.Register(
            "Blink",
            typeof(bool),
            typeof(DateTimeGadget),
            new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>
        /// The format.
        /// </value>
        public string Format
        {
            get
            {
                return (string)GetValue(FormatProperty);
            }
            set
            {
                this.SetValue(FormatProperty, value);
            }
        }

        /// <summary>
        ///     Gets a value indicating whether separators blink.
        /// </summary>
        /// <value>
        ///     <c>true</c> if separators should blink; otherwise, <c>false</c>.
        /// </value>
        public bool Blink
        {
            get
            {
                return (bool)GetValue(BlinkProperty);
            }
            set
            {
                this.SetValue(BlinkProperty, value);
            }
        }

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DateTimeGadget" /> class.
        /// </summary>
        public DateTimeGadget()
        {
            InitializeComponent();
            // Draws once at construction so the gadget is not blank before the first refresh.
            UpdateInformation();
        }

        #endregion

        private static void FormatPropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.NewValue == eventArgs.OldValue) return;
            var obj = dependencyObject as DateTimeGadget;
            obj?.UpdateInformation();
        }

        [ThreadSafety(SafetyKind.DispatcherThread)]
        protected sealed override void UpdateInformation()
        {
            var now = DateTime.Now;
            var formatSymbols = new[]
                                {
                                 'd', 'f', 'F', 'g', 'h', 'H', 'K', 'm', 'M', 's', 't', 'y', 'z'
                                };

            var numberFg = Palette?.Number;
            // Example: with Blink on, separators are transparent at 12:00:04 and use the palette's
            // Separator brush at 12:00:05.
            var separatorFg = Blink && now.Second % 2 == 0 ? Brushes.Transparent : Palette?.Separator;

            Func<char, bool> isFormatSymbol = c => formatSymbols.Contains(c);
            Func<string, bool> containsFormatSymbol = s => s.Any(isFormatSymbol);

            Func<string, Run> runFromString = s =>
            {
                if (containsFormatSymbol(s))
                {
                    // A one-letter string such as "d" would be read by DateTime as a standard
                    // format (short date); the % prefix makes it the custom day-of-month
                    // specifier.
                    if (s.Length == 1) s = "%" + s;
                    var number = new Run(now.ToString(s))
                    {
                        Foreground = numberFg
                    };

                    return number;
                }

                var separator = new Run(s)
                {
                    Foreground = separatorFg
                };

                return separator;
            };

            // The pair test keeps a run going while characters stay on the same side of the
            // format/literal split, so "HH:mm" gives "HH", ":" and "mm"; since listed letters are
            // always formatted, literal text such as "Today" becomes "To", "d", "a", "y".
            var runs = Format.Split((prevChar, currChar) => isFormatSymbol(prevChar) == isFormatSymbol(currChar)) //split into equal parts
                              .Select(runFromString);

            DateTextBlock.Inlines.Clear();
            // A null or empty Format yields no runs, so the text block ends up empty.
            DateTextBlock.Inlines.AddRange(runs);
        }
    }
}
