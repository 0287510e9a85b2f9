/*
 * Carries the presenter and the outgoing and incoming wrappers of one transition.
 * TransitionPresenter removes OldContent and raises NewContent, and it handles either being null.
 */
using System;

namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule.Transition
{
    public class TransitionEventArgs : EventArgs
    {
        public TransitionPresenter TransitionElement
        {
            get;
        }

        public TransitionBorder OldContent
        {
            get;
        }

        public TransitionBorder NewContent
        {
            get;
        }

        public TransitionEventArgs(TransitionPresenter transitionElement, TransitionBorder oldContent, TransitionBorder newContent)
        {
            TransitionElement = transitionElement;
            OldContent = oldContent;
            NewContent = newContent;
        }
    }
}
