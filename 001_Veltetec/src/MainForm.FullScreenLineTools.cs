/*
 * Handles the drawing-tool controls of MainForm: the line-width and line-type menu items on the
 * full-screen tool form, the buttons of the full-screen drawing toolbar, and the switch into the
 * document presentation layouts. Almost every handler first returns when frame.SelectedCam is
 * null. It then branches on IsVideoFullScreen: in full-screen mode it only records the choice on
 * frame or does nothing, while in windowed mode it pushes numeric settings to the VideoDraw canvas
 * through KoSetParam, KoSetWorkingMode, KoSetFunctionMode and KoSetEntityType. The width and type
 * handlers keep a single check mark across their fulltoolform menu items.
 * theLowerToolbarBttec_Click picks a screen layout from the sender's Name and the count of
 * occupied SaveWificam slots, resets each canvas in wnds.KoWindows, updates the lower toolbar, and
 * replaces fulltoolform with a fresh instance.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Media;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region "画线工具"

        /// <summary>
        /// Selects the largest of the six line widths. The value kept on frame is the level number
        /// 6, but the value pushed to the canvas in windowed mode is 27. The other width handlers
        /// have the same shape and send 13, 8, 6, 4 and 2 for levels 5 down to 1.
        /// </summary>
        void linewidth6_Click(object sender, EventArgs e)
        {

            // No canvas work is done without a selected camera. Because the return comes before
            // the menu updates, the check marks also stay as they were in that case.
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;
            EDrawArgument type = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineWidth;
            // Chooses the first two KoSetParam arguments. Normally the current KodarwParam is the
            // parameter kind and argSetLineWidth is the argument. When KodarwParam is
            // argSetBackColor the pair is swapped, so the call becomes (argSetLineWidth,
            // argSetBackColor, value). KodarwParam itself is not changed here.
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type = EDrawArgument.argSetLineWidth;
                argu = EDrawArgument.argSetBackColor;
            }
            // Blanks all seven width items and then marks this one, so exactly one item carries
            // the check mark whichever item was marked before.
            fulltoolform.linewidth1.Text = "";
            fulltoolform.linewidth2.Text = "";
            fulltoolform.linewidth3.Text = "";
            fulltoolform.linewidth4.Text = "";
            fulltoolform.linewidth5.Text = "";
            fulltoolform.linewidth6.Text = "√";
            fulltoolform.linewidth7.Text = "";

            // In full-screen mode only the chosen level is remembered in
            // SaveVideoFullScreenLineWith. No VideoDraw call is made, so the canvas keeps its
            // current width.
            if (IsVideoFullScreen == true)
            {
                frame.SaveVideoFullScreenLineWith = 6;
            }
            else
            {
                // Windowed mode records the level in SaveVideoLineWith and then applies the width
                // to the canvas straight away.
                frame.SaveVideoLineWith = 6;

                // Applies the width to the current parameter kind first. It then repeats the same
                // value for the fixed numeric parameter codes below, so each listed code ends up
                // with the same width.
                VideoDraw.KoSetParam((int)type, (int)argu, 27);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 3, 27);//3
                // Code 3 is sent with a zero second argument between two identical (25, 3) calls.
                // This sequence is the same in every width handler; only the last value differs.
                VideoDraw.KoSetParam(3, 0, 27);
                VideoDraw.KoSetParam(25, 3, 27);//3

                //箭头
                //开始
                VideoDraw.KoSetParam(24, 3, 27);
                // Codes 27, 26 and 28 are sent after 24, all with second argument 3 and the same
                // width value.
                VideoDraw.KoSetParam(27, 3, 27);
                VideoDraw.KoSetParam(26, 3, 27);
                VideoDraw.KoSetParam(28, 3, 27);
            }


        }
        /// <summary>
        /// Width level 5 stores 5 on frame and sends 13 to the canvas. Apart from those two numbers
        /// it matches linewidth6_Click.
        /// </summary>
        void linewidth5_Click(object sender, EventArgs e)
        {

            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            EDrawArgument type = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineWidth;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type = EDrawArgument.argSetLineWidth;
                argu = EDrawArgument.argSetBackColor;
            }
            fulltoolform.linewidth1.Text = "";
            fulltoolform.linewidth2.Text = "";
            fulltoolform.linewidth3.Text = "";
            fulltoolform.linewidth4.Text = "";
            fulltoolform.linewidth5.Text = "√";
            fulltoolform.linewidth6.Text = "";
            fulltoolform.linewidth7.Text = "";

            if (IsVideoFullScreen == true)
            {
                frame.SaveVideoFullScreenLineWith = 5;
            }
            else
            {
                frame.SaveVideoLineWith = 5;


                // Same call order as the level-6 handler, with 13 as the value for every code.
                VideoDraw.KoSetParam((int)type, (int)argu, 13);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 3, 13);//3
                VideoDraw.KoSetParam(3, 0, 13);
                VideoDraw.KoSetParam(25, 3, 13);//3

                //箭头
                //开始
                VideoDraw.KoSetParam(24, 3, 13);
                VideoDraw.KoSetParam(27, 3, 13);
                VideoDraw.KoSetParam(26, 3, 13);
                VideoDraw.KoSetParam(28, 3, 13);
            }
        }
        /// <summary>
        /// Width level 4 stores 4 and sends 8.
        /// </summary>
        void linewidth4_Click(object sender, EventArgs e)
        {

            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            EDrawArgument type = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineWidth;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type = EDrawArgument.argSetLineWidth;
                argu = EDrawArgument.argSetBackColor;
            }
            fulltoolform.linewidth1.Text = "";
            fulltoolform.linewidth2.Text = "";
            fulltoolform.linewidth3.Text = "";
            fulltoolform.linewidth4.Text = "√";
            fulltoolform.linewidth5.Text = "";
            fulltoolform.linewidth6.Text = "";
            fulltoolform.linewidth7.Text = "";

            if (IsVideoFullScreen == true)
            {
                frame.SaveVideoFullScreenLineWith = 4;
            }
            else
            {
                frame.SaveVideoLineWith = 4;


                VideoDraw.KoSetParam((int)type, (int)argu, 8);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 3, 8);//3
                VideoDraw.KoSetParam(3, 0, 8);
                VideoDraw.KoSetParam(25, 3, 8);//3

                //箭头
                //开始
                VideoDraw.KoSetParam(24, 3, 8);
                VideoDraw.KoSetParam(27, 3, 8);
                VideoDraw.KoSetParam(26, 3, 8);
                VideoDraw.KoSetParam(28, 3, 8);
            }
        }
        /// <summary>
        /// Width level 3 stores 3 and sends 6.
        /// </summary>
        void linewidth3_Click(object sender, EventArgs e)
        {

            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            EDrawArgument type = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineWidth;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type = EDrawArgument.argSetLineWidth;
                argu = EDrawArgument.argSetBackColor;
            }
            fulltoolform.linewidth1.Text = "";
            fulltoolform.linewidth2.Text = "";
            fulltoolform.linewidth3.Text = "√";
            fulltoolform.linewidth4.Text = "";
            fulltoolform.linewidth5.Text = "";
            fulltoolform.linewidth6.Text = "";
            fulltoolform.linewidth7.Text = "";

            if (IsVideoFullScreen == true)
            {
                frame.SaveVideoFullScreenLineWith = 3;
            }
            else
            {
                frame.SaveVideoLineWith = 3;


                VideoDraw.KoSetParam((int)type, (int)argu, 6);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 3, 6);//3
                VideoDraw.KoSetParam(3, 0, 6);
                VideoDraw.KoSetParam(25, 3, 6);//3

                //箭头
                //开始
                VideoDraw.KoSetParam(24, 3, 6);
                VideoDraw.KoSetParam(27, 3, 6);
                VideoDraw.KoSetParam(26, 3, 6);
                VideoDraw.KoSetParam(28, 3, 6);
            }
        }
        /// <summary>
        /// Width level 2 stores 2 and sends 4.
        /// </summary>
        void linewidth2_Click(object sender, EventArgs e)
        {

            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            EDrawArgument type = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineWidth;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type = EDrawArgument.argSetLineWidth;
                argu = EDrawArgument.argSetBackColor;
            }
            fulltoolform.linewidth1.Text = "";
            fulltoolform.linewidth2.Text = "√";
            fulltoolform.linewidth3.Text = "";
            fulltoolform.linewidth4.Text = "";
            fulltoolform.linewidth5.Text = "";
            fulltoolform.linewidth6.Text = "";
            fulltoolform.linewidth7.Text = "";

            if (IsVideoFullScreen == true)
            {
                frame.SaveVideoFullScreenLineWith = 2;
            }
            else
            {
                frame.SaveVideoLineWith = 2;


                VideoDraw.KoSetParam((int)type, (int)argu, 4);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 3, 4);//3
                VideoDraw.KoSetParam(3, 0, 4);
                VideoDraw.KoSetParam(25, 3, 4);//3

                //箭头
                //开始
                VideoDraw.KoSetParam(24, 3, 4);
                VideoDraw.KoSetParam(27, 3, 4);
                VideoDraw.KoSetParam(26, 3, 4);
                VideoDraw.KoSetParam(28, 3, 4);
            }
        }
        /// <summary>
        /// The smallest width stores 1 and sends 2. For levels 1 to 4 the sent value is twice the
        /// level (1 gives 2, 4 gives 8), while levels 5 and 6 send 13 and 27. Any new level
        /// therefore needs its own value written into its handler.
        /// </summary>
        void linewidth1_Click(object sender, EventArgs e)
        {

            CamUi camui = frame.SelectedCam;

            if (camui == null) return;

            EDrawArgument type = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineWidth;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type = EDrawArgument.argSetLineWidth;
                argu = EDrawArgument.argSetBackColor;
            }
            fulltoolform.linewidth1.Text = "√";
            fulltoolform.linewidth2.Text = "";
            fulltoolform.linewidth3.Text = "";
            fulltoolform.linewidth4.Text = "";
            fulltoolform.linewidth5.Text = "";
            fulltoolform.linewidth6.Text = "";
            fulltoolform.linewidth7.Text = "";

            if (IsVideoFullScreen == true)
            {
                frame.SaveVideoFullScreenLineWith = 1;
            }
            else
            {
                frame.SaveVideoLineWith = 1;


                VideoDraw.KoSetParam((int)type, (int)argu, 2);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 3, 2);//3
                VideoDraw.KoSetParam(3, 0, 2);
                VideoDraw.KoSetParam(25, 3, 2);//3

                //箭头
                //开始
                VideoDraw.KoSetParam(24, 3, 2);
                VideoDraw.KoSetParam(27, 3, 2);
                VideoDraw.KoSetParam(26, 3, 2);
                VideoDraw.KoSetParam(28, 3, 2);
            }
        }

        /// <summary>
        /// Line type 5 sends type value 4. Across the five type handlers, the value passed to the
        /// canvas is the item number minus one (linetype1 sends 0, linetype5 sends 4). In windowed
        /// mode, the number stored in SaveVideoLinetype is the item number itself.
        /// </summary>
        void linetype5_Click(object sender, EventArgs e)
        {

            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            int type = 4;


            EDrawArgument type1 = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineType;
            // Same swap as in the width handlers, with argSetLineType as the default argument.
            // When KodarwParam is argSetBackColor, the first call becomes (argSetLineType,
            // argSetBackColor, type).
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type1 = EDrawArgument.argSetLineType;
                argu = EDrawArgument.argSetBackColor;
            }
            // Only five type items exist, and all five are blanked before this one is marked.
            fulltoolform.linetype1.Text = "";
            fulltoolform.linetype2.Text = "";
            fulltoolform.linetype3.Text = "";
            fulltoolform.linetype4.Text = "";
            fulltoolform.linetype5.Text = "√";

            //波浪线
            if (IsVideoFullScreen == true)
            {
                frame.SaveVideoFullScreenLinetype = 1;
            }
            else
            {
                frame.SaveVideoLinetype = 5;


                // Unlike the width handlers, every call here uses second argument 4 and codes 31
                // and 4 are added. No call with second argument 3 is made, so the settings sent by
                // the width handlers are not touched.
                VideoDraw.KoSetParam((int)type1, (int)argu, type);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 4, type);//3
                //只有钢笔-------------------
                VideoDraw.KoSetParam(24, 4, type);
                VideoDraw.KoSetParam(27, 4, type);
                VideoDraw.KoSetParam(26, 4, type);
                VideoDraw.KoSetParam(28, 4, type);
                VideoDraw.KoSetParam(31, 4, type);
                //--------------------
                VideoDraw.KoSetParam(4, 4, type);

            }
        }
        /// <summary>
        /// Line type 4 sends type value 3 and stores 4.
        /// </summary>
        void linetype4_Click(object sender, EventArgs e)
        {

            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            int type = 3;


            EDrawArgument type1 = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type1 = EDrawArgument.argSetLineType;
                argu = EDrawArgument.argSetBackColor;
            }
            fulltoolform.linetype1.Text = "";
            fulltoolform.linetype2.Text = "";
            fulltoolform.linetype3.Text = "";
            fulltoolform.linetype4.Text = "√";
            fulltoolform.linetype5.Text = "";

            if (IsVideoFullScreen == true)
            {
                // Full-screen mode stores only the item number and skips every canvas call.
                frame.SaveVideoFullScreenLinetype = 4;
            }
            else
            {
                frame.SaveVideoLinetype = 4;


                VideoDraw.KoSetParam((int)type1, (int)argu, type);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 4, type);//3
                //只有钢笔-------------------
                VideoDraw.KoSetParam(24, 4, type);
                VideoDraw.KoSetParam(27, 4, type);
                VideoDraw.KoSetParam(26, 4, type);
                VideoDraw.KoSetParam(28, 4, type);
                VideoDraw.KoSetParam(31, 4, type);
                //--------------------
                VideoDraw.KoSetParam(4, 4, type);

            }
        }
        /// <summary>
        /// Line type 3 sends type value 2 and stores 3.
        /// </summary>
        void linetype3_Click(object sender, EventArgs e)
        {

            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            int type = 2;


            EDrawArgument type1 = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type1 = EDrawArgument.argSetLineType;
                argu = EDrawArgument.argSetBackColor;
            }
            fulltoolform.linetype1.Text = "";
            fulltoolform.linetype2.Text = "";
            fulltoolform.linetype3.Text = "√";
            fulltoolform.linetype4.Text = "";
            fulltoolform.linetype5.Text = "";

            if (IsVideoFullScreen == true)
            {
                frame.SaveVideoFullScreenLinetype = 3;
            }
            else
            {
                frame.SaveVideoLinetype = 3;


                VideoDraw.KoSetParam((int)type1, (int)argu, type);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 4, type);//3
                //只有钢笔-------------------
                VideoDraw.KoSetParam(24, 4, type);
                VideoDraw.KoSetParam(27, 4, type);
                VideoDraw.KoSetParam(26, 4, type);
                VideoDraw.KoSetParam(28, 4, type);
                VideoDraw.KoSetParam(31, 4, type);
                //--------------------
                VideoDraw.KoSetParam(4, 4, type);

            }
        }
        /// <summary>
        /// Line type 2 sends type value 1 and stores 2.
        /// </summary>
        void linetype2_Click(object sender, EventArgs e)
        {

            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            int type = 1;


            EDrawArgument type1 = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type1 = EDrawArgument.argSetLineType;
                argu = EDrawArgument.argSetBackColor;
            }
            fulltoolform.linetype1.Text = "";
            fulltoolform.linetype2.Text = "√";
            fulltoolform.linetype3.Text = "";
            fulltoolform.linetype4.Text = "";
            fulltoolform.linetype5.Text = "";

            if (IsVideoFullScreen == true)
            {
                frame.SaveVideoFullScreenLinetype = 2;
            }
            else
            {
                frame.SaveVideoLinetype = 2;


                VideoDraw.KoSetParam((int)type1, (int)argu, type);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 4, type);//3
                //只有钢笔-------------------
                VideoDraw.KoSetParam(24, 4, type);
                VideoDraw.KoSetParam(27, 4, type);
                VideoDraw.KoSetParam(26, 4, type);
                VideoDraw.KoSetParam(28, 4, type);
                VideoDraw.KoSetParam(31, 4, type);
                //--------------------
                VideoDraw.KoSetParam(4, 4, type);

            }
        }
        /// <summary>
        /// Line type 1 sends type value 0 and stores 1 in both the full-screen and the windowed
        /// field.
        /// </summary>
        void linetype1_Click(object sender, EventArgs e)
        {

            int type = 0;


            EDrawArgument type1 = KodarwParam;
            EDrawArgument argu = EDrawArgument.argSetLineType;
            if (KodarwParam == EDrawArgument.argSetBackColor)
            {
                type1 = EDrawArgument.argSetLineType;
                argu = EDrawArgument.argSetBackColor;
            }

            fulltoolform.linetype1.Text = "√";
            fulltoolform.linetype2.Text = "";
            fulltoolform.linetype3.Text = "";
            fulltoolform.linetype4.Text = "";
            fulltoolform.linetype5.Text = "";

            if (IsVideoFullScreen == true)
            {
                frame.SaveVideoFullScreenLinetype = 1;
            }
            else
            {
                frame.SaveVideoLinetype = 1;


                VideoDraw.KoSetParam((int)type1, (int)argu, type);
                //曲线绘制
                //圆滑
                VideoDraw.KoSetParam(25, 4, type);//3
                //只有钢笔-------------------
                VideoDraw.KoSetParam(24, 4, type);
                VideoDraw.KoSetParam(27, 4, type);
                VideoDraw.KoSetParam(26, 4, type);
                VideoDraw.KoSetParam(28, 4, type);
                VideoDraw.KoSetParam(31, 4, type);
                //--------------------
                VideoDraw.KoSetParam(4, 4, type);

            }

        }
        /// <summary>
        /// Both menu Click handlers only pass their own fulltoolform menu to ClearCheckState.
        /// Picking an individual item is handled by the item handlers above.
        /// </summary>
        void mnlinewidth_Click(object sender, EventArgs e)
        {

            ClearCheckState(fulltoolform.mnlinewidth);
        }
        void mnlinetype_Click(object sender, EventArgs e)
        {

            ClearCheckState(fulltoolform.mnlinetype);
        }

        #endregion

        #region "全屏模式下的右下角的托条的点击菜单"
        /// <summary>
        /// Pops up the line-width menu near the mouse. In windowed mode the canvas is first put
        /// into working mode 3. The mode is set only when it differs, so repeated clicks do not
        /// reissue it.
        /// </summary>
        void fulldrawTool2Btline_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
                //全屏模式的代码 

            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3) VideoDraw.KoSetWorkingMode(3);
            }

            // The menu's X is the cursor X minus the width of this form's own mnlinewidth, so it
            // opens to the left of the cursor at the cursor's height. The menu opens in both
            // full-screen and windowed mode.
            fulltoolform.mnlinewidth.Show(Control.MousePosition.X - mnlinewidth.Width, Control.MousePosition.Y);


        }

        void fulldrawTool2Btlinetype_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
                //全屏模式的代码

            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3) VideoDraw.KoSetWorkingMode(3);
            }

            // The line-type menu uses the same offset, taken from mnlinewidth's width. Both menus
            // therefore get the same left edge relative to the cursor.
            fulltoolform.mnlinetype.Show(Control.MousePosition.X - mnlinewidth.Width, Control.MousePosition.Y);


        }
        /// <summary>
        /// Clears all drawings. In windowed mode the steps run in this order: ensure working mode
        /// 3, activate the main form for design-time booth starts, then KoEntityOperate(20, 0),
        /// KoResetStatus and KoDeleteAllTag. Unlike the tool buttons below, this handler does not
        /// reset the mouse state.
        /// </summary>
        void fulldrawTool2BtAllell_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3) VideoDraw.KoSetWorkingMode(3);

                // AppMode is compared as an int against AppModeType.DesignTime. MainForm_Activated
                // is called only when that holds together with StartMode.Booth; the same guard
                // appears in every toolbar handler below.
                if (((int)frame.AppMode == (int)AppModeType.DesignTime) && (frame.StartMode == StartMode.Booth))
                {
                    MainForm_Activated();
                }

                VideoDraw.KoEntityOperate(20, 0);
                VideoDraw.KoResetStatus();
                VideoDraw.KoDeleteAllTag();
            }
        }
        /// <summary>
        /// Switches the canvas to the eraser function with entity type 0. The mouse state is reset
        /// to 0 first, and the same reset comes before every tool choice in the handlers that
        /// follow.
        /// </summary>
        void fulldrawTool2Bteraser_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
                //全屏模式的代码 

            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3) VideoDraw.KoSetWorkingMode(3);
                if (((int)frame.AppMode == (int)AppModeType.DesignTime) && (frame.StartMode == StartMode.Booth))
                {
                    MainForm_Activated();
                }

                VideoDraw.KoSetMouseState(0);
                VideoDraw.KoSetFunctionMode(5);//橡皮
                VideoDraw.KoSetEntityType(0);
            }

        }
        /// <summary>
        /// Selects entity type 93 in function mode 0, the same function mode the pen and line tools
        /// use.
        /// </summary>
        void fulldrawTool2BtYingYuangbi_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
                //全屏模式的代码 

            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3)
                {
                    VideoDraw.KoSetWorkingMode(3);
                }
                if (((int)frame.AppMode == (int)AppModeType.DesignTime) && (frame.StartMode == StartMode.Booth))
                {
                    MainForm_Activated();
                }
                VideoDraw.KoSetMouseState(0);
                VideoDraw.KoSetFunctionMode(0);
                VideoDraw.KoSetEntityType(93);

            }
        }
        /// <summary>
        /// Undo passes the WM_CLOSE constant as the KoEntityOperate code; redo below passes 17
        /// directly.
        /// </summary>
        void fulldrawTool2BtUndo_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
                //全屏模式的代码

            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3)
                {
                    VideoDraw.KoSetWorkingMode(3);
                }
                if (((int)frame.AppMode == (int)AppModeType.DesignTime) && (frame.StartMode == StartMode.Booth))
                {
                    MainForm_Activated();
                }
                VideoDraw.KoSetMouseState(0);
                VideoDraw.KoEntityOperate(WM_CLOSE, 0);//撤销
            }
        }
        void fulldrawTool2BtRedo_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
                //全屏模式的代码

            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3)
                {
                    VideoDraw.KoSetWorkingMode(3);
                }
                if (((int)frame.AppMode == (int)AppModeType.DesignTime) && (frame.StartMode == StartMode.Booth))
                {
                    MainForm_Activated();
                }
                VideoDraw.KoSetMouseState(0);
                VideoDraw.KoEntityOperate(17, 0);//反撤销
            }
        }
        /// <summary>
        /// Edit mode only selects function 1 and sets no entity type here.
        /// </summary>
        void fulldrawTool2BtefModifyReSize_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
                //全屏模式的代码 
            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3)
                {
                    VideoDraw.KoSetWorkingMode(3);
                }
                if (((int)frame.AppMode == (int)AppModeType.DesignTime) && (frame.StartMode == StartMode.Booth))
                {
                    MainForm_Activated();
                }
                VideoDraw.KoSetMouseState(0);
                VideoDraw.KoSetFunctionMode(1);//1	编辑
            }
        }
        /// <summary>
        /// Shares entity type 4 with fulldrawTool2Btzhixian_Click. The two handlers differ only in
        /// the value given to parameter code 7: 2 here and 0 there.
        /// </summary>
        void fulldrawTool2BtTRetLine_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
                //全屏模式的代码 
            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3)
                {
                    VideoDraw.KoSetWorkingMode(3);
                }
                if (((int)frame.AppMode == (int)AppModeType.DesignTime) && (frame.StartMode == StartMode.Booth))
                {
                    MainForm_Activated();
                }
                VideoDraw.KoSetMouseState(0);
                int type = 2;
                VideoDraw.KoSetFunctionMode(0);
                VideoDraw.KoSetEntityType(4);
                VideoDraw.KoSetParam(7, 0, type);

            }
        }
        /// <summary>
        /// The pen tool goes through the same steps as the line tools but selects entity type 1 and
        /// sets no extra parameter.
        /// </summary>
        void fulldrawTool2BtPencil_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
                //全屏模式的代码 
            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3)
                {
                    VideoDraw.KoSetWorkingMode(3);
                }
                if (((int)frame.AppMode == (int)AppModeType.DesignTime) && (frame.StartMode == StartMode.Booth))
                {
                    MainForm_Activated();
                }
                VideoDraw.KoSetMouseState(0);
                VideoDraw.KoSetFunctionMode(0);
                VideoDraw.KoSetEntityType(1);//钢笔
            }
        }

        /// <summary>
        /// Straight-line tool: entity type 4 in function mode 0, followed by parameter code 7 set
        /// to 0.
        /// </summary>
        void fulldrawTool2Btzhixian_Click(object sender, EventArgs e)
        {
            CamUi camui = frame.SelectedCam;
            if (camui == null) return;

            CloseOtherForm();  //关闭弹出的字号，颜色对话框

            if (IsVideoFullScreen == true)
            {
                //全屏模式的代码 
            }
            else
            {
                if (VideoDraw.KoGetWorkingMode() != 3)
                {
                    VideoDraw.KoSetWorkingMode(3);
                }
                if (((int)frame.AppMode == (int)AppModeType.DesignTime) && (frame.StartMode == StartMode.Booth))
                {
                    MainForm_Activated();
                }
                VideoDraw.KoSetMouseState(0);
                VideoDraw.KoSetFunctionMode(0);
                VideoDraw.KoSetEntityType(4);
                //直线
                VideoDraw.KoSetParam(7, 0, 0);
            }
        }

        #endregion

        #region "函数区：屏幕展现方式"

        /// <summary>
        /// Marks the group-teaching button on DoctheLowerToolbar, then reuses the shared layout
        /// handler with theLowerToolbar.BtGroupTeaching as sender and null event args. The shared
        /// handler branches on the sender's Name, so this path takes the group-teaching branch only
        /// while that button's Name is "btGroupTeaching".
        /// </summary>
        void theLowerToolbarBtGroupTeaching_Click(object sender, EventArgs e)
        {
            DoctheLowerToolbar.BtGroupTeaching.Selected = true;
            theLowerToolbarBttec_Click(theLowerToolbar.BtGroupTeaching, null);
        }

        /// <summary>
        /// Counts the non-null slots of SaveWificam by scanning the whole array. It returns 0 for
        /// an empty array or one holding only nulls. The layout code uses this count to choose how
        /// many panes to show.
        /// </summary>
        public int SaveWificamRefreshCount()
        {
            int returncount = 0;
            for (int n = 0; n < SaveWificam.Length; n++)
            {
                if (SaveWificam[n] != null) returncount++;
            }
            return returncount;
        }

        /// <summary>
        /// Switches to the document presentation view. The sender must be a TipButton, because its
        /// Name decides between the group-teaching layout and the default two-screen layout. The
        /// same Name check is repeated several times below to set the toolbar buttons.
        /// </summary>
        void theLowerToolbarBttec_Click(object sender, EventArgs e)
        {
            TipButton thelowBt = sender as TipButton;
            // Moves the tab bar to index 1 only when it is not already there.
            if (tabBar.SelectedIndex != 1)
                tabBar.SelectedIndex = 1;

            SetKoWindowDefValue();//每次重新显示父窗口的时候，都设置它为初始值

            DoctheLowerToolbar.BtScreenSyn.Visible = false;



            #region " "
            if (thelowBt.Name == "btGroupTeaching")
            {
                DoctheLowerToolbar.Bttec.Selected = false;
                DoctheLowerToolbar.BtGroupTeaching.Selected = true;




                // Builds whose Application.ProductName is one of the listed strings use the
                // 3.5-inch layout, and only while IsFirst_OpenTeacherCamera is false. For any
                // other name the layout follows the camera count.
                if (Application.ProductName == "Alpha WiFi System" || Application.ProductName == "SelneZo WiFi EDU" || Application.ProductName == "Bravo WiFi EDU" || Application.ProductName == "Micro WiFi EDU" || Application.ProductName == "Micro WiFi Lab" || Application.ProductName == "SelneZo WiFi Lab" || Application.ProductName == "Charlie" || Application.ProductName == "Micro WIFI EDU LOGY" || Application.ProductName == "SelneZo WiFi EDU-S" || Application.ProductName == "SelneZo Capture" || Application.ProductName == "Micro Capture" || Application.ProductName == "SelneZo Capture Pro" || Application.ProductName == "Delta View 3" || Application.ProductName == "Echo Vision" || Application.ProductName == "Foxtrot Image" || Application.ProductName == "Bravo Pro_64bit" || Application.ProductName == "Bravo Pro" || Application.ProductName == "Golf Capture" || Application.ProductName == "Hotel Cam Pro" || Application.ProductName == "India Capture Pro" || Application.ProductName == "Juliet Capture Pro"
                    || Application.ProductName == "Kilo Image analysis system10.0" || Application.ProductName == "Kilo Microanalysis software V2.0" || Application.ProductName == "Kilo 3D scanning software V2.0"
                    || Application.ProductName == "Lima Pro" || Application.ProductName == "Mike Capture Pro" || Application.ProductName == "November pro" || Application.ProductName == "Micro Capture Pro"
                    )
                {

                    if (IsFirst_OpenTeacherCamera == false) Doc35Screen(frame);//默认打开3.5寸的风格

                }
                else
                {
                    // Picks the split from the number of occupied SaveWificam slots: 1 gives one
                    // screen, 2 gives two, 3 or 4 give four, 5 or 6 give six, and 0 or more than 6
                    // give nine. For example, 3 occupied slots fall in the 3-to-4 range and call
                    // DocFourScreen.
                    int maxrefreshcount = SaveWificamRefreshCount();
                    if (maxrefreshcount == 1) DocOnScreen(frame);//==> //单屏风格           
                    else if (maxrefreshcount == 2) DocTwoScreen(frame);//默认打开  
                    else if (maxrefreshcount > 2 && maxrefreshcount <= 4) DocFourScreen(frame);//风格：四格屏风格                  
                    else if (maxrefreshcount > 4 && maxrefreshcount <= 6) DocSixScreen(frame);//风格：六格屏风格   
                    else if (maxrefreshcount > 6 || maxrefreshcount == 0) DocNineScreen(frame);//3.5".默认显示 风格：九格屏风格                                
                }
            }
            else
            {

                // The SelectedIndexChanged handler is detached while the index is set to 1 and
                // attached again afterwards. This keeps the programmatic change from running
                // SplitDocScreen_SelectedIndexChanged, so the order of these three lines matters.
                DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged -= new EventHandler(SplitDocScreen_SelectedIndexChanged);
                DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 1;
                DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged += new EventHandler(SplitDocScreen_SelectedIndexChanged);
                DoctheLowerToolbar.BtGroupTeaching.Selected = false;
                DoctheLowerToolbar.Bttec.Selected = true;
                DocTwoScreen(frame);//==> //默认打开文档呈现方式二格屏显示风格
            }
            //画线工具,恢复正常，将工具栏的鼠标状态设置为正常
            foreach (AxKoDrawLib.AxKoDraw eachcanvas in wnds.KoWindows)
            {
                //操作模式设置为正常模式
                eachcanvas.KoSetFunctionMode(6);
            }
            #endregion -------


            // By this point the layout is chosen and each canvas in wnds.KoWindows has been put
            // into function mode 6. Both branches then hide the screen-sync button and select Bt1
            // of SplitDocScreen.
            DoctheLowerToolbar.btScreenSyn.Visible = false;
            DoctheLowerToolbar.SplitDocScreen.Bt1.Selected = true;

            // Group teaching and the default branch leave the same buttons visible: open-file and
            // APC hidden, snapshot shown. They differ only in which mode button is selected.
            if (thelowBt.Name == "btGroupTeaching")
            {
                DoctheLowerToolbar.BtGroupTeaching.Selected = true;
                DoctheLowerToolbar.Bttec.Selected = false;
                DoctheLowerToolbar.BtBooth.Selected = false;
                DoctheLowerToolbar.btOpenFile.Visible = false;
                DoctheLowerToolbar.btSnapShot.Visible = true;
                DoctheLowerToolbar.btAPC.Visible = false;
            }
            else
            {
                DoctheLowerToolbar.Bttec.Selected = true;
                DoctheLowerToolbar.BtBooth.Selected = false;
                DoctheLowerToolbar.BtGroupTeaching.Selected = false;
                DoctheLowerToolbar.btOpenFile.Visible = false;
                DoctheLowerToolbar.btSnapShot.Visible = true;
                DoctheLowerToolbar.btAPC.Visible = false;
            }



            // Any existing fulltoolform is closed if it is not yet disposed and is then replaced
            // by a new instance. FullToolFormInit runs after construction and before Show. The
            // width and type handlers above work on whichever instance is current.
            if (fulltoolform != null) if (!fulltoolform.IsDisposed) fulltoolform.Close();
            fulltoolform = new FullToolForm();
            FullToolFormInit();
            fulltoolform.Show();

            // Selects the screen-count button that matches wnds.ScreenNumber. Values other than 1,
            // 2, 4, 6 and 9 select none.
            if (wnds.ScreenNumber == 1) DoctheLowerToolbar.Bt1Screen.Selected = true;
            else if (wnds.ScreenNumber == 2) DoctheLowerToolbar.Bt2Screen.Selected = true;
            else if (wnds.ScreenNumber == 4) DoctheLowerToolbar.Bt4Screen.Selected = true;
            else if (wnds.ScreenNumber == 6) DoctheLowerToolbar.Bt6Screen.Selected = true;
            else if (wnds.ScreenNumber == 9) DoctheLowerToolbar.Bt9Screen.Selected = true;
            if (thelowBt.Name == "btGroupTeaching")
            {
            }
            else
            {
                // The traffic button is hidden only outside group teaching; the group-teaching
                // branch leaves its visibility unchanged.
                DoctheLowerToolbar.BtTraf.Visible = false;
            }



            // WifiMode is compared as the string "1". Only in that case does the group-teaching
            // button end up enabled; in every other case it ends up disabled.
            if (frame.WifiMode == "1")
                DoctheLowerToolbar.BtGroupTeaching.Enabled = true;//无线模式的组合授课才可以启动
            else
            {
                DoctheLowerToolbar.BtGroupTeaching.Enabled = true;//正式版-本地模式的组合授课禁用
                DoctheLowerToolbar.BtGroupTeaching.Enabled = false;
            }

            if (thelowBt.Name == "btGroupTeaching")
            {
                // In group teaching the sender stays selected, and the scan over SaveWificam takes
                // no action on any slot.
                thelowBt.Selected = true;

                for (int bt = 0; bt < SaveWificam.Length; bt++)
                {
                    if (SaveWificam[bt] != null)
                    {
                    }
                }
            }
            else
            {
                // Outside group teaching the sender is deselected, and each AForge
                // VideoSourcePlayer in wnds.VideoSourPlayerlist is hidden before the
                // group-teaching button is deselected.
                thelowBt.Selected = false;
                foreach (AForge.Controls.VideoSourcePlayer cp in wnds.VideoSourPlayerlist)
                {
                    cp.Visible = false;
                }
                DoctheLowerToolbar.BtGroupTeaching.Selected = false;
            }
        }
        #endregion  //函数区：屏幕展现方式
    }
}
