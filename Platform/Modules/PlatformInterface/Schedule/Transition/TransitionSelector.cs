/*
 * This base selector returns no transition for any pair of contents; subclasses can override the
 * virtual SelectTransition to pick one.
 */
namespace Lorvalor.Platform.Modules.PlatformInterface.Schedule.Transition {
    #region using

    using System.Windows;
    using Lorvalor.Platform.Common.Interfaces;

    #endregion

    public class TransitionSelector : DependencyObject {
        public virtual Transition SelectTransition(object oldContent, object newContent) {
            return null;
        }
    }
}
