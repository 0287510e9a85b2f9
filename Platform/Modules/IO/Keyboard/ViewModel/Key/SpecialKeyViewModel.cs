using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    /// <summary>
    /// Base class for labelled function keys; they carry no code points and get their command from
    /// the subclass.
    /// </summary>
    public class SpecialKeyViewModel : KeyViewModel
    {
        #region Properties

        /// <summary>
        /// Textual representation of an instance as it will be shown on the special key.
        /// </summary>
        public string Text { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Text is the fixed label shown on the key; no code points are assigned.
        /// </summary>
        public SpecialKeyViewModel(string text, KeyboardViewModel keyboardViewModel) : base(keyboardViewModel)
        {
            Text = text;
        }

        #endregion
    }
}
