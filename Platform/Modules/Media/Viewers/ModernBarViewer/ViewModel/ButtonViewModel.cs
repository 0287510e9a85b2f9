namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    using System.Windows.Input;

    /// <summary>
    /// Viewmodel pro konkrétní tlačítko.
    /// </summary>
    public class ButtonViewModel : BarElementViewModel
    {
        /// <summary>
        /// Assigned from outside after construction; stays null until then, and the button has no
        /// action.
        /// </summary>
        private ICommand _command;

        /// <summary>
        /// Jméno ikony.
        /// </summary>
        public string IconName { get; }

        /// <summary>
        /// Command, který je vyvolán po kliknutí na tlačítko.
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

        /// <summary>
        /// Konstruktor viewmodelu. 
        /// </summary>
        /// <param name="iconName">Jméno ikony.</param>
        public ButtonViewModel(string iconName)
        {
            // Icon key for the view; it is fixed per button and not configurable.
            IconName = iconName;
        }
    }
}
