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
            // The icons are not shipped: a missing one is a blank placeholder.
            if (stream == null) return new Bitmap(32, 32);
            using (stream)
            {
                return new Bitmap(stream);
            }
        }
    }
}
