namespace Lorvalor.Platform.Modules.IO.Keyboard {
	using System.Windows.Controls;
	using System.Windows.Documents;
	using System.Windows.Input;

	public static class VirtualKeyboardExtensions {
		private static CommandBinding _backspaceCommandBinding;

		public static void InsertText(this TextBox textbox, string textToInsert) {
			// save caret position
			int backupCaretPosition = textbox.CaretIndex;
			int backupSelectionLength = textbox.SelectionLength;

			// replace selected text with @insertVal
			textbox.SelectedText = textToInsert;

			// if there was a selection then we unselect:
			if (backupSelectionLength > 0) {
				textbox.SelectionLength = 0;
			}

			// restore caret position + length of inserted text
			textbox.CaretIndex = backupCaretPosition + textToInsert.Length;
		}

		public static void DoBackspace(this TextBox textbox) {
			// One binding is shared by every text box and added to each only once.
			if (_backspaceCommandBinding == null) {
				_backspaceCommandBinding = new CommandBinding(EditingCommands.Backspace);
			}
			if (textbox.CommandBindings.Count == 0 || !textbox.CommandBindings.Contains(_backspaceCommandBinding)) {
				textbox.CommandBindings.Add(_backspaceCommandBinding);
			}
			// A routed command executed with no target starts from the element that has keyboard
			// focus.
			_backspaceCommandBinding.Command.Execute(null);
		}
	}
}
