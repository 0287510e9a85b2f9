/*
 * Panel that lays out its non-collapsed children according to Visage: a uniform grid of one or two
 * columns, one or two rows, or a single row in which each child's width is proportional to its
 * ScaleCoe attached value. Measure and arrange filter the children the same way and switch on the
 * same visage. Grid layouts fill cells row by row, left to right. Changing Visage invalidates
 * measure, which re-runs both passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

using Lorvalor.Platform.Common.Attributes;
using Lorvalor.Platform.Common.Types;
using Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.Enums;

namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View.Panels
{
	public class AlignedGrid : Panel, INotifyPropertyChanged
	{
		public static readonly DependencyProperty VisageProperty =
			DependencyProperty.Register("Visage", typeof(BarVisage), typeof(AlignedGrid),
				new FrameworkPropertyMetadata(BarVisage.OneRow, FrameworkPropertyMetadataOptions.AffectsMeasure));

		public BarVisage Visage
		{
			get { return (BarVisage)GetValue(VisageProperty); }
			set { SetValue(VisageProperty, value); }
		}
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Width weight used by OneRowFlexi only; the grid layouts ignore it. It defaults to 1, so
		/// unset children share the width equally.
		/// </summary>
		public static readonly DependencyProperty ScaleCoeProperty =
			DependencyProperty.RegisterAttached("ScaleCoe", typeof(Double), typeof(AlignedGrid), new PropertyMetadata(1d));

		public static void SetScaleCoe(DependencyObject element, Double value)
		{
			element.SetValue(ScaleCoeProperty, value);
		}
		public static double GetScaleCoe(DependencyObject element)
		{
			return (double)element.GetValue(ScaleCoeProperty);
		}

		/// <summary>
		/// Collapsed children take no cell; Hidden ones still occupy theirs.
		/// </summary>
		private static IEnumerable<UIElement> GetItemsToArrange(IEnumerable<UIElement> children)
		{
			return children.Where(element => element.Visibility != Visibility.Collapsed);
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			var itemsToShow = GetItemsToArrange(Children.OfType<UIElement>()).ToArray();
			var count = itemsToShow.Length;

			switch (Visage)
			{
				case BarVisage.OneColumn:
					return MeasureItems(availableSize, itemsToShow, 1, count);

				case BarVisage.TwoColumns:
					// Rows are rounded up as in ArrangeColumns.
					return MeasureItems(availableSize, itemsToShow, 2, (count + 1) / 2);

				case BarVisage.OneRow:
					return MeasureItems(availableSize, itemsToShow, count, 1);

				case BarVisage.TwoRows:
					// Columns are rounded up as in ArrangeRows.
					return MeasureItems(availableSize, itemsToShow, (count + 1) / 2, 2);

				case BarVisage.OneRowFlexi:
					return MeasureRowFlexi(availableSize, itemsToShow);

				default:
					// Any value outside the five visages throws.
					throw new ArgumentException("Bad " + typeof(Orientation) + " value.");
			}
		}

		/// <summary>
		/// Every child is offered the same cell, which is the available size divided by cols and
		/// rows, and the result is the largest child's size times those counts. For example, 200 by
		/// 90 with 2 columns and 3 rows gives 100 by 30 cells, and a largest child of 80 by 20
		/// yields 160 by 60.
		/// </summary>
		private static Size MeasureItems(Size availableSize, UIElement[] itemsToShow, int cols, int rows)
		{
			var elementWidth = availableSize.Width / cols;
			var elementHeight = availableSize.Height / rows;
			var elementSize = new Size(elementWidth, elementHeight);

			var desiredWidth = 0.0;
			var desiredHeight = 0.0;

			foreach (var element in itemsToShow)
			{
				element.Measure(elementSize);
				desiredHeight = Math.Max(desiredHeight, element.DesiredSize.Height);
				desiredWidth = Math.Max(desiredWidth, element.DesiredSize.Width);
			}

			return new Size(desiredWidth * cols, desiredHeight * rows);
		}

		/// <summary>
		/// The width is divided per unit of scale: width 300 with scales 1 and 2 offers the
		/// children 100 and 200. Desired widths add up, while the height is that of the tallest
		/// child.
		/// </summary>
		private Size MeasureRowFlexi(Size availableSize, UIElement[] itemsToShow)
		{
			var scaleSum = itemsToShow.Select(c => GetScaleCoe(c)).Sum();
			var elementWidth = availableSize.Width / scaleSum; 
			var elementHeight = availableSize.Height;
			var desiredWidth = 0.0;
			var desiredHeight = 0.0;

			foreach (var element in itemsToShow)
			{
				var scale = GetScaleCoe(element);
				element.Measure(new Size(elementWidth * scale, elementHeight));
				desiredWidth += element.DesiredSize.Width;
				desiredHeight = Math.Max(desiredHeight, element.DesiredSize.Height);
			}

			return new Size(desiredWidth, desiredHeight);
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			var itemsToShow = GetItemsToArrange(Children.OfType<UIElement>()).ToArray();

			switch (Visage)
			{
				case BarVisage.OneColumn:
					return ArrangeColumns(finalSize, itemsToShow, 1);

				case BarVisage.TwoColumns:
					return ArrangeColumns(finalSize, itemsToShow, 2);

				case BarVisage.OneRow:
					return ArrangeRows(finalSize, itemsToShow, 1);

				case BarVisage.TwoRows:
					return ArrangeRows(finalSize, itemsToShow, 2);

				case BarVisage.OneRowFlexi:
					return ArrangeRowFlexi(finalSize, itemsToShow);

				default:
					throw new ArgumentException("Bad " + typeof(Orientation) + " value.");
			}
		}

		/// <summary>
		/// Rows are rounded up, so 5 children in 2 columns need 3 rows, and the last row holds one
		/// child in its left cell.
		/// </summary>
		private Size ArrangeColumns(Size finalSize, UIElement[] itemsToShow, Int32 cols)
		{
			if (cols <= 0)
				throw new ArgumentOutOfRangeException("cols");

			var count = itemsToShow.Length;
			var rows = (Int32)Math.Ceiling((Double)count / cols);

			var elementWidth = finalSize.Width / cols;
			var elementHeight = finalSize.Height / rows;

			ArrangeToGrid(itemsToShow, cols, elementWidth, elementHeight);
			return finalSize;
		}

		/// <summary>
		/// Columns are rounded up and filled row by row: 5 children in 2 rows give 3 columns, with
		/// children 0 to 2 on the first row and 3 and 4 on the second.
		/// </summary>
		private Size ArrangeRows(Size finalSize, UIElement[] itemsToShow, Int32 rows)
		{
			if (rows <= 0)
				throw new ArgumentOutOfRangeException("rows");

			var count = itemsToShow.Length;
			var cols = (Int32)Math.Ceiling((Double)count / rows);

			var elementWidth = finalSize.Width / cols;
			var elementHeight = finalSize.Height / rows;

			ArrangeToGrid(itemsToShow, cols, elementWidth, elementHeight);
			return finalSize;
		}

		/// <summary>
		/// Row-major placement: the row advances after the last column, so with 3 columns children
		/// 0 to 2 land on row 0 and child 3 on row 1.
		/// </summary>
		private void ArrangeToGrid(UIElement[] itemsToShow, Int32 cols, Double elementWidth, Double elementHeight)
		{
			var count = itemsToShow.Length;
			var row = 0;
			for (var i = 0; i < count; i++)
			{
				var col = i % cols;
				ArrangeElement(itemsToShow[i], elementWidth, elementHeight, row, col);
				if (col == cols - 1)
					row++;
			}
		}

		private static void ArrangeElement(UIElement element, Double elementWidth, Double elementHeight, Int32 row,
			Int32 col)
		{
			element.Arrange(new Rect(
				col * elementWidth,
				row * elementHeight,
				elementWidth,
				elementHeight));
		}

		/// <summary>
		/// Uses the same per-scale unit as the measure pass and places children left to right at
		/// full height; with width 300 and scales 1 and 2, the second child starts at x 100.
		/// </summary>
		private Size ArrangeRowFlexi(Size finalSize, UIElement[] itemsToShow)
		{
			var scaleSum = itemsToShow.Select(c => GetScaleCoe(c)).Sum();
			var elementWidth = finalSize.Width / scaleSum;
			var elementHeight = finalSize.Height;

			var x = 0.0;
			var y = 0.0;

			foreach (var element in itemsToShow)
			{
				var scale = GetScaleCoe(element);
				element.Arrange(new Rect( new Point(x, y),new Size(elementWidth * scale, elementHeight) ));
				x += elementWidth * scale;
			}
			return finalSize;
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
