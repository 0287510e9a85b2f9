namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View
{
    using System;
    using System.Globalization;
    using System.Timers;
    using System.Windows;
    using Common.Shared.GlobalTimer;
    using Model.Palettes;

    /// <summary>
    ///     DateTimeGadgetBase.xaml
    /// </summary>
    public class DateTimeGadgetBase : PalettedUserControl
    {
        /// <summary>
        /// One second, matching the granularity of the blink.
        /// </summary>
        private const double REFRESH_INTERVAL = 1000.0; //msec

        public static readonly DependencyProperty PaletteProperty = DependencyProperty.Register(
            "Palette",
            typeof(DateTimePalette),
            typeof(DateTimeGadgetBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, PalettePropertyChangedCallback));

        private GlobalTimer _refreshTimer;

        /// <summary>
        ///     Gets or sets the palette.
        /// </summary>
        /// <value>
        ///     The palette.
        /// </value>
        public DateTimePalette Palette
        {
            get
            {
                return (DateTimePalette)GetValue(PaletteProperty);
            }
            set
            {
                this.SetValue(PaletteProperty, value);
            }
        }

        /// <summary>
        /// Hides the read-only base property. It only acts when reached through a
        /// DateTimeGadgetBase reference. Setting it starts or stops refreshing along with
        /// visibility.
        /// </summary>
        public new bool IsVisible
        {
            get
            {
                return base.IsVisible;
            }

            set
            {
                if (value)
                {
                    Show();
                    return;
                }

                Hide();
            }
        }

        /// <summary>
        ///     Gets or sets the culture.
        /// </summary>
        /// <value>
        ///     The culture.
        /// </value>
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="DateTimeGadgetBase" /> class.
        /// </summary>
        public DateTimeGadgetBase()
        {
            // Runs before a derived constructor's InitializeComponent, so the palette callback and
            // SetColors fire before the derived XAML is loaded.
            Palette = new DateTimePalette();
            _refreshTimer = new GlobalTimer(REFRESH_INTERVAL);
            _refreshTimer.Elapsed += RefreshTimer_Elapsed;
            Unloaded += OnUnloaded;
            Loaded += OnLoaded;
        }

        #endregion

        ~DateTimeGadgetBase()
        {
            _refreshTimer.Dispose();
        }

        public void Hide()
        {
            _refreshTimer?.Dispose();

            // Hidden keeps the gadget's layout space.
            Visibility = Visibility.Hidden;
        }

        public void Show()
        {
            // Redrawn before becoming visible so it never shows stale text while waiting for the
            // first tick.
            UpdateInformation();
            Visibility = Visibility.Visible;
            // The timer of the constructor or of an earlier Show is replaced, not left running.
            _refreshTimer?.Dispose();
            _refreshTimer = new GlobalTimer(REFRESH_INTERVAL);
            _refreshTimer.Elapsed += RefreshTimer_Elapsed;
        }
        private void OnUnloaded(object sender, RoutedEventArgs routedEventArgs)
        {
            _refreshTimer?.Dispose();
        }

        /// <summary>
        /// A visible gadget loaded again, e.g. after a tab switch, gets back the timer that
        /// OnUnloaded disposed.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            if (Visibility == Visibility.Visible)
            {
                Show();
            }
        }

        private void RefreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed arrives off the UI thread. Invoke marshals the redraw to the dispatcher and
            // blocks until it finishes.
            Dispatcher.Invoke(new Action(UpdateInformation));
        }

        //Derived classes should override this method
        protected virtual void UpdateInformation()
        {
        }
    }
}
