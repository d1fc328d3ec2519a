/*
 * Converts between a double fraction and culture-formatted percentage text for WPF bindings.
 * ConvertBack relies on the static parser, and text that fails to parse leaves the bound source
 * unchanged.
 */
namespace Mandeldot
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    class DoubleToPercentageTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // P0 multiplies by 100 and rounds to a whole percent, so 0.256 shows as 26 with the
            // culture's percent sign.
            return ((double)value).ToString("P0", culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result;
            if (!TryParsePercentageText(value, culture, out result))
                return Binding.DoNothing;
            return result;
        }

        public static bool TryParsePercentageText(object valueObject, CultureInfo culture, out object result)
        {
            string value = (string)valueObject;
            // Spaces are removed first so that the percent symbol check sees the true end of the
            // text.
            value = value.Replace(" ", "");
            if (value.EndsWith(culture.NumberFormat.PercentSymbol))
                value = value.Substring(0, value.Length - culture.NumberFormat.PercentSymbol.Length);

            double doubleResult;
            // No sign style is allowed, so negative text fails. For example, "25%" parses to 25
            // and becomes 0.25.
            if (!double.TryParse(value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands,
                                  culture, out doubleResult))
            {
                result = null;
                return false;
            }

            result = doubleResult / 100;  // Convert from percent.
            return true;
        }
    }
}
