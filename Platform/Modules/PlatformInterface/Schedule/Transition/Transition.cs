using System;
using System.Windows;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule.Transition
{
    /// <summary>
    /// Switches a <see cref="TransitionPresenter"/> from its old content to the new one and raises
    /// <see cref="TransitionCompleted"/> when the switch is done.
    /// </summary>
    public abstract class Transition : UIElement
    {
        /// <summary>
        /// Whether the new content is drawn over the old one during the transition.
        /// </summary>
        public static readonly DependencyProperty IsNewContentTopmostProperty = DependencyProperty.RegisterAttached(
            "IsNewContentTopmost", typeof(bool), typeof(Transition), new PropertyMetadata(true));

        public event EventHandler<TransitionEventArgs> TransitionCompleted;

        /// <summary>
        /// Starts the switch; the old content is null when there is none.
        /// </summary>
        protected internal abstract void BeginTransition(TransitionPresenter transitionElement, TransitionBorder oldContent, TransitionBorder newContent);

        /// <summary>
        /// Ends the switch and tells the presenter.
        /// </summary>
        protected void EndTransition(TransitionPresenter transitionElement, TransitionBorder oldContent, TransitionBorder newContent)
        {
            TransitionCompleted?.Invoke(this, new TransitionEventArgs(transitionElement, oldContent, newContent));
        }
    }
}
