/*
 * A bar button: an icon name fixed at construction and a replaceable command, with a change raised
 * only when a different command object is assigned.
 */
using System.Windows.Input;
using Lorvalor.Client.Common.Types;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class ButtonViewModel : BarElementViewModel
    {
        private ICommand _command;

        public string IconName { get; }

        /// <summary>
        /// ModernBarViewer sets this to null when no browser is bound.
        /// </summary>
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

        public ButtonViewModel(string iconName)
        {
            IconName = iconName;
        }
    }
}
