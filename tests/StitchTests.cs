using System.IO;
using velvivio.GlobalState;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// 004 velvivio: the calibrations that the stitch view offers and notes in a saved image.
    /// </summary>
    public class StitchTests
    {
        [Fact]
        public void CalibrationFileIsReadBackAsTheNoteItWrites()
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, new[] { "10x,1920,1080,0.52,um", "not a calibration", "40x,1280,720,0.125,mm" });
            Global.CalibrationFile = file;
            var calibrations = Global.GetCalibrations();
            File.Delete(file);

            Assert.Equal(2, calibrations.Count);
            Assert.Equal(1280, calibrations[1].Width);
            Assert.Equal(0.125, calibrations[1].LengthPerPixel);
            Assert.Equal("10x,1920,1080,0.52,um", calibrations[0].ToString());
        }
    }
}
