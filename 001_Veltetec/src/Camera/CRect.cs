using System.Runtime.InteropServices;

namespace Veltetec
{
    /// <summary>
    /// A native RECT, as the drawing canvas writes it through a pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class CRect
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
