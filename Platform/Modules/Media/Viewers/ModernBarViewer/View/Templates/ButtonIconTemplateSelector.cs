/*
 * Picks a button's icon template by a resource key built from the view model's IconName.
 */
namespace Lorvalor.Platform.Modules.Media.Viewers.ModernBarViewer.View.Templates
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using ViewModel;

    /// <summary>
    ///     ButtonIconTemplateSelector.xaml
    /// </summary>
    internal class ButtonIconTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (!(item is BarElementViewModel) || !(container is FrameworkElement element))
            {
                return null;
            }

            var button = item as ButtonViewModel;
            // An IconName of "Home" looks up "HomeIcon"; other bar elements, or a missing key,
            // give null.
            return (button != null) ? element.TryFindResource(button.IconName + "Icon") as DataTemplate : null;
        }
    }
}
