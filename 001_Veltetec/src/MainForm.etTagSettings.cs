/*
 * Event handlers and setup routines on the main form for three side windows. The
 * continuous-capture text boxes clamp typed numbers on Enter and move focus along, and a
 * drawing-tool settings window hides instead of closing. For the tag settings window, one shared
 * test picks the drawing target: either every per-window drawing control or the single
 * multi-screen control. The chosen color and a marshaled LOGFONT are pushed into that target, then
 * a background thread reloads tag data on the UI thread once a second. Tag data comes from a JSON
 * file whose path the drawing control returns; each entry becomes an etTagData with a brightness
 * derived from its color, and the file is deleted after reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

using AxKoDrawLib;
using AForge.Video;
using System.Threading;
namespace Veltetec
{
    /// <summary>
    /// The MainForm is the main form of the application.
    /// </summary>
    public partial class MainForm : Veltetec.KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 连续摄影窗体相关事件

        /// <summary>
        /// 总抓取张数文本框回车
        /// </summary>
        private void txtTotalNumber_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Only Enter is handled. SuppressKeyPress keeps the key from reaching the text box
                // itself.
                e.SuppressKeyPress = true;
                try
                {
                    //如果不输入数字  默认为20
                    if (string.IsNullOrEmpty(csf.txtTotalNumber.Text))
                    {
                        csf.txtTotalNumber.Text = "20";
                    }
                    // Clamps to 1..999, but values below range fall back to the default 20 instead
                    // of 1: "0" becomes 20, "1500" becomes 999, and "42" stays 42.
                    int num = int.Parse(csf.txtTotalNumber.Text);
                    if (num < 1)
                    {
                        num = 20;
                    }
                    else if (num > 999)
                    {
                        num = 999;
                    }
                    csf.txtTotalNumber.Text = num.ToString();
                    // Focus moves on to the period box, so the fields can be filled by pressing
                    // Enter in sequence.
                    csf.txtPeriod.Focus();
                }
                catch (Exception ex)
                {
                    // Non-numeric text, or a number beyond int range, makes int.Parse throw and
                    // lands here. The box is reset to 20 and focus stays put.
                    csf.txtTotalNumber.Text = "20";
                }
            }
        }

        /// <summary>
        /// 摄影周期文本框回车
        /// </summary>
        private void txtPeriod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                try
                {
                    //如果不输入数字  默认为3
                    if (string.IsNullOrEmpty(csf.txtPeriod.Text))
                    {
                        csf.txtPeriod.Text = "3";
                    }
                    // The period is clamped to 3..60, and low values are raised to the minimum
                    // rather than to a default: "1" gives 3 and "90" gives 60.
                    int num = int.Parse(csf.txtPeriod.Text);
                    if (num < 3)
                    {
                        num = 3;
                    }
                    else if (num > 60)
                    {
                        num = 60;
                    }
                    csf.txtPeriod.Text = num.ToString();
                    // The countdown label is kept equal to the accepted period, both here and in
                    // the catch branch.
                    csf.lbCountDownTime.Text = num.ToString();
                    // When capture is bounded by total time, the duration box is next; otherwise
                    // the start button takes focus.
                    if (csf.rdTotalTime.Checked)
                        csf.txtTotalTime.Focus();
                    else
                        csf.btContinueSnapStart.Focus();
                }
                catch (Exception ex)
                {
                    csf.txtPeriod.Text = "3";
                    csf.lbCountDownTime.Text = "3";
                }
            }
        }

        /// <summary>
        /// 摄影持续时间
        /// </summary>
        private void txtTotalTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                try
                {
                    //如果不输入数字  默认为20
                    if (string.IsNullOrEmpty(csf.txtTotalTime.Text))
                    {
                        csf.txtTotalTime.Text = "20";
                    }
                    // The duration is clamped like the count but with an upper bound of 9999: "0"
                    // becomes 20 and "12000" becomes 9999.
                    int num = int.Parse(csf.txtTotalTime.Text);
                    if (num < 1)
                    {
                        num = 20;
                    }
                    else if (num > 9999)
                    {
                        num = 9999;
                    }
                    csf.txtTotalTime.Text = num.ToString();
                    csf.btContinueSnapStart.Focus();
                }
                catch (Exception ex)
                {
                    // A parse failure resets the duration to 20 without moving focus.
                    csf.txtTotalTime.Text = "20";
                }
            }
        }

        #endregion

        #region 手指，鼠标标志

        /// <summary>
        /// Puts the font button and the drawing settings control into the window below its title
        /// bar, stacked with 2-pixel gaps. The window is sized to fit them plus a 10-pixel bottom
        /// margin.
        /// </summary>
        public void DrawToolSetformInit()
        {
            DarwToolSetform.ForeColor = this.ForeColor;
            DarwToolSetform.BackColor = this.BackColor;
            DarwToolSetform.Controls.Add(btSetFont);
            DarwToolSetform.Controls.Add(Docdrawset);
            btSetFont.Location = new Point(2, DarwToolSetform.TitleBarHeight + 2);
            Docdrawset.Location = new Point(2, btSetFont.Location.Y + btSetFont.Height + 2);

            btSetFont.ForeColor = System.Drawing.Color.White;
            // Removing the handler before adding it keeps exactly one closing handler, even if
            // this init runs more than once.
            DarwToolSetform.FormClosing -= DarwToolSetform_FormClosing;
            DarwToolSetform.FormClosing += DarwToolSetform_FormClosing;
            Docdrawset.Height = 325;
            // Example: with a 30-pixel title bar and a 40-pixel button, the button sits at Y=32
            // and the settings control at 32+40+2=74. The window height is then 74+325+10=409.
            DarwToolSetform.Height = Docdrawset.Location.Y + Docdrawset.Height + 10;
        }

        /// <summary>
        /// Closing is always cancelled and the window is only hidden, so the same instance and its
        /// child controls can be shown again. The close button status is set back to Normal.
        /// </summary>
        private void DarwToolSetform_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DarwToolSetform != null)
                if (!DarwToolSetform.IsDisposed)
                {
                    DarwToolSetform.Visible = false;
                    DarwToolSetform.CloseButtonStatus = Veltetec.oComponent.ButtonStatus.Normal;
                }
            e.Cancel = true;
        }

        #region 手指，鼠标标志
        /// <summary>
        /// Styles, sizes, localizes and lays out the tag window, sends the saved tag color and font
        /// to the drawing target, positions the window, and restarts the refresh thread.
        /// </summary>
        public void etTagformInit()
        {
            etTagform.TopMost = true;
            etTagform.Font = frame.CurFont;
            etTagform.ForeColor = this.ForeColor;
            etTagform.BackColor = this.BackColor;

            // Every child control takes the form's font and colors before the mode-specific sizing
            // below.
            foreach (System.Windows.Forms.Control C1 in etTagform.Controls)
            {
                C1.Font = frame.CurFont;
                C1.ForeColor = etTagform.ForeColor;
                C1.BackColor = etTagform.BackColor;
            }

            // IsImageMode picks the control sizes. Mode 2 uses larger controls and color boxes
            // than mode 1, and mode 0 leaves the designer sizes as they are.
            if (IsImageMode == 1)
            {
                foreach (System.Windows.Forms.Control C1 in etTagform.Controls)
                {
                    if (C1 is oComponent.TrackEditBarEx || C1 is oComponent.ComboBoxExLineX)
                    {
                        C1.Width = 200;
                        C1.Height = 28;
                    }
                    else if (C1 is oComponent.ColorControl)
                    {
                        oComponent.ColorControl cc = C1 as oComponent.ColorControl;
                        cc.SingleBoxSize = new Size(39, 39);
                    }
                }
            }
            else if (IsImageMode == 2)
            {
                foreach (System.Windows.Forms.Control C1 in etTagform.Controls)
                {
                    if (C1 is oComponent.TrackEditBarEx)
                    {
                        C1.Width = 320;
                        C1.Height = 40;
                    }

                    else if (C1 is oComponent.ComboBoxExLineX)
                    {
                        C1.Width = 320;
                        C1.Height = 48;
                    }

                    else if (C1 is oComponent.ColorControl)
                    {
                        oComponent.ColorControl cc = C1 as oComponent.ColorControl;
                        cc.SingleBoxSize = new Size(63, 63);
                    }
                }
            }
            else if (IsImageMode == 0)
            {

            }

            etTagform.Is_DrawTitleText = true;

            etTagform.Text = oLang.oReadLangFromIni("etTagForm", "Text_etTagForm");
            etTagform.lbColor.Text = oLang.oReadLangFromIni("etTagForm", "Text_lbColor");
            etTagform.lbFontSize.Text = oLang.oReadLangFromIni("etTagForm", "Text_lbFontSize");
            etTagform.btClearAll.Text = oLang.oReadLangFromIni("etTagForm", "Text_btClearAll");
            etTagform.btOutput.Text = oLang.oReadLangFromIni("etTagForm", "Text_btOutput");

            // Controls are stacked top to bottom with a 10-pixel gap, each placed under the
            // previous one's bottom edge. The window width is the color control's width plus one
            // gap on each side.
            int VERTRES = 10;

            etTagform.lbColor.Location = new Point(etTagform.label1.Location.X, etTagform.label1.Location.Y + etTagform.label1.Height + VERTRES);
            etTagform.colorControl1.Location = new Point(etTagform.lbColor.Location.X, etTagform.lbColor.Location.Y + etTagform.lbColor.Height + VERTRES);
            etTagform.Width = etTagform.colorControl1.Width + VERTRES + VERTRES;

            etTagform.lbFontSize.Location = new Point(etTagform.colorControl1.Location.X, etTagform.colorControl1.Location.Y + etTagform.colorControl1.Height + VERTRES);
            etTagform.teFontSize.Location = new Point(etTagform.lbFontSize.Location.X, etTagform.lbFontSize.Location.Y + etTagform.lbFontSize.Height + VERTRES);

            etTagform.teFontSize.Location = new Point(etTagform.lbFontSize.Location.X, etTagform.lbFontSize.Location.Y + etTagform.lbFontSize.Height + VERTRES);

            etTagform.btClearAll.Location = new Point(etTagform.teFontSize.Location.X, etTagform.teFontSize.Location.Y + etTagform.teFontSize.Height + VERTRES);
            etTagform.btClearAll.Location = new Point(etTagform.teFontSize.Location.X, etTagform.teFontSize.Location.Y + etTagform.teFontSize.Height + VERTRES);
            // The output button shares the clear button's row, so the form height is taken from
            // the output button's bottom edge.
            etTagform.btOutput.Location = new Point(etTagform.btClearAll.Location.X + etTagform.btClearAll.Width + VERTRES, etTagform.btClearAll.Location.Y);

            etTagform.Height = etTagform.btOutput.Location.Y + etTagform.btOutput.Height + VERTRES;

            etTagform.teFontSize.Min = 10;
            etTagform.teFontSize.Max = MAX_PULL_ADDR_NUM;
            // The change handler is detached while the stored size is loaded, so setting Value
            // does not fire it and resend the font to the drawing controls.
            etTagform.teFontSize.TrackValueChaned -= new System.EventHandler(etTagform_teFontSize_TrackValueChaned);
            etTagform.teFontSize.Value = (int)AppSetZentatoId.Variables.etTag_Font.Size;
            etTagform.teFontSize.TrackValueChaned += new System.EventHandler(etTagform_teFontSize_TrackValueChaned);

            etTagform.colorControl1.SelectedColorIndexChanged -= new System.EventHandler(this.etTagform_colorControl1_SelectedColorIndexChanged);
            // The color handler is detached in the same way while the saved color is applied.
            etTagform.colorControl1.SelectedColor = AppSetZentatoId.Variables.etTagColor;
            etTagform.colorControl1.SelectedColorIndexChanged += new System.EventHandler(this.etTagform_colorControl1_SelectedColorIndexChanged);


            //TagFont
            m_localFont = new Font(AppSetZentatoId.Variables.st_Font.Name, AppSetZentatoId.Variables.etTag_Font.Size);
            // The font is converted to a Win32 LOGFONT and copied into unmanaged memory, so its
            // address can be passed to the drawing control as an int parameter.
            LOGFONT lf = new LOGFONT();
            m_localFont.ToLogFont(lf);
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
            Marshal.StructureToPtr(lf, lParam, false);

            // Because && binds tighter than ||, this is true in full-screen or document-edit mode,
            // or when the selected video player is hidden and ScreenNumber is 1. In that case
            // every per-window control is configured; otherwise the multi-screen control is.
            if ((IsFullScreen || IsMJWifiSystemDocEdit) || ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible == false
            && wnds.ScreenNumber == 1)
            {
                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    wnd.KoSetFunctionMode(0);
                    wnd.KoSetEntityType(97);
                    // Parameter 91 receives the color from GetCustomColor, and parameter 92
                    // receives the pointer to the LOGFONT built above.
                    wnd.KoSetParam(91, 0, (int)GetCustomColor(AppSetZentatoId.Variables.etTagColor));
                    wnd.KoSetParam(92, 0, (int)lParam);
                    wnd.KoSetParamByType(97, 0, 0);
                }
            }
            else
            {
                // The multi-screen control is switched to working mode 4 only if it is not already
                // in it. Its mouse state is set before the same entity type and parameters are
                // sent.
                if (MultipleScreen.KoGetWorkingMode() != 4)
                    MultipleScreen.KoSetWorkingMode(4);
                MainForm_Activated();

                MultipleScreen.KoSetMouseState(0);        // 0 is hand mode
                MultipleScreen.KoSetFunctionMode(0);
                MultipleScreen.KoSetEntityType(97);
                MultipleScreen.KoSetParam(91, 0, (int)GetCustomColor(AppSetZentatoId.Variables.etTagColor));
                MultipleScreen.KoSetParam(92, 0, (int)lParam);
                MultipleScreen.KoSetParamByType(97, 0, 0);
            }

            etTagform.btClearAll.Click -= new System.EventHandler(this.etTagform_btClearAll_Click);
            etTagform.btClearAll.Click += new System.EventHandler(this.etTagform_btClearAll_Click);

            etTagform.btOutput.Click -= new System.EventHandler(this.etTagform_btOutput_Click);
            etTagform.btOutput.Click += new System.EventHandler(this.etTagform_btOutput_Click);

            etTagform.FormClosing -= new FormClosingEventHandler(this.etTagform_FormClosing);
            etTagform.FormClosing += new FormClosingEventHandler(this.etTagform_FormClosing);
                     
            etTagform.StartPosition = FormStartPosition.Manual;
            // The window is placed in screen coordinates so its right edge lines up with the right
            // edge of spEx3's first panel. Example: spEx1 at screen (100,50), splitter distance
            // 300, spEx3 at (0,0), panel width 800, form width 250 gives X=950 and Y=50.
            Point location = this.PointToScreen(spEx1.Location);
            location.X = location.X + spEx1.SplitterDistance;
            etTagform.Location = new Point(location.X + spEx3.Location.X + spEx3.Panel1.Width - etTagform.Width, location.Y + spEx3.Location.Y);
            // Any earlier refresh thread is stopped before a new one starts. The synchronous
            // refresh that follows gives the count label an immediate value.
            if (RefreshetTagDataMThread != null)
                RefreshetTagDataMThread.Abort();
            RefreshetTagDataM();

            // When no tag data was read, all tags are deleted. Here the target is chosen only by
            // the selected player's visibility, not by the shared full-screen test.
            if (etTagDataM.Count == 0)
            {
                if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible == true)
                {
                    MultipleScreen.KoDeleteAllTag();      //删除手指标签
                }
                else
                {
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoDeleteAllTag();      //删除手指标签
                }
                
            }

            etTagform.label1.Text = oLang.oReadLangFromIni("etTagForm", "Text_label1") + etTagDataM.Count.ToString();


            // It is a background thread, so it does not keep the process alive after the main form
            // exits.
            RefreshetTagDataMThread = new System.Threading.Thread(RefreshetTagDataMThreadVoid);
            RefreshetTagDataMThread.IsBackground = true;
            RefreshetTagDataMThread.Start();
        }

        private void etTagform_teFontSize_TrackValueChaned(object sender, System.EventArgs e)
        {
            // Stores the new size in the shared settings and resends only the font pointer
            // (parameter 92); the color parameter is not touched.
            AppSetZentatoId.Variables.etTag_Font = new Font(AppSetZentatoId.Variables.st_Font.Name, (float)etTagform.teFontSize.Value);

            m_localFont = new Font(AppSetZentatoId.Variables.st_Font.Name, AppSetZentatoId.Variables.etTag_Font.Size);
            LOGFONT lf = new LOGFONT();
            m_localFont.ToLogFont(lf);
            IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
            Marshal.StructureToPtr(lf, lParam, false);

            if ((IsFullScreen || IsMJWifiSystemDocEdit) || ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible == false
            && wnds.ScreenNumber == 1)
            {
                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    wnd.KoSetFunctionMode(0);
                    wnd.KoSetEntityType(97);
                    wnd.KoSetParam(92, 0, (int)lParam);
                    wnd.KoSetParamByType(97, 0, 0);
                }
            }
            else
            {
                if (MultipleScreen.KoGetWorkingMode() != 4)
                    MultipleScreen.KoSetWorkingMode(4);
                MainForm_Activated();

                MultipleScreen.KoSetMouseState(0);        // 0 is hand mode
                MultipleScreen.KoSetFunctionMode(0);
                MultipleScreen.KoSetEntityType(97);
                MultipleScreen.KoSetParam(92, 0, (int)lParam);
                MultipleScreen.KoSetParamByType(97, 0, 0);
            }
        }

        private void etTagform_colorControl1_SelectedColorIndexChanged(object sender, System.EventArgs e)
        {
            // Stores the new color and resends only parameter 91 to whichever target the shared
            // test selects.
            AppSetZentatoId.Variables.etTagColor = etTagform.colorControl1.SelectedColor;

            if ((IsFullScreen || IsMJWifiSystemDocEdit) || ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible == false
            && wnds.ScreenNumber == 1)
            {
                m_localFont = new Font(AppSetZentatoId.Variables.st_Font.Name, AppSetZentatoId.Variables.st_Font.Size + 5);
                LOGFONT lf = new LOGFONT();
                m_localFont.ToLogFont(lf);
                IntPtr lParam = Marshal.AllocHGlobal(Marshal.SizeOf(lf));
                Marshal.StructureToPtr(lf, lParam, false);

                foreach (AxKoDraw wnd in wnds.KoWindows)
                {
                    wnd.KoSetFunctionMode(0);
                    wnd.KoSetEntityType(97);
                    wnd.KoSetParam(91, 0, (int)GetCustomColor(AppSetZentatoId.Variables.etTagColor));
                    wnd.KoSetParamByType(97, 0, 0);
                }
            }
            else
            {
                if (MultipleScreen.KoGetWorkingMode() != 4)
                    MultipleScreen.KoSetWorkingMode(4);
                MainForm_Activated();

                MultipleScreen.KoSetMouseState(0);        // 0 is hand mode
                MultipleScreen.KoSetFunctionMode(0);
                MultipleScreen.KoSetEntityType(97);
                MultipleScreen.KoSetParam(91, 0, (int)GetCustomColor(AppSetZentatoId.Variables.etTagColor));
                MultipleScreen.KoSetParamByType(97, 0, 0);
            }

        }


        /// <summary>
        /// Polls forever, once a second. The work goes through Invoke because it touches drawing
        /// controls and labels that belong to the UI thread; Invoke blocks this thread until that
        /// work finishes.
        /// </summary>
        private void RefreshetTagDataMThreadVoid()
        {
            while (true)
            {
                DelaySeconds(1);
                this.Invoke((MethodInvoker)delegate
                {
                    RefreshetTagDataM();
                    etTagform.label1.Text = oLang.oReadLangFromIni("etTagForm", "Text_label1") + etTagDataM.Count.ToString();
                });
            }
        }

        /// <summary>
        /// Rebuilds etTagDataM from the tag file reported by the target the shared test chooses,
        /// and an empty return clears the list. Any failure, such as a missing file or malformed
        /// JSON, is logged, and the list is left in whatever state it had reached.
        /// </summary>
        private void RefreshetTagDataM()
        {
            try
            {
                string getFilePathString;

                if ((IsFullScreen || IsMJWifiSystemDocEdit) || ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible == false
                && wnds.ScreenNumber == 1)
                {
                    getFilePathString = wnds.KoWindows[wnds.SelectedWindowIndex].KoGetTagInfo();
                }
                else
                {
                    getFilePathString = MultipleScreen.KoGetTagInfo();
                }


                if (getFilePathString != "")
                {
                    // The value KoGetTagInfo returns is used as a file path. The file must hold a
                    // JSON array, or the cast to JArray throws.
                    string josnString = File.ReadAllText(getFilePathString);
                    //写入Json对象
                    Newtonsoft.Json.Linq.JArray classArray = (Newtonsoft.Json.Linq.JArray)Newtonsoft.Json.JsonConvert.DeserializeObject(josnString);

                    etTagDataM.Clear();
                    //遍历数据
                    for (int i = 0; i < classArray.Count; i++)
                    {
                        // Each array element is turned back into text and stripped of line breaks.
                        // It is then deserialized into an enTagItem, whose idx, x, y and rgb are
                        // copied.
                        string temp = classArray[i].ToString().Replace("\n", "");
                        temp = temp.Replace("\r", "");

                        UtilJson.enTagItem d = Newtonsoft.Json.JsonConvert.DeserializeObject<UtilJson.enTagItem>(temp);
                        etTagData tagData = new etTagData();
                        tagData.No_ = d.idx;
                        tagData.x = d.x;
                        tagData.y = d.y;
                        Color color = ColorTranslator.FromWin32(d.rgb);
                        // Brightness is the weighted sum 0.3R + 0.6G + 0.1B, truncated to int,
                        // after FromWin32 splits rgb into channels. Example: R=200, G=100, B=50
                        // gives 60 + 60 + 5 = 125.
                        tagData.Brightness = (int)((float)(0.3 * color.R) + ((float)(0.6 * color.G)) + ((float)(0.1 * color.B)));
                        etTagDataM.Add(tagData);
                    }

              
                    // The file is deleted once read, so each tag file is consumed by a single
                    // refresh.
                    if (File.Exists(getFilePathString))
                    {
                        File.Delete(getFilePathString);
                    }
                }
                else
                {
                    etTagDataM.Clear();
                }
            }
            catch(Exception ex)
            {
                // Failures are logged as a fixed marker line followed by the full exception text.
                writeLog("error-r=2");
                writeLog(ex.ToString());
            }
        }

        /// <summary>
        /// Copies bmp into a new 24-bit-per-pixel etTagScrImage of the same size. It then sets each
        /// tag's Brightness from bmp's pixel at the tag's x, y, using the same weighting as
        /// RefreshetTagDataM. Coordinates outside bmp make GetPixel throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void GetPixBrightness(Bitmap bmp, List<etTagData> DataM)
        {
            etTagScrImage = new Bitmap(bmp.Width, bmp.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            Graphics g = System.Drawing.Graphics.FromImage(etTagScrImage);
            g.DrawImage(bmp, 0, 0, etTagScrImage.Width, etTagScrImage.Height);

            for (int i = 0; i < DataM.Count; i++)
            {
                Color color = bmp.GetPixel(DataM[i].x, DataM[i].y);
                DataM[i].Brightness = (int)((float)(0.3 * color.R) + ((float)(0.6 * color.G)) + ((float)(0.1 * color.B)));
            }
        }
        #endregion

        #endregion

    }
}
