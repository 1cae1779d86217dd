using System;
using System.Net.Configuration;
using System.Reflection;

namespace Veltetec
{
    /// <summary>
    /// Program-wide flags and helpers: lenient HTTP header parsing for the cameras' web servers,
    /// and the brightness slider, which has 64 steps (0 to 63) whenever the device's range is
    /// wider, mapped linearly onto the device range.
    /// </summary>
    public static class Glabal
    {
        private const int BrightnessSteps = 63;
        private const int WifiBrightnessMax = 255;

        public static bool IsStartMerge;
        public static string _IMX174Frame;

        /// <summary>
        /// Lets HttpWebRequest accept the non-standard headers the cameras answer with; false when
        /// the runtime has no such setting.
        /// </summary>
        public static bool SetAllowUnsafeHeaderParsing(bool allow)
        {
            Type section = typeof(SettingsSection).Assembly.GetType("System.Net.Configuration.SettingsSectionInternal");
            if (section == null)
                return false;
            object instance = section.InvokeMember("Section", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });
            FieldInfo field = section.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
            if (instance == null || field == null)
                return false;
            field.SetValue(instance, allow);
            return true;
        }

        /// <summary>The slider range for a device range min..max.</summary>
        public static Tuple<int, int> GetBrightnessAreaForUsb(oUvc cam, int min, int max)
        {
            return Area(min, max);
        }

        public static int GetBrightnessKeyForUsb(oUvc cam, int value)
        {
            return ToKey(value, cam.Gain.Min, cam.Gain.Max);
        }

        public static int GetBrightnessValueForUsb(oUvc cam, int key)
        {
            return ToValue(key, cam.Gain.Min, cam.Gain.Max);
        }

        /// <summary>The slider range for a Wi-Fi camera's range min..max (player: the camera's player).</summary>
        public static Tuple<int, int> GetBrightnessAreaForWifi(object player, int min, int max)
        {
            return Area(min, max);
        }

        /// <summary>The slider position of a Wi-Fi camera's brightness (0..255) on a slider of maxKey.</summary>
        public static int GetBrightnessKeyForWifi(object player, int value, int maxKey)
        {
            return maxKey == BrightnessSteps ? ToKey(value, 0, WifiBrightnessMax) : value;
        }

        /// <summary>The Wi-Fi camera's brightness (min..255) for a position of the 64-step slider.</summary>
        public static int GetBrightnessValueForWifi(object player, int key, int min)
        {
            return ToValue(key, min, WifiBrightnessMax);
        }

        private static Tuple<int, int> Area(int min, int max)
        {
            return max - min > BrightnessSteps ? Tuple.Create(0, BrightnessSteps) : Tuple.Create(min, max);
        }

        private static int ToKey(int value, int min, int max)
        {
            if (max - min <= BrightnessSteps)
                return value;
            return (int)Math.Round((double)(Math.Max(min, Math.Min(max, value)) - min) * BrightnessSteps / (max - min));
        }

        private static int ToValue(int key, int min, int max)
        {
            if (max - min <= BrightnessSteps)
                return key;
            return min + (int)Math.Round((double)key * (max - min) / BrightnessSteps);
        }
    }
}
