// Stand-in for the maker's Harveyosity.Util library: asks for a JPEG quality from 0 to 100.
using System.Windows.Forms;

namespace Harveyosity.Util.Forms
{
    public partial class JpegQualityDialog : Form
    {
        public JpegQualityDialog()
        {
            InitializeComponent();
        }

        public int Quality
        {
            get { return (int)qualityNumericUpDown.Value; }
            set { qualityNumericUpDown.Value = value; }
        }
    }
}
