/*
 * Shows an about window whose rich text box, once loaded, is filled from an RTF resource embedded
 * in the entry assembly. Its hyperlinks open their address with Process.Start. LicenseScale is a
 * dependency property defaulting to 0.8, so it can be bound or styled.
 */
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Mandeldot
{
    public partial class AboutDialog : Window
    {
        public static readonly DependencyProperty LicenseScaleProperty =
                    DependencyProperty.Register("LicenseScale", typeof(double),
                        typeof(AboutDialog), new PropertyMetadata(.8));
        public double LicenseScale
        {
            get { return (double)GetValue(LicenseScaleProperty); }
            set { SetValue(LicenseScaleProperty, value); }
        }

        public AboutDialog()
        {
            this.InitializeComponent();
        }

        private void AboutRichTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            var tb = (RichTextBox)e.OriginalSource;

            using (var rtfStream = Assembly.GetEntryAssembly().GetManifestResourceStream("Mandeldot.Mandeldot license.rtf"))
            {
                // Selecting everything first makes Load replace the whole document rather than
                // insert at the caret.
                tb.SelectAll();

                var sel = tb.Selection;
                sel.Load(rtfStream, DataFormats.Rtf);
            }
        }

        private void Hyperlink_Navigate(object sender, RoutedEventArgs e)
        {
            Process.Start(((Hyperlink)e.OriginalSource).NavigateUri.AbsoluteUri);
        }
    }
}
