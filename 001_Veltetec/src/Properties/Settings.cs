using System.Configuration;

namespace Veltetec.Properties
{
    /// <summary>
    /// User settings of the program, kept by .NET's settings provider.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// Whether a picture is sent to a single address.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool PictureOneUrl
        {
            get { return (bool)this["PictureOneUrl"]; }
            set { this["PictureOneUrl"] = value; }
        }
    }
}
