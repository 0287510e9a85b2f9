namespace Lorvalor.Platform.Modules.IO.Keyboard.View {
	using System;
	using System.Windows;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using System.Windows.Media.Animation;
	using Events;
	using Events.Events;
	using DraraVex;
	using ViewModel;

	public partial class KeyboardPopup : Popup {
		public KeyboardPopup() {
			InitializeComponent();
			Focusable = false;
			// Leaving the popup ends any drag, so releasing the button outside the popup cannot
			// leave a drag running.
			MouseLeave += (sender, mouseEventArgs) => _dragState = false;
		}

		private bool _dragState;

		protected override void OnMouseDown(MouseButtonEventArgs e) {
			base.OnMouseDown(e);

			if (DataContext is KeyboardViewModel vm && vm.AllowDrag) {
				_dragState = true;
			}
		}

		protected override void OnMouseUp(MouseButtonEventArgs e) {
			base.OnMouseUp(e);
			_dragState = false;
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);

			// A drag starts only on mouse down with AllowDrag set. While it lasts, every move
			// publishes the cursor position relative to the popup's content, the keyboard itself.
			if (DataContext is KeyboardViewModel vm && vm.AllowDrag) {
				if (_dragState) {
					EventBus.Instance.Publish(new KeyboardDragAction {
						Offset = Mouse.GetPosition(Child)
					});
				}
			}
		}

		protected override void OnClosed(EventArgs e) {
			base.OnClosed(e);
			// Every close ends here, including Unload and hiding through ShowKeyboard, so the
			// shared flag reads false.
			VirtualKeyboardManager.Instance.VirtualKeyboardDisplayed = false;
		}
	}
}
