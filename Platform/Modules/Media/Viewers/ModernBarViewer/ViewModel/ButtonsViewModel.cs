namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.ViewModel
{
    using Common.Types;

    /// <summary>
    /// Viewmodel pro skupinu tlačítek.
    /// </summary>
    public class ButtonsViewModel : ViewModelBase
    {
        /// <summary>
        /// Default target for the handicap switch.
        /// </summary>
        public const string DEF_HANDICAP_TARGET = "display1.handicap";
        /// <summary>
        /// Null until SetOrder runs. Equality is by reference, so a new array with the same items
        /// still notifies.
        /// </summary>
        private BarElementViewModel[] _order;

        /// <summary>
        /// Pořadí ikon tlačítek a případné gadgety.
        /// </summary>
        public BarElementViewModel[] Order
        {
            get { return _order; }
            set
            {
                if (Equals(value, _order))
                {
                    return;
                }

                _order = value;
                OnPropertyChanged(nameof(Order));
            }
        }

        /// <summary>
        /// Viewmodel tlačítka zpět.
        /// </summary>
        public ButtonViewModel Back { get; } = new ButtonViewModel("ArrowLeft");

        /// <summary>
        /// Viewmodel tlačítka vpřed.
        /// </summary>
        public ButtonViewModel Forward { get; } = new ButtonViewModel("ArrowRight");

        /// <summary>
        /// Viewmodel tlačítka domů.
        /// </summary>
        public ButtonViewModel Home { get; } = new ButtonViewModel("Home");

        /// <summary>
        /// Viewmodel tlačítka klávesnice.
        /// </summary>
        public ButtonViewModel Keyboard { get; } = new ButtonViewModel("Keyboard");

        /// <summary>
        /// Viewmodel tlačítka dolů.
        /// </summary>
        public ButtonViewModel Down { get; } = new ButtonViewModel("ArrowDown");

        /// <summary>
        /// Viewmodel tlačítka nahoru.
        /// </summary>
        public ButtonViewModel Up { get; } = new ButtonViewModel("ArrowUp");

        /// <summary>
        /// Viewmodel tlačítka handikep.
        /// </summary>
        public ButtonViewModel Handicap { get; } = new ButtonViewModel("Handicap");

        /// <summary>
        /// Viewmodel tlačítka obnovit.
        /// </summary>
        public ButtonViewModel Reload { get; } = new ButtonViewModel("Reload");

        /// <summary>
        /// Viewmodel tlačítka spořič.
        /// </summary>
        public ButtonViewModel Screensaver { get; } = new ButtonViewModel("Monitor");

        /// <summary>
        /// Viewmodel tlačítka ZoomIn.
        /// </summary>
        public ButtonViewModel ZoomIn { get; } = new ButtonViewModel("ZoomIn");

        /// <summary>
        /// Viewmodel tlačítka ZoomOut.
        /// </summary>
        public ButtonViewModel ZoomOut { get; } = new ButtonViewModel("ZoomOut");

        /// <summary>
        /// Viewmodel tlačítka power.
        /// </summary>
        public ButtonViewModel Power { get; } = new ButtonViewModel("Power");
    }
}
