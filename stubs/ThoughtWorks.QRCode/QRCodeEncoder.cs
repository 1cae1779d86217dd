// Stand-in for the ThoughtWorks QR code library (not served): QRCodeEncoder hands the encoding on to QRCoder and
// draws the symbol, QRCodeScale pixels a module, without a quiet zone.
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ENCODE_MODE { ALPHA_NUMERIC, NUMERIC, BYTE }
        public enum ERROR_CORRECTION { L, M, Q, H }

        public ENCODE_MODE QRCodeEncodeMode { get; set; } = ENCODE_MODE.BYTE;
        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; } = ERROR_CORRECTION.M;
        public int QRCodeScale { get; set; } = 4;
        // 0 picks the smallest version that holds the data.
        public int QRCodeVersion { get; set; } = 7;

        public Bitmap Encode(string content)
        {
            var level = (QRCodeGenerator.ECCLevel)(int)QRCodeErrorCorrect;
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(content, level, QRCodeEncodeMode == ENCODE_MODE.BYTE, false, QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
            {
                const int quiet = 4;
                int modules = data.ModuleMatrix.Count - 2 * quiet, scale = QRCodeScale;
                var bmp = new Bitmap(modules * scale, modules * scale);
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    for (int y = 0; y < modules; y++)
                        for (int x = 0; x < modules; x++)
                            if (data.ModuleMatrix[y + quiet][x + quiet]) g.FillRectangle(Brushes.Black, x * scale, y * scale, scale, scale);
                }
                return bmp;
            }
        }
    }
}
