using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Mandeldot
{
    /// <summary>
    /// The scale the image shows at: ViewScale (values[0]) times the scale that the Viewbox gives
    /// the content grid (the parameter) while the grid sits in it, ViewScale alone otherwise. The
    /// other values are there only to make the binding convert again when the Viewbox resizes.
    /// </summary>
    internal class EffectiveViewScaleConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var viewScale = (double)values[0];

            // The visual that holds the Viewbox's ScaleTransform is the parent of the grid.
            var parent = VisualTreeHelper.GetParent((DependencyObject)parameter) as ContainerVisual;
            var scaleTransform = parent == null ? null : parent.Transform as ScaleTransform;

            return scaleTransform == null ? viewScale : viewScale * scaleTransform.ScaleX;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Used only in a one-way binding.
            throw new NotSupportedException();
        }
    }
}
