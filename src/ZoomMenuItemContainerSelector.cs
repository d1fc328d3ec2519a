/*
 * Picks a menu item template by item type. Routed UI commands and double scale values get named
 * resources found from the parent items control, and other items fall back to the default
 * selection.
 */
namespace Mandeldot
{
    using System.Windows;
    using System.Windows.Controls;

    class ZoomMenuItemContainerSelector : ItemContainerTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, ItemsControl parentItemsControl)
        {
            if (item is System.Windows.Input.RoutedUICommand)
                return (DataTemplate)parentItemsControl.FindResource("commandMenuItemTemplate");
            if (item is double)
                return (DataTemplate)parentItemsControl.FindResource("scaleMenuItemTemplate");
            return base.SelectTemplate(item, parentItemsControl);
        }
    }
}
