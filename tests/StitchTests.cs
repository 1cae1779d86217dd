using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using velvivio.GlobalState;
using Xunit;

namespace Veltetec.Tests
{
    /// <summary>
    /// 004 velvivio: the calibrations that the stitch view offers and notes in a saved image, and
    /// the resource dictionaries its views draw on.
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

        /// <summary>
        /// Every key the views look up (FindResource in the code, DynamicResource/StaticResource in
        /// the XAML) is in each dictionary the start can pick: the button faces in the style of
        /// each screen size (1080p, 1440p, 2160p), the texts in each language.
        /// </summary>
        [Fact]
        public void EachStyleAndLanguageDictionaryHoldsEveryKeyTheViewsLookUp()
        {
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "004_velvivioViews");
            string views = string.Concat(Directory.GetFiles(Path.Combine(dir, "src"), "*.xaml*").Select(File.ReadAllText));
            var keys = Regex.Matches(views, @"FindResource\(([^;]*?)\)\s*[;)]").Cast<Match>()
                .SelectMany(m => Regex.Matches(m.Groups[1].Value, "\"([^\"]+)\"").Cast<Match>())
                .Concat(Regex.Matches(views, @"(?:Dynamic|Static)Resource ([\w.]+)").Cast<Match>())
                .Select(m => m.Groups[1].Value).Distinct().ToList();
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            Func<string, string[]> keysOf = file => XDocument.Load(file).Root.Elements().Select(e => (string)e.Attribute(x + "Key")).ToArray();
            string[] styles = Directory.GetFiles(Path.Combine(dir, "Resources", "stitch_imgs"), "ControlStyle*.xaml");
            string[] languages = Directory.GetFiles(Path.Combine(dir, "Resources", "Languages"), "*.xaml");

            Assert.Equal(3, styles.Length);
            Assert.Equal(7, languages.Length);
            Assert.Contains("ImportImg_UnEnable", keys);
            Assert.Contains("UiName.Sensitive", keys);
            foreach (string key in keys)
                foreach (string file in Regex.IsMatch(key, "_(Enable|UnEnable|Pressed)$") ? styles : languages)
                    Assert.True(keysOf(file).Contains(key), key + " is missing from " + Path.GetFileName(file));
        }
    }
}
