/*
 * Lets the user edit a render's image size, iteration limit, thread count, colour offset and
 * bounds in a Windows Forms dialog. Setting Settings fills the text boxes and hands the bounds to
 * _ShowBounds, which writes them in the current form and records the exact texts shown.
 * _TryReadBounds parses the three fields back into _bounds only when their text differs from that
 * record. Toggling the check box reads the fields in the old form before switching, and OK builds
 * new settings only when every field reads.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Mandeldot
{
    /// <summary>
    /// Edits the render settings. The bounds are shown as centre and radius when CenteredBounds is
    /// set, and as corner and side when not.
    /// </summary>
    public partial class OptionsDialog : Form
    {
        private MandelbrotSettings _settings;
        /// <summary>
        /// Always holds the bounds as a square; the centred form is only derived from it for
        /// display.
        /// </summary>
        private MandelbrotSquareBounds _bounds = MandelbrotSquareBounds.Default;
        private bool _centered;
        /// <summary>
        /// The bound texts as _ShowBounds last wrote them, used to tell edited fields from
        /// untouched ones.
        /// </summary>
        private string[] _shownBoundsTexts;

        public OptionsDialog()
        {
            InitializeComponent();
            // Recorded before Settings is ever set, so untouched fields compare equal and the
            // Default bounds are kept.
            _shownBoundsTexts = _GetBoundsTexts();
        }

        /// <summary>
        /// The settings shown, and after OK the settings entered.
        /// </summary>
        public MandelbrotSettings Settings
        {
            get { return _settings; }
            set
            {
                _settings = value;
                widthTextBox.Text = value.Size.Width.ToString();
                heightTextBox.Text = value.Size.Height.ToString();
                iterationsTextBox.Text = value.MaxIterations.ToString();
                threadsTextBox.Text = value.ThreadCount.ToString();
                colorOffsetTextBox.Text = value.ColorOffset.ToString();
                _bounds = value.Bounds;
                _ShowBounds();
            }
        }

        public bool CenteredBounds
        {
            get { return centeredCheckBox.Checked; }
            set { centeredCheckBox.Checked = value; }
        }

        private string[] _GetBoundsTexts()
        {
            return new[] { realTextBox.Text, imaginaryTextBox.Text, sideTextBox.Text };
        }

        private void _ShowBounds()
        {
            var centered = _bounds.ToCentered();
            var values = _centered
                ? new[] { centered.RealCenter, centered.ImaginaryCenter, centered.MinRadius }
                : new[] { _bounds.RealMin, _bounds.ImaginaryMin, _bounds.Side };

            realLabel.Text = _centered ? "Real centre:" : "Real minimum:";
            imaginaryLabel.Text = _centered ? "Imaginary centre:" : "Imaginary minimum:";
            sideLabel.Text = _centered ? "Radius:" : "Side:";
            // The "R" format writes text that parses back to the same double, so when one field is
            // edited the other two are reread exactly.
            realTextBox.Text = values[0].ToString("R");
            imaginaryTextBox.Text = values[1].ToString("R");
            sideTextBox.Text = values[2].ToString("R");
            _shownBoundsTexts = _GetBoundsTexts();
        }

        /// <summary>
        /// Reads the bound fields into _bounds. Unchanged fields keep the bounds exactly as they
        /// were, since converting to the centred form and back can change the last bits.
        /// </summary>
        private bool _TryReadBounds()
        {
            var texts = _GetBoundsTexts();
            if (texts.SequenceEqual(_shownBoundsTexts))
                return true;

            var values = new double[3];
            for (int i = 0; i < values.Length; i++)
            {
                // NaN and infinity can come out of a successful parse, so they are rejected
                // separately; any failure leaves _bounds unchanged.
                if (!double.TryParse(texts[i], out values[i]) || double.IsNaN(values[i]) || double.IsInfinity(values[i]))
                    return false;
            }

            try
            {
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

        private void centeredCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Fields that don't read as bounds are replaced by the last bounds that did.
            _TryReadBounds();
            // _centered changes only after the read, because _TryReadBounds interprets the fields
            // in the form they were shown in.
            _centered = centeredCheckBox.Checked;
            _ShowBounds();
        }

        private static bool _TryReadInt(TextBox textBox, int minimum, out int value)
        {
            return int.TryParse(textBox.Text, out value) && value >= minimum;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            int width, height, iterations, threads, colorOffset;
            // The && chain stops at the first field that fails, and _TryReadBounds comes last, so
            // _bounds changes only when every whole number has read.
            if (_TryReadInt(widthTextBox, 1, out width) && _TryReadInt(heightTextBox, 1, out height)
                && _TryReadInt(iterationsTextBox, 1, out iterations) && _TryReadInt(threadsTextBox, 1, out threads)
                && _TryReadInt(colorOffsetTextBox, 0, out colorOffset) && _TryReadBounds())
            {
                // Until this line runs, Settings still returns the value that was set, so a
                // cancelled dialog gives back its input.
                _settings = new MandelbrotSettings(new System.Windows.Size(width, height), iterations, _bounds, threads, colorOffset);
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this,
                    "Width, height, iterations and threads must be whole numbers of 1 or more, and the colour offset one of 0 or more. " +
                    "The bounds must be numbers, and the side or radius must not be negative.",
                    "Options");
            }
        }
    }
}
