namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    using System.Windows.Input;
    using Common.Types;

    /// <summary>
    /// Viewmodel pohledu na logo.
    /// </summary>
    public class LogoViewModel : ViewModelBase
    {
        /// <summary>
        /// Set from outside after construction; null means a click does nothing.
        /// </summary>
        private ICommand _command;

        /// <summary>
        /// Command, který je vyvolán po kliknutí na logo.
        /// </summary>
        public ICommand Command
        {
            get { return _command; }
            set
            {
                if (Equals(value, _command))
                {
                    return;
                }

                _command = value;
                OnPropertyChanged(nameof(Command));
            }
        }
    }
}
