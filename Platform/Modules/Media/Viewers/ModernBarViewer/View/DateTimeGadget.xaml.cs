/*
 * Renders the current date and time as coloured runs in a text block. The Format string is cut
 * into runs of format-specifier characters and of literal text. Specifier runs are formatted from
 * DateTime.Now in the palette's number brush, and literal runs use the separator brush, which can
 * blink. The base class calls UpdateInformation every second on the UI thread, and a change to
 * Format redraws immediately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Attributes.Enums;
using Lorvalor.Platform.Configuration.Types.Log;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View
{
    /// <summary>
    /// Interaction logic for DateTimeGadget.xaml
    /// </summary>
    public partial class DateTimeGadget
    {
        /// <summary>
        /// The empty default makes Split return no elements, so the text block stays blank until
        /// Format is given a value.
        /// </summary>
        public static readonly DependencyProperty FormatProperty =
            DependencyProperty.Register("Format", typeof(String), typeof(DateTimeGadget), new FrameworkPropertyMetadata(String.Empty, FormatPropertyChangedCallback));

        public static readonly DependencyProperty BlinkProperty =
            DependencyProperty.Register("Blink", typeof(Boolean), typeof(DateTimeGadget), new PropertyMetadata(false));


        public String Format
        {
            get
            {
                return (String)GetValue(FormatProperty);
            }
            set
            {
                SetValue(FormatProperty, value);
            }
        }

        public Boolean Blink
        {
            get
            {
                return (Boolean)GetValue(BlinkProperty);
            }
            set
            {
                SetValue(BlinkProperty, value);
            }
        }

        public DateTimeGadget()
        {
            InitializeComponent();
            // Draws once with whatever Format holds after InitializeComponent, rather than waiting
            // for the first timer tick.
            UpdateInformation();
        }

        private static void FormatPropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            // On object-typed values this compares references, so setting an equal but separate
            // string instance still redraws.
            if (eventArgs.NewValue == eventArgs.OldValue) return;
            ((DateTimeGadget)dependencyObject).UpdateInformation();
        }

        [ThreadSafety(SafetyKind.MustBeCalledFromMainThread)]
        protected sealed override void UpdateInformation()
        {
            try
            {
                var now = DateTime.Now;
                // Characters in this set are date/time format specifiers: runs of them are
                // formatted as numbers in the number colour, and the literal text between them is
                // shown in the separator colour.
                var formatSymbols = "dfFghHKmMstyz".ToCharArray();
                var numberFg = Palette?.Number;
                Func<Char, Boolean> isFormatSymbol = c => formatSymbols.Contains(c);
                Func<String, Boolean> containsFormatSymbol = s => s.ToCharArray().Any(isFormatSymbol);
                // With Blink on, separators turn Transparent on even seconds and use the palette
                // brush on odd ones. The 1 s refresh makes them flash, for example hidden at
                // 12:00:04 and shown at 12:00:05.
                var separatorFg = (Blink && (now.Second % 2 == 0)) ? Brushes.Transparent : Palette?.Separator;

                // Example: Format "HH:mm" splits into "HH", ":", "mm". "HH" and "mm" contain
                // specifiers and become time text in the number brush, while ":" becomes a literal
                // run in the separator brush.
                var allRuns = Format
                    .Split((prevChar, currChar) => isFormatSymbol(prevChar) == isFormatSymbol(currChar))
                    .Decide(containsFormatSymbol,
                        s =>
                        {
                            // DateTime.ToString reads a one-letter string as a standard format
                            // ("d" is the short date), so the "%" prefix forces the custom
                            // specifier, and "d" yields just the day number.
                            if (s.Length == 1) s = "%" + s;
                            return new Run(now.ToString(s)) { Foreground = numberFg };
                        },
                        s => new Run(s) { Foreground = separatorFg });

                // allRuns is lazy, so the Run objects, and any FormatException from now.ToString,
                // are produced inside AddRange, still within the try.
                DateTextBlock.Inlines.Clear();
                DateTextBlock.Inlines.AddRange(allRuns);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a bad Format does not escape into the
                // dispatcher callback. The `?.` skips logging while no logger has been set.
                LoggerManager.Instance.Logger?.LogClientMsg(this, LogCriteria.Type.Error, ex);
            }
        }
    }
}
