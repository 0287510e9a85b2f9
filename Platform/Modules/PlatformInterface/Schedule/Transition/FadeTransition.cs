/*
 * Fades the outgoing content's opacity to zero over Duration, then calls EndTransition. With no
 * outgoing content, such as on the first switch, it ends at once. Only the old content is
 * animated. The new content stays at full opacity underneath, relying on the z-order that
 * TransitionPresenter maintains.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule.Transition
{
    public class FadeTransition : global::Lorvalor.Platform.Modules.PlatformInterface.Schedule.Transition.Transition
    {
        public static readonly DependencyProperty DurationProperty;

        public Duration Duration
        {
            get { return (Duration)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        static FadeTransition()
        {
            DurationProperty = DependencyProperty.Register(
                "Duration", 
                typeof(Duration), 
                typeof(FadeTransition), 
                new UIPropertyMetadata(Duration.Automatic));

            // OldContent se uz po Transition dale nepouziva
            global::Lorvalor.Platform.Modules.PlatformInterface.Schedule.Transition.Transition.IsNewContentTopmostProperty
                .OverrideMetadata(typeof(FrameworkElement), 
                new FrameworkPropertyMetadata(false));
        }

        protected internal override void BeginTransition(TransitionPresenter transitionElement, TransitionBorder oldContent, TransitionBorder newContent)
        {
            if (oldContent == null)
            {
                EndTransition(transitionElement, oldContent, newContent);
                return;
            }

            // Animates from the current opacity down to 0.
            var oldAnimation = new DoubleAnimation(0.0, Duration);
            oldAnimation.Completed += (o, e) =>
            {
                EndTransition(transitionElement, oldContent, newContent);
            };

            oldContent.BeginAnimation(OpacityProperty, oldAnimation);
        }
    }
}
