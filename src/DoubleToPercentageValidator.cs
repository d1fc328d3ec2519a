/*
 * Validates percentage text with DoubleToPercentageTextConverter's own parser, so accepted input
 * is what the converter can convert, and any failure gets one fixed message.
 */
using System.Globalization;
using System.Windows.Controls;

namespace Mandeldot
{
    class DoubleToPercentageValidator : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            object result;
            bool success = DoubleToPercentageTextConverter.TryParsePercentageText(value, cultureInfo, out result);

            return success ? new ValidationResult(true, null)
                : new ValidationResult(false, "A valid percentage value is required");
        }
    }
}
