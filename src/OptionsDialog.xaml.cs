/*
 * Edits a render's image size, iteration limit, colour offset and bounds in a WPF window, keeping
 * each field in a dependency property. Setting Settings copies its values into those properties
 * and passes the bounds to _ShowBounds, which writes them in the current form and records the
 * numbers shown. _TryReadBounds turns the fields back into _bounds only when they differ from that
 * record, so unedited bounds stay bit for bit. Changing CenteredBounds reads the fields in the old
 * form, then switches form and shows them again. OK reads the fields once more and builds new
 * settings only if they are valid.
 */
using System;
using System.Windows;

namespace Mandeldot
{
    /// <summary>
    /// Edits the render settings and the thread count. The bounds are shown as centre and radius
    /// when CenteredBounds is set, and as corner and side when not.
    /// </summary>
    partial class OptionsDialog : Window
    {
        /// <summary>
        /// These properties are registered without metadata, so each starts at its type's default
        /// until Settings or the user sets it.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.Register(
            nameof(ImageWidth), typeof(int), typeof(OptionsDialog));

        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.Register(
            nameof(ImageHeight), typeof(int), typeof(OptionsDialog));

        public static readonly DependencyProperty MaxIterationsProperty = DependencyProperty.Register(
            nameof(MaxIterations), typeof(int), typeof(OptionsDialog));

        public static readonly DependencyProperty ThreadCountProperty = DependencyProperty.Register(
            nameof(ThreadCount), typeof(int), typeof(OptionsDialog));

        public static readonly DependencyProperty ColorOffsetProperty = DependencyProperty.Register(
            nameof(ColorOffset), typeof(int), typeof(OptionsDialog));

        public static readonly DependencyProperty BoundsRealProperty = DependencyProperty.Register(
            nameof(BoundsReal), typeof(double), typeof(OptionsDialog));

        public static readonly DependencyProperty BoundsImaginaryProperty = DependencyProperty.Register(
            nameof(BoundsImaginary), typeof(double), typeof(OptionsDialog));

        public static readonly DependencyProperty BoundsSideProperty = DependencyProperty.Register(
            nameof(BoundsSide), typeof(double), typeof(OptionsDialog));

        /// <summary>
        /// Starts false, matching _centered, so the dialog opens in corner-and-side form; the
        /// callback runs only when the value actually changes.
        /// </summary>
        public static readonly DependencyProperty CenteredBoundsProperty = DependencyProperty.Register(
            nameof(CenteredBounds), typeof(bool), typeof(OptionsDialog),
            new PropertyMetadata(false, _OnCenteredBoundsChanged));

        private WpfMandelbrotSettings _settings;
        /// <summary>
        /// The bounds held as a square; the fields show either this or the centred form derived
        /// from it.
        /// </summary>
        private MandelbrotSquareBounds _bounds = MandelbrotSquareBounds.Default;
        private bool _centered;
        /// <summary>
        /// The three numbers _ShowBounds last wrote, in the form shown at the time; _TryReadBounds
        /// compares the fields with them exactly.
        /// </summary>
        private double[] _shownBounds;

        public OptionsDialog()
        {
            InitializeComponent();
            // Fills _shownBounds and the labels before any Settings value arrives, so
            // _TryReadBounds has numbers to compare against from the start.
            _ShowBounds();

            // OK stays disabled while a field holds text that isn't accepted.
            Validation.SetIsEnabledMultiValidator(okButton, new DependencyObject[]
            {
                imageWidthTextBox, imageHeightTextBox, maxIterationsTextBox, threadCountTextBox,
                colorOffsetTextBox, realTextBox, imaginaryTextBox, sideTextBox
            });
        }

        /// <summary>
        /// The settings shown, and after OK the settings entered.
        /// </summary>
        public WpfMandelbrotSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                // Size holds doubles and the casts truncate, so a width of 640.7 shows as 640.
                ImageWidth = (int)value.Size.Width;
                ImageHeight = (int)value.Size.Height;
                MaxIterations = value.MaxIterations;
                ColorOffset = value.ColorOffset;
                _bounds = value.Bounds;
                _ShowBounds();
            }
        }

        public int ImageWidth
        {
            get { return (int)GetValue(ImageWidthProperty); }
            set { SetValue(ImageWidthProperty, value); }
        }

        public int ImageHeight
        {
            get { return (int)GetValue(ImageHeightProperty); }
            set { SetValue(ImageHeightProperty, value); }
        }

        public int MaxIterations
        {
            get { return (int)GetValue(MaxIterationsProperty); }
            set { SetValue(MaxIterationsProperty, value); }
        }

        public int ThreadCount
        {
            get { return (int)GetValue(ThreadCountProperty); }
            set { SetValue(ThreadCountProperty, value); }
        }

        public int ColorOffset
        {
            get { return (int)GetValue(ColorOffsetProperty); }
            set { SetValue(ColorOffsetProperty, value); }
        }

        public double BoundsReal
        {
            get { return (double)GetValue(BoundsRealProperty); }
            set { SetValue(BoundsRealProperty, value); }
        }

        public double BoundsImaginary
        {
            get { return (double)GetValue(BoundsImaginaryProperty); }
            set { SetValue(BoundsImaginaryProperty, value); }
        }

        public double BoundsSide
        {
            get { return (double)GetValue(BoundsSideProperty); }
            set { SetValue(BoundsSideProperty, value); }
        }

        public bool CenteredBounds
        {
            get { return (bool)GetValue(CenteredBoundsProperty); }
            set { SetValue(CenteredBoundsProperty, value); }
        }

        private static void _OnCenteredBoundsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dialog = (OptionsDialog)d;
            // Fields that don't read as bounds are replaced by the last bounds that did.
            dialog._TryReadBounds();
            // _centered is updated only after the read, since _TryReadBounds must interpret the
            // fields in the form they were shown in.
            dialog._centered = dialog.CenteredBounds;
            dialog._ShowBounds();
        }

        private void _ShowBounds()
        {
            var centered = _bounds.ToCentered();
            _shownBounds = _centered
                ? new[] { centered.RealCenter, centered.ImaginaryCenter, centered.MinRadius }
                : new[] { _bounds.RealMin, _bounds.ImaginaryMin, _bounds.Side };

            realLabel.Text = _centered ? "Real centre:" : "Real minimum:";
            imaginaryLabel.Text = _centered ? "Imaginary centre:" : "Imaginary minimum:";
            sideLabel.Text = _centered ? "Radius:" : "Side:";
            // These are set from _shownBounds itself, so a dialog left untouched reads back as
            // unchanged.
            BoundsReal = _shownBounds[0];
            BoundsImaginary = _shownBounds[1];
            BoundsSide = _shownBounds[2];
        }

        /// <summary>
        /// Reads the bound fields into _bounds. Unchanged fields keep the bounds exactly as they
        /// were, since converting to the centred form and back can change the last bits.
        /// </summary>
        private bool _TryReadBounds()
        {
            var values = new[] { BoundsReal, BoundsImaginary, BoundsSide };
            // This is an exact comparison. A NaN never equals anything, so a NaN field falls
            // through to the rejection below and can't pass as unchanged.
            if (values[0] == _shownBounds[0] && values[1] == _shownBounds[1] && values[2] == _shownBounds[2])
                return true;

            foreach (var value in values)
            {
                if (double.IsNaN(value) || double.IsInfinity(value))
                    return false;
            }

            try
            {
                // Range errors from the bounds constructors, such as the negative side or radius
                // named in the OK message, become false and leave _bounds as it was.
                _bounds = _centered
                    ? new MandelbrotCenteredBounds(values[0], values[1], values[2]).ToSquare()
                    : new MandelbrotSquareBounds(values[0], values[1], values[2]);
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
            return true;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the bounds are checked here. If one field was edited, all three are rebuilt,
            // and a failure keeps the dialog open.
            if (!_TryReadBounds())
            {
                MessageBox.Show(this, "The bounds must be numbers, and the side or radius must not be negative.", Title);
                return;
            }

            // ImageWidth and ImageHeight become the Size's doubles again. The settings change only
            // when OK gets this far, and setting DialogResult closes a window shown with
            // ShowDialog.
            _settings = new WpfMandelbrotSettings(new Size(ImageWidth, ImageHeight), MaxIterations, _bounds, ColorOffset);
            DialogResult = true;
        }
    }
}
