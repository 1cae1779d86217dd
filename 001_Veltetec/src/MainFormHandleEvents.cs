/*
 * Event handlers on MainForm for the floating toolbox that drives full-screen drawing. A
 * screen-capture handler saves a bitmap to the picture folder and loads it into a list view. The
 * other handlers resize the tool panel, open the shape and colour pickers, and push line width and
 * line type into the MultipleScreen drawing control and, for line type, into every window in
 * wnds.KoWindows. The rest switch the control into erase, undo, redo, text, modify and pencil
 * modes. Most tool handlers first call CloseOtherForm, set the mouse state to msNone, and clear
 * both btPenetrate.Selected and IsPenetrate before changing mode; shared settings live in
 * KodarwParam and AppSetZentatoId.Variables.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Veltetec.oTool;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm
    {
        /// <summary>
        /// 截屏
        /// </summary>
        void m_ToolBoxForm_btPrintScreen_Click(object sender, EventArgs e)
        {
            // Any exception from the capture, the save or the list-view load ends up in the empty
            // catch, so a failed capture leaves no trace and adds nothing to the list.
            try
            {
                // GetDC with a zero handle gives the whole-screen device context; it is released
                // right after the capability values are read, before any drawing starts.
                IntPtr hDCMonitor = GetDC(IntPtr.Zero);
                int logicWidth = GetDeviceCaps(hDCMonitor, DESKTOPHORZRES);
                int physWidth = GetDeviceCaps(hDCMonitor, 8);
                // The scale is the DESKTOPHORZRES capability divided by capability 8. For example,
                // 2880 / 1920 gives 1.5. Both the width and the height of the capture are
                // multiplied by this one width ratio.
                float ScreenWidthScaling = (float)GetDeviceCaps(hDCMonitor, DESKTOPHORZRES) / (float)GetDeviceCaps(hDCMonitor, 8);
                ReleaseDC(IntPtr.Zero, hDCMonitor);
                float xScale = ScreenWidthScaling;   //缩放值  
                Rectangle bounds = new Rectangle();
                // Bounds of the screen that holds this form. With bounds of 1920x1080 and a scale
                // of 1.5, the bitmap below is 2880x1620 pixels.
                bounds = System.Windows.Forms.Screen.GetBounds(this);
                Bitmap bmp = new Bitmap((int)(bounds.Width * xScale), (int)(bounds.Height * xScale));
                // The source origin starts at 0,0, and scaling zero leaves zero, so the copy
                // always begins at the top-left corner of the desktop device context.
                POINTAPI curpos = new POINTAPI();
                curpos.x = 0;
                curpos.y = 0;
                curpos.x = (int)((float)curpos.x * xScale);
                curpos.y = (int)((float)curpos.y * xScale);

                // g draws into the new bitmap, while gg wraps the desktop window so that its
                // device context can be the BitBlt source.
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    Graphics gg = Graphics.FromHwnd(IntPtr.Zero);
                    // While a Graphics object holds its HDC from GetHdc it can't be used for other
                    // drawing, so both are released with ReleaseHdc right after the copy and
                    // before the bitmap is saved.
                    IntPtr iHandle = gg.GetHdc();
                    IntPtr screenDC = g.GetHdc();
                    // Copies a rectangle of the scaled size from the desktop context into the
                    // bitmap at 0,0, using the raster-operation value passed as given.
                    int bitRes = BitBlt(screenDC, 0, 0, (int)(bounds.Width * xScale), (int)(bounds.Height * xScale), iHandle, curpos.x, curpos.y, 1087111200);
                    g.ReleaseHdc();
                    gg.ReleaseHdc();
                    // The name is the local time down to the second, fourteen digits. Two captures
                    // within the same second get the same name, and the later Save writes over the
                    // earlier file.
                    string picName = DateTime.Now.ToString("yyyyMMddHHmmss");
                    // Full path is PictureSavePath, a backslash, the time stamp, then the
                    // extension held in SanpShotFormat.
                    string fileName = frame.PictureSavePath + @"\" + picName + AppSetZentatoId.Variables.SanpShotFormat;
                    bmp.Save(fileName);
                    // The list view is loaded only when the file really exists after Save, and it
                    // is passed a zero handle.
                    if (File.Exists(fileName.ToString()))
                        olv.LoadDoc2ListView(fileName.ToString(), IntPtr.Zero);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// A right-button-up on the full-screen drawing control only writes a line to the console.
        /// </summary>
        private void FullScreenDraw1_OnRButtonUP(object sender, AxKoDrawLib._DKoDrawEvents_OnRButtonUPEvent e)
        {
            Console.WriteLine("in");
        }

        /// <summary>
        /// Entering and leaving use the same image file name, but each takes its folder from
        /// SetIcoPath with a different index (0 here, 3 on leave), so only the icon set changes for
        /// the hover image.
        /// </summary>
        void m_ToolBoxForm_btRecordScreen_MouseEnter(object sender, EventArgs e)
        {
            string path = SetIcoPath(0);
            ((oButton)m_ToolBoxForm.btRecordScreen).ImageOver = Rs.GetEmbeddedResourceImage(path + @"宏观录像.png");
        }

        void m_ToolBoxForm_btRecordScreen_MouseLeave(object sender, EventArgs e)
        {
            string path = SetIcoPath(3);
            ((oButton)m_ToolBoxForm.btRecordScreen).ImageOver = Rs.GetEmbeddedResourceImage(path + @"宏观录像.png");
        }

        /// <summary>
        /// A left click on the drawing surface closes any open popup forms before the control
        /// handles the click.
        /// </summary>
        private void FullScreenDraw1_OnLButtonDown(object sender, AxKoDrawLib._DKoDrawEvents_OnLButtonDownEvent e)
        {
            CloseOtherForm();
        }

        #region 全屏画笔工具条上的按钮及事件
        //最小化按钮
        private void fulldrawTool1btmin_Click(object sender, EventArgs e)
        {
            // Height above 50 counts as expanded. Expanded collapses to 35 pixels high, and since
            // 35 is not above 50 the next click takes the restore branch. The button therefore
            // toggles.
            CloseOtherForm();
            if (m_ToolBoxForm.Height > 50)   //缩小画笔面板 
            {
                //记录以前画笔面板的宽度和高度
                m_FullToolSizeX = m_ToolBoxForm.Size.Width;
                // The saved width and height are the only source for the restore branch; if the
                // first click finds the panel already 50 or less high, the restore uses whatever
                // these fields held before.
                m_FullToolSizeY = m_ToolBoxForm.Size.Height;
                m_ToolBoxForm.Size = new Size(m_ToolBoxForm.Size.Width, 35);//画笔面板最小成35
                // Anchors the panel to the bottom-right of the primary working area with a 5-pixel
                // margin, computed after the resize. Example: a 1920x1040 working area and a
                // 300x35 panel give the point 1615,1000.
                Point Paintingmin = new Point(Screen.PrimaryScreen.WorkingArea.Width - m_ToolBoxForm.Width - 5, Screen.PrimaryScreen.WorkingArea.Height - m_ToolBoxForm.Height - 5);
                // Manual start position makes the form honour the Location set next instead of its
                // own placement.
                m_ToolBoxForm.StartPosition = FormStartPosition.Manual;
                // Collapsed state: every image state of btmin shows userform_normal and the text
                // is blank, so the button now offers expanding.
                m_ToolBoxForm.Location = Paintingmin;
                //展开按钮显示 隐藏最小化按钮
                string path = "oTool.Resources.drawTool.";
                ((oButton)m_ToolBoxForm.fulldrawTool1.btmin).ImageDefault = Rs.GetEmbeddedResourceImage(path + @"userform_normal.png");
                ((oButton)m_ToolBoxForm.fulldrawTool1.btmin).ImageOver = Rs.GetEmbeddedResourceImage(path + @"userform_normal.png");
                ((oButton)m_ToolBoxForm.fulldrawTool1.btmin).ImageSelect = Rs.GetEmbeddedResourceImage(path + @"userform_normal.png");
                ((oButton)m_ToolBoxForm.fulldrawTool1.btmin).ImageDisable = Rs.GetEmbeddedResourceImage(path + @"userform_normal.png");
                ((oButton)m_ToolBoxForm.fulldrawTool1.btmin).Text = "";
            }
            else
            {
                //以前的宽度和高度回传给画笔面板  画笔面板展开
                m_ToolBoxForm.Size = new Size(m_FullToolSizeX, m_FullToolSizeY);
                // Re-anchors with the restored size. Example: a 300x400 panel in a 1920x1040
                // working area goes to 1615,635.
                Point Paintingmin = new Point(Screen.PrimaryScreen.WorkingArea.Width - m_ToolBoxForm.Width - 5, Screen.PrimaryScreen.WorkingArea.Height - m_ToolBoxForm.Height - 5);
                m_ToolBoxForm.StartPosition = FormStartPosition.Manual;
                m_ToolBoxForm.Location = Paintingmin;

                // Expanded state: btmin shows userform_min in all four states, so it offers
                // collapsing again.
                string path = "oTool.Resources.drawTool.";
                ((oButton)m_ToolBoxForm.fulldrawTool1.btmin).ImageDefault = Rs.GetEmbeddedResourceImage(path + @"userform_min.png");
                ((oButton)m_ToolBoxForm.fulldrawTool1.btmin).ImageOver = Rs.GetEmbeddedResourceImage(path + @"userform_min.png");
                ((oButton)m_ToolBoxForm.fulldrawTool1.btmin).ImageSelect = Rs.GetEmbeddedResourceImage(path + @"userform_min.png");
                ((oButton)m_ToolBoxForm.fulldrawTool1.btmin).ImageDisable = Rs.GetEmbeddedResourceImage(path + @"userform_min.png");
                ((oButton)m_ToolBoxForm.fulldrawTool1.btmin).Text = "";
            }
        }
        //画笔大小
        private void m_ToolBoxFormfulldrawTool1BtShape_Click(object sender, EventArgs e)
        {
            // Shape-picker button. It closes popups, drops the drawing mouse state to msNone and
            // turns penetrate off in both the button and the flag before opening the picker.
            CloseOtherForm();
            MultipleScreen.KoSetMouseState((int)EDrawMouseState.msNone);            //全屏画笔状态
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;


            // A new ShapeForm is made only when none exists or the last one was disposed; clicking
            // while one is open changes nothing else.
            if ((shapeform == null) || shapeform.IsDisposed)
            {
                shapeform = new ShapeForm();

                // ShapeFormInit runs on the new form before Show, so its setup is in place when it
                // first appears.
                ShapeFormInit();
                shapeform.Show();
                // Placed after Show so its real size is known: the bottom-right lands near the
                // cursor, shifted 20 pixels down. Example: cursor 1000,800 and a 200x150 form give
                // 800,670.
                shapeform.Location = new System.Drawing.Point(MousePosition.X - shapeform.Width, MousePosition.Y - shapeform.Height + 20);
            }


        }
        //画笔颜色
        private void m_ToolBoxFormfulldrawTool1Btcolor_Click(object sender, EventArgs e)
        {
            // Colour-picker button, following the same steps as the shape picker: close popups,
            // reset the mouse state, clear penetrate, then create at most one live ColorForm.
            CloseOtherForm();
            MultipleScreen.KoSetMouseState((int)EDrawMouseState.msNone);            //全屏画笔状态
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;

            if (colorform == null || colorform.IsDisposed)
            {
                colorform = new ColorForm();

                ColorFormInit();
                colorform.Show();
                // Same placement rule as the shape picker: the cursor sits near the form's
                // bottom-right corner, 20 pixels lower.
                colorform.Location = new Point(MousePosition.X - colorform.Width, MousePosition.Y - colorform.Height + 20);
            }
        }
        //画笔线段显示
        private void mnlinewidth_MouseLeave(object sender, EventArgs e)
        {
            // The line-width menu closes as soon as the mouse leaves it.
            m_ToolBoxForm.mnlinewidth.Close();
        }
        //边框类型显示
        private void mnlinetype_MouseLeave(object sender, EventArgs e)
        {
            // The line-type menu closes as soon as the mouse leaves it.
            m_ToolBoxForm.mnlinetype.Close();
        }
        /// <summary>
        /// Width 7 handler; the six handlers below repeat these steps with widths 6 down to 1 and
        /// move the check mark to their own item.
        /// </summary>
        void m_ToolBoxFormlinewidth7_Click(object sender, EventArgs e)
        {
            // The first parameter call normally sends KodarwParam with argSetLineWidth. When
            // KodarwParam is argSetBackColor the pair is swapped to argSetLineWidth with
            // argSetBackColor.
            EDrawArgument argcode = KodarwParam;
            EDrawArgument valuecode = EDrawArgument.argSetLineWidth;

            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argcode = EDrawArgument.argSetLineWidth;
                valuecode = EDrawArgument.argSetBackColor;
            }
            #region 线宽
            // Only the chosen item keeps the √ mark; all the others are blanked so exactly one
            // width shows as selected.
            m_ToolBoxForm.linewidth1.Text = "";
            m_ToolBoxForm.linewidth2.Text = "";
            m_ToolBoxForm.linewidth3.Text = "";
            m_ToolBoxForm.linewidth4.Text = "";
            m_ToolBoxForm.linewidth5.Text = "";
            m_ToolBoxForm.linewidth6.Text = "";
            m_ToolBoxForm.linewidth7.Text = "√";  //标记选中
            #endregion
            // The chosen width goes into the shared st_LineWidth first, and every call below reads
            // it from there.
            AppSetZentatoId.Variables.st_LineWidth = 7;


            // After the first call, the width is sent for the calc, plain line, arrow, rectangle,
            // text and curve settings. The second argument is 3 for these and 0 for the plain
            // line. Only MultipleScreen is updated, not the windows in wnds.KoWindows.
            MultipleScreen.KoSetParam((int)argcode, (int)valuecode, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetLineWidth, 0, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetArrowLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetRectLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetTextLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCurveLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);

            // The chained assignment puts the same width into the draw and measure settings panels
            // so they match the toolbar.
            Docdrawset.TeLineWidth.Value = Docmeasureset.TeLineWidth.Value = AppSetZentatoId.Variables.st_LineWidth;
        }
        /// <summary>
        /// Width 6: same steps as the width 7 handler.
        /// </summary>
        void m_ToolBoxFormlinewidth6_Click(object sender, EventArgs e)
        {
            EDrawArgument argcode = KodarwParam;
            EDrawArgument valuecode = EDrawArgument.argSetLineWidth;

            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argcode = EDrawArgument.argSetLineWidth;
                valuecode = EDrawArgument.argSetBackColor;
            }
            #region
            m_ToolBoxForm.linewidth1.Text = "";
            m_ToolBoxForm.linewidth2.Text = "";
            m_ToolBoxForm.linewidth3.Text = "";
            m_ToolBoxForm.linewidth4.Text = "";
            m_ToolBoxForm.linewidth5.Text = "";
            m_ToolBoxForm.linewidth6.Text = "√";
            m_ToolBoxForm.linewidth7.Text = "";
            #endregion
            // Shared width becomes 6 before the parameter calls read it.
            AppSetZentatoId.Variables.st_LineWidth = 6;
            MultipleScreen.KoSetParam((int)argcode, (int)valuecode, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetLineWidth, 0, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetArrowLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetRectLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetTextLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCurveLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);

            Docdrawset.TeLineWidth.Value = Docmeasureset.TeLineWidth.Value = AppSetZentatoId.Variables.st_LineWidth;
        }
        /// <summary>
        /// Width 5: same steps as the width 7 handler.
        /// </summary>
        void m_ToolBoxFormlinewidth5_Click(object sender, EventArgs e)
        {
            EDrawArgument argcode = KodarwParam;
            EDrawArgument valuecode = EDrawArgument.argSetLineWidth;

            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argcode = EDrawArgument.argSetLineWidth;
                valuecode = EDrawArgument.argSetBackColor;
            }
            #region 线宽
            m_ToolBoxForm.linewidth1.Text = "";
            m_ToolBoxForm.linewidth2.Text = "";
            m_ToolBoxForm.linewidth3.Text = "";
            m_ToolBoxForm.linewidth4.Text = "";
            m_ToolBoxForm.linewidth5.Text = "√";
            m_ToolBoxForm.linewidth6.Text = "";
            m_ToolBoxForm.linewidth7.Text = "";
            #endregion
            // Shared width becomes 5.
            AppSetZentatoId.Variables.st_LineWidth = 5;
            MultipleScreen.KoSetParam((int)argcode, (int)valuecode, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetLineWidth, 0, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetArrowLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetRectLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetTextLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCurveLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);

            Docdrawset.TeLineWidth.Value = Docmeasureset.TeLineWidth.Value = AppSetZentatoId.Variables.st_LineWidth;

        }
        /// <summary>
        /// Width 4: same steps as the width 7 handler.
        /// </summary>
        void m_ToolBoxFormlinewidth4_Click(object sender, EventArgs e)
        {
            EDrawArgument argcode = KodarwParam;
            EDrawArgument valuecode = EDrawArgument.argSetLineWidth;

            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argcode = EDrawArgument.argSetLineWidth;
                valuecode = EDrawArgument.argSetBackColor;
            }
            #region 线宽
            m_ToolBoxForm.linewidth1.Text = "";
            m_ToolBoxForm.linewidth2.Text = "";
            m_ToolBoxForm.linewidth3.Text = "";
            m_ToolBoxForm.linewidth4.Text = "√";
            m_ToolBoxForm.linewidth5.Text = "";
            m_ToolBoxForm.linewidth6.Text = "";
            m_ToolBoxForm.linewidth7.Text = "";
            #endregion
            // Shared width becomes 4.
            AppSetZentatoId.Variables.st_LineWidth = 4;
            MultipleScreen.KoSetParam((int)argcode, (int)valuecode, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetLineWidth, 0, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetArrowLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetRectLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetTextLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCurveLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);

            Docdrawset.TeLineWidth.Value = Docmeasureset.TeLineWidth.Value = AppSetZentatoId.Variables.st_LineWidth;

        }
        /// <summary>
        /// Width 3: same steps as the width 7 handler.
        /// </summary>
        void m_ToolBoxFormlinewidth3_Click(object sender, EventArgs e)
        {
            EDrawArgument argcode = KodarwParam;
            EDrawArgument valuecode = EDrawArgument.argSetLineWidth;

            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argcode = EDrawArgument.argSetLineWidth;
                valuecode = EDrawArgument.argSetBackColor;
            }
            #region 线宽
            m_ToolBoxForm.linewidth1.Text = "";
            m_ToolBoxForm.linewidth2.Text = "";
            m_ToolBoxForm.linewidth3.Text = "√";
            m_ToolBoxForm.linewidth4.Text = "";
            m_ToolBoxForm.linewidth5.Text = "";
            m_ToolBoxForm.linewidth6.Text = "";
            m_ToolBoxForm.linewidth7.Text = "";
            #endregion
            // Shared width becomes 3.
            AppSetZentatoId.Variables.st_LineWidth = 3;
            MultipleScreen.KoSetParam((int)argcode, (int)valuecode, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetLineWidth, 0, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetArrowLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetRectLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetTextLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCurveLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);

            Docdrawset.TeLineWidth.Value = Docmeasureset.TeLineWidth.Value = AppSetZentatoId.Variables.st_LineWidth;
        }
        /// <summary>
        /// Width 2: same steps as the width 7 handler.
        /// </summary>
        void m_ToolBoxFormlinewidth2_Click(object sender, EventArgs e)
        {
            EDrawArgument argcode = KodarwParam;
            EDrawArgument valuecode = EDrawArgument.argSetLineWidth;

            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argcode = EDrawArgument.argSetLineWidth;
                valuecode = EDrawArgument.argSetBackColor;
            }
            #region 线宽
            m_ToolBoxForm.linewidth1.Text = "";
            m_ToolBoxForm.linewidth2.Text = "√";
            m_ToolBoxForm.linewidth3.Text = "";
            m_ToolBoxForm.linewidth4.Text = "";
            m_ToolBoxForm.linewidth5.Text = "";
            m_ToolBoxForm.linewidth6.Text = "";
            m_ToolBoxForm.linewidth7.Text = "";
            #endregion
            // Shared width becomes 2.
            AppSetZentatoId.Variables.st_LineWidth = 2;
            MultipleScreen.KoSetParam((int)argcode, (int)valuecode, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetLineWidth, 0, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetArrowLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetRectLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetTextLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCurveLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);

            Docdrawset.TeLineWidth.Value = Docmeasureset.TeLineWidth.Value = AppSetZentatoId.Variables.st_LineWidth;

        }

        /// <summary>
        /// Width 1: same steps as the width 7 handler.
        /// </summary>
        void m_ToolBoxFormlinewidth1_Click(object sender, EventArgs e)
        {
            EDrawArgument argcode = KodarwParam;
            EDrawArgument valuecode = EDrawArgument.argSetLineWidth;

            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argcode = EDrawArgument.argSetLineWidth;
                valuecode = EDrawArgument.argSetBackColor;
            }
            #region 线宽
            m_ToolBoxForm.linewidth1.Text = "√";
            m_ToolBoxForm.linewidth2.Text = "";
            m_ToolBoxForm.linewidth3.Text = "";
            m_ToolBoxForm.linewidth4.Text = "";
            m_ToolBoxForm.linewidth5.Text = "";
            m_ToolBoxForm.linewidth6.Text = "";
            m_ToolBoxForm.linewidth7.Text = "";
            #endregion
            // Shared width becomes 1, the smallest of the seven choices.
            AppSetZentatoId.Variables.st_LineWidth = 1;
            MultipleScreen.KoSetParam((int)argcode, (int)valuecode, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetLineWidth, 0, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetArrowLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetRectLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetTextLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCurveLineWidth, 3, AppSetZentatoId.Variables.st_LineWidth);

            Docdrawset.TeLineWidth.Value = Docmeasureset.TeLineWidth.Value = AppSetZentatoId.Variables.st_LineWidth;
        }


        /// <summary>
        /// 所有边框（包含视频测量，视频绘图，标注文字）的边框类型
        /// </summary>
        private void AllLineType_SetValue(object sender)
        {
            // sender must be a ComboBoxExLineX; any other object makes cbox null, and reading
            // SelectedIndex below then throws.
            ComboBoxExLineX cbox = sender as ComboBoxExLineX;
            int value = 0;
            EDrawArgument argcode = KodarwParam;
            EDrawArgument valuecode = EDrawArgument.argSetLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argcode = EDrawArgument.argSetLineType;
                valuecode = EDrawArgument.argSetBackColor;
            }
            // Indexes 0 to 4 map to the same value. Any other index, including -1 for no
            // selection, leaves value at 0.
            switch (cbox.SelectedIndex)
            {
                case 0: value = 0; break;
                case 1: value = 1; break;
                case 2: value = 2; break;
                case 3: value = 3; break;
                case 4: value = 4; break;
                default:
                    break;
            }
            // Each drawing window gets the line type for the generic, calc, arrow, rectangle, text
            // and curve settings. The type is also applied to the entity currently selected in
            // that window.
            foreach (AxKoDrawLib.AxKoDraw ckd in wnds.KoWindows)
            {
                ckd.KoSetParam((int)EDrawArgument.argSetLineType, (int)EDrawArgument.argSetLineType, value);
                ckd.KoSetParam((int)EDrawArgument.argSetCalcLineType, (int)EDrawArgument.argSetLineType, value);
                ckd.KoSetParam((int)EDrawArgument.argSetArrowLineType, (int)EDrawArgument.argSetLineType, value);
                ckd.KoSetParam((int)EDrawArgument.argSetRectLineType, (int)EDrawArgument.argSetLineType, value);
                ckd.KoSetParam((int)EDrawArgument.argSetTextLineType, (int)EDrawArgument.argSetLineType, value);
                ckd.KoSetParam((int)EDrawArgument.argSetCurveLineType, (int)EDrawArgument.argSetLineType, value);
                ckd.KoSetSelectedEntityParam((int)EDrawArgument.argSetLineType, value, 0);
            }
            // Focus goes back to videoTool, then the same six settings and the selected-entity
            // change are applied to the global MultipleScreen control.
            videoTool.Focus();

            //全局
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetLineType, (int)EDrawArgument.argSetLineType, value);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCalcLineType, (int)EDrawArgument.argSetLineType, value);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetArrowLineType, (int)EDrawArgument.argSetLineType, value);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetRectLineType, (int)EDrawArgument.argSetLineType, value);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetTextLineType, (int)EDrawArgument.argSetLineType, value);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetCurveLineType, (int)EDrawArgument.argSetLineType, value);
            MultipleScreen.KoSetSelectedEntityParam((int)EDrawArgument.argSetLineType, value, 0);


            #region 设置边框类型
            // Second pass: recomputes the value and a key pair built on argSetCalcLineType. It is
            // normally KodarwParam with argSetCalcLineType, swapped when KodarwParam is
            // argSetBackColor, and it is sent only to MultipleScreen.
            value = 0;
            argcode = KodarwParam;
            valuecode = EDrawArgument.argSetCalcLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argcode = EDrawArgument.argSetCalcLineType;
                valuecode = EDrawArgument.argSetBackColor;
            }
            switch (cbox.SelectedIndex)
            {
                case 0: value = 0; break;
                case 1: value = 1; break;
                case 2: value = 2; break;
                case 3: value = 3; break;
                case 4: value = 4; break;
                default:
                    break;
            }
            MultipleScreen.KoSetParam((int)argcode, (int)valuecode, value);

            #endregion
            // Third pass: the same value and pair as the second pass, this time sent to each
            // window in wnds.KoWindows.
            value = 0;
            argcode = KodarwParam;
            valuecode = EDrawArgument.argSetCalcLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                argcode = EDrawArgument.argSetCalcLineType;
                valuecode = EDrawArgument.argSetBackColor;
            }
            switch (cbox.SelectedIndex)
            {
                case 0: value = 0; break;
                case 1: value = 1; break;
                case 2: value = 2; break;
                case 3: value = 3; break;
                case 4: value = 4; break;
                default:
                    break;
            }
            foreach (AxKoDrawLib.AxKoDraw ckd in wnds.KoWindows)
            {
                ckd.KoSetParam((int)argcode, (int)valuecode, value);
            }


        }
        void m_ToolBoxFormlinetype5_Click(object sender, EventArgs e)
        {
            // Both combo boxes are set to the chosen index so the draw and measure panels agree.
            // Only Docdrawset's box is passed on, so its index decides the value applied
            // everywhere.
            Docdrawset.CblineType.SelectedIndex = 4;
            Docmeasureset.CblineType.SelectedIndex = 4;
            AllLineType_SetValue(Docdrawset.CblineType);
        }
        /// <summary>
        /// Fourth line type, index 3, by the same path.
        /// </summary>
        void m_ToolBoxFormlinetype4_Click(object sender, EventArgs e)
        {
            Docdrawset.CblineType.SelectedIndex = 3;
            Docmeasureset.CblineType.SelectedIndex = 3;
            AllLineType_SetValue(Docdrawset.CblineType);
        }
        /// <summary>
        /// Third line type, index 2.
        /// </summary>
        void m_ToolBoxFormlinetype3_Click(object sender, EventArgs e)
        {
            Docdrawset.CblineType.SelectedIndex = 2;
            Docmeasureset.CblineType.SelectedIndex = 2;
            AllLineType_SetValue(Docdrawset.CblineType);
        }
        /// <summary>
        /// Second line type, index 1.
        /// </summary>
        void m_ToolBoxFormlinetype2_Click(object sender, EventArgs e)
        {
            Docdrawset.CblineType.SelectedIndex = 1;
            Docmeasureset.CblineType.SelectedIndex = 1;
            AllLineType_SetValue(Docdrawset.CblineType);
        }
        /// <summary>
        /// First line type, index 0, which is also the value the mapping falls back to.
        /// </summary>
        void m_ToolBoxFormlinetype1_Click(object sender, EventArgs e)
        {
            Docdrawset.CblineType.SelectedIndex = 0;
            Docmeasureset.CblineType.SelectedIndex = 0;
            AllLineType_SetValue(Docdrawset.CblineType);
        }
        void m_ToolBoxFormmnlinetype_Click(object sender, EventArgs e)
        {
            // Opening the line-type menu clears every check mark in it first.
            ClearCheckState(m_ToolBoxForm.mnlinetype);
        }
        void m_ToolBoxFormmnlinewidth_Click(object sender, EventArgs e)
        {
            // Opening the line-width menu clears every check mark in it first.
            ClearCheckState(m_ToolBoxForm.mnlinewidth);
        }
        /// <summary>
        /// Walks the menu items by index and unchecks each checked ToolStripMenuItem. Separators
        /// and other item kinds are skipped, and an empty menu does nothing.
        /// </summary>
        void ClearCheckState(ContextMenuStrip cms)
        {
            ToolStripMenuItem ts;
            for (int i = 0; i < cms.Items.Count; i++)
            {
                if (cms.Items[i] is ToolStripMenuItem)
                {
                    ts = cms.Items[i] as ToolStripMenuItem;
                    if (ts.Checked)
                    {
                        ts.Checked = false;
                    }
                }
            }
        }
        //画笔线

        private void m_ToolBoxFormfulldrawTool1Btline_Click(object sender, EventArgs e)
        {
            // Line-width button: after the usual reset, the width menu pops up at the cursor,
            // shifted left by the menu's width and offset by VERTRES.
            CloseOtherForm();
            MultipleScreen.KoSetMouseState((int)EDrawMouseState.msNone);
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;
            m_ToolBoxForm.mnlinewidth.Show(MousePosition.X - m_ToolBoxForm.mnlinewidth.Width + VERTRES, MousePosition.Y);


        }
        //边框类型
        void m_ToolBoxFormfulldrawTool1Btlinetype_Click(object sender, EventArgs e)
        {
            // Line-type button: same reset, and the menu is shown at the same cursor offset as the
            // width menu.
            CloseOtherForm();
            MultipleScreen.KoSetMouseState((int)EDrawMouseState.msNone);
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;
            m_ToolBoxForm.mnlinetype.Show(MousePosition.X - m_ToolBoxForm.mnlinewidth.Width + VERTRES, MousePosition.Y);
        }
        //全部擦除
        void m_ToolBoxFormfulldrawTool1BtAllell_Click(object sender, EventArgs e)
        {
            // Erase-all does not change the mouse state. It deletes all entities and clears the
            // result text, then resets the control's status, removes all tags, and finally empties
            // both output collections.
            CloseOtherForm();
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;

            MultipleScreen.KoEntityOperate((int)EDrawEntityOperMode.OTK_KEY_DELETE_ALL, 0);

            tbResult.Text = "";
            MultipleScreen.KoResetStatus();
            MultipleScreen.KoDeleteAllTag();
            MultipleScreen_output1.Clear();
            MultipleScreen_delSave1.Clear();
        }
        //橡皮擦
        void m_ToolBoxFormfulldrawTool1Bteraser_Click(object sender, EventArgs e)
        {
            // Eraser: after the reset the control enters eraser mode with area type atNone.
            CloseOtherForm();
            MultipleScreen.KoSetMouseState((int)EDrawMouseState.msNone);
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;
            MultipleScreen.KoSetFunctionMode((int)EDrawFunctionMode.ofmEraser);
            MultipleScreen.KoSetEarseType((int)EDrawAreaType.atNone);
        }
        //撤销上一步操作
        void m_ToolBoxFormfulldrawTool1BtUndo_Click(object sender, EventArgs e)
        {
            // Undo: sends the undo entity operation with a zero second argument.
            CloseOtherForm();
            MultipleScreen.KoSetMouseState((int)EDrawMouseState.msNone);
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;
            MultipleScreen.KoEntityOperate((int)EDrawEntityOperMode.OTK_KEY_UNDO_Z, 0);
        }
        //重做上一步
        void m_ToolBoxFormfulldrawTool1BtRedo_Click(object sender, EventArgs e)
        {
            // Redo: sends the redo entity operation with a zero second argument.
            CloseOtherForm();
            MultipleScreen.KoSetMouseState((int)EDrawMouseState.msNone);
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;
            MultipleScreen.KoEntityOperate((int)EDrawEntityOperMode.OTK_KEY_REDO_Y, 0);
        }
        //标注文字
        void m_ToolBoxFormfulldrawTool1BtTRetLine_Click(object sender, EventArgs e)
        {
            // Text tool: after the reset the control draws text entities.
            CloseOtherForm();
            MultipleScreen.KoSetMouseState((int)EDrawMouseState.msNone);
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;

            #region 文字粗体
            // The text font width parameter is set to 2 each time the text tool is chosen.
            int index = 2;
            MultipleScreen.KoSetFunctionMode((int)EDrawFunctionMode.ofmDrawEntity);
            MultipleScreen.KoSetEntityType((int)EDrawEntityType.etText);
            MultipleScreen.KoSetParam((int)EDrawArgument.argSetTextFont_WIDTH, 0, index);

            #endregion

        }
        void m_ToolBoxFormfulldrawTool1BtefModifyReSize_Click(object sender, EventArgs e)
        {
            // Modify tool: after the reset the control enters modifying mode for existing
            // entities.
            CloseOtherForm();
            MultipleScreen.KoSetMouseState((int)EDrawMouseState.msNone);
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;
            MultipleScreen.KoSetFunctionMode((int)EDrawFunctionMode.ofmModifying);
        }
        void m_ToolBoxFormfulldrawTool1BtPencil_Click(object sender, EventArgs e)  //铅笔工具
        {
            // Pencil tool: penetrate is cleared before the mouse state is reset, then the control
            // draws line entities.
            CloseOtherForm();
            m_ToolBoxForm.btPenetrate.Selected = false;
            IsPenetrate = false;

            MultipleScreen.KoSetMouseState((int)EDrawMouseState.msNone);
            MultipleScreen.KoSetFunctionMode((int)EDrawFunctionMode.ofmDrawEntity);
            MultipleScreen.KoSetEntityType((int)EDrawEntityType.etLine);
        }

        #endregion
    }
}
