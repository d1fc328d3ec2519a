using System;
using System.Windows;

namespace Mandeldot
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    internal partial class App : Application
    {
        public static WpfMandelbrotSettings WpfMandelbrotSettings =>
            Mandeldot.Properties.Settings.Default.WpfMandelbrotSettings;
        
        public static int ThreadCount =>
            Mandeldot.Properties.Settings.Default.ThreadCount;

        /// <summary>
        /// Resets the WpfMandelbrotSettings and ThreadCount in Properties.Settings to their defaults
        /// when UseDefaults is set.
        /// </summary>
        static App()
        {
            // The stored settings are overwritten only when UseDefaults is true. Otherwise the
            // values saved earlier are used.
            if (!Mandeldot.Properties.Settings.Default.UseDefaults)
                return;

            Mandeldot.Properties.Settings.Default.WpfMandelbrotSettings =
                Mandeldot.WpfMandelbrotSettings.Default;

            Mandeldot.Properties.Settings.Default.ThreadCount =
                Environment.ProcessorCount;
        }
    }
}
