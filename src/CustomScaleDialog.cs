using System.Windows.Forms;

namespace Mandeldot
{
    /// <summary>
    /// Asks for a view scale in whole percent.
    /// </summary>
    public partial class CustomScaleDialog : Form
    {
        public CustomScaleDialog()
        {
            InitializeComponent();
        }

        public int ViewScale
        {
            get { return (int)scaleNumericUpDown.Value; }
            set { scaleNumericUpDown.Value = value; }
        }
    }
}
