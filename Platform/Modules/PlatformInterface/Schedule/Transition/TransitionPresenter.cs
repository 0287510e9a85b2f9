/*
 * A Grid holding at most one staged element and one shown element, each wrapped in a
 * TransitionBorder. SetFollowingContent stages a display shifted 10000 units to the right. Advance
 * moves it into place and runs a transition from the shown element to it. When the transition
 * reports completion, the old wrapper is removed and its display released, the new one is raised,
 * and TransitionCompleted fires. The transition comes from TransitionSelector when that returns
 * one, otherwise from the Transition property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule.Transition
{
    /// <summary>
    /// Hostuje obsah a prepina ho pomoci Transition.
    /// </summary>
    public class TransitionPresenter : Grid
    {
        public event EventHandler TransitionCompleted;

        private TransitionBorder _activeContent;

        private TransitionBorder _followingContent;

        private Transition _transition;

        public TransitionSelector TransitionSelector { get; set; }

        public Transition Transition
        {
            get { return _transition; }
            // Moves the completion handler from the old transition to the new one, so a replaced
            // transition no longer reports here.
            set
            {
                if (_transition != null)
                {
                    _transition.TransitionCompleted -= TransitionOnTransitionCompleted;
                }
                if (value != null)
                {
                    value.TransitionCompleted += TransitionOnTransitionCompleted;
                }
                _transition = value;
            }
        }

        public TransitionPresenter()
        {
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;
        }

        public void SetFollowingContent(UIElement contentDisplay)
        {
            // While one element is staged, further calls are ignored and their display is not
            // hosted.
            if (_followingContent != null)
            {
                return;
            }

            var followingElement = new TransitionBorder
            {
                Child = (FrameworkElement)contentDisplay,
                Background = Brushes.Black,
                Margin = new Thickness(10000, 0, -10000, 0)
            };

            Children.Add(followingElement);
            _followingContent = followingElement;
        }

        /// <summary>
        /// Zobrazi predchystany obsah a spusti na nem Transition.
        /// </summary>
        public void Advance()
        {
            if (_followingContent == null)
            {
                return;
            }

            TransitionBorder followingElement = _followingContent;
            // Cleared before the transition starts, so the next item can be staged while the fade
            // is still running.
            _followingContent = null;

            followingElement.Margin = new Thickness(0);

            BeginTransition(followingElement);
        }

        public void Reset()
        {
            if (_followingContent != null)
            {
                _followingContent.Child = null;
            }

            // The shown element lets go of its display too, so that display can be hosted again.
            if (_activeContent != null)
            {
                _activeContent.Child = null;
            }

            // Displays are detached first, so they can be placed in another parent later.
            Children.Clear();
            _followingContent = null;
            _activeContent = null;
        }

        private void BeginTransition(TransitionBorder followingElement)
        {
            // The selector receives the shown wrapper, which is null on the first switch, and the
            // incoming one.
            Transition transition = TransitionSelector?.SelectTransition(_activeContent, followingElement)
                ?? Transition;

            if (transition == null)
            {
                throw new ArgumentNullException("Transition && TransitionSelector");
            }

            // A transition chosen by the selector reports its completion here too, once.
            if (transition != _transition)
            {
                transition.TransitionCompleted -= TransitionOnTransitionCompleted;
                transition.TransitionCompleted += TransitionOnTransitionCompleted;
            }

            transition.BeginTransition(this, _activeContent, followingElement);
            // The incoming wrapper becomes active right away, so the next Advance fades from it
            // even if this transition has not completed.
            _activeContent = followingElement;
        }

        /// <summary>
        /// Po dokonceni Transition odstrani stary obsah, novy obsah da navrch
        /// a vyvola TransitionCompleted.
        /// </summary>
        private void TransitionOnTransitionCompleted(object sender, TransitionEventArgs transitionEventArgs)
        {
            TransitionBorder oldContent = transitionEventArgs.OldContent;
            if (oldContent != null)
            {
                Children.Remove(oldContent);
                // Detaching the child frees the display so it can be hosted again.
                oldContent.Child = null;
            }

            TransitionBorder newContent = transitionEventArgs.NewContent;
            if (newContent != null)
            {
                // Lifting the new wrapper to 10 keeps it above the next staged wrapper, which has
                // the default of 0. At the next Advance the new item therefore sits below the
                // shown one and appears as that one fades out.
                SetZIndex(newContent, 10);
            }

            TransitionCompleted?.Invoke(this, EventArgs.Empty);
        }
    }
}
