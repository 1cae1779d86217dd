/*
 * Event handlers for the document panel's drawing and measuring options. Each one reads a
 * control's value (font dialog, colour picker, line-type index or track-bar value) and turns it
 * into an integer. It then sends that integer through KoSetParam or KoSetSelectedEntityParam to
 * every AxKoDraw in wnds.KoWindows and, for many options, to MultipleScreen and VideoDraw too.
 * Font and picture insertion act only on wnds.KoWindows[wnds.SelectedWindowIndex], after
 * FindControlSeting has run. Each colour, line-type and width handler copies its value into the
 * matching control of the other panel (Docdrawset and Docmeasureset), and several also store it in
 * Variables, so both panels show one shared setting. Colours leave the form in two integer
 * encodings, one from GetCustomColor and one from DocGetCustomColor.
 */
using System;
using System.Net.Sockets;
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using System.Drawing.Printing;
using System.Drawing.Design;
using Newtonsoft.Json.Linq;
using AxKoDrawLib;//小畫家
using ThoughtWorks.QRCode.Codec;

using Veltetec.oTool;//VideoTool
using Newtonsoft.Json;
using OpenCvSharp;
using AForge.Video;
using Veltetec.oComponent;//for InerasablePenFunctionBox
using AppSetZentatoId;
using System.Xml.Schema;
using System.Drawing;
using System.Security.Policy;
using System.Runtime.Serialization.Formatters.Binary;
using OpenCvSharp.Extensions;
using System.Net.Http;
using System.Data.SqlTypes;
using System.Resources;


using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using static OpenCvSharp.LineIterator;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Lets the user change the text font of the selected drawing window. It reads the window's
        /// current font into a LOGFONT, opens fontDialog1 with it, and on OK writes the chosen font
        /// back and redraws all text. Any exception is caught and dropped, so a failure ends the
        /// handler without any message.
        /// </summary>
        private void DocBtSetFontSize_Click(object sender, EventArgs e)
        {
            try
            {
                //找出我們在哪個視窗，這很重要
                FindControlSeting();
                //字型
                LOGFONT lg = new LOGFONT();
                // The control passes the font through raw memory. A buffer the size of LOGFONT is
                // allocated, filled from lg so it has a defined layout, and handed to KoGetFont as
                // an int address. It is read back into lg and then freed. fDeleteOld is false
                // because the buffer is new and holds nothing to release.
                IntPtr lgPtr = Marshal.AllocHGlobal(Marshal.SizeOf(lg));
                Marshal.StructureToPtr(lg, lgPtr, false);
                wnds.KoWindows[wnds.SelectedWindowIndex].KoGetFont(6, (int)lgPtr);
                // This PtrToStructure overload copies the bytes back into the existing lg object
                // instead of returning a new one, so from here on lg holds the window's font.
                Marshal.PtrToStructure(lgPtr, lg);
                Marshal.FreeHGlobal(lgPtr);

                // FromLogFont builds a GDI+ Font from the LOGFONT so the dialog opens showing the
                // window's current font.
                Font font = System.Drawing.Font.FromLogFont(lg);

                fontDialog1.Font = font;

                // On Cancel nothing is written, so Variables.st_Font, m_localFont and the window
                // are left as they were.
                if (fontDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The chosen font is kept in the shared Variables.st_Font and in m_localFont,
                    // as well as being sent to the control.
                    Variables.st_Font = fontDialog1.Font;

                    this.m_localFont = fontDialog1.Font;
                    // ToLogFont overwrites the fields of the same lg object, which is reused for
                    // the outgoing copy.
                    m_localFont.ToLogFont(lg);

                    // A second unmanaged buffer carries the new LOGFONT, and its address is sent
                    // under parameter codes 6 and 43. The buffer is freed only after both calls
                    // return, so both calls get valid memory.
                    IntPtr result = Marshal.AllocHGlobal(Marshal.SizeOf(lg));
                    Marshal.StructureToPtr(lg, result, false);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(6, 0, (int)result);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(43, 0, (int)result);
                    Marshal.FreeHGlobal(result);
                    // Runs last, after the parameters are set, so existing text is redrawn with
                    // the new font.
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoUpdateAllText();
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Inserts an image file into the selected drawing window only, then sets that window's
        /// function mode to 6.
        /// </summary>
        private void DocBtInsertPic_Click(object sender, EventArgs e)
        {
            FindControlSeting();
            // Filter entries come in pairs of display text and pattern. The first entry offers all
            // three extensions together, followed by one entry each for bmp, jpg and png.
            string filter = "*.bmp;*.jpg;*.png|*.bmp;*.jpg;*.png|*.bmp|*.bmp|*.jpg|*.jpg|*.png|*.png";
            openFileDialog1.Filter = filter;
            // Clearing FileName stops the dialog from showing the previously chosen path.
            openFileDialog1.FileName = "";
            if (openFileDialog1.ShowDialog() == DialogResult.OK)                       //选择文件
            {
                // The chosen path goes to the control unchanged, with the fixed arguments 0, 0 and
                // 70.
                wnds.KoWindows[wnds.SelectedWindowIndex].KoInsertImage(openFileDialog1.FileName, 0, 0, 70);
            }
            // This sits outside the if, so cancelling the dialog still switches the window's mode.
            wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
        }

        /// <summary>
        /// Prepares every window, not just the selected one, for placing new text: function mode 0
        /// with entity type 9.
        /// </summary>
        private void DocBtInsertFont_Click(object sender, EventArgs e)
        {
            FindControlSeting();
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetFunctionMode(0);
                kd.KoSetEntityType(9);               //文字
            }
        }

        /// <summary>
        /// Applies KoEntityOperate(2, 0) to every window and then puts each one back in mode 6.
        /// </summary>
        private void DocBtuplayer_Click(object sender, EventArgs e)
        {
            FindControlSeting();
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoEntityOperate(2, 0);
                kd.KoSetFunctionMode(6);
            }
        }

        /// <summary>
        /// Same as DocBtuplayer_Click, but with operation code 3 instead of 2.
        /// </summary>
        private void DocBtdownlayer_Click(object sender, EventArgs e)
        {
            FindControlSeting();
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoEntityOperate(3, 0);
                kd.KoSetFunctionMode(6);
            }
        }

        /// <summary>
        /// Reads an int laid out as 0x00BBGGRR (low byte red), the layout DocGetCustomColor
        /// produces, back into a Color with alpha 255. The high byte is ignored. Example:
        /// 0x00FF8040 gives red 64, green 128, blue 255.
        /// </summary>
        private Color intToColor(int color)
        {
            int red = (color & 0x000000FF);
            int green = (color & 0x0000FF00) >> 8;
            int blue = (color & 0x00FF0000) >> 16;
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Converts a Color to the 0x00BBGGRR layout by swapping the outer two bytes of the ARGB
        /// value and dropping alpha. Despite the local names, "red" holds the blue byte and "blue"
        /// holds the red byte. Example: ARGB 0xFF123456 (R 0x12, G 0x34, B 0x56) gives 0x00563412.
        /// The result is at most 0x00FFFFFF, so Convert.ToUInt32 cannot overflow.
        /// </summary>
        private uint DocGetCustomColor(Color color)
        {
            //reversed order
            int nArgin = color.ToArgb();
            int red = (nArgin & 0x000000FF);
            int green = (nArgin & 0x0000FF00) >> 8;
            int blue = (nArgin & 0x00FF0000) >> 16;
            return Convert.ToUInt32((red << 16) | (green << 8) | blue);
        }


        #region 測量選項

        /// <summary>
        /// Handles a colour change in the measurement options panel. First it recolours the entity
        /// each window is currently drawing. Then it sends the colour to every window under the
        /// measurement pair and a list of fixed codes, and repeats the list on MultipleScreen.
        /// Finally it copies the colour to the drawing panel and to Variables.st_LineColor.
        /// VideoDraw is not updated here.
        /// </summary>
        private void DocmeasuresetccColor_ColorChanged(object sender, EventArgs e)
        {
            int nColor;
            // The pair is (KodarwParam, argSetCalcFontColor) by default. When KodarwParam is
            // argSetBackColor, it becomes (argSetCalcFontColor, argSetBackColor), so
            // argSetBackColor, when present, is always the second argument. Every handler below
            // uses the same swap with its own setting.
            EDrawArgument nSetType = this.KodarwParam, nSetType2 = EDrawArgument.argSetCalcFontColor;
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                nSetType = EDrawArgument.argSetCalcFontColor;
                nSetType2 = EDrawArgument.argSetBackColor;
            }

            // nColor uses GetCustomColor's encoding. The later loops use nType from
            // DocGetCustomColor instead, so the same colour reaches the control as two different
            // integers.
            nColor = (int)GetCustomColor(this.Docmeasureset.ccColor.SelectedColor);
            int nType;
            EFunctionMode nFunctionMode;
            EEntityType nEntityType;
            //先更改畫筆，因為畫筆不跟其他set一樣
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                // Only windows in function mode 0 whose current entity type is one of those listed
                // get a type-specific colour code. The else-if chain makes at most one call per
                // window, and windows in any other mode or type are skipped.
                nFunctionMode = (EFunctionMode)kd.KoGetFunctionMode();
                nEntityType   = (EEntityType)kd.KoGetEntityType();
                if ((int)nFunctionMode == 0 && nEntityType == EEntityType.etPencil)
                    kd.KoSetParam(25, 1, nColor);
                else if ((int)nFunctionMode == 0 && nEntityType == EEntityType.etLine)
                    kd.KoSetParam(74, 4, nColor);
                else if ((int)nFunctionMode == 0 && nEntityType == EEntityType.etHighlighter)
                    kd.KoSetParam(74, 93, nColor);
                else if ((int)nFunctionMode == 0 && nEntityType == EEntityType.etRectangle)
                    kd.KoSetParam(74, 7, nColor);
                else if ((int)nFunctionMode == 0 && nEntityType == EEntityType.etConcentriCircles)
                    kd.KoSetParam(74, 33, nColor);
                else if ((int)nFunctionMode == 0 && nEntityType == EEntityType.etEllipse)
                    kd.KoSetParam(74, 26, nColor);
                else if ((int)nFunctionMode == 0 && nEntityType == EEntityType.etIsosceles_tri)
                    kd.KoSetParam(74, 24, nColor);
                else if ((int)nFunctionMode == 0 && nEntityType == EEntityType.etText)
                    kd.KoSetParam(54, 54, nColor);
            }

            // Every window gets the chosen pair and code 54/54, with GetCustomColor called again
            // from the picker on each call.
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam((int)nSetType, (int)nSetType2, (int)GetCustomColor(this.Docmeasureset.ccColor.SelectedColor));//畫筆
                kd.KoSetParam(54, 54, (int)GetCustomColor(this.Docmeasureset.ccColor.SelectedColor));//字體
            }

            //由VIDEO資料更改
            nType = (int)DocGetCustomColor(this.Docmeasureset.ccColor.SelectedColor);
            // From here on each window receives nType. Codes 25/1, the 74 group and 54/54 are sent
            // again in this encoding, so the last value sent for those codes is the
            // DocGetCustomColor one.
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                // Code 38 is set to 1 just before code 0 receives the colour, both in this loop
                // and in the MultipleScreen block.
                kd.KoSetParam(38, 0, 1);
                kd.KoSetParam(0, 0, nType);
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam(25, 1, nType);
                kd.KoSetParam(24, 1, nType);
                kd.KoSetParam(27, 1, nType);
                kd.KoSetParam(26, 1, nType);
                kd.KoSetParam(28, 1, nType);
                kd.KoSetParam(60, 0, nType);
                kd.KoSetParam(71, 0, nType);
            }

            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam(1, 0, nType);
                kd.KoSetParam(0, 0, nType);
                kd.KoSetParam(52, 0, nType);
                kd.KoSetParam(48, 0, nType);
                kd.KoSetParam(25, 1, nType);
                kd.KoSetParam(25, 1, nType);
                kd.KoSetParam(74, 4, nType);
                kd.KoSetParam(74, 93, nType);
                kd.KoSetParam(74, 7, nType);
                kd.KoSetParam(74, 33, nType);
                kd.KoSetParam(74, 26, nType);
                kd.KoSetParam(74, 24, nType);
                kd.KoSetParam(54, 54, nType);
                //自定義顏色KoSetSelectedEntityParam 圓圈+筆+文字
                kd.KoSetSelectedEntityParam(1, nType, 0);
                kd.KoSetSelectedEntityParam(54, nType, 0);
            }
            // MultipleScreen gets the same sequence as the windows in a single block, but without
            // the per-entity branch and without the KodarwParam pair.
            MultipleScreen.KoSetParam(38, 0, 1);
            MultipleScreen.KoSetParam(0, 0, nType);
            MultipleScreen.KoSetParam(25, 1, nType);
            MultipleScreen.KoSetParam(24, 1, nType);
            MultipleScreen.KoSetParam(27, 1, nType);
            MultipleScreen.KoSetParam(26, 1, nType);
            MultipleScreen.KoSetParam(28, 1, nType);
            MultipleScreen.KoSetParam(60, 0, nType);
            MultipleScreen.KoSetParam(71, 0, nType);
            MultipleScreen.KoSetParam(1, 0, nType);
            MultipleScreen.KoSetParam(0, 0, nType);
            MultipleScreen.KoSetParam(52, 0, nType);
            MultipleScreen.KoSetParam(48, 0, nType);
            MultipleScreen.KoSetParam(25, 1, nType);
            MultipleScreen.KoSetParam(25, 1, nType);
            MultipleScreen.KoSetParam(74, 4, nType);
            MultipleScreen.KoSetParam(74, 93, nType);
            MultipleScreen.KoSetParam(74, 7, nType);
            MultipleScreen.KoSetParam(74, 33, nType);
            MultipleScreen.KoSetParam(74, 26, nType);
            MultipleScreen.KoSetParam(74, 24, nType);
            MultipleScreen.KoSetParam(54, 54, nType);
            //自定義顏色KoSetSelectedEntityParam
            MultipleScreen.KoSetSelectedEntityParam(1, nType, 0);
            MultipleScreen.KoSetSelectedEntityParam(54, nType, 0);

            // The colour is stored in Variables.st_LineColor and copied to the drawing panel's
            // picker, so both panels show the same colour.
            Variables.st_LineColor = this.Docmeasureset.ccColor.SelectedColor;
            Docdrawset.ccColor.SelectedColor = Docmeasureset.ccColor.SelectedColor;
        }
        #endregion
        #region 繪圖選項
        /// <summary>
        /// Drawing-panel version of the measurement colour handler, using argSetForeColor as its
        /// setting. Windows get GetCustomColor values for the pair, for codes 24 to 28, 60 and 71,
        /// and for the selected-entity codes, while their code 0 gets nType. VideoDraw and
        /// MultipleScreen get nType throughout.
        /// </summary>
        private void DocdrawsetccColor_ColorChanged(object sender, EventArgs e)
        {
            EDrawArgument nSetType = this.KodarwParam, nSetType2 = EDrawArgument.argSetForeColor;
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                nSetType = EDrawArgument.argSetForeColor;
                nSetType2 = EDrawArgument.argSetBackColor;
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam((int)nSetType, (int)nSetType2, (int)GetCustomColor(this.Docdrawset.ccColor.SelectedColor));//畫筆
            }
            // nType is computed once here, while GetCustomColor is called again on every line of
            // the loop below.
            int nType = (int)DocGetCustomColor(this.Docdrawset.ccColor.SelectedColor);
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam(38, 0, 1);
                kd.KoSetParam(0, 0, nType);
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam(25, 1, (int)GetCustomColor(this.Docdrawset.ccColor.SelectedColor));
                kd.KoSetParam(24, 1, (int)GetCustomColor(this.Docdrawset.ccColor.SelectedColor));//繪圖-畫筆
                kd.KoSetParam(27, 1, (int)GetCustomColor(this.Docdrawset.ccColor.SelectedColor));//達息釋-箭號
                kd.KoSetParam(26, 1, (int)GetCustomColor(this.Docdrawset.ccColor.SelectedColor));//指針  
                kd.KoSetParam(28, 1, (int)GetCustomColor(this.Docdrawset.ccColor.SelectedColor));
                kd.KoSetParam(60, 0, (int)GetCustomColor(this.Docdrawset.ccColor.SelectedColor));
                kd.KoSetParam(71, 0, (int)GetCustomColor(this.Docdrawset.ccColor.SelectedColor));
                //自定義顏色KoSetSelectedEntityParam
                kd.KoSetSelectedEntityParam(1, (int)GetCustomColor(this.Docdrawset.ccColor.SelectedColor), 0);
                kd.KoSetSelectedEntityParam(54, (int)GetCustomColor(this.Docdrawset.ccColor.SelectedColor), 0);
            }
            // VideoDraw gets the pair, 54/54, 38/0/1 before 0/0, and the full code list with
            // nType. MultipleScreen then gets the same list plus codes 60 and 71.
            VideoDraw.KoSetParam((int)nSetType, (int)nSetType2, nType);

            VideoDraw.KoSetParam(54, 54, nType);//繪圖-文字顏色

            VideoDraw.KoSetParam(38, 0, 1);
            VideoDraw.KoSetParam(0, 0, nType);
            VideoDraw.KoSetParam(25, 1, nType);
            VideoDraw.KoSetParam(24, 1, nType);
            VideoDraw.KoSetParam(27, 1, nType);
            VideoDraw.KoSetParam(26, 1, nType);
            VideoDraw.KoSetParam(28, 1, nType);
            VideoDraw.KoSetParam(1, 0, nType);
            VideoDraw.KoSetParam(0, 0, nType);
            VideoDraw.KoSetParam(52, 0, nType);
            VideoDraw.KoSetParam(48, 0, nType);
            VideoDraw.KoSetParam(25, 1, nType);
            VideoDraw.KoSetParam(25, 1, nType);
            VideoDraw.KoSetParam(74, 4, nType);
            VideoDraw.KoSetParam(74, 93, nType);
            VideoDraw.KoSetParam(74, 7, nType);
            VideoDraw.KoSetParam(74, 33, nType);
            VideoDraw.KoSetParam(74, 26, nType);
            VideoDraw.KoSetParam(74, 24, nType);
            VideoDraw.KoSetParam(54, 54, nType);

            MultipleScreen.KoSetParam((int)nSetType, (int)nSetType2, nType);

            MultipleScreen.KoSetParam(54, 54, nType);//繪圖-文字顏色

            MultipleScreen.KoSetParam(38, 0, 1);
            MultipleScreen.KoSetParam(0, 0, nType);
            MultipleScreen.KoSetParam(25, 1, nType);
            MultipleScreen.KoSetParam(24, 1, nType);
            MultipleScreen.KoSetParam(27, 1, nType);
            MultipleScreen.KoSetParam(26, 1, nType);
            MultipleScreen.KoSetParam(28, 1, nType);
            MultipleScreen.KoSetParam(1, 0, nType);
            MultipleScreen.KoSetParam(0, 0, nType);
            MultipleScreen.KoSetParam(52, 0, nType);
            MultipleScreen.KoSetParam(48, 0, nType);
            MultipleScreen.KoSetParam(25, 1, nType);
            MultipleScreen.KoSetParam(25, 1, nType);
            MultipleScreen.KoSetParam(74, 4, nType);
            MultipleScreen.KoSetParam(74, 93, nType);
            MultipleScreen.KoSetParam(74, 7, nType);
            MultipleScreen.KoSetParam(74, 33, nType);
            MultipleScreen.KoSetParam(74, 26, nType);
            MultipleScreen.KoSetParam(74, 24, nType);
            MultipleScreen.KoSetParam(54, 54, nType);
            MultipleScreen.KoSetParam(60, 0, nType);
            MultipleScreen.KoSetParam(71, 0, nType);
            //自定義顏色KoSetSelectedEntityParam
            MultipleScreen.KoSetSelectedEntityParam(1, nType, 0);
            MultipleScreen.KoSetSelectedEntityParam(54, nType, 0);
            // Stores the colour and copies it to the measurement picker, keeping both panels in
            // step.
            Variables.st_LineColor = this.Docdrawset.ccColor.SelectedColor;
            Docmeasureset.ccColor.SelectedColor = Docdrawset.ccColor.SelectedColor;
        }

        #endregion
        /// <summary>
        /// Prepares every window for placing a table (mode 0, entity type 43). Unlike the other
        /// insert buttons, it does not call FindControlSeting.
        /// </summary>
        private void DocBtInsterTable_Click(object sender, EventArgs e)
        {
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetFunctionMode(0);
                kd.KoSetEntityType(43);               //表格
            }


        }
        /// <summary>
        /// Applies the drawing panel's line-type index to every window, VideoDraw and
        /// MultipleScreen, and copies the index to the measurement panel.
        /// </summary>
        private void DocdrawsetCblineType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nRadius = 0;
            EDrawArgument nSetType = this.KodarwParam, nSetType2 = EDrawArgument.argSetLineType; ;
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                nSetType = EDrawArgument.argSetLineType;
                nSetType2 = EDrawArgument.argSetBackColor;
            }
            // The switch maps indices 0 to 4 to the same value, so nRadius equals the selected
            // index. Any other index, such as -1 when nothing is selected, leaves nRadius at 0 and
            // does not update the other panel. Example: index 3 sends 3 under the pair and under
            // codes 24 to 28 with sub-code 4.
            switch (Docdrawset.CblineType.SelectedIndex)
            {
                case 0:
                    nRadius = 0;
                    Docmeasureset.CblineType.SelectedIndex = 0;
                    break;
                case 1:
                    nRadius = 1;
                    Docmeasureset.CblineType.SelectedIndex = 1;
                    break;
                case 2:
                    nRadius = 2;
                    Docmeasureset.CblineType.SelectedIndex = 2;
                    break;
                case 3:
                    nRadius = 3;
                    Docmeasureset.CblineType.SelectedIndex = 3;
                    break;
                case 4:
                    nRadius = 4;
                    Docmeasureset.CblineType.SelectedIndex = 4;
                    break;
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam((int)nSetType, (int)nSetType2, nRadius);
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam(25, 4, nRadius);
                kd.KoSetParam(24, 4, nRadius);//繪圖-畫筆
                kd.KoSetParam(27, 4, nRadius);//達息釋-箭號
                kd.KoSetParam(26, 4, nRadius);//指針
                kd.KoSetParam(28, 4, nRadius);
            }
            VideoDraw.KoSetParam((int)nSetType, (int)nSetType2, nRadius);
            VideoDraw.KoSetParam(25, 4, nRadius);
            VideoDraw.KoSetParam(24, 4, nRadius);
            VideoDraw.KoSetParam(27, 4, nRadius);
            VideoDraw.KoSetParam(26, 4, nRadius);
            VideoDraw.KoSetParam(28, 4, nRadius);

            MultipleScreen.KoSetParam((int)nSetType, (int)nSetType2, nRadius);
            MultipleScreen.KoSetParam(25, 4, nRadius);
            MultipleScreen.KoSetParam(24, 4, nRadius);
            MultipleScreen.KoSetParam(27, 4, nRadius);
            MultipleScreen.KoSetParam(26, 4, nRadius);
            MultipleScreen.KoSetParam(28, 4, nRadius);
            // Focus goes back to videoTool after the selection is applied.
            this.videoTool.Focus();
        }

        /// <summary>
        /// Measurement-panel line type: sends the index under the argSetCalcLineType pair to every
        /// window, copies it to the drawing panel, then passes the sender to AllLineType_SetValue.
        /// The index rule matches the drawing handler: 0 to 4 pass through, and anything else sends
        /// 0 without updating the other panel.
        /// </summary>
        private void DocmeasuresetCblineType_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nRadius = 0;
            EDrawArgument nSetType = this.KodarwParam, nSetType2 = EDrawArgument.argSetCalcLineType; ;
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                nSetType = EDrawArgument.argSetCalcLineType;
                nSetType2 = EDrawArgument.argSetBackColor;
            }
            switch (Docmeasureset.CblineType.SelectedIndex)
            {
                case 0:
                    nRadius = 0;
                    Docdrawset.CblineType.SelectedIndex = 0;
                    break;
                case 1:
                    nRadius = 1;
                    Docdrawset.CblineType.SelectedIndex = 1;
                    break;
                case 2:
                    nRadius = 2;
                    Docdrawset.CblineType.SelectedIndex = 2;
                    break;
                case 3:
                    nRadius = 3;
                    Docdrawset.CblineType.SelectedIndex = 3;
                    break;
                case 4:
                    nRadius = 4;
                    Docdrawset.CblineType.SelectedIndex = 4;
                    break;
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam((int)nSetType, (int)nSetType2, nRadius);
            }
            // Called after the windows are updated and the drawing panel has been synced.
            AllLineType_SetValue(sender);
            this.videoTool.Focus();
        }

        /// <summary>
        /// Sends the drawing panel's width to every window, VideoDraw and MultipleScreen, under the
        /// argSetLineWidth pair, codes 24 to 28 with sub-code 3, and code 3 with sub-code 0. It
        /// then copies the width to the measurement panel and Variables.st_LineWidth. sender must
        /// be a TrackEditBarEx, because the "as" casts give null otherwise and reading Value
        /// throws. The reset handlers pass e as null, which works because e is never read.
        /// </summary>
        private void DocdrawsetTeLineWidth_ValueChaned(object sender, EventArgs e)
        {
            EDrawArgument nSetType = this.KodarwParam, nSetType2 = EDrawArgument.argSetLineWidth;
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                nSetType = EDrawArgument.argSetLineWidth;
                nSetType2 = EDrawArgument.argSetBackColor;
            }
            //畫筆
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam((int)nSetType, (int)nSetType2, (sender as TrackEditBarEx).Value);
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam((int)nSetType, (int)nSetType2, (sender as TrackEditBarEx).Value);
                kd.KoSetParam(25, 3, (sender as TrackEditBarEx).Value);
                kd.KoSetParam(3, 0, (sender as TrackEditBarEx).Value);
                kd.KoSetParam(25, 3, (sender as TrackEditBarEx).Value);
                kd.KoSetParam(24, 3, (sender as TrackEditBarEx).Value);//畫筆大小
                kd.KoSetParam(27, 3, (sender as TrackEditBarEx).Value);//箭號大小
                kd.KoSetParam(26, 3, (sender as TrackEditBarEx).Value);//指針大小
                kd.KoSetParam(28, 3, (sender as TrackEditBarEx).Value);
            }
            VideoDraw.KoSetParam((int)nSetType, (int)nSetType2, (sender as TrackEditBarEx).Value);
            VideoDraw.KoSetParam(25, 3, (sender as TrackEditBarEx).Value);
            VideoDraw.KoSetParam(3, 0, (sender as TrackEditBarEx).Value);
            VideoDraw.KoSetParam(25, 3, (sender as TrackEditBarEx).Value);
            VideoDraw.KoSetParam(24, 3, (sender as TrackEditBarEx).Value);//畫筆大小
            VideoDraw.KoSetParam(27, 3, (sender as TrackEditBarEx).Value);//箭號大小
            VideoDraw.KoSetParam(26, 3, (sender as TrackEditBarEx).Value);//指針大小
            VideoDraw.KoSetParam(28, 3, (sender as TrackEditBarEx).Value);

            MultipleScreen.KoSetParam((int)nSetType, (int)nSetType2, (sender as TrackEditBarEx).Value);
            MultipleScreen.KoSetParam(25, 3, (sender as TrackEditBarEx).Value);
            MultipleScreen.KoSetParam(3, 0, (sender as TrackEditBarEx).Value);
            MultipleScreen.KoSetParam(25, 3, (sender as TrackEditBarEx).Value);
            MultipleScreen.KoSetParam(24, 3, (sender as TrackEditBarEx).Value);//畫筆大小
            MultipleScreen.KoSetParam(27, 3, (sender as TrackEditBarEx).Value);//箭號大小
            MultipleScreen.KoSetParam(26, 3, (sender as TrackEditBarEx).Value);//指針大小
            MultipleScreen.KoSetParam(28, 3, (sender as TrackEditBarEx).Value);
            //同時更動測量與繪圖的數值
            Docmeasureset.TeLineWidth.Value = Docdrawset.TeLineWidth.Value;
            // Reads Docdrawset.TeLineWidth rather than sender. When this is called from
            // Docdrawset_lbteLineWidth_Click, the two are the same control.
            Variables.st_LineWidth = Docdrawset.TeLineWidth.Value;

        }
        //還原預設值1
        public void Docdrawset_lblinetype_Click(object sender, EventArgs e)
        {
            // Only sets the index. Unlike the width and transparency resets below, it calls no
            // line-type handler directly.
            Docdrawset.CblineType.SelectedIndex = 0;
        }
        //還原預設值２
        public void Docdrawset_lbteLineParent_Click(object sender, EventArgs e)
        {
            // Resets transparency to 0 and calls the handler directly with the bar as sender, so
            // the surfaces receive alpha 255 even if the value was already 0.
            Docdrawset.TeLineParent.Value = 0;
            DocdrawsetTeLineParent_ValueChaned(Docdrawset.TeLineParent, null);
        }
        //還原預設值5
        public void Docdrawset_lbteLineWidth_Click(object sender, EventArgs e)
        {
            // Resets the width to 4 and applies it through the width handler directly, which also
            // copies 4 to the measurement panel.
            Docdrawset.TeLineWidth.Value = 4;
            DocdrawsetTeLineWidth_ValueChaned(Docdrawset.TeLineWidth, null);
        }

        public void Docmeasureset_lblinetype_Click(object sender, EventArgs e)
        {
            // Measurement version: sets index 0 without calling a handler directly.
            Docmeasureset.CblineType.SelectedIndex = 0;
        }
        public void Docmeasureset_lbteLineParent_Click(object sender, EventArgs e)
        {
            // Sets 0 and then calls the measurement transparency handler directly with the bar as
            // sender.
            Docmeasureset.TeLineParent.Value = 0;
            DocmeasuresetTeLineParent_ValueChaned(Docmeasureset.TeLineParent, null);
        }
        public void Docmeasureset_lbteLineWidth_Click(object sender, EventArgs e)
        {
            // Resets the measurement width to 4 and runs the measurement width handler, which
            // sends it to both the measurement and drawing settings through
            // AllTeLineWidth_SetValue.
            Docmeasureset.TeLineWidth.Value = 4;
            DocmeasuresetTeLineWidth_ValueChaned(Docmeasureset.TeLineWidth, null);
        }
        /// <summary>
        /// Applies one width value to both the measurement and drawing settings. After Delay(30),
        /// it sends the argSetCalcLineWidth pair and selected-entity code 3 to each window and to
        /// MultipleScreen. It then sends the argSetLineWidth pair and codes 24 to 28 with sub-code
        /// 3 to each window and to MultipleScreen. VideoDraw is not changed. sender must be a
        /// TrackEditBarEx, since otherwise te is null and te.Value throws.
        /// </summary>
        private void AllTeLineWidth_SetValue(object sender)
        {
            Delay(30);
            TrackEditBarEx te = sender as TrackEditBarEx;
            EDrawArgument nSetType = this.KodarwParam, nSetType2 = EDrawArgument.argSetCalcLineWidth;
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                nSetType = EDrawArgument.argSetCalcLineWidth;
                nSetType2 = EDrawArgument.argSetBackColor;
            }

            //畫筆測量線
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam((int)nSetType, (int)nSetType2, te.Value);
                kd.KoSetSelectedEntityParam(3, te.Value, 0);
            }
            //MULTITYSCREEN
            nSetType = this.KodarwParam; nSetType2 = EDrawArgument.argSetCalcLineWidth;
            // Rebuilds the calc-width pair, which gives the same result as above, before the
            // variables are reused for the drawing width.
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                nSetType = EDrawArgument.argSetCalcLineWidth;
                nSetType2 = EDrawArgument.argSetBackColor;
            }
            MultipleScreen.KoSetParam((int)nSetType, (int)nSetType2, te.Value);
            MultipleScreen.KoSetSelectedEntityParam(3, te.Value, 0);
            //畫筆
            nSetType = this.KodarwParam; nSetType2 = EDrawArgument.argSetLineWidth;
            // Switches the pair from the measurement width setting to the drawing width setting.
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                nSetType = EDrawArgument.argSetLineWidth;
                nSetType2 = EDrawArgument.argSetBackColor;
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam((int)nSetType, (int)nSetType2, te.Value);
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam(25, 3, te.Value);
                kd.KoSetParam(24, 3, te.Value);//畫筆
                kd.KoSetParam(27, 3, te.Value);//箭號
                kd.KoSetParam(26, 3, te.Value);//指針
                kd.KoSetParam(28, 3, te.Value);
            }
            nSetType = this.KodarwParam; nSetType2 = EDrawArgument.argSetLineWidth;
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                nSetType = EDrawArgument.argSetLineWidth;
                nSetType2 = EDrawArgument.argSetBackColor;
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                MultipleScreen.KoSetParam((int)nSetType, (int)nSetType2, te.Value);
            }
            MultipleScreen.KoSetParam(25, 3, te.Value);
            MultipleScreen.KoSetParam(24, 3, te.Value);//畫筆
            MultipleScreen.KoSetParam(27, 3, te.Value);//箭號
            MultipleScreen.KoSetParam(26, 3, te.Value);//指針
            MultipleScreen.KoSetParam(28, 3, te.Value);
        }


        /// <summary>
        /// Measurement width change: sends the value everywhere through AllTeLineWidth_SetValue,
        /// then copies it to the drawing panel and Variables.st_LineWidth.
        /// </summary>
        private void DocmeasuresetTeLineWidth_ValueChaned(object sender, EventArgs e)
        {
            AllTeLineWidth_SetValue(sender);
            Docdrawset.TeLineWidth.Value = Docmeasureset.TeLineWidth.Value;
            Variables.st_LineWidth = Docmeasureset.TeLineWidth.Value;
        }

        /// <summary>
        /// Turns the drawing panel's transparency percentage into an alpha value and sends it to
        /// every window, VideoDraw and MultipleScreen, under the argSetAlpha pair and codes 24 to
        /// 28 with sub-code 2. It then copies the percentage to the measurement panel.
        /// </summary>
        private void DocdrawsetTeLineParent_ValueChaned(object sender, EventArgs e)
        {
            EDrawArgument nSetType = this.KodarwParam, nSetType2 = EDrawArgument.argSetAlpha;
            if (this.KodarwParam == EDrawArgument.argSetBackColor)
            {
                nSetType = EDrawArgument.argSetAlpha;
                nSetType2 = EDrawArgument.argSetBackColor;
            }
            // lineAlpha is a double, so the division below is floating-point. With ints, lineAlpha
            // / 100 would be 0 for any value under 100.
            double lineAlpha = (int)(sender as TrackEditBarEx).Value;
            // alpha = (1 - v/100) * 255, truncated by the int casts: 0 gives 255, 40 gives 153, 33
            // gives 170.85 and then 170, and 100 gives 0. The formula expects 0 to 100; outside
            // that range the result falls outside 0 to 255, for example 120 gives -51.
            lineAlpha = (1 - (lineAlpha / 100)) * 255;
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam((int)nSetType, (int)nSetType2, (int)lineAlpha);
            }
            foreach (AxKoDraw kd in wnds.KoWindows)
            {
                kd.KoSetParam(25, 2, (int)lineAlpha);
                kd.KoSetParam(24, 2, (int)lineAlpha);//繪圖-畫筆
                kd.KoSetParam(27, 2, (int)lineAlpha);//達息釋-箭號
                kd.KoSetParam(26, 2, (int)lineAlpha);//指針    
                kd.KoSetParam(28, 2, (int)lineAlpha);
            }
            VideoDraw.KoSetParam((int)nSetType, (int)nSetType2, (int)lineAlpha);
            VideoDraw.KoSetParam(25, 2, (int)lineAlpha);
            VideoDraw.KoSetParam(24, 2, (int)lineAlpha);//繪圖-畫筆
            VideoDraw.KoSetParam(27, 2, (int)lineAlpha);//達息釋-箭號
            VideoDraw.KoSetParam(26, 2, (int)lineAlpha);//指針  
            VideoDraw.KoSetParam(28, 2, (int)lineAlpha);
            MultipleScreen.KoSetParam((int)nSetType, (int)nSetType2, (int)lineAlpha);
            MultipleScreen.KoSetParam(25, 2, (int)lineAlpha);
            MultipleScreen.KoSetParam(24, 2, (int)lineAlpha);//繪圖-畫筆
            MultipleScreen.KoSetParam(27, 2, (int)lineAlpha);//達息釋-箭號
            MultipleScreen.KoSetParam(26, 2, (int)lineAlpha);//指針    
            MultipleScreen.KoSetParam(28, 2, (int)lineAlpha);

            // Copies the raw percentage, not the computed alpha, to the measurement panel.
            Docmeasureset.TeLineParent.Value = Docdrawset.TeLineParent.Value;
        }
    }
}
