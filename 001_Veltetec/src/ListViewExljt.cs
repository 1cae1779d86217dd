/*
 * Extends ListView with a Win32 ShowScrollBar import and bar constants, and passes every window
 * message on to the base ListView handling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.InteropServices;
namespace Veltetec
{
    public class ListViewExljt : ListView
    {
        /// <summary>
        /// iBar picks the bar, SB_HORZ or SB_VERT below; a nonzero bShow shows it and zero hides
        /// it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "ShowScrollBar")]

        public static extern

        int ShowScrollBar(IntPtr hWnd, int iBar, int bShow);

        const int SB_HORZ = 0;

        const int SB_VERT = 1;
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (View == View.List)
            {
            }
            base.WndProc(ref m);
        }
    }
}
