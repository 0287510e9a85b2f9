/*
 * Chooses the data template for each bar element view model by its type, looking the template up
 * by resource key from the container element.
 */
namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View.Templates
{
    using System.Windows;
    using System.Windows.Controls;
    using ViewModel;

    /// <summary>
    ///     BarElementTemplateSelector.xaml
    /// </summary>
    internal class BarElementTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Items that are not bar elements, or containers that are not FrameworkElements, get
            // no template.
            if (!(item is BarElementViewModel) || !(container is FrameworkElement element))
            {
                return null;
            }

            // Checks run in order and the first matching type wins.
            if (item is BlankElementViewModel)
            {
                return element.TryFindResource("BlankButtonTemplate") as DataTemplate;
            }

            if (item is ButtonViewModel)
            {
                return element.TryFindResource("ButtonTemplate") as DataTemplate;
            }

            if (item is ActiveLogoViewModel)
            {
                return element.TryFindResource("LogoGadgetTemplate") as DataTemplate;
            }

            if (item is DateTimeViewModelBase)
            {
                return element.TryFindResource("DateTimeGadgetTemplate") as DataTemplate;
            }

            if (item is LanguageSelectorViewModel)
            {
                return element.TryFindResource("LanguageSelectorTemplate") as DataTemplate;
            }

            // Any other bar element falls back to the space template; TryFindResource returns null
            // when a key is missing, so no exception is thrown.
            return element.TryFindResource("SpaceTemplate") as DataTemplate;
        }
    }
}
