/*
 * Keeps other screens in step with the drawing canvases and keeps each canvas's measurement rows
 * current as calculation entities change. When wnds.ScreenNumber is 1, zoom events from pnDoc1 are
 * passed to MultipleScreen, and so are rotate events from pnDoc1 to pnDoc9 and pan events from
 * pnDoc1 to pnDoc8. Zoom and rotate send the centre of the canvas view window, and pan sends the
 * event's raw coordinates. For pnDoc26 to pnDoc35, each entity change blanks a row of
 * Measured_outputNN after saving a copy to Measured_delSaveNN, or writes a saved copy back. The
 * handler then rebuilds tbResult, which all ten canvases share, so the box shows the rows of
 * whichever canvas raised the last event.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using Newtonsoft.Json;
using AxKoDrawLib;
using KoDrawLib;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Management;
using Microsoft.Win32;
using System.Security.Cryptography;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HSSF.UserModel;


using Color = System.Drawing.Color;
using System.Media;

using OpenCvSharp;
using OpenCvSharp.Extensions;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// nCalcIndex is 1-based: index 3 addresses row 2 of Measured_output26, and 0 or a value
        /// above Count throws. Types 0, 2 and 3 save the row and blank it. Types 1 and 4 put a
        /// saved copy back. Every event ends by rebuilding tbResult from all rows of this canvas.
        /// </summary>
        private void pnDoc26_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            // Any nChangeType other than 0 to 4 matches no case, so no row changes and only the
            // tbResult rebuild runs.
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    // The array is cloned before blanking, so the saved copy keeps the old strings
                    // while the live row is cleared. If the row was already blanked, the copy has
                    // an empty column 3, and the restore search can never match it.
                    Measured_delSave26.Add((string[])Measured_output26[e.nCalcIndex - 1].Clone());
                    // Columns 0 and 1 are left as they are. Clearing column 3 is what hides the
                    // row, because the rebuild below skips rows whose column 3 is empty.
                    for (int i = 2; i < Measured_output26[e.nCalcIndex - 1].Length; i++) { Measured_output26[e.nCalcIndex - 1][i] = ""; }
                    break;
                case 1:
                case 4:
                    // Types 1 and 4 restore the saved row whose index column (3) matches this
                    // entity's index; with none saved for it, the row stays as it is.
                    int delIndex = Measured_delSave26.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    // FindIndex returns the first match. If the same index was saved more than
                    // once, the oldest copy is the one restored.
                    if (delIndex == -1) break;
                    // The loop runs to the live row's length, so the saved copy must be at least
                    // that long. That holds when both came from the same row. Only columns 2 and
                    // up are written back, matching the columns that were blanked.
                    for (int i = 2; i < Measured_output26[e.nCalcIndex - 1].Length; i++) { Measured_output26[e.nCalcIndex - 1][i] = (string)Measured_delSave26[delIndex][i].Clone(); }
                    // The copy is dropped once used, so a second restore for the same index finds
                    // nothing and leaves the row alone. A later blanking saves a fresh copy.
                    Measured_delSave26.RemoveAt(delIndex);
                    break;
            }

            // Clearing first and rewriting every row means the box reflects the whole list after
            // this change, not just the one row that changed.
            tbResult.Text = "";
            for (int i = 0; i < Measured_output26.Count; i++)
            {
                // Column 3 decides whether a row is shown at all. Blanked rows, and any rows never
                // filled, are left out.
                if (!string.IsNullOrEmpty(Measured_output26[i][3]))
                {
                    // The heading is column 3 followed directly by column 2, with no separator:
                    // column 3 "A" and column 2 "B" give "AB".
                    tbResult.AppendText(Measured_output26[i][3] + Measured_output26[i][2]);
                    tbResult.AppendText("\r\n");
                    // Columns 4 onward each get a line of their own. Empty ones are skipped, so
                    // gaps inside a row add no blank lines.
                    for (int j = 4; j < Measured_output26[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output26[i][j]))
                        {
                            tbResult.AppendText(Measured_output26[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    // The extra line break leaves an empty line between the blocks of consecutive
                    // rows.
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same save, blank, restore and rebuild steps as pnDoc26's handler, applied only to
        /// Measured_output27 and Measured_delSave27. The rebuild replaces whatever another canvas
        /// last put in tbResult.
        /// </summary>
        private void pnDoc27_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    Measured_delSave27.Add((string[])Measured_output27[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output27[e.nCalcIndex - 1].Length; i++) { Measured_output27[e.nCalcIndex - 1][i] = ""; }
                    break;
                case 1:
                case 4:
                    // The lambda compares column 3 with the index written as decimal text, so a
                    // saved copy is found only when that column holds exactly that text.
                    int delIndex = Measured_delSave27.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output27[e.nCalcIndex - 1].Length; i++) { Measured_output27[e.nCalcIndex - 1][i] = (string)Measured_delSave27[delIndex][i].Clone(); }
                    Measured_delSave27.RemoveAt(delIndex);
                    break;
            }

            // tbResult is shared with the other canvas handlers, so this overwrites their output
            // with rows from Measured_output27 only.
            tbResult.Text = "";
            for (int i = 0; i < Measured_output27.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output27[i][3]))
                {
                    tbResult.AppendText(Measured_output27[i][3] + Measured_output27[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output27[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output27[i][j]))
                        {
                            tbResult.AppendText(Measured_output27[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Works on Measured_output28 and Measured_delSave28 with the same rules. Row nCalcIndex -
        /// 1 is the one saved, blanked or restored.
        /// </summary>
        private void pnDoc28_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    // Saving adds to the end of Measured_delSave28 without checking for an
                    // existing copy, so saved copies for one index can pile up.
                    Measured_delSave28.Add((string[])Measured_output28[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output28[e.nCalcIndex - 1].Length; i++) { Measured_output28[e.nCalcIndex - 1][i] = ""; }
                    break;
                case 1:
                case 4:
                    // With no saved copy for this index, for example a restore with no blanking
                    // before it, the row stays as it is and only the rebuild runs.
                    int delIndex = Measured_delSave28.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output28[e.nCalcIndex - 1].Length; i++) { Measured_output28[e.nCalcIndex - 1][i] = (string)Measured_delSave28[delIndex][i].Clone(); }
                    Measured_delSave28.RemoveAt(delIndex);
                    break;
            }

            tbResult.Text = "";
            for (int i = 0; i < Measured_output28.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output28[i][3]))
                {
                    tbResult.AppendText(Measured_output28[i][3] + Measured_output28[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output28[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output28[i][j]))
                        {
                            tbResult.AppendText(Measured_output28[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same handling for Measured_output29, with saved copies kept in Measured_delSave29.
        /// </summary>
        private void pnDoc29_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    Measured_delSave29.Add((string[])Measured_output29[e.nCalcIndex - 1].Clone());
                    // The first two columns of row nCalcIndex - 1 keep their values. Columns 2 and
                    // up become empty strings rather than null, which the IsNullOrEmpty checks in
                    // the rebuild treat alike.
                    for (int i = 2; i < Measured_output29[e.nCalcIndex - 1].Length; i++) { Measured_output29[e.nCalcIndex - 1][i] = ""; }
                    break;
                case 1:
                case 4:
                    int delIndex = Measured_delSave29.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output29[e.nCalcIndex - 1].Length; i++) { Measured_output29[e.nCalcIndex - 1][i] = (string)Measured_delSave29[delIndex][i].Clone(); }
                    Measured_delSave29.RemoveAt(delIndex);
                    break;
            }

            tbResult.Text = "";
            for (int i = 0; i < Measured_output29.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output29[i][3]))
                {
                    tbResult.AppendText(Measured_output29[i][3] + Measured_output29[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output29[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output29[i][j]))
                        {
                            tbResult.AppendText(Measured_output29[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same handling for Measured_output30 and Measured_delSave30, then tbResult shows that
        /// list.
        /// </summary>
        private void pnDoc30_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    Measured_delSave30.Add((string[])Measured_output30[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output30[e.nCalcIndex - 1].Length; i++) { Measured_output30[e.nCalcIndex - 1][i] = ""; }
                    break;
                case 1:
                case 4:
                    int delIndex = Measured_delSave30.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    // Restoring copies the saved strings back column by column into the existing
                    // row array, so other references to that array see the restored values.
                    for (int i = 2; i < Measured_output30[e.nCalcIndex - 1].Length; i++) { Measured_output30[e.nCalcIndex - 1][i] = (string)Measured_delSave30[delIndex][i].Clone(); }
                    Measured_delSave30.RemoveAt(delIndex);
                    break;
            }

            tbResult.Text = "";
            for (int i = 0; i < Measured_output30.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output30[i][3]))
                {
                    tbResult.AppendText(Measured_output30[i][3] + Measured_output30[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output30[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output30[i][j]))
                        {
                            tbResult.AppendText(Measured_output30[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same handling for Measured_output31 and Measured_delSave31.
        /// </summary>
        private void pnDoc31_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    Measured_delSave31.Add((string[])Measured_output31[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output31[e.nCalcIndex - 1].Length; i++) { Measured_output31[e.nCalcIndex - 1][i] = ""; }
                    break;
                case 1:
                case 4:
                    int delIndex = Measured_delSave31.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output31[e.nCalcIndex - 1].Length; i++) { Measured_output31[e.nCalcIndex - 1][i] = (string)Measured_delSave31[delIndex][i].Clone(); }
                    Measured_delSave31.RemoveAt(delIndex);
                    break;
            }

            // The rebuild walks every row of Measured_output31 in list order, so blocks appear in
            // row order, not in the order events arrived.
            tbResult.Text = "";
            for (int i = 0; i < Measured_output31.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output31[i][3]))
                {
                    tbResult.AppendText(Measured_output31[i][3] + Measured_output31[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output31[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output31[i][j]))
                        {
                            tbResult.AppendText(Measured_output31[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same handling for Measured_output32 and Measured_delSave32.
        /// </summary>
        private void pnDoc32_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    Measured_delSave32.Add((string[])Measured_output32[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output32[e.nCalcIndex - 1].Length; i++) { Measured_output32[e.nCalcIndex - 1][i] = ""; }
                    break;
                case 1:
                case 4:
                    // The match is made on the saved copy's column 3, not on its position in the
                    // list, so copies can be restored in any order.
                    int delIndex = Measured_delSave32.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output32[e.nCalcIndex - 1].Length; i++) { Measured_output32[e.nCalcIndex - 1][i] = (string)Measured_delSave32[delIndex][i].Clone(); }
                    Measured_delSave32.RemoveAt(delIndex);
                    break;
            }

            tbResult.Text = "";
            for (int i = 0; i < Measured_output32.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output32[i][3]))
                {
                    tbResult.AppendText(Measured_output32[i][3] + Measured_output32[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output32[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output32[i][j]))
                        {
                            tbResult.AppendText(Measured_output32[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same handling for Measured_output33 and Measured_delSave33.
        /// </summary>
        private void pnDoc33_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    Measured_delSave33.Add((string[])Measured_output33[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output33[e.nCalcIndex - 1].Length; i++) { Measured_output33[e.nCalcIndex - 1][i] = ""; }
                    break;
                case 1:
                case 4:
                    int delIndex = Measured_delSave33.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output33[e.nCalcIndex - 1].Length; i++) { Measured_output33[e.nCalcIndex - 1][i] = (string)Measured_delSave33[delIndex][i].Clone(); }
                    Measured_delSave33.RemoveAt(delIndex);
                    break;
            }

            tbResult.Text = "";
            for (int i = 0; i < Measured_output33.Count; i++)
            {
                // A row with a heading but all of columns 4 onward empty still prints its heading
                // line and the blank separator.
                if (!string.IsNullOrEmpty(Measured_output33[i][3]))
                {
                    tbResult.AppendText(Measured_output33[i][3] + Measured_output33[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output33[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output33[i][j]))
                        {
                            tbResult.AppendText(Measured_output33[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same handling for Measured_output34 and Measured_delSave34.
        /// </summary>
        private void pnDoc34_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    Measured_delSave34.Add((string[])Measured_output34[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output34[e.nCalcIndex - 1].Length; i++) { Measured_output34[e.nCalcIndex - 1][i] = ""; }
                    break;
                case 1:
                case 4:
                    int delIndex = Measured_delSave34.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output34[e.nCalcIndex - 1].Length; i++) { Measured_output34[e.nCalcIndex - 1][i] = (string)Measured_delSave34[delIndex][i].Clone(); }
                    Measured_delSave34.RemoveAt(delIndex);
                    break;
            }

            tbResult.Text = "";
            for (int i = 0; i < Measured_output34.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output34[i][3]))
                {
                    tbResult.AppendText(Measured_output34[i][3] + Measured_output34[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output34[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output34[i][j]))
                        {
                            tbResult.AppendText(Measured_output34[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Same handling for Measured_output35 and Measured_delSave35. This is the last canvas with
        /// entity-change handling here.
        /// </summary>
        private void pnDoc35_OnCalcEntityChanged(object sender, _DKoDrawEvents_OnCalcEntityChangedEvent e)
        {
            switch (e.nChangeType)
            {
                case 0:
                case 2:
                case 3:
                    Measured_delSave35.Add((string[])Measured_output35[e.nCalcIndex - 1].Clone());
                    for (int i = 2; i < Measured_output35[e.nCalcIndex - 1].Length; i++) { Measured_output35[e.nCalcIndex - 1][i] = ""; }
                    break;
                case 1:
                case 4:
                    int delIndex = Measured_delSave35.FindIndex(s => s[3] == e.nCalcIndex.ToString());
                    if (delIndex == -1) break;
                    for (int i = 2; i < Measured_output35[e.nCalcIndex - 1].Length; i++) { Measured_output35[e.nCalcIndex - 1][i] = (string)Measured_delSave35[delIndex][i].Clone(); }
                    Measured_delSave35.RemoveAt(delIndex);
                    break;
            }

            tbResult.Text = "";
            for (int i = 0; i < Measured_output35.Count; i++)
            {
                if (!string.IsNullOrEmpty(Measured_output35[i][3]))
                {
                    tbResult.AppendText(Measured_output35[i][3] + Measured_output35[i][2]);
                    tbResult.AppendText("\r\n");
                    for (int j = 4; j < Measured_output35[i].Length; j++)
                    {
                        if (!string.IsNullOrEmpty(Measured_output35[i][j]))
                        {
                            tbResult.AppendText(Measured_output35[i][j]);
                            tbResult.AppendText("\r\n");
                        }
                    }
                    tbResult.AppendText("\r\n");
                }
            }
        }

        /// <summary>
        /// Passes a zoom on pnDoc1 to MultipleScreen as the centre of pnDoc1's view window in
        /// screen terms, together with the old and new zoom values from the event.
        /// </summary>
        private void pnDoc1_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {
            // Nothing is sent unless this is screen 1 and IsDOCZoomChanged2 is set. When the flag
            // is clear, this event is dropped, but the flag is still set below.
            if (wnds.ScreenNumber == 1 && IsDOCZoomChanged2)
            {
                IntPtr handle = (IntPtr)pnDoc1.KoGetViewHWnd();   // 화면의 핸들을 가져온다
                Rect rect;
                GetWindowRect(handle, out rect);         // 핸들에 대한 창의 크기를 가져온다
                // Despite their names, screenWidth and screenHeight hold the centre X and Y. Left
                // 100 and Right 901 give 100 + 801 / 2 = 500, because integer division drops the
                // half.
                int screenWidth = rect.Left + (rect.Right - rect.Left) / 2;
                int screenHeight = rect.Top + (rect.Bottom - rect.Top) / 2;
                MultipleScreen.KoAnyScreenDrawZoom(screenWidth, screenHeight, e.nFromZoom, e.nToZoom);
            }
            // Setting the flag after the check means only the first zoom after it is cleared is
            // skipped. Later zooms are sent as long as nothing clears it again.
            IsDOCZoomChanged2 = true;
        }

        /// <summary>
        /// Zoom events from this canvas and from every canvas below are received but not passed on.
        /// Only pnDoc1's zoom reaches MultipleScreen.
        /// </summary>
        private void pnDoc2_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc3_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc4_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc5_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc6_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc7_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc8_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc9_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc17_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc18_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc19_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc20_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc21_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc22_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc23_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc24_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc25_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc26_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc27_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc28_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc29_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc30_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc31_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc32_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc33_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc34_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        private void pnDoc35_OnZoomChanged2(object sender, _DKoDrawEvents_OnZoomChanged2Event e)
        {

        }

        /// <summary>
        /// Unlike zoom, rotation has no extra flag, so every rotate on pnDoc1 is sent when
        /// ScreenNumber is 1. The pivot is the view window's centre, found the same way as for
        /// zoom.
        /// </summary>
        private void pnDoc1_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {
            if (wnds.ScreenNumber == 1)
            {
                IntPtr handle = (IntPtr)pnDoc1.KoGetViewHWnd();   // 화면의 핸들을 가져온다
                Rect rect;
                GetWindowRect(handle, out rect);         // 핸들에 대한 창의 크기를 가져온다
                int screenWidth = rect.Left + (rect.Right - rect.Left) / 2;
                int screenHeight = rect.Top + (rect.Bottom - rect.Top) / 2;
                // The from and to angles are passed on unchanged, and the centre point is
                // recomputed on every event, so a moved or resized window still gives its current
                // centre.
                MultipleScreen.KoAnyScreenDrawRotate(screenWidth, screenHeight, e.nFromAngle, e.nToAngle);
            }
        }

        /// <summary>
        /// Uses pnDoc2's own view window, so the pivot sent is that canvas's centre, not pnDoc1's.
        /// </summary>
        private void pnDoc2_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {
            if (wnds.ScreenNumber == 1)
            {
                IntPtr handle = (IntPtr)pnDoc2.KoGetViewHWnd();   // 화면의 핸들을 가져온다
                Rect rect;
                GetWindowRect(handle, out rect);         // 핸들에 대한 창의 크기를 가져온다
                int screenWidth = rect.Left + (rect.Right - rect.Left) / 2;
                int screenHeight = rect.Top + (rect.Bottom - rect.Top) / 2;
                MultipleScreen.KoAnyScreenDrawRotate(screenWidth, screenHeight, e.nFromAngle, e.nToAngle);
            }
        }

        /// <summary>
        /// Same rotate forwarding, with the centre taken from pnDoc3's view window.
        /// </summary>
        private void pnDoc3_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {
            if (wnds.ScreenNumber == 1)
            {
                IntPtr handle = (IntPtr)pnDoc3.KoGetViewHWnd();   // 화면의 핸들을 가져온다
                Rect rect;
                GetWindowRect(handle, out rect);         // 핸들에 대한 창의 크기를 가져온다
                int screenWidth = rect.Left + (rect.Right - rect.Left) / 2;
                int screenHeight = rect.Top + (rect.Bottom - rect.Top) / 2;
                MultipleScreen.KoAnyScreenDrawRotate(screenWidth, screenHeight, e.nFromAngle, e.nToAngle);
            }
        }

        /// <summary>
        /// Same rotate forwarding, with the centre taken from pnDoc4's view window.
        /// </summary>
        private void pnDoc4_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {
            if (wnds.ScreenNumber == 1)
            {
                IntPtr handle = (IntPtr)pnDoc4.KoGetViewHWnd();   // 화면의 핸들을 가져온다
                Rect rect;
                GetWindowRect(handle, out rect);         // 핸들에 대한 창의 크기를 가져온다
                int screenWidth = rect.Left + (rect.Right - rect.Left) / 2;
                int screenHeight = rect.Top + (rect.Bottom - rect.Top) / 2;
                MultipleScreen.KoAnyScreenDrawRotate(screenWidth, screenHeight, e.nFromAngle, e.nToAngle);
            }
        }

        /// <summary>
        /// Same rotate forwarding, with the centre taken from pnDoc5's view window.
        /// </summary>
        private void pnDoc5_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {
            if (wnds.ScreenNumber == 1)
            {
                IntPtr handle = (IntPtr)pnDoc5.KoGetViewHWnd();   // 화면의 핸들을 가져온다
                Rect rect;
                GetWindowRect(handle, out rect);         // 핸들에 대한 창의 크기를 가져온다
                int screenWidth = rect.Left + (rect.Right - rect.Left) / 2;
                int screenHeight = rect.Top + (rect.Bottom - rect.Top) / 2;
                MultipleScreen.KoAnyScreenDrawRotate(screenWidth, screenHeight, e.nFromAngle, e.nToAngle);
            }
        }

        /// <summary>
        /// Same rotate forwarding, with the centre taken from pnDoc6's view window.
        /// </summary>
        private void pnDoc6_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {
            if (wnds.ScreenNumber == 1)
            {
                IntPtr handle = (IntPtr)pnDoc6.KoGetViewHWnd();   // 화면의 핸들을 가져온다
                Rect rect;
                GetWindowRect(handle, out rect);         // 핸들에 대한 창의 크기를 가져온다
                int screenWidth = rect.Left + (rect.Right - rect.Left) / 2;
                int screenHeight = rect.Top + (rect.Bottom - rect.Top) / 2;
                MultipleScreen.KoAnyScreenDrawRotate(screenWidth, screenHeight, e.nFromAngle, e.nToAngle);
            }
        }

        /// <summary>
        /// Same rotate forwarding, with the centre taken from pnDoc7's view window.
        /// </summary>
        private void pnDoc7_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {
            if (wnds.ScreenNumber == 1)
            {
                IntPtr handle = (IntPtr)pnDoc7.KoGetViewHWnd();   // 화면의 핸들을 가져온다
                Rect rect;
                GetWindowRect(handle, out rect);         // 핸들에 대한 창의 크기를 가져온다
                int screenWidth = rect.Left + (rect.Right - rect.Left) / 2;
                int screenHeight = rect.Top + (rect.Bottom - rect.Top) / 2;
                MultipleScreen.KoAnyScreenDrawRotate(screenWidth, screenHeight, e.nFromAngle, e.nToAngle);
            }
        }

        /// <summary>
        /// Same rotate forwarding, with the centre taken from pnDoc8's view window.
        /// </summary>
        private void pnDoc8_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {
            if (wnds.ScreenNumber == 1)
            {
                IntPtr handle = (IntPtr)pnDoc8.KoGetViewHWnd();   // 화면의 핸들을 가져온다
                Rect rect;
                GetWindowRect(handle, out rect);         // 핸들에 대한 창의 크기를 가져온다
                int screenWidth = rect.Left + (rect.Right - rect.Left) / 2;
                int screenHeight = rect.Top + (rect.Bottom - rect.Top) / 2;
                MultipleScreen.KoAnyScreenDrawRotate(screenWidth, screenHeight, e.nFromAngle, e.nToAngle);
            }
        }

        /// <summary>
        /// pnDoc9 is the last canvas whose rotation is passed on. Canvases 17 to 35 below do
        /// nothing on rotate.
        /// </summary>
        private void pnDoc9_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {
            if (wnds.ScreenNumber == 1)
            {
                IntPtr handle = (IntPtr)pnDoc9.KoGetViewHWnd();   // 화면의 핸들을 가져온다
                Rect rect;
                GetWindowRect(handle, out rect);         // 핸들에 대한 창의 크기를 가져온다
                int screenWidth = rect.Left + (rect.Right - rect.Left) / 2;
                int screenHeight = rect.Top + (rect.Bottom - rect.Top) / 2;
                MultipleScreen.KoAnyScreenDrawRotate(screenWidth, screenHeight, e.nFromAngle, e.nToAngle);
            }
        }

        /// <summary>
        /// Rotation on this canvas and the ones after it is received without effect, so other
        /// screens are not told.
        /// </summary>
        private void pnDoc17_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc18_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc19_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc20_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc21_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc22_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc23_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc24_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc25_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc26_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc27_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc28_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc29_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc30_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc31_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc32_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc33_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc34_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }

        private void pnDoc35_OnCanvasBeginRotate(object sender, _DKoDrawEvents_OnCanvasBeginRotateEvent e)
        {

        }


        /// <summary>
        /// Panning sends the event's from and to points as they are, with no window centre, and
        /// only while IsDOCCanvasMoving2 is set on screen 1.
        /// </summary>
        private void pnDoc1_OnCanvasMoving2(object sender, _DKoDrawEvents_OnCanvasMoving2Event e)
        {
            if (wnds.ScreenNumber == 1 && IsDOCCanvasMoving2)
            {
                // All eight pan handlers call the same MultipleScreen method under the same flag,
                // so a pan on any of pnDoc1 to pnDoc8 is replayed the same way.
                MultipleScreen.KoAnyScreenDrawMove(e.nFromX, e.nFromY, e.nToX, e.nToY);
            }
        }

        /// <summary>
        /// Same pan forwarding for pnDoc2. Nothing here identifies which canvas moved.
        /// </summary>
        private void pnDoc2_OnCanvasMoving2(object sender, _DKoDrawEvents_OnCanvasMoving2Event e)
        {
            if (wnds.ScreenNumber == 1 && IsDOCCanvasMoving2)
            {
                MultipleScreen.KoAnyScreenDrawMove(e.nFromX, e.nFromY, e.nToX, e.nToY);
            }
        }

        /// <summary>
        /// Same pan forwarding for pnDoc3.
        /// </summary>
        private void pnDoc3_OnCanvasMoving2(object sender, _DKoDrawEvents_OnCanvasMoving2Event e)
        {
            if (wnds.ScreenNumber == 1 && IsDOCCanvasMoving2)
            {
                MultipleScreen.KoAnyScreenDrawMove(e.nFromX, e.nFromY, e.nToX, e.nToY);
            }
        }

        /// <summary>
        /// Same pan forwarding for pnDoc4.
        /// </summary>
        private void pnDoc4_OnCanvasMoving2(object sender, _DKoDrawEvents_OnCanvasMoving2Event e)
        {
            if (wnds.ScreenNumber == 1 && IsDOCCanvasMoving2)
            {
                MultipleScreen.KoAnyScreenDrawMove(e.nFromX, e.nFromY, e.nToX, e.nToY);
            }
        }

        /// <summary>
        /// Same pan forwarding for pnDoc5.
        /// </summary>
        private void pnDoc5_OnCanvasMoving2(object sender, _DKoDrawEvents_OnCanvasMoving2Event e)
        {
            if (wnds.ScreenNumber == 1 && IsDOCCanvasMoving2)
            {
                MultipleScreen.KoAnyScreenDrawMove(e.nFromX, e.nFromY, e.nToX, e.nToY);
            }
        }

        /// <summary>
        /// Same pan forwarding for pnDoc6.
        /// </summary>
        private void pnDoc6_OnCanvasMoving2(object sender, _DKoDrawEvents_OnCanvasMoving2Event e)
        {
            if (wnds.ScreenNumber == 1 && IsDOCCanvasMoving2)
            {
                MultipleScreen.KoAnyScreenDrawMove(e.nFromX, e.nFromY, e.nToX, e.nToY);
            }
        }

        /// <summary>
        /// Same pan forwarding for pnDoc7.
        /// </summary>
        private void pnDoc7_OnCanvasMoving2(object sender, _DKoDrawEvents_OnCanvasMoving2Event e)
        {
            if (wnds.ScreenNumber == 1 && IsDOCCanvasMoving2)
            {
                MultipleScreen.KoAnyScreenDrawMove(e.nFromX, e.nFromY, e.nToX, e.nToY);
            }
        }

        /// <summary>
        /// Same pan forwarding for pnDoc8, the last canvas whose pan is sent on.
        /// </summary>
        private void pnDoc8_OnCanvasMoving2(object sender, _DKoDrawEvents_OnCanvasMoving2Event e)
        {
            if (wnds.ScreenNumber == 1 && IsDOCCanvasMoving2)
            {
                MultipleScreen.KoAnyScreenDrawMove(e.nFromX, e.nFromY, e.nToX, e.nToY);
            }
        }
    }
}
