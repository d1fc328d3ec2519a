/*
 * Shows a view scale in a text box and, on OK, accepts the entry only if it is a whole number of
 * at least 1, then stores it and closes with OK.
 */
using System;
using System.Windows.Forms;

namespace Mandeldot
{
    /// <summary>
    /// Asks for a view scale in whole percent.
    /// </summary>
    public partial class CustomScaleDialog : Form
    {
        private int _viewScale;

        public CustomScaleDialog()
        {
            InitializeComponent();
        }

        public int ViewScale
        {
            get { return _viewScale; }
            set
            {
                _viewScale = value;
                scaleTextBox.Text = value.ToString();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            int scale;
            // Inputs such as "0", "-5" or "12.5" fail here; the dialog then stays open and
            // ViewScale keeps its earlier value.
            if (int.TryParse(scaleTextBox.Text, out scale) && scale >= 1)
            {
                _viewScale = scale;
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "The scale must be a whole number of 1 or more.", "Custom Scale");
            }
        }
    }
}
