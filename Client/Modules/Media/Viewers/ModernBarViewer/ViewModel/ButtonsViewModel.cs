/*
 * Holds the twelve bar buttons as fixed instances with their icon names, plus Order, the array of
 * elements in display order that BarViewModel.SetOrder fills from the configured order string.
 */
using Lorvalor.Client.Common.Types;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    public class ButtonsViewModel : ViewModelBase
    {
        public const string DEF_HANDICAP_TARGET = "display1.handicap";
        private BarElementViewModel[] _order;

        /// <summary>
        /// Equals on arrays compares references, so assigning a new array always notifies, while
        /// changing an element inside the current array does not.
        /// </summary>
        public BarElementViewModel[] Order
        {
            get => _order;
            set
            {
                if (Equals(value, _order)) return;
                _order = value;
                OnPropertyChanged();
            }
        }

        public ButtonViewModel Back { get; } = new ButtonViewModel("ArrowLeft");

        public ButtonViewModel Forward { get; } = new ButtonViewModel("ArrowRight");

        public ButtonViewModel Home { get; } = new ButtonViewModel("Home");

        public ButtonViewModel Keyboard { get; } = new ButtonViewModel("Keyboard");

        public ButtonViewModel Down { get; } = new ButtonViewModel("ArrowDown");

        public ButtonViewModel Up { get; } = new ButtonViewModel("ArrowUp");

        public ButtonViewModel Handicap { get; } = new ButtonViewModel("Handicap");

        public ButtonViewModel Reload { get; } = new ButtonViewModel("Reload");

        /// <summary>
        /// The Screensaver button uses the "Monitor" icon; the other icon names follow the button's
        /// name or arrow direction.
        /// </summary>
        public ButtonViewModel Screensaver { get; } = new ButtonViewModel("Monitor");

        public ButtonViewModel ZoomIn { get; } = new ButtonViewModel("ZoomIn");

        public ButtonViewModel ZoomOut { get; } = new ButtonViewModel("ZoomOut");

        public ButtonViewModel Power { get; } = new ButtonViewModel("Power");
    }
}
