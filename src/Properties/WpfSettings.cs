using System.Configuration;
using System.Windows;

namespace Mandeldot.Properties
{
    /// <summary>
    /// The WPF program's user settings, kept between runs in the user's config file.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings _default = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return _default; }
        }

        /// <summary>
        /// None stored at first, so the shim falls back to WpfMandelbrotSettings.Default.
        /// </summary>
        [UserScopedSetting]
        public WpfMandelbrotSettings WpfMandelbrotSettings
        {
            get { return (WpfMandelbrotSettings)this["WpfMandelbrotSettings"]; }
            set { this["WpfMandelbrotSettings"] = value; }
        }

        /// <summary>
        /// 0 means every processor.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int ThreadCount
        {
            get { return (int)this["ThreadCount"]; }
            set { this["ThreadCount"] = value; }
        }

        /// <summary>
        /// When set, App puts the default render settings and thread count back at start.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool UseDefaults
        {
            get { return (bool)this["UseDefaults"]; }
            set { this["UseDefaults"] = value; }
        }

        /// <summary>
        /// None stored at first.
        /// </summary>
        [UserScopedSetting]
        public Mandeldot.DragMode? DragMode
        {
            get { return (Mandeldot.DragMode?)this["DragMode"]; }
            set { this["DragMode"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FitWindowToImage
        {
            get { return (bool)this["FitWindowToImage"]; }
            set { this["FitWindowToImage"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FitImageToWindow
        {
            get { return (bool)this["FitImageToWindow"]; }
            set { this["FitImageToWindow"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("1")]
        public double ViewScale
        {
            get { return (double)this["ViewScale"]; }
            set { this["ViewScale"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowStatus
        {
            get { return (bool)this["ShowStatus"]; }
            set { this["ShowStatus"] = value; }
        }

        /// <summary>
        /// Large enough for the default 512x512 image with the menu and the status bar.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("560, 640")]
        public Size WindowSize
        {
            get { return (Size)this["WindowSize"]; }
            set { this["WindowSize"] = value; }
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
