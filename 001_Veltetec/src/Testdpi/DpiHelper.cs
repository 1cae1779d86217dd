/*
 * Reads the screen's horizontal DPI through Win32: the process is marked DPI-aware first, then a
 * screen device context is borrowed, queried for logical pixels per inch and released before
 * returning the horizontal value.
 */
using System;
using System.Runtime.InteropServices;

namespace Testdpi{
     class DpiHelper
        {
           
                [DllImport("user32.dll", EntryPoint = "GetDC")]
                public static extern System.IntPtr GetDC(System.IntPtr ptr);

                [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
                public static extern System.IntPtr ReleaseDC(System.IntPtr hWnd, System.IntPtr hDc);

                [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
                public static extern int GetDeviceCaps(System.IntPtr hdc, int nIndex);

                [DllImport("user32.dll", EntryPoint = "SetProcessDPIAware")]
                internal static extern bool SetProcessDPIAware();
                const int LOGPIXELSX = 88;  //dpi
                const int LOGPIXELSY = 90;
                public static int ignoreDPI()
                {
                    // Without DPI awareness, Windows can report a virtualized 96 DPI on scaled
                    // displays instead of the real setting.
                    SetProcessDPIAware();
                    IntPtr hdc = GetDC(IntPtr.Zero);
                    int dpix = GetDeviceCaps(hdc, LOGPIXELSX);
                    int dpiy = GetDeviceCaps(hdc, LOGPIXELSY);
                    // A device context from GetDC must be released, or it stays held.
                    ReleaseDC(IntPtr.Zero, hdc);
                    return dpix;
                }
        }
    
}
