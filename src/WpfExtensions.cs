/*
 * Climbs the visual tree until an element has a logical parent, then returns that parent's
 * templated parent as the requested type, or null if none is found or the cast fails.
 */
namespace Mandeldot
{
    using System.Windows;
    using System.Windows.Media;

    static class WpfExtensions
    {
        public static T GetTemplatedParent<T>(this FrameworkElement o) where T : DependencyObject
        {
            DependencyObject targetElement = o, fwParent = null;
            for (; targetElement != null && (fwParent = LogicalTreeHelper.GetParent(targetElement)) == null;
                    targetElement = VisualTreeHelper.GetParent(targetElement)) ;
            var menuHeaderContainer = fwParent as FrameworkElement;
            return menuHeaderContainer == null ? null : menuHeaderContainer.TemplatedParent as T;
        }
    }
}
