// Stand-in for the maker's Harveyosity.Util library: asks for a JPEG quality from 0 to 100.
using System.Windows;

namespace Harveyosity.Util.Wpf
{
    public partial class JpegQualityDialog : Window
    {
        public JpegQualityDialog()
        {
            InitializeComponent();
        }

        public int Quality
        {
            get { return (int)qualitySlider.Value; }
            set { qualitySlider.Value = value; }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
