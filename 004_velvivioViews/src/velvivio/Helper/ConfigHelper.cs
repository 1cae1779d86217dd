using System.Configuration;

namespace velvivio.Helper
{
    public static class ConfigHelper
    {
        /// <summary>
        /// The appSettings value of the key in velvivio.exe.config, or the default when it is
        /// missing or not a whole number.
        /// </summary>
        public static int GetIntSetting(string key, int defaultValue)
        {
            return int.TryParse(ConfigurationManager.AppSettings[key], out int value) ? value : defaultValue;
        }
    }
}
