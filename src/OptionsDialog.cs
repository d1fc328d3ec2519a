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
        private MandelbrotSquareBounds _bounds = MandelbrotSquareBounds.Default;
        private bool _centered;
        private string[] _shownBoundsTexts;

        public OptionsDialog()
        {
            InitializeComponent();
            _shownBoundsTexts = _GetBoundsTexts();
        }

        public MandelbrotSettings Settings
        {
            get
            {
                return new MandelbrotSettings(
                    new System.Windows.Size((int)widthNumericUpDown.Value, (int)heightNumericUpDown.Value),
                    (int)iterationsNumericUpDown.Value, _bounds, (int)threadsNumericUpDown.Value,
                    (int)colorOffsetNumericUpDown.Value);
            }
            set
            {
                widthNumericUpDown.Value = (decimal)value.Size.Width;
                heightNumericUpDown.Value = (decimal)value.Size.Height;
                iterationsNumericUpDown.Value = value.MaxIterations;
                threadsNumericUpDown.Value = value.ThreadCount;
                colorOffsetNumericUpDown.Value = value.ColorOffset;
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
            _centered = centeredCheckBox.Checked;
            _ShowBounds();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (_TryReadBounds())
                DialogResult = DialogResult.OK;
            else
                MessageBox.Show(this, "The bounds must be numbers, and the side or radius must not be negative.", "Options");
        }
    }
}
