// Stand-in for the maker's Harveyosity.Util library: asks for a JPEG quality from 0 to 100.
using System;
using System.Windows.Forms;

namespace Harveyosity.Util.Forms
{
    public partial class JpegQualityDialog : Form
    {
        private int _quality;

        public JpegQualityDialog()
        {
            InitializeComponent();
        }

        public int Quality
        {
            get { return _quality; }
            set
            {
                _quality = value;
                qualityTextBox.Text = value.ToString();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            int quality;
            if (int.TryParse(qualityTextBox.Text, out quality) && quality >= 0 && quality <= 100)
            {
                _quality = quality;
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, "The quality must be a whole number from 0 to 100.", Text);
            }
        }
    }
}
