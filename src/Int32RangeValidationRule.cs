/*
 * Validates text input as an Int32 within optional inclusive bounds, and passes anything without
 * parsing it when neither Minimum nor Maximum is set.
 */
using System.Windows.Controls;
using System.Globalization;

namespace Mandeldot
{
    internal class Int32RangeValidationRule : ValidationRule
    {
        public int? Minimum { get; set; }
        public int? Maximum { get; set; }

        public override ValidationResult Validate(object valueObject, CultureInfo cultureInfo)
        {
            if (Minimum.HasValue || Maximum.HasValue)
            {
                var value = (string)valueObject;
                int result;
                
                if (int.TryParse(value, out result))
                {
                    // Comparing with a null bound yields false, so each null check lets a missing
                    // bound pass; with Minimum 1 and Maximum 64, "0" fails.
                    if ((result >= Minimum || Minimum == null) &&
                        (result <= Maximum || Maximum == null))
                    {
                        return new ValidationResult(true, null);
                    }
                }

                // Unparsable text and out-of-range numbers get the same message; {1} is filled
                // from Maximum.
                var msgFormat =
                    !Maximum.HasValue ? "A valid integer having a value of {0} or greater is required" :
                    !Minimum.HasValue ? "A valid integer having a value of {1} or less is required" :
                    "A valid integer having a value between {0} and {1} is required";

                return new ValidationResult(false, string.Format(msgFormat, Minimum, Maximum));
            }

            return new ValidationResult(true, null);
        }
    }
}
