/*
 * Runs a modal dialog for entering a custom scale. On load, the text box is focused with its text
 * selected, and OK sets DialogResult to true so the caller can read Scale. The converter divides a
 * width by a scale for a multi-binding.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Mandeldot
{
    /// <summary>
    /// Divides values[0] by values[1], both required to be doubles. For example, width 400 at scale
    /// 0.8 gives 500, and a scale of 0 gives infinity rather than throwing.
    /// </summary>
    class WidthAndScaleInversionConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double width = (double)values[0];
            double scale = (double)values[1];

            return width / scale;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    partial class CustomScaleDialog : Window
    {
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register("Scale", typeof(double), typeof(CustomScaleDialog));
        public double Scale
        {
            get { return (double)GetValue(ScaleProperty); }
            set { SetValue(ScaleProperty, value); }
        }

        public CustomScaleDialog()
        {
            InitializeComponent();
        }

        private void okayButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            textScale.Focus();
            // Selecting the text lets typing replace the current value at once.
            textScale.SelectAll();
        }
    }
}
