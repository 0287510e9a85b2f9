/*
 * Hosts the bar's gadgets in a ContentControl whose ControlTemplate is chosen by the Visage value.
 * The constructor loads three templates from the assembly's XAML resource file, maps each visage
 * to one of them and applies the template for the starting visage. Later Visage changes go through
 * VisageChangedCallback into SwitchTemplate, which replaces Template only when the mapped template
 * differs. The four gadget properties make their elements logical children of the panel, while the
 * brush, dock and collapse properties only store values.
 */
namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View.Panels
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Collections.Generic;
    using System.Reflection;
    using System;
    using Enums;

    /// <summary>
    /// Panel aplikace Bar, jehož zobrazení lze měnit pomocí jednotlivých šablon
    /// </summary>
    public class TemplatedBarPanel : ContentControl
    {
        #region fields

        /// <summary>
        /// <see cref="Visage"/>
        /// </summary>
        public static readonly DependencyProperty VisageProperty = DependencyProperty.Register(
            nameof(Visage), typeof(BarVisage), typeof(TemplatedBarPanel),
            new FrameworkPropertyMetadata(
                BarVisage.OneRow, FrameworkPropertyMetadataOptions.None, VisageChangedCallback));

        /// <summary>
        /// <see cref="LanguageGadget"/>
        /// </summary>
        public static readonly DependencyProperty LanguageGadgetProperty = DependencyProperty.Register(
            nameof(LanguageGadget), typeof(UIElement), typeof(TemplatedBarPanel),
            new FrameworkPropertyMetadata(null, GadgetPropertyChangedCallback));

        /// <summary>
        /// <see cref="DateGadget"/>
        /// </summary>
        public static readonly DependencyProperty DateGadgetProperty = DependencyProperty.Register(
            nameof(DateGadget), typeof(UIElement), typeof(TemplatedBarPanel),
            new FrameworkPropertyMetadata(null, GadgetPropertyChangedCallback));

        /// <summary>
        /// <see cref="TimeGadget"/>
        /// </summary>
        public static readonly DependencyProperty TimeGadgetProperty = DependencyProperty.Register(
            nameof(TimeGadget), typeof(UIElement), typeof(TemplatedBarPanel),
            new FrameworkPropertyMetadata(null, GadgetPropertyChangedCallback));

        /// <summary>
        /// <see cref="LogoGadget"/>
        /// </summary>
        public static readonly DependencyProperty LogoGadgetProperty = DependencyProperty.Register(
            nameof(LogoGadget), typeof(UIElement), typeof(TemplatedBarPanel),
            new FrameworkPropertyMetadata(null, GadgetPropertyChangedCallback));

        /// <summary>
        /// <see cref="DecorativeLineBrush"/>
        /// </summary>
        public static readonly DependencyProperty DecorativeLineBrushProperty = DependencyProperty.Register(
            nameof(DecorativeLineBrush), typeof(Brush), typeof(TemplatedBarPanel), new PropertyMetadata(null));

        /// <summary>
        /// Sbalení obsahu
        /// </summary>
        public static readonly DependencyProperty CollapseContentProperty = DependencyProperty.Register(
            "CollapseContent", typeof(bool), typeof(TemplatedBarPanel), new PropertyMetadata(false));

        /// <summary>
        /// <see cref="GadgetsDock"/>
        /// </summary>
        public static readonly DependencyProperty GadgetsDockProperty = DependencyProperty.Register(
            nameof(GadgetsDock), typeof(Dock), typeof(TemplatedBarPanel), new PropertyMetadata(Dock.Top));

        /// <summary>
        /// Maps each visage to a template instance, and several visages share one instance; that
        /// sharing is what lets SwitchTemplate skip reassignment between visages with the same
        /// layout. It is filled once in the constructor, and a visage without an entry makes the
        /// indexer in SwitchTemplate throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<BarVisage, ControlTemplate> _templates =
            new Dictionary<BarVisage, ControlTemplate>();

        /// <summary>
        /// Resource keys looked up in the XAML file; they must match the keys defined there, since
        /// FindResource throws when a key cannot be found.
        /// </summary>
        private const string HORIZONTAL_TEMPLATE_KEY        = "HorizontalControlTemplate";
        private const string VERTICAL_TEMPLATE_KEY          = "VerticalControlTemplate";
        private const string FLEXI_TEMPLATE_KEY             = "FlexiControlTemplate";
        /// <summary>
        /// Path inside the assembly; GetTemplate prefixes it with the assembly name to build a
        /// component URI.
        /// </summary>
        private const string RESOURCES_FILENAME             = "Resources/TemplatedBarPanelStyle.xaml";

        #endregion

        #region properties

        /// <summary>
        /// Vizáž panelu
        /// </summary>
        public BarVisage Visage
        {
            // The CLR wrappers only call GetValue and SetValue; bindings and styles set the
            // dependency property directly, so any reaction to a change belongs in
            // VisageChangedCallback, not here.
            get { return (BarVisage) GetValue(VisageProperty); }
            set { SetValue(VisageProperty, value); }
        }

        /// <summary>
        /// Ovládací prvek jazyků
        /// </summary>
        public UIElement LanguageGadget
        {
            get { return (UIElement) GetValue(LanguageGadgetProperty); }
            set { SetValue(LanguageGadgetProperty, value); }
        }

        /// <summary>
        /// Ovládací prvek datumu
        /// </summary>
        public UIElement DateGadget
        {
            get { return (UIElement) GetValue(DateGadgetProperty); }
            set { SetValue(DateGadgetProperty, value); }
        }

        /// <summary>
        /// Ovládací prvek času
        /// </summary>
        public UIElement TimeGadget
        {
            get { return (UIElement) GetValue(TimeGadgetProperty); }
            set { SetValue(TimeGadgetProperty, value); }
        }

        /// <summary>
        /// Ovládací prvek loga
        /// </summary>
        public UIElement LogoGadget
        {
            get { return (UIElement) GetValue(LogoGadgetProperty); }
            set { SetValue(LogoGadgetProperty, value); }
        }

        /// <summary>
        /// Dekorativní linka
        /// </summary>
        public Brush DecorativeLineBrush
        {
            get { return (Brush) GetValue(DecorativeLineBrushProperty); }
            set { SetValue(DecorativeLineBrushProperty, value); }
        }

        /// <summary>
        /// Umístění ovládacích prvků
        /// </summary>
        public Dock GadgetsDock
        {
            get { return (Dock) GetValue(GadgetsDockProperty); }
            set { SetValue(GadgetsDockProperty, value); }
        }

        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        public TemplatedBarPanel()
        {
            // Keeps template content from drawing past the panel's bounds, e.g. when a template
            // asks for more space than the panel gets.
            ClipToBounds = true;
            // Each call merges the resource file into this control's Resources before the lookup,
            // so the templates resolve from the panel itself.
            ControlTemplate horizontalTemplate = GetTemplate(HORIZONTAL_TEMPLATE_KEY);
            ControlTemplate verticalTemplate = GetTemplate(VERTICAL_TEMPLATE_KEY);
            ControlTemplate flexiTemplate = GetTemplate(FLEXI_TEMPLATE_KEY);

            // OneRow and TwoRows share one template, as do OneColumn and TwoColumns, so switching
            // within a pair keeps the current template.
            _templates.Add(BarVisage.OneRow, horizontalTemplate);
            _templates.Add(BarVisage.TwoRows, horizontalTemplate);
            _templates.Add(BarVisage.OneColumn, verticalTemplate);
            _templates.Add(BarVisage.TwoColumns, verticalTemplate);
            _templates.Add(BarVisage.OneRowFlexi, flexiTemplate);

            // Passing null as the old value skips the same-template check, so a template is always
            // applied here; Visage reads whatever value it has at construction, with OneRow as the
            // registered default.
            SwitchTemplate(null, Visage);
        }

        /// <summary>
        /// Callback pro změnu ovládacího prvku
        /// </summary>
        /// <param name="sender">Odesílatel events</param>
        /// <param name="args">Parametry</param>
        private static void GadgetPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            // Direct cast, because the callback is registered only on this class's gadget
            // properties.
            TemplatedBarPanel panel = (TemplatedBarPanel) sender;
            // The old gadget is released first, then the new one joins the panel's logical tree,
            // where it can inherit property values and find resources from the panel.
            panel.RemoveLogicalChild(args.OldValue);
            panel.AddLogicalChild(args.NewValue);
        }

        /// <summary>
        /// Callback pro změnu vizáže
        /// </summary>
        /// <param name="dependencyObject">Objekt, kterého se vlastnosti mění</param>
        /// <param name="args">Parametry</param>
        private static void VisageChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            // An owner of another type is ignored instead of being cast, so the callback then does
            // nothing.
            TemplatedBarPanel panel = dependencyObject as TemplatedBarPanel;

            if (panel == null) { return; }

            BarVisage oldValue = (BarVisage) args.OldValue;
            BarVisage newValue = (BarVisage) args.NewValue;

            if (args.OldValue == args.NewValue) { return; }

            // SwitchTemplate compares the mapped templates, so OneRow to TwoRows leaves Template
            // untouched, while OneRow to OneColumn replaces it.
            panel.SwitchTemplate(oldValue, newValue);
        }

        /// <summary>
        /// Získá šablonu daného jména z XAML souboru
        /// </summary>
        /// <param name="templateKey">Jméno šablony</param>
        /// <returns>[nullable] Šablona</returns>
        private ControlTemplate GetTemplate(string templateKey)
        {
            // A new dictionary is created per call; its Source loads the XAML from the assembly,
            // and merging it makes its keys visible to FindResource on this control.
            ResourceDictionary resources = new ResourceDictionary();
            // For an assembly named Foo this yields
            // /Foo;component/Resources/TemplatedBarPanelStyle.xaml, a relative path to the
            // compiled resource.
            string resourceFile =
                $"/{Assembly.GetAssembly(typeof(TemplatedBarPanel)).GetName().Name}" +
                $";component/{RESOURCES_FILENAME}";
            resources.Source = new Uri(resourceFile, UriKind.Relative);
            Resources.MergedDictionaries.Add(resources);

            // The as-cast returns null when the key exists but holds something other than a
            // ControlTemplate; a missing key makes FindResource throw instead.
            return FindResource(templateKey) as ControlTemplate;
        }

        /// <summary>
        /// Operace na změnu šablony
        /// </summary>
        /// <param name="oldValue">[nullable] Stará vizáž</param>
        /// <param name="newValue">Nová vizáž</param>
        private void SwitchTemplate(BarVisage? oldValue, BarVisage newValue)
        {
            // The new visage must have an entry in _templates, otherwise the indexer throws.
            ControlTemplate newTemplate = _templates[newValue];

            // When an old visage is given and it maps to the same template, the layout is already
            // in place, so Template is not reassigned.
            if (oldValue.HasValue && Equals(_templates[oldValue.Value], newTemplate)) { return; }

            Template = newTemplate;
        }
    }
}
