/*
 * Turns a change of Docmeasure.SelectedIndex into the matching setup of the AxKoDraw drawing
 * controls, inside the MainForm partial class. Before dispatching, it puts every control in
 * wnds.KoWindows and MultipleScreen on the tmTag tool. It also closes a live etTagform when the
 * active surface reports fmOp with entity etTag. Indexes 0 to 19 each pick one EEntityType and
 * write it with fmNone to every Ko window or to MultipleScreen, then move _magnifier. Indexes 20
 * to 25 open the font dialog, modal dialogs or the tag form, or switch to a ruler tool. The
 * handler shares cf, etTagform, ShowRusform1, SetScaleform and _magnifier with the rest of
 * MainForm, and its choice of surface depends on whether the video player at
 * wnds.SelectedWindowIndex is visible.
 */
using Veltetec.Properties;
using System;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using static Veltetec.oTool.TheUpperToolbar;
using AxKoDrawLib;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.AccessControl;
using System.Security.Principal;
using Newtonsoft.Json;
using System.Web;
using System.Net.Http;
using System.Management;
using OpenCvSharp;
using System.Drawing.Imaging;
using Veltetec.oComponent;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm,IMessageFilter, IMyParentForm
    {
        #region 事件
        /// <summary>
        /// Handler for Docmeasure's selection change. The tmTag reset and the tag-form check run on
        /// every call, before any index is looked at. So an arm that returns early (21, 24, 25)
        /// still leaves that prelude applied. It also leaves a closed etTagform closed.
        /// </summary>
        private void DocMeasure_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Everything sits in one try whose catch is empty. Any exception ends the handler
            // quietly and leaves earlier calls in effect, for example a SelectedWindowIndex
            // outside VideoSourPlayerlist or KoWindows.
            try
            {
                #region 關閉離開標籤
                // Each Ko window is read before it is written. A window already on tmTag gets no
                // KoSetParam call, and any other tool is replaced by tmTag.
                foreach (AxKoDraw item in wnds.KoWindows)
                {
                    // The int read with kpUseTool and sub-index 0 is compared with the EToolMode
                    // value below, so both sides use the same numbering.
                    int param = item.KoGetParam((int)EKoParam.kpUseTool, 0);
                    if (param != (int)EToolMode.tmTag)
                    {
                        item.KoSetParam((int)EKoParam.kpUseTool, 0, (int)EToolMode.tmTag);
                    }
                }
                // MultipleScreen gets the same read-then-set step as the per-window controls, so
                // both kinds of surface leave this prelude on tmTag.
                if (MultipleScreen.KoGetParam((int)EKoParam.kpUseTool, 0)!=((int)EToolMode.tmTag))
                {
                    MultipleScreen.KoSetParam((int)EKoParam.kpUseTool, 0, (int)EToolMode.tmTag);
                }
               
                #endregion 關閉離開標籤
                #region 判斷目前操作視窗的屬性
                // These two values describe whichever surface is active. They are only used for
                // the tag-form check that follows.
                EFunctionMode eFunctionMode;
                EEntityType eEntityType;
                // A visible video player at the selected index means MultipleScreen is queried;
                // otherwise the Ko window at that same index is. Both lists are indexed with one
                // SelectedWindowIndex, so position n in one pairs with position n in the other.
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible==true)
                {
                   eFunctionMode = (EFunctionMode)MultipleScreen.KoGetFunctionMode();
                    eEntityType = (EEntityType)MultipleScreen.KoGetEntityType();
                }
                else
                {
                    eFunctionMode = (EFunctionMode)wnds.KoWindows[wnds.SelectedWindowIndex].KoGetFunctionMode();
                    eEntityType = (EEntityType)wnds.KoWindows[wnds.SelectedWindowIndex].KoGetEntityType();
                }

                // Only the pair fmOp and etTag leads to closing; any other function mode or entity
                // leaves etTagform untouched here.
                if (eFunctionMode == EFunctionMode.fmOp && eEntityType == EEntityType.etTag)
                {
                    // Null is tested before IsDisposed, and a disposed form is skipped, so Close
                    // is only reached on a live form.
                    if (etTagform != null)
                    {
                        if (!etTagform.IsDisposed)
                        {
                            // The FormClosing handler is detached before Close, so
                            // etTagform_FormClosing does not run for this close. Two removals take
                            // off up to two subscriptions of the same handler, and removing one
                            // that is not attached has no effect.
                            etTagform.FormClosing -= new FormClosingEventHandler(etTagform_FormClosing);
                            etTagform.FormClosing -= new FormClosingEventHandler(etTagform_FormClosing);
                            etTagform.Close();
                        }
                    }
                }
                #endregion 判斷目前操作視窗的屬性
                // Arms 0 to 19 share one shape: setup calls, then mark the Docmeasure button, then
                // give either every Ko window or MultipleScreen fmNone plus one entity type and
                // move the magnifier.
                switch (Docmeasure.SelectedIndex)
                {
                    // Arm 0 calls FindControlSeting before ssIsSetingInit, the reverse of arms 1
                    // to 19. It marks Bt0 and builds a form only when cf is not live. Reselecting
                    // index 0 while cf is open just reapplies etCalibration to the surfaces.
                    case 0:
                        #region 顯微鏡-校正
                        FindControlSeting();
                        ssIsSetingInit();
                        CloseOtherForm();
                        // cf is rebuilt when null or disposed. Arms 21 and 25 read the same field
                        // and return early while a calibration form is still open.
                        if (cf == null || cf.IsDisposed)
                        {
                            Docmeasure.Bt0.Selected = true;
                            cf = new CalibrationForm();
                            // CalibrationSetting runs after cf is constructed and before Show, so
                            // it sees the new form while it is not yet displayed.
                            CalibrationSetting();
                            // Show(this) is modeless with MainForm as owner, so the handler
                            // continues and returns while the calibration form stays open.
                            cf.Show(this);
                        }
                        // All Ko windows are set up when IsFullScreen or IsMJWifiSystemDocEdit is
                        // true, or when the selected player is hidden and ScreenNumber is 1.
                        // Otherwise MultipleScreen is set up. Example: both flags false, player
                        // hidden, ScreenNumber 4 gives the else branch; the same with ScreenNumber
                        // 1 gives this branch.
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // Every Ko window is written, visible or not, so all of them hold
                            // etCalibration afterwards, not only the selected one.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                // fmNone is written before the entity type, the same order used
                                // for MultipleScreen in the else branch.
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etCalibration);
                                // AttachTo is called once per visible window, in the order
                                // wnds.KoWindows yields them; hidden windows are never attached.
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // A working mode of 4 is kept; any other value is replaced by
                            // dmPreview before the mouse state, function mode and entity are set.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            // MainForm_Activated is called directly here, after the working-mode
                            // check and before MultipleScreen receives its mouse, function and
                            // entity settings.
                            MainForm_Activated();
                            // The mouse state is passed EKoParam.osOperation cast to int, then
                            // function mode fmNone, then the entity, in that order.
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etCalibration);
                            // In the MultipleScreen branch the magnifier goes to the selected
                            // video player, not to a Ko window.
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                       }
                        #endregion 顯微鏡-校正
                        break;
                    // Arm 1 selects etLineSeg. From here through arm 19 the setup order is
                    // ssIsSetingInit, FindControlSeting, CloseOtherForm. The arm's own button is
                    // then marked on every selection, unlike arm 0.
                    case 1:
                        #region 顯微鏡-直线
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt1.Selected = true;
                        // With UI_mode equal to 1 the tab switch is skipped; any other value calls
                        // TabPicMes_SelectedIndex_To_1 before the surfaces are touched.
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        // Same surface test as arm 0, so a hidden player with ScreenNumber 1 and a
                        // full-screen session both set every Ko window.
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // Each Ko window receives etLineSeg, and each visible one is passed to
                            // the magnifier.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etLineSeg);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // The MultipleScreen path mirrors arm 0: keep working mode 4 or force
                            // dmPreview, call MainForm_Activated, then write mouse state, fmNone
                            // and etLineSeg.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etLineSeg);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-直线
                        break;
                    // Arm 2 selects etMPLine and otherwise follows arm 1 step for step, including
                    // the UI_mode test and the TabPicMes_SelectedIndex_To_1 call.
                    case 2:
                        #region 顯微鏡-多点连线
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt2.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        // When this condition is false, only MultipleScreen gets etMPLine and the
                        // Ko windows keep whatever entity they had before.
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // All Ko windows get etMPLine here, so the choice survives a later
                            // change of SelectedWindowIndex among them.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etMPLine);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // Working-mode rule as in the other arms: 4 stays, anything else
                            // becomes dmPreview.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etMPLine);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-多点连线
                        break;
                    // Arm 3 selects etPara2Line. For a UI_mode other than 1 it sets control
                    // visibility directly instead of calling TabPicMes_SelectedIndex_To_1, the
                    // only drawing arm that does so.
                    case 3:
                        #region 顯微鏡-平行线
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt3.Selected = true;
                        if (UI_mode != 1)
                        {
                            // lvDoc is hidden and tbResult shown, in that order; with UI_mode 1
                            // neither visibility changes.
                            lvDoc.Visible = false;
                            tbResult.Visible = true;
                        }
                        // Surface choice follows the same three-way test; the entity written in
                        // either branch is etPara2Line.
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etPara2Line);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // Here MultipleScreen alone receives etPara2Line after
                            // MainForm_Activated, with the magnifier moved to the selected video
                            // player.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etPara2Line);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-平行线
                        break;
                    // Arm 4 selects etPara, a different entity from arm 3's etPara2Line. It calls
                    // TabPicMes_SelectedIndex_To_1 again when UI_mode is not 1.
                    case 4:
                        #region 顯微鏡-平行线-宽度
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt4.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        // The per-window branch writes etPara to every Ko window; the else branch
                        // writes it to MultipleScreen only.
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etPara);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }
                            }
                        }
                        else
                        {
                            // MultipleScreen setup is identical to the earlier arms apart from the
                            // entity value.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etPara);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-平行线-宽度
                        break;
                    // Arm 5 selects etRectangle; setup order, Bt5 marking and the UI_mode test
                    // match arm 1.
                    case 5:
                        #region 顯微鏡-矩形
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt5.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // Every Ko window gets fmNone and etRectangle; the magnifier is
                            // attached to each visible one in turn.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etRectangle);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }
                            }
                        }
                        else
                        {
                            // Only MultipleScreen gets etRectangle in this branch, after the
                            // working mode is checked and MainForm_Activated is called.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etRectangle);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-矩形
                        break;
                    // Arm 6 selects et3PCircle, with the same prelude of setup calls, Bt6 marking
                    // and the UI_mode-dependent tab switch.
                    case 6:
                        #region 顯微鏡-3點圓周
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt6.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // The per-window branch writes et3PCircle to all Ko windows, not just
                            // the one at SelectedWindowIndex.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.et3PCircle);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }
                            }
                        }
                        else
                        {
                            // MultipleScreen receives et3PCircle after its working mode and mouse
                            // state are set.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.et3PCircle);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-3點圓周
                        break;
                    // Arm 7 selects etCircleFix1Point; apart from that value and Bt7 it matches
                    // arm 1.
                    case 7:
                        #region 顯微鏡-圆形转固定点1
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt7.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // All Ko windows are given etCircleFix1Point with fmNone written
                            // first.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etCircleFix1Point);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }
                            }
                        }
                        else
                        {
                            // MultipleScreen is set to etCircleFix1Point in this branch, and the
                            // magnifier follows the selected video player.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etCircleFix1Point);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-圆形转固定点1
                        break;
                    // Arm 8 selects etSector and marks Bt8; the setup calls and UI_mode test are
                    // unchanged.
                    case 8:
                        #region 顯微鏡-固定弧度角度
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt8.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // Every Ko window gets etSector; visible ones are passed to the
                            // magnifier in enumeration order.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etSector);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }
                            }
                        }
                        else
                        {
                            // The MultipleScreen path writes etSector after working mode,
                            // activation and mouse state.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etSector);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-固定弧度角度
                        break;
                    // Arm 9 selects etCircle, a different entity from arm 6's et3PCircle and arm
                    // 7's etCircleFix1Point.
                    case 9:
                        #region 顯微鏡-circle_length
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt9.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // In the per-window branch all Ko windows receive etCircle.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etCircle);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }
                            }
                        }
                        else
                        {
                            // In the MultipleScreen branch only MultipleScreen receives etCircle,
                            // and the Ko windows are left as they were.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etCircle);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-circle_length
                        break;
                    // Arm 10 selects etAngleDim and marks Bt10, with the same setup order as arm
                    // 1.
                    case 10:
                        #region 顯微鏡-direction_angle
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt10.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // All Ko windows are switched to etAngleDim with fmNone.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etAngleDim);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }
                            }
                        }
                        else
                        {
                            // MultipleScreen is switched to etAngleDim after the working-mode
                            // check and MainForm_Activated.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etAngleDim);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-direction_angle
                        break;
                    // Arm 11 selects etPLine2Line; only the entity value and Bt11 separate it from
                    // arm 1.
                    case 11:
                        #region 顯微鏡-垂直距离
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt11.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // All Ko windows receive etPLine2Line here.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etPLine2Line);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }
                            }
                        }
                        else
                        {
                            // MultipleScreen receives etPLine2Line here, and the magnifier goes to
                            // the selected video player.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etPLine2Line);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-垂直距离
                        break;
                    // Arm 12 selects etPtoLine and marks Bt12; the UI_mode test again decides
                    // whether TabPicMes_SelectedIndex_To_1 runs.
                    case 12:
                        #region 顯微鏡-点线距
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt12.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // Every Ko window gets etPtoLine, and visible ones are attached to the
                            // magnifier.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etPtoLine);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }
                            }
                        }
                        else
                        {
                            // MultipleScreen gets etPtoLine after the shared working-mode and
                            // mouse-state steps.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etPtoLine);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-点线距
                        break;
                    // Arm 13 selects et3PArc, distinct from arm 14's etFix1PArc, with the usual
                    // setup order.
                    case 13:
                        #region 顯微鏡-天線圓周-三點
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt13.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // All Ko windows receive et3PArc.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.et3PArc);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // MultipleScreen receives et3PArc in this branch.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.et3PArc);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-天線圓周-三點
                        break;
                    // Arm 14 selects etFix1PArc and marks Bt14.
                    case 14:
                        #region 顯微鏡-固定点弧形
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt14.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // Every Ko window is given etFix1PArc with fmNone written first.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etFix1PArc);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // MultipleScreen is given etFix1PArc after its working mode and mouse
                            // state are set.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etFix1PArc);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-固定点弧形
                        break;
                    // Arm 15 selects etDimPtos; arms 15 to 19 all write etDim-family or distance
                    // entities through the same two branches.
                    case 15:
                        #region 顯微鏡-dim_Ptos
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt15.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // All Ko windows receive etDimPtos.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etDimPtos);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // MultipleScreen receives etDimPtos, and the magnifier moves to the
                            // selected video player.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etDimPtos);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-dim_Ptos
                        break;
                    // Arm 16 selects etDimLength and marks Bt16.
                    case 16:
                        #region 顯微鏡-dim_length
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt16.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // Every Ko window gets etDimLength.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etDimLength);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // MultipleScreen gets etDimLength after the shared steps.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etDimLength);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-dim_length
                        break;
                    // Arm 17 selects etLinesToDist and marks Bt17; setup calls and the UI_mode
                    // test match arm 1.
                    case 17:
                        #region 顯微鏡-dim_distance
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt17.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // All Ko windows receive etLinesToDist.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etLinesToDist);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // MultipleScreen receives etLinesToDist in this branch.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etLinesToDist);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-dim_distance
                        break;
                    // Arm 18 selects etDimRadius; arm 19 differs only in using etDimDiameter.
                    case 18:
                        #region 顯微鏡-dim_radius
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt18.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // Every Ko window is set to etDimRadius.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etDimRadius);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // MultipleScreen is set to etDimRadius after working mode, activation
                            // and mouse state.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etDimRadius);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-dim_radius
                        break;
                    // Arm 19 selects etDimDiameter and is the last arm that writes an entity type.
                    case 19:
                        #region 顯微鏡-dim_diameter
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt19.Selected = true;
                        if (UI_mode != 1)
                        {
                            TabPicMes_SelectedIndex_To_1();
                        }
                        if ((IsFullScreen || IsMJWifiSystemDocEdit)
                                || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible//是否非顯微鏡
                                && wnds.ScreenNumber == 1))//為單拼
                        {
                            // All Ko windows receive etDimDiameter, and visible ones are attached
                            // to the magnifier.
                            foreach (AxKoDraw item in wnds.KoWindows)
                            {
                                item.KoSetFunctionMode((int)EFunctionMode.fmNone);
                                item.KoSetEntityType((int)EEntityType.etDimDiameter);
                                if (item.Visible)//该视窗被显示出来了
                                {
                                    _magnifier.AttachTo(item);
                                }

                            }
                        }
                        else
                        {
                            // MultipleScreen receives etDimDiameter, and the magnifier follows the
                            // selected video player.
                            if (4 != MultipleScreen.KoGetWorkingMode())
                                MultipleScreen.KoSetWorkingMode((int)EDrawMode.dmPreview);
                            MainForm_Activated();
                            MultipleScreen.KoSetMouseState((int)EKoParam.osOperation);
                            MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmNone);
                            MultipleScreen.KoSetEntityType((int)EEntityType.etDimDiameter);
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);
                        }
                        #endregion 顯微鏡-dim_diameter
                        break;
                    // Arm 20 makes no setup calls, marks no button and writes no entity; the
                    // surfaces keep their prior entity, with the tool already reset to tmTag.
                    case 20:
                        #region 顯微鏡-字型&大小
                        // btSetFont_Click receives btSetFont as sender and null EventArgs, so that
                        // handler must not depend on its e argument when reached from here.
                        btSetFont_Click(btSetFont, null);
                        #endregion 顯微鏡-字型&大小
                        break;
                    // Arm 21 opens a modal form. It is refused while a calibration form is live,
                    // because the return below skips every remaining step.
                    case 21:
                        #region 標註
                        // A null cf or a disposed one lets the arm continue; only a non-null,
                        // undisposed cf causes the return.
                        if (cf != null)//如果校正窗口不为null
                        {
                            if (!cf.IsDisposed)//如果校正窗口还没有被处理
                            {
                                return;
                            }
                        }
                        // FindControl is called for objectTool and then DocobjectTool before the
                        // dialog is built.
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        // ShowRusformInit runs on the new instance before ShowDialog, so it is
                        // applied before the dialog is shown.
                        ShowRusform1 = new ShowRusForm1();
                        ShowRusformInit();
                        // ShowDialog(this) blocks this handler until the dialog closes; the field
                        // is then set to null, so it is non-null only while the dialog is open.
                        ShowRusform1.ShowDialog(this);
                        ShowRusform1 = null;
                        #endregion 標註

                        break;
                    // Arm 22 replaces the tag form: any live etTagform is closed, then a fresh one
                    // is created, initialised and shown modelessly.
                    case 22:
                        #region 標籤
                        ssIsSetingInit();
                        FindControlSeting();
                        CloseOtherForm();
                        Docmeasure.Bt22.Selected = true;
                        // Unlike the prelude, this Close keeps any FormClosing subscription in
                        // place, so etTagform_FormClosing runs if it is attached.
                        if (etTagform != null)
                        {
                            if (!etTagform.IsDisposed)
                                etTagform.Close();
                        }
                        etTagform = new etTagForm();
                        // etTagformInit runs between construction and Show, on the new instance
                        // held in etTagform.
                        etTagformInit();
                        etTagform.Show(this);
                        // The magnifier choice checks only the video player's visibility, not
                        // ScreenNumber or full-screen flags. No entity type is written in this
                        // arm.
                        if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)//是否為顯微鏡
                        {
                            _magnifier.AttachTo(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]);//放大鏡換影音來源
                        }
                        else
                        {
                            _magnifier.AttachTo(wnds.KoWindows[wnds.SelectedWindowIndex]);//放大鏡換影音來源
                        }
                        #endregion 標籤
                        break;
                    // Arm 23 makes no ssIsSetingInit or CloseOtherForm call. It gives only the
                    // selected Ko window tmRuler through KoUseTool, yet puts every Ko window in
                    // fmMouse.
                    case 23:
                        #region 尺规
                        FindControlSeting();
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool((int)EToolMode.tmRuler);
                        // fmMouse is written to all Ko windows, including hidden ones.
                        foreach (AxKoDraw item in wnds.KoWindows)

                        {
                            item.KoSetFunctionMode((int)EFunctionMode.fmMouse);
                        }
                        #endregion 尺规
                        break;
                    // Arm 24 first scans the local processes and returns before any setup when one
                    // is named wbRuler. ProcessName carries no file extension, so the match is
                    // against the bare name.
                    case 24:
                        #region 尺规-尺規
                        var Proccesses = Process.GetProcesses();
                        foreach (var item in Proccesses)
                        {
                            // Matching is exact and case-sensitive; the first match ends the
                            // handler, and remaining processes are not checked.
                            if (item.ProcessName == "wbRuler")
                            {
                                return; //如果卷尺已开启
                            }
                        }
                        FindControlSeting();
                        // tmWLoop goes to the selected Ko window only, while the loop below sets
                        // fmMouse on all of them, as in arm 23.
                        wnds.KoWindows[wnds.SelectedWindowIndex].KoUseTool((int)EToolMode.tmWLoop);
                        foreach (AxKoDraw item in wnds.KoWindows)
                        {
                            item.KoSetFunctionMode((int)EFunctionMode.fmMouse);
                        }
                        #endregion 尺规-尺規
                        break;
                    // Arm 25 follows arm 21's pattern with SetScaleForm: refused while cf is live,
                    // then FindControl twice, then initialisation and a modal ShowDialog.
                    case 25:
                        #region 設定比例尺

                        if (cf != null)//如果校正窗口不为null
                        {
                            if (!cf.IsDisposed)//如果校正窗口还没有被处理
                            {
                                return;
                            }
                        }
                        // The FindControl calls run only after the cf check passes, so a refused
                        // selection does not run them.
                        FindControl(objectTool);
                        FindControl(DocobjectTool);
                        SetScaleform = new SetScaleForm();
                        // SetScaleFormInit runs on the new SetScaleform before it is shown.
                        SetScaleFormInit();
                        // The handler blocks here until the scale dialog closes; SetScaleform is
                        // then cleared, so it is non-null only during the dialog.
                        SetScaleform.ShowDialog(this);
                        SetScaleform = null;
                        #endregion 設定比例尺
                        break;
                    // Any other index, such as a negative one, does nothing beyond the tmTag reset
                    // and tag-form check already done.
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion 事件

    }
}
