/*
 * Panel that stacks two children, Content and GadgetBar, vertically, with the bar docked at the
 * top or bottom and its height taken from BarHeight. Assigning either property swaps the element
 * in Children. Measure and arrange both get the two rectangles from CalcContentAndBarHeights.
 * Arrange first gives the whole area to one part when the other is null or measured to zero size.
 * A Left or Right dock throws during layout.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View.Panels
{
	/// <summary>
	/// Elements written between the panel's tags in XAML go to Content.
	/// </summary>
	[ContentProperty("Content")]
	public class ProportinalGrid : Panel
	{
		public static readonly DependencyProperty ContentProperty =
			DependencyProperty.Register("Content", typeof(UIElement), typeof(ProportinalGrid),
				new FrameworkPropertyMetadata(null, ChildrenPropertyChangedCallback));

		public static readonly DependencyProperty GadgetBarProperty =
			DependencyProperty.Register("GadgetBar", typeof(UIElement), typeof(ProportinalGrid),
				new FrameworkPropertyMetadata(null, ChildrenPropertyChangedCallback));

		/// <summary>
		/// The default 1* splits the height evenly between bar and content.
		/// </summary>
		public static readonly DependencyProperty BarHeightProperty =
			DependencyProperty.Register("BarHeight", typeof(GridLength), typeof(ProportinalGrid),
				new FrameworkPropertyMetadata(new GridLength(1, GridUnitType.Star), FrameworkPropertyMetadataOptions.AffectsMeasure));

		/// <summary>
		/// Only Top and Bottom are accepted; a dock change re-runs arrange only.
		/// </summary>
		public static readonly DependencyProperty GadgetBarDockProperty =
			DependencyProperty.Register("GadgetBarDock", typeof(Dock), typeof(ProportinalGrid),
				new FrameworkPropertyMetadata(Dock.Top, FrameworkPropertyMetadataOptions.AffectsArrange));

		public UIElement GadgetBar
		{
			get { return (UIElement)GetValue(GadgetBarProperty); }
			set { SetValue(GadgetBarProperty, value); }
		}

		public Dock GadgetBarDock
		{
			get { return (Dock)GetValue(GadgetBarDockProperty); }
			set { SetValue(GadgetBarDockProperty, value); }
		}

		public GridLength BarHeight
		{
			get { return (GridLength)GetValue(BarHeightProperty); }
			set { SetValue(BarHeightProperty, value); }
		}

		public UIElement Content
		{
			get { return (UIElement)GetValue(ContentProperty); }
			set { SetValue(ContentProperty, value); }
		}

		/// <summary>
		/// Null old or new values are skipped, so clearing a property just removes the element.
		/// </summary>
		private static void ChildrenPropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
		{
			var container = (ProportinalGrid)dependencyObject;
			var oldElement = eventArgs.OldValue as UIElement;
			if (oldElement != null)
				container.Children.Remove(oldElement);
			var newElement = eventArgs.NewValue as UIElement;
			if (newElement != null)
				container.Children.Add(newElement);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			// && binds tighter than ||, so the bar counts as absent when it is null or measured to
			// 0 by 0, as a collapsed element is.
			if (GadgetBar == null || GadgetBar.DesiredSize.Height == 0 && GadgetBar.DesiredSize.Width == 0)
			{
				Content?.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
				return finalSize;
			}

			if (Content == null || Content.DesiredSize.Height == 0 && Content.DesiredSize.Width == 0)
			{
				GadgetBar?.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
				return finalSize;
			}

			// Here both parts are present and take the split rectangles.
			var sizes = CalcContentAndBarHeights(finalSize);

			if (sizes == null)
				return new Size(0, 0);

			var contentRect = sizes.Item1;
			var gadgetBarRect = sizes.Item2;

			Content?.Arrange(contentRect);
			GadgetBar?.Arrange(gadgetBarRect);

			return base.ArrangeOverride(finalSize);
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			// With neither child, the panel asks for no space.
			var sizes = CalcContentAndBarHeights(availableSize);
			if (sizes == null)
				return new Size(0, 0);

			var contentRect = sizes.Item1;
			var gadgetBarRect = sizes.Item2;

			// Each child is measured against its own share of the space, not the whole.
			Content?.Measure(contentRect.Size);
			GadgetBar?.Measure(gadgetBarRect.Size);

			// The two parts are stacked: the wider one gives the width, and their heights add up.
			var width = Math.Max(Content?.DesiredSize.Width ?? 0, GadgetBar?.DesiredSize.Width ?? 0);
			var height = (Content?.DesiredSize.Height ?? 0) + (GadgetBar?.DesiredSize.Height ?? 0);
			return new Size(width, height);
		}

		/// <summary>
		/// Item1 is the rect arranged as content and Item2 as bar; the bar dock says which part lands
		/// on top.
		/// </summary>
		private Tuple<Rect, Rect> CalcContentAndBarHeights(Size containerSize)
		{
			// The dock check comes first, so Left or Right throws even when a child is missing.
			if (GadgetBarDock == Dock.Left || GadgetBarDock == Dock.Right)
				throw new ArgumentException("GadgetBarDock");

			if (Content == null && GadgetBar == null)
				return null;

			// With one part missing, the other gets the whole container and the missing one an
			// empty rect at the origin.
			if (GadgetBar == null)
				return new Tuple<Rect, Rect>(
					new Rect(0, 0, containerSize.Width, containerSize.Height),
					new Rect(0, 0, 0, 0));
			if (Content == null)
				return new Tuple<Rect, Rect>(
					new Rect(0, 0, 0, 0),
					new Rect(0, 0, containerSize.Width, containerSize.Height));

			// For example, an absolute 120 in a 100-high container gives a bar of 100 and leaves
			// the content 0.
			double barRectHeight;

			// A star value v is the bar's share against content of 1, as in a grid with rows v* and
			// 1*, so a height of 400 with 3* gives a bar of 300. An absolute height is kept within
			// the container. Auto falls back to half.
			if (BarHeight.IsAbsolute)
				barRectHeight = Math.Min(BarHeight.Value, containerSize.Height);
			else if (BarHeight.IsStar)
				barRectHeight = containerSize.Height * BarHeight.Value / (1d + BarHeight.Value);
			else
				barRectHeight = containerSize.Height / 2;

			// An unbounded height, as in a stack panel, stays unbounded for the content too.
			var contentRectHeight = double.IsInfinity(containerSize.Height) ? containerSize.Height : containerSize.Height - barRectHeight;

			// Bar above content: with a height of 400 and a bar of 300, the bar spans 0 to 300 and
			// the content 300 to 400.
			if (GadgetBarDock == Dock.Top)
			{
				var gadgetBarRect = new Rect(0, 0, containerSize.Width, barRectHeight);
				var contentRect = new Rect(0, barRectHeight, containerSize.Width, contentRectHeight);
				return new Tuple<Rect, Rect>(contentRect, gadgetBarRect);
			}

			// Content above bar: the bar starts where the content ends.
			if (GadgetBarDock == Dock.Bottom)
			{
				var gadgetBarRect = new Rect(0, contentRectHeight, containerSize.Width, barRectHeight);
				var contentRect = new Rect(0, 0, containerSize.Width, contentRectHeight);
				return new Tuple<Rect, Rect>(contentRect, gadgetBarRect);
			}

			throw new ArgumentException("GadgetBarDock");
		}
	}
}
