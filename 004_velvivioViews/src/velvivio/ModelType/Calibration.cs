using System.Globalization;
using System.Runtime.InteropServices;

namespace velvivio.ModelType
{
    /// <summary>
    /// A length calibration made at one camera resolution: how long one pixel is, in Unit.
    /// </summary>
    public class Calibration
    {
        public string Name { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public double LengthPerPixel { get; set; }
        public string Unit { get; set; }

        /// <summary>
        /// "name,width,height,length per pixel,unit", e.g. "10x,1920,1080,0.52,μm"; this is also
        /// the note written into a saved stitch image.
        /// </summary>
        public override string ToString()
        {
            return string.Join(",", Name, Width, Height, LengthPerPixel.ToString(CultureInfo.InvariantCulture), Unit);
        }

        /// <summary>
        /// The reverse of ToString; null when the line does not hold the five fields.
        /// </summary>
        public static Calibration Parse(string line)
        {
            var parts = line.Split(',');
            if (parts.Length != 5 || !int.TryParse(parts[1], out int width) || !int.TryParse(parts[2], out int height)
                || !double.TryParse(parts[3], NumberStyles.Float, CultureInfo.InvariantCulture, out double length))
            {
                return null;
            }
            return new Calibration { Name = parts[0], Width = width, Height = height, LengthPerPixel = length, Unit = parts[4] };
        }
    }

    public enum LimitStitchDirection
    {
        NoLimit = 0,
        LimitToDown
    }

    /// <summary>
    /// The stitcher's settings, handed to the native SetAdvancedSetting.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AdvancedSetting
    {
        [MarshalAs(UnmanagedType.I1)] public bool openSeamFusion;
        [MarshalAs(UnmanagedType.I1)] public bool lowQualitySupport;
        public LimitStitchDirection limitStitchDirection;
        public int featurePointNumber;
        public int matchPointNumber;
        [MarshalAs(UnmanagedType.I1)] public bool brightnessFix;
    }
}
