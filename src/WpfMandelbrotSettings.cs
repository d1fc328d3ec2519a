/*
 * Holds the WPF program's render settings in a form that can round-trip through a settings string.
 * Each Set method returns a new WpfMandelbrotSettings built from the current fields with one of
 * them changed, so a saved object stays the type the converter handles. The converter's two
 * directions must agree field by field: ConvertTo writes seven values in a fixed order and
 * ConvertFrom reads them back by position.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;

namespace Mandeldot
{
    /// <summary>
    /// The WPF program's render settings. The thread count is kept apart from them, in the shim and
    /// in Properties.Settings, so it is always 0 here. Properties.Settings stores them as text
    /// through WpfMandelbrotSettingsConverter.
    /// </summary>
    [TypeConverter(typeof(WpfMandelbrotSettingsConverter))]
    public class WpfMandelbrotSettings : MandelbrotSettings
    {
        public WpfMandelbrotSettings(Size size, int iterations, MandelbrotSquareBounds bounds, int colorOffset)
            : base(size, iterations, bounds, 0, colorOffset)
        {
        }

        /// <summary>
        /// This is overridden so that a change keeps the subclass. ConvertTo's as-cast gives null
        /// for a plain MandelbrotSettings and would pass it to the base converter instead of
        /// writing the seven fields.
        /// </summary>
        public override MandelbrotSettings SetSize(Size size)
        {
            return new WpfMandelbrotSettings(size, this.MaxIterations, this.Bounds, this.ColorOffset);
        }

        public override MandelbrotSettings SetIterations(int maxIterations)
        {
            return new WpfMandelbrotSettings(this.Size, maxIterations, this.Bounds, this.ColorOffset);
        }

        public override MandelbrotSettings SetBounds(MandelbrotSquareBounds bounds)
        {
            return new WpfMandelbrotSettings(this.Size, this.MaxIterations, bounds, this.ColorOffset);
        }

        public new static WpfMandelbrotSettings Default
        {
            get
            {
                // This copies the shared default's values but not its thread count, since the
                // constructor always passes 0.
                var settings = MandelbrotSettings.Default;
                return new WpfMandelbrotSettings(settings.Size, settings.MaxIterations, settings.Bounds, settings.ColorOffset);
            }
        }
    }

    /// <summary>
    /// Writes a WpfMandelbrotSettings as "width height iterations realMin imaginaryMin side
    /// colorOffset" in the invariant culture, with doubles in round-trip form, and reads it back.
    /// </summary>
    public class WpfMandelbrotSettingsConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
                return base.ConvertFrom(context, culture, value);

            // Fields are split on single spaces, as ConvertTo joins them. A string with fewer than
            // seven parts throws IndexOutOfRangeException, and a malformed number throws
            // FormatException. For example, "512 512 500 -2.05 -1.3 2.6 0" gives a 512 by 512
            // image, 500 iterations, bounds starting at -2.05 and -1.3 with side 2.6, and colour
            // offset 0.
            var v = text.Split(' ');
            Func<int, double> number = i => double.Parse(v[i], CultureInfo.InvariantCulture);
            return new WpfMandelbrotSettings(new Size(number(0), number(1)), int.Parse(v[2], CultureInfo.InvariantCulture),
                new MandelbrotSquareBounds(number(3), number(4), number(5)), int.Parse(v[6], CultureInfo.InvariantCulture));
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var settings = value as WpfMandelbrotSettings;
            if (destinationType != typeof(string) || settings == null)
                return base.ConvertTo(context, culture, value, destinationType);

            return string.Format(CultureInfo.InvariantCulture, "{0:G17} {1:G17} {2} {3:G17} {4:G17} {5:G17} {6}",
                settings.Size.Width, settings.Size.Height, settings.MaxIterations,
                settings.Bounds.RealMin, settings.Bounds.ImaginaryMin, settings.Bounds.Side, settings.ColorOffset);
        }
    }
}
