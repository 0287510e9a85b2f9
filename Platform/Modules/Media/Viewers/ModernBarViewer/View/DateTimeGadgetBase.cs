/*
 * Base for clock-style controls. It owns a GlobalTimer set to 1000 ms and marshals each Elapsed to
 * the dispatcher to call the virtual UpdateInformation, which subclasses override to redraw. Show
 * and Hide pair a timer restart or disposal with a Visibility change. Unloaded disposes the timer
 * and Loaded restarts it for a visible control. The shadowing IsVisible setter routes to Show and
 * Hide.
 */
using System;
using System.Globalization;
using System.Timers;
using System.Windows;
using Lorvalor.Platform.Common.Shared.GlobalTimer;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Model.Palettes;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View
{
    public class DateTimeGadgetBase : PalettedUserControl
    {
        /// <summary>
        /// The default DateTimePalette instance is created once in the metadata, so every control
        /// that does not set its own shares that one object.
        /// </summary>
        public static readonly DependencyProperty PaletteProperty =
            DependencyProperty.Register("Palette", typeof (DateTimePalette), typeof (DateTimeGadgetBase),
                new FrameworkPropertyMetadata(new DateTimePalette(), FrameworkPropertyMetadataOptions.AffectsRender,
                    PalettePropertyChangedCallback));

        private const Double REFRESH_INTERVAL = 1000D;
        private GlobalTimer _refreshTimer;

        public DateTimePalette Palette
        {
            get
            {
                return (DateTimePalette) GetValue(PaletteProperty);
            }
            set
            {
                SetValue(PaletteProperty, value);
            }
        }

        /// <summary>
        /// Because `new` hides the base member, only code holding a DateTimeGadgetBase reference
        /// reaches this setter. The getter returns WPF's computed visibility, which also depends on
        /// the parents, so it can read false right after setting true.
        /// </summary>
        public new Boolean IsVisible
        {
            get
            {
                return base.IsVisible;
            }
            set
            {
                if (value) Show();
                else Hide();
            }
        }

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;

        public DateTimeGadgetBase()
        {
            _refreshTimer = new GlobalTimer(REFRESH_INTERVAL);
            _refreshTimer.Elapsed += RefreshTimer_Elapsed;
            Unloaded += OnUnloaded;
            Loaded += OnLoaded;
        }

        ~DateTimeGadgetBase()
        {
            _refreshTimer.Dispose();
        }

        public void Hide()
        {
            // The field still refers to the disposed timer afterwards. Show replaces it, while
            // OnUnloaded and the finalizer call Dispose on whatever it holds.
            _refreshTimer?.Dispose();
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Refreshes first so the text is current when the control becomes visible, then starts a
        /// new timer in place of the old one.
        /// </summary>
        public void Show()
        {
            UpdateInformation();
            Visibility = Visibility.Visible;
            _refreshTimer?.Dispose();
            _refreshTimer = new GlobalTimer(REFRESH_INTERVAL);
            _refreshTimer.Elapsed += RefreshTimer_Elapsed;
        }

        private void OnUnloaded(Object sender, RoutedEventArgs routedEventArgs)
        {
            _refreshTimer?.Dispose();
        }

        /// <summary>
        /// A visible control loaded again, e.g. after re-parenting, gets back the timer that
        /// OnUnloaded disposed.
        /// </summary>
        private void OnLoaded(Object sender, RoutedEventArgs routedEventArgs)
        {
            if (Visibility == Visibility.Visible)
                Show();
        }

        private void RefreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // BeginInvoke queues UpdateInformation on the control's dispatcher thread, as the
            // subclass override requires, without blocking the thread that raised Elapsed.
            Dispatcher.BeginInvoke(new Action(UpdateInformation));
        }

        /// <summary>
        /// Empty by default. Subclasses override it to redraw, and it is called from the
        /// constructor path, Show and each timer tick.
        /// </summary>
        protected virtual void UpdateInformation()
        {
            
        }
    }
}
