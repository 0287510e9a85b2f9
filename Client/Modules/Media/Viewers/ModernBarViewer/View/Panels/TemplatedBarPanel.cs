/*
 * Content control whose ControlTemplate follows its Visage: both row layouts share a horizontal
 * template, both column layouts a vertical one, and OneRowFlexi a flexi one. The constructor loads
 * the three templates from a resource file in the control's own assembly, caches them by visage
 * and applies the current one. Later Visage changes reach SwitchTemplate through the change
 * callback. The four gadget properties make their UIElements logical children, and their placement
 * is left to the template.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.Enums;

namespace Lorvalor.Client.Modules.Media.Viewers.ModernBarViewer.View.Panels
{
	public class TemplatedBarPanel : ContentControl
	{
		/// <summary>
		/// Defaults to OneRow, so a new panel starts with the horizontal template.
		/// </summary>
		public static readonly DependencyProperty VisageProperty =
			DependencyProperty.Register("Visage", typeof(BarVisage), typeof(TemplatedBarPanel),
				new FrameworkPropertyMetadata(BarVisage.OneRow, FrameworkPropertyMetadataOptions.None,
					VisageChangedCallback));

		/// <summary>
		/// The four gadget properties share one callback that moves the assigned element in and out
		/// of the logical children.
		/// </summary>
		public static readonly DependencyProperty LanguageGadgetProperty =
			DependencyProperty.Register("LanguageGadget", typeof(UIElement), typeof(TemplatedBarPanel),
				new FrameworkPropertyMetadata(null, GadgetPropertyChangedCallback));

		public static readonly DependencyProperty DateGadgetProperty =
			DependencyProperty.Register("DateGadget", typeof(UIElement), typeof(TemplatedBarPanel),
				new FrameworkPropertyMetadata(null, GadgetPropertyChangedCallback));

		public static readonly DependencyProperty TimeGadgetProperty =
			DependencyProperty.Register("TimeGadget", typeof(UIElement), typeof(TemplatedBarPanel),
				new FrameworkPropertyMetadata(null, GadgetPropertyChangedCallback));

		public static readonly DependencyProperty LogoGadgetProperty =
			DependencyProperty.Register("LogoGadget", typeof(UIElement), typeof(TemplatedBarPanel),
				new FrameworkPropertyMetadata(null, GadgetPropertyChangedCallback));

		public static readonly DependencyProperty DecorativeLineBrushProperty =
			DependencyProperty.Register("DecorativeLineBrush", typeof(Brush), typeof(TemplatedBarPanel), new PropertyMetadata(default(Brush)));

		public static readonly DependencyProperty CollapseContentProperty =
			DependencyProperty.Register("CollapseContent", typeof(Boolean), typeof(TemplatedBarPanel), new PropertyMetadata(default(Boolean)));

		public static readonly DependencyProperty GadgetsDockProperty =
			DependencyProperty.Register("GadgetsDock", typeof(Dock), typeof(TemplatedBarPanel), new PropertyMetadata(Dock.Top));

		/// <summary>
		/// Keys looked up in the merged dictionary; each must name a ControlTemplate resource
		/// there.
		/// </summary>
		private const string HORIZONTAL_TEMPLATE_KEY = "HorizontalControlTemplate";
		private const string VERTICAL_TEMPLATE_KEY = "VerticalControlTemplate";
		private const string FLEXI_TEMPLATE_KEY = "FlexiControlTemplate";

		private const string RESOURCES_FILENAME = @"Resources/TemplatedBarPanelStyle.xaml";

		/// <summary>
		/// Several visages map to the same template instance, which is what lets SwitchTemplate
		/// detect that no change is needed.
		/// </summary>
		private readonly Dictionary<BarVisage, ControlTemplate> _templates = new Dictionary<BarVisage, ControlTemplate>();

		public TemplatedBarPanel()
		{
			ClipToBounds = true;
			// Each GetTemplate call merges a fresh dictionary built from the same file before
			// looking up its key.
			var hTemplate = GetTemplate(HORIZONTAL_TEMPLATE_KEY);
			var vTemplate = GetTemplate(VERTICAL_TEMPLATE_KEY);
			var fTemplate = GetTemplate(FLEXI_TEMPLATE_KEY);
			_templates.Add(BarVisage.OneRow, hTemplate);
			_templates.Add(BarVisage.TwoRows, hTemplate);
			_templates.Add(BarVisage.OneColumn, vTemplate);
			_templates.Add(BarVisage.TwoColumns, vTemplate);
			_templates.Add(BarVisage.OneRowFlexi, fTemplate);

			// Passing no old value forces the template to be assigned once, after the cache is
			// filled.
			SwitchTemplate(null, Visage);
		}

		public BarVisage Visage
		{
			get { return (BarVisage)GetValue(VisageProperty); }
			set { SetValue(VisageProperty, value); }
		}

		public UIElement DateGadget
		{
			get { return (UIElement)GetValue(DateGadgetProperty); }
			set { SetValue(DateGadgetProperty, value); }
		}

		public Brush DecorativeLineBrush
		{
			get { return (Brush)GetValue(DecorativeLineBrushProperty); }
			set { SetValue(DecorativeLineBrushProperty, value); }
		}

		public Dock GadgetsDock
		{
			get { return (Dock)GetValue(GadgetsDockProperty); }
			set { SetValue(GadgetsDockProperty, value); }
		}

		public UIElement LanguageGadget
		{
			get { return (UIElement)GetValue(LanguageGadgetProperty); }
			set { SetValue(LanguageGadgetProperty, value); }
		}

		public UIElement LogoGadget
		{
			get { return (UIElement)GetValue(LogoGadgetProperty); }
			set { SetValue(LogoGadgetProperty, value); }
		}

		public UIElement TimeGadget
		{
			get { return (UIElement)GetValue(TimeGadgetProperty); }
			set { SetValue(TimeGadgetProperty, value); }
		}

		private static void GadgetPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var container = (TemplatedBarPanel)sender;
			// Only the logical tree changes here; nothing is added to the visual tree.
			container.RemoveLogicalChild(args.OldValue);
			container.AddLogicalChild(args.NewValue);
		}

		private static void VisageChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
		{
			var root = dependencyObject as TemplatedBarPanel;
			if (root == null)
				return;

			if (args.OldValue == args.NewValue)
				return;

			var oldValue = (BarVisage)args.OldValue;
			var newValue = (BarVisage)args.NewValue;
			root.SwitchTemplate(oldValue, newValue);
		}

		#region Helper methods
		private ControlTemplate GetTemplate(String templateKey)
		{
			var dictionary = new ResourceDictionary();
			// Builds a relative pack path such as
			// /AssemblyName;component/Resources/TemplatedBarPanelStyle.xaml, so the file must be
			// compiled into the same assembly as this class.
			var stylesheetPath = String.Format("/{0};component/{1}", Assembly.GetAssembly(typeof(TemplatedBarPanel)).GetName().Name, RESOURCES_FILENAME);

			dictionary.Source = new Uri(stylesheetPath, UriKind.Relative);
			Resources.MergedDictionaries.Add(dictionary);

			// FindResource searches the control's resources, merged dictionaries included; a
			// resource that is not a ControlTemplate comes back as null.
			return FindResource(templateKey) as ControlTemplate;
		}

		private void SwitchTemplate(BarVisage? oldValue, BarVisage newValue)
		{
			// A visage outside the five cached ones throws KeyNotFoundException.
			var newTemplate = _templates[newValue];

			// For example, going from OneRow to TwoRows maps to the same horizontal template, so
			// Template is left as is and the applied visual tree is kept.
			if (oldValue.HasValue && Equals(_templates[oldValue.Value], newTemplate))
				return;

			Template = newTemplate;
		}
		#endregion
	}
}
