/*
 * Keeps the Windows Forms program's choices between runs. Each property reads and writes
 * ApplicationSettingsBase's indexer under its own name, and its DefaultSettingValue text supplies
 * the value when nothing has been saved. Changes stay in memory until Save writes them to the
 * user's config file; Reload rereads that file and Reset restores the defaults.
 */
using System.Configuration;
using System.Drawing;

namespace Mandeldot.Properties
{
    /// <summary>
    /// The Windows Forms program's user settings, kept between runs in the user's config file.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one shared instance so that calls on it from several threads are
        /// serialised; the cast is needed because Synchronized returns SettingsBase.
        /// </summary>
        private static readonly Settings _default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return _default; }
        }

        /// <summary>
        /// True until the first save, so a first start shows MandelbrotSettings.Default.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool UseDefault
        {
            // The key must match the property name exactly, because ApplicationSettingsBase
            // registers each setting under the name of the property that carries the attribute.
            get { return (bool)this["UseDefault"]; }
            set { this["UseDefault"] = value; }
        }

        /// <summary>
        /// This is WPF's Size, unlike WindowSize, which uses System.Drawing's; the default is a 512
        /// by 512 image.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("512, 512")]
        public System.Windows.Size Size
        {
            get { return (System.Windows.Size)this["Size"]; }
            set { this["Size"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("500")]
        public int MaxIterations
        {
            get { return (int)this["MaxIterations"]; }
            set { this["MaxIterations"] = value; }
        }

        /// <summary>
        /// The square bounds as MandeldotForm._FormatBounds writes them: tab-separated.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("-2.05\t-1.3\t2.6")]
        public string Bounds
        {
            // Read as real minimum, imaginary minimum and side, the default square runs from -2.05
            // to 0.55 on the real axis and from -1.3 to 1.3 on the imaginary axis, so it is
            // centred on -0.75.
            get { return (string)this["Bounds"]; }
            set { this["Bounds"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public int Threads
        {
            get { return (int)this["Threads"]; }
            set { this["Threads"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int ColorOffset
        {
            get { return (int)this["ColorOffset"]; }
            set { this["ColorOffset"] = value; }
        }

        /// <summary>
        /// Empty keeps the designer's window size.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0, 0")]
        public Size WindowSize
        {
            get { return (Size)this["WindowSize"]; }
            set { this["WindowSize"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool ShowStatus
        {
            get { return (bool)this["ShowStatus"]; }
            set { this["ShowStatus"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FitToWindow
        {
            get { return (bool)this["FitToWindow"]; }
            set { this["FitToWindow"] = value; }
        }

        /// <summary>
        /// The view zoom multiplies the image's size on screen, so 1.5 shows a 512-pixel image 768
        /// pixels wide.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("1")]
        public double ViewScale
        {
            get { return (double)this["ViewScale"]; }
            set { this["ViewScale"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SavePath
        {
            get { return (string)this["SavePath"]; }
            set { this["SavePath"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("0")]
        public int SaveFormat
        {
            get { return (int)this["SaveFormat"]; }
            set { this["SaveFormat"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("90")]
        public int SaveJpegQuality
        {
            get { return (int)this["SaveJpegQuality"]; }
            set { this["SaveJpegQuality"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool OptionsCenteredBounds
        {
            get { return (bool)this["OptionsCenteredBounds"]; }
            set { this["OptionsCenteredBounds"] = value; }
        }
    }
}
