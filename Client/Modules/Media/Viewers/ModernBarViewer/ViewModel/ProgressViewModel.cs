/*
 * Loading progress state: whether it is shown, whether it is indeterminate, and its value. Unlike
 * the other view models here, each setter raises a change on every assignment, even when the value
 * is unchanged.
 */
using Lorvalor.Client.Common.Types;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class ProgressViewModel : ViewModelBase
    {
        private bool _isIndeterminate;
        private bool _shown;

        private double _value;

        public bool IsIndeterminate
        {
            get => _isIndeterminate;
            set
            {
                _isIndeterminate = value;
                OnPropertyChanged();
            }
        }

        public bool Shown
        {
            get => _shown;
            set
            {
                _shown = value;
                OnPropertyChanged();
            }
        }

        public double Value
        {
            get => _value;
            set
            {
                _value = value;
                OnPropertyChanged();
            }
        }
    }
}
