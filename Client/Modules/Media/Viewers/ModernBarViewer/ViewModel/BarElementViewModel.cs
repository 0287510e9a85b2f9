/*
 * Base view model for a bar element with a visibility flag and button info, each raising
 * PropertyChanged only when its value actually changes.
 */
using System;

using Lorvalor.Client.Common.Types;
using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Model;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class BarElementViewModel : ViewModelBase
    {
        /// <summary>
        /// Elements start visible.
        /// </summary>
        private Boolean _isVisible = true;
        private ButtonInfo _info;

        public Boolean IsVisible
        {
            get { return _isVisible; }

            set
            {
                if (Object.Equals(value, _isVisible))
                    return;

                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public ButtonInfo Info
        {
            get { return _info; }

            set
            {
                // Object.Equals uses ButtonInfo's own Equals, so an equal but distinct instance
                // raises no notification; null to null is skipped too.
                if (Object.Equals(value, _info))
                    return;
                _info = value;
                OnPropertyChanged("Info");
            }
        }
    }
}
