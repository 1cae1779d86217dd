/*
 * Exposes the program's images as static properties. Each one builds a new empty bitmap of a fixed
 * size on every read, so two reads never return the same object, and each caller owns the bitmap
 * it gets.
 */
using System.Drawing;

namespace Veltetec.Properties
{
    /// <summary>
    /// The program's images; the pictures themselves are not in the first commit, so each is a
    /// blank placeholder of a plain size.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Every pixel starts fully transparent in the default 32-bit ARGB format.
        /// </summary>
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        /// <summary>
        /// The sizes fall into groups: 462 by 268 for the two wide images, 128 square, and 16 or 24
        /// square for the small ones.
        /// </summary>
        internal static Bitmap JCAMSplashscreen { get { return Blank(462, 268); } }
        internal static Bitmap 南京奥力初始界面new { get { return Blank(462, 268); } }
        internal static Bitmap selnezo_edu_download_qrcode { get { return Blank(128, 128); } }
        internal static Bitmap userform_close { get { return Blank(16, 16); } }
        internal static Bitmap _5按钮 { get { return Blank(16, 16); } }
        internal static Bitmap Face_0 { get { return Blank(24, 24); } }
        internal static Bitmap Face_1 { get { return Blank(24, 24); } }
        internal static Bitmap _01 { get { return Blank(24, 24); } }
        internal static Bitmap _02 { get { return Blank(24, 24); } }
        internal static Bitmap _03 { get { return Blank(24, 24); } }
        internal static Bitmap _04 { get { return Blank(24, 24); } }
        internal static Bitmap _05 { get { return Blank(24, 24); } }
        internal static Bitmap _06 { get { return Blank(24, 24); } }
        internal static Bitmap _07 { get { return Blank(24, 24); } }
        internal static Bitmap _08 { get { return Blank(24, 24); } }
        internal static Bitmap _09 { get { return Blank(24, 24); } }
        internal static Bitmap _10 { get { return Blank(24, 24); } }
    }
}
