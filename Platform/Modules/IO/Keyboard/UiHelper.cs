namespace Lorvalor.Platform.Modules.IO.Keyboard {
	using System.Windows;
	using System.Windows.Media;

	internal static class UiHelper {
		/// <summary>
		/// The element itself when it is a <typeparamref name="T"/>, otherwise its nearest ancestor
		/// that is; null when there is none.
		/// </summary>
		public static T FindAncestorOrSelf<T>(DependencyObject element) where T : DependencyObject {
			while (element != null) {
				if (element is T found) {
					return found;
				}
				element = VisualTreeHelper.GetParent(element) ?? LogicalTreeHelper.GetParent(element);
			}
			return null;
		}
	}
}
