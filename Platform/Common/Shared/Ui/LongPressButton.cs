using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Lorvalor.Platform.Common.Shared.Ui
{
    /// <summary>
    /// Button that, when <see cref="RepeatInterval"/> is set, runs its command again and again while
    /// it is held, after an initial delay.
    /// </summary>
    public class LongPressButton : Button
    {
        public static readonly DependencyProperty RepeatIntervalProperty = DependencyProperty.Register(
            nameof(RepeatInterval), typeof(TimeSpan), typeof(LongPressButton), new PropertyMetadata(TimeSpan.Zero));

        private DispatcherTimer _repeatTimer;

        /// <summary>
        /// Time between repeats while held; zero runs the command once per press.
        /// </summary>
        public TimeSpan RepeatInterval
        {
            get { return (TimeSpan)GetValue(RepeatIntervalProperty); }
            set { SetValue(RepeatIntervalProperty, value); }
        }

        protected override void OnIsPressedChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnIsPressedChanged(e);
            _repeatTimer?.Stop();
            _repeatTimer = null;
            if (!IsPressed || RepeatInterval <= TimeSpan.Zero)
            {
                return;
            }

            _repeatTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(SystemParameters.KeyboardDelay * 250 + 250) };
            _repeatTimer.Tick += (s, args) =>
            {
                _repeatTimer.Interval = RepeatInterval;
                if (Command?.CanExecute(CommandParameter) == true)
                {
                    Command.Execute(CommandParameter);
                }
            };
            _repeatTimer.Start();
        }
    }
}
