using System.Drawing;
using System.IO;

namespace Veltetec.oTool
{
    /// <summary>
    /// Images embedded in this assembly, looked up by their manifest name ("oTool.Resources.folder.file.png").
    /// </summary>
    public static class Rs
    {
        public static Image GetEmbeddedResourceImage(string name)
        {
            Stream stream = typeof(Rs).Assembly.GetManifestResourceStream(name);
            // The icons are not shipped: a missing one is a blank placeholder, a plain light square that shows where its button is.
            if (stream == null)
            {
                Bitmap blank = new Bitmap(32, 32);
                using (Graphics g = Graphics.FromImage(blank))
                {
                    g.Clear(Color.Gainsboro);
                    g.DrawRectangle(Pens.Gray, 0, 0, 31, 31);
                }
                return blank;
            }
            using (stream)
            {
                return new Bitmap(stream);
            }
        }
    }
}
