/*
 * A special key whose press runs BackspacePressedCommand and which, through IRepeatOnLongPress,
 * exposes a RepeatInteval of 75 milliseconds.
 */
using System;

using Lorvalor.Platform.Modules.IO.Keyboard.Interfaces;
using Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Commands;

namespace Lorvalor.Platform.Modules.IO.Keyboard.ViewModel.Key
{
    [System.ComponentModel.ImmutableObject(true)]
    internal class BackspaceKeyViewModel : SpecialKeyViewModel, IRepeatOnLongPress
    {
        public TimeSpan RepeatInteval { get; } = TimeSpan.FromMilliseconds(75);

        public BackspaceKeyViewModel(string text, KeyboardViewModel keyboardViewModel)
            : base(text, keyboardViewModel)
        {
            // The key itself is passed because KeyPressedCommand reads the keyboard state through
            // it.
            PressedCommand = new BackspacePressedCommand(this);
        }
    }
}
