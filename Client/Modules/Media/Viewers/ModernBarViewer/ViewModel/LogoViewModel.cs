/*
 * Holds one replaceable command, raising a change only when a different command object is
 * assigned; assigning null leaves it without a command.
 */
using System.Windows.Input;
using Lorvalor.Client.Common.Types;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class LogoViewModel : ViewModelBase
    {
        private ICommand _command;

        public ICommand Command
        {
            get => _command;
            set
            {
                if (Equals(value, _command))
                {
                    return;
                }

                _command = value;
                OnPropertyChanged();
            }
        }
    }
}
