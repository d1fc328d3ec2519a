/*
 * Attached properties that tie a UIElement's IsEnabled to the Validation.HasError state of other
 * elements, so that a control turns off while a source has a validation error. Setting either
 * property runs one shared callback, which builds a OneWay binding for a single source or a
 * MultiBinding for an array, and setting null removes that binding. Both write to IsEnabled, so
 * the latest setting replaces the binding made through the other property.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Mandeldot
{
    internal static class Validation
    {
        private class MultiEqualityConverter : IMultiValueConverter
        {
            /// <summary>
            /// Returns true only when every bound value equals the parameter; with false as the
            /// parameter, HasError values false, true, false give false, and an empty list gives
            /// true.
            /// </summary>
            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                foreach (var value in values)
                    if (!value.Equals(parameter)) return false;

                return true;
            }

            /// <summary>
            /// Not supported: the bindings built here are OneWay, so IsEnabled never writes back to
            /// HasError.
            /// </summary>
            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

        public static readonly DependencyProperty IsEnabledValidatorProperty =
            DependencyProperty.RegisterAttached(
                "IsEnabledValidator",
                typeof(DependencyObject),
                typeof(Validation),
                new PropertyMetadata(null, _OnIsEnabledValidatorChanged));

        public static readonly DependencyProperty IsEnabledMultiValidatorProperty =
            DependencyProperty.RegisterAttached(
                "IsEnabledMultiValidator",
                typeof(DependencyObject[]),
                typeof(Validation),
                new PropertyMetadata(null, _OnIsEnabledValidatorChanged));

        private static void _OnIsEnabledValidatorChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // The same callback serves both properties, so an array selects the multi-source
                // path and any other object the single-source one.
                var values = e.NewValue as DependencyObject[];

                if (values == null)
                {
                    var binding = new Binding();
                    binding.Source = e.NewValue;
                    binding.Path = new PropertyPath(System.Windows.Controls.Validation.HasErrorProperty);
                    // The converter is looked up in application resources by key, so it must be
                    // declared there before this property is set.
                    binding.Converter = (IValueConverter) Application.Current.FindResource("simpleEqualityConverter1");
                    binding.ConverterParameter = false;
                    binding.Mode = BindingMode.OneWay;

                    BindingOperations.SetBinding(target, UIElement.IsEnabledProperty, binding);
                }
                else
                {
                    var multiBinding = new MultiBinding();
                    multiBinding.Mode = BindingMode.OneWay;
                    multiBinding.Converter = new MultiEqualityConverter();
                    multiBinding.ConverterParameter = false;

                    Binding binding;
                    // One child binding per source, each watching HasError; their values reach the
                    // converter in array order.
                    foreach (var value in values)
                    {
                        binding = new Binding();
                        binding.Source = value;
                        binding.Path = new PropertyPath(System.Windows.Controls.Validation.HasErrorProperty);
                        binding.Mode = BindingMode.OneWay;

                        multiBinding.Bindings.Add(binding);
                    }

                    BindingOperations.SetBinding(target, UIElement.IsEnabledProperty, multiBinding);
                }
            }
            else
            {
                // Clearing to null removes whatever binding is on IsEnabled, even one set through
                // the other property.
                BindingOperations.ClearBinding(target, UIElement.IsEnabledProperty);
            }
        }

        public static void SetIsEnabledValidator(UIElement target, DependencyObject value)
        {
            target.SetValue(IsEnabledValidatorProperty, value);
        }

        public static DependencyObject GetIsEnabledValidator(UIElement target)
        {
            return (DependencyObject)(target.GetValue(IsEnabledValidatorProperty));
        }

        public static void SetIsEnabledMultiValidator(UIElement target, DependencyObject[] value)
        {
            target.SetValue(IsEnabledMultiValidatorProperty, value);
        }

        public static DependencyObject[] GetIsEnabledMultiValidator(UIElement target)
        {
            return (DependencyObject[])target.GetValue(IsEnabledMultiValidatorProperty);
        }
    }
}
