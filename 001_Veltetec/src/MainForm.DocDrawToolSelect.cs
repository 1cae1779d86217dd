/*
 * Turns a pick on the DocdrawTool toolbar into a drawing mode for the drawing controls, and starts
 * a new document in the selected window. DocDrawTool_SelectedIndexChanged reads the active mode
 * from MultipleScreen or the selected KoWindow and closes etTagform when that mode is tag entry.
 * It then pushes an entity type and parameters for the toolbar index to every control in
 * wnds.KoWindows. DocNew offers to save unsaved work through MsgFromIni2(27), then resets the
 * selected control, its frame path and rotation slots, and that window's measurement lists.
 * frame's arrays are indexed by the number in the window's label, not by wnds.SelectedWindowIndex.
 */
using System;
using System.IO;
using Veltetec.oComponent;
using Veltetec.oTool;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Runs whenever the toolbar selection changes, both when a button is turned on and when it
        /// is turned off. Each case from 0 to 37 has the same shape: a selected button puts every
        /// drawing control into function mode 0 with that case's entity type, and a deselected
        /// button puts them all into function mode 6.
        /// </summary>
        private void DocDrawTool_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The mode and entity type read here only decide whether the tag form should close;
            // they do not feed the switch below.
            EFunctionMode nFctMode;
            EEntityType nEntType;
            // While the selected window's video player is showing, the live state is read from
            // MultipleScreen rather than from the selected KoWindow, so the check below follows
            // whichever surface the user is working on.
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
            {
                nFctMode = (EFunctionMode)MultipleScreen.KoGetFunctionMode();
                nEntType = (EEntityType)MultipleScreen.KoGetEntityType();
            }
            else
            {
                nFctMode = (EFunctionMode)wnds.KoWindows[wnds.SelectedWindowIndex].KoGetFunctionMode();
                nEntType = (EEntityType)wnds.KoWindows[wnds.SelectedWindowIndex].KoGetEntityType();
            }

            // Mode 0 with entity type etTag means tag entry is in progress, so picking another
            // tool must close the open tag form first.
            if (nFctMode == 0 && nEntType == EEntityType.etTag)
            {
                // etTagform can be null if it was never created, or disposed once it was closed,
                // and Close is only valid on a live form, so both states are skipped.
                if (etTagform != null)
                {
                    if (!etTagform.IsDisposed)
                    {
                        // The closing handler is detached before Close so that
                        // etTagform_FormClosing does not run for this programmatic close, as far
                        // as these removals reach its subscriptions.
                        etTagform.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(etTagform_FormClosing);
                        etTagform.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(etTagform_FormClosing);
                        // Close runs only while the form is not disposed. A form that is already
                        // disposed is left alone, and etTagform keeps its reference.
                        etTagform.Close();
                    }
                }
                    

            }
            // Holds the value passed as parameter 7 for the arrow-style tools in cases 7 to 14,
            // and stays 0 for all other cases.
            int ngrouptype = 0;
            // An index outside 0 to 37, such as -1 when nothing is selected, matches no case, so
            // only the tag-form check above takes effect.
            switch (DocdrawTool.SelectedIndex)
            {
                case 0: // 畫線段
                    // Bt0.Selected is read after the index change, so it tells whether this event
                    // turned the tool on or off.
                    if (DocdrawTool.Bt0.Selected)
                    {
                        // FindControlSeting runs before any control is switched, so whatever it
                        // sets up is in place when the new entity type arrives.
                        FindControlSeting();
                        // The button's Selected flag is set back to true right after
                        // FindControlSeting, so the button ends this branch selected whatever that
                        // call changed.
                        DocdrawTool.Bt0.Selected = true;
                        // Every window's control is switched, not only the selected one, so all
                        // views draw with the same tool.
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            // Function mode 0 is set before the entity type in every case here, so
                            // the entity type lands on a control that is already in drawing mode.
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(1);
                        }
                    }
                    else
                    {
                        // Turning the tool off moves every control into function mode 6 and leaves
                        // its entity type as it was. The next pick sets a new entity type anyway.
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }

                    }
                    break;
                // In code this case matches case 0 exactly, with function mode 0 and entity type
                // 1. The two buttons differ only in which one stays selected.
                case 1: // 畫線段(拋物線)
                    if (DocdrawTool.Bt1.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt1.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(1);
                        }
                        

                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }

                    }
                    break;
                case 2: // 畫多弧線
                    // Cases 2 and 3 differ from case 0 only in the entity type: 14 here and 15 in
                    // the next case.
                    if (DocdrawTool.Bt2.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt2.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(14);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 3: // 畫曲線
                    if (DocdrawTool.Bt3.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt3.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(15);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 4: // 畫矩形
                    // The entity type here is the value of the class constant WM_CLOSE. Only its
                    // numeric value reaches KoSetEntityType.
                    if (DocdrawTool.Bt4.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt4.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(WM_CLOSE);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 5: // 畫官方章
                    // This case and case 6 also set one parameter to 1 for every control, after
                    // the entity type, so the parameter applies to the newly chosen tool.
                    if (DocdrawTool.Bt5.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt5.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(MAX_PUSH_NUM);
                            // CR_INVALID_DATA is used here as a parameter id, while case 32 passes
                            // the same constant as an entity type. Changing that constant affects
                            // both.
                            p.KoSetParam(CR_INVALID_DATA, 0, 1);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 6: // 畫橢圓
                    if (DocdrawTool.Bt6.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt6.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(12);
                            // Parameter 38 is set to 1 only for this tool. The other tools leave
                            // it at whatever an earlier pick set.
                            p.KoSetParam(38, 0, 1);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 7: // 箭頭1
                    // Cases 7 to 9 share entity type 4 and differ only in the value of parameter
                    // 7. For example, index 8 sets ngrouptype to 2, and every control receives
                    // KoSetParam(7, 0, 2) after KoSetEntityType(4).
                    if (DocdrawTool.Bt7.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt7.Selected = true;
                        // The value is assigned again here, even though it starts at 0, so that
                        // each arrow case states its own variant.
                        ngrouptype = 0;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(4);
                            // Parameter 7 is set after the entity type, so the variant applies to
                            // the arrow type that was just chosen.
                            p.KoSetParam(7, 0, ngrouptype);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;

                case 8: // 箭頭2
                    if (DocdrawTool.Bt8.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt8.Selected = true;
                        ngrouptype = 2;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(4);
                            p.KoSetParam(7, 0, ngrouptype);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 9: // 箭頭3
                    if (DocdrawTool.Bt9.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt9.Selected = true;
                        // The third variant uses value 3, so this series passes 0, 2 and 3 and
                        // never 1.
                        ngrouptype = 3;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(4);
                            p.KoSetParam(7, 0, ngrouptype);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 10: // 雲型箭頭1
                    // Cases 10 to 12 repeat the 0, 2, 3 variant pattern of cases 7 to 9 with
                    // entity type 17.
                    if (DocdrawTool.Bt10.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt10.Selected = true;
                        ngrouptype = 0;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(17);
                            p.KoSetParam(7, 0, ngrouptype);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 11: // 雲型箭頭2
                    if (DocdrawTool.Bt11.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt11.Selected = true;
                        ngrouptype = 2;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(17);
                            p.KoSetParam(7, 0, ngrouptype);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 12: // 雲型箭頭3
                    if (DocdrawTool.Bt12.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt12.Selected = true;
                        ngrouptype = 3;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(17);
                            p.KoSetParam(7, 0, ngrouptype);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 13: // 雲線箭頭1
                    // Cases 13 and 14 use entity type 18 with only the 0 and 2 variants. No third
                    // variant exists for this series.
                    if (DocdrawTool.Bt13.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt13.Selected = true;
                        ngrouptype = 0;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(18);
                            p.KoSetParam(7, 0, ngrouptype);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 14: // 雲線箭頭2
                    if (DocdrawTool.Bt14.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt14.Selected = true;
                        ngrouptype = 2;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(18);
                            p.KoSetParam(7, 0, ngrouptype);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 15: // 畫雲型線
                    // Cases 15 to 20 set only the mode and entity type (21, 7, 22, 19, 8 and 24),
                    // with no extra parameters.
                    if (DocdrawTool.Bt15.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt15.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(21);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 16: // 畫直線(放射線)
                    // Entity type 7 here is a value passed to KoSetEntityType, unrelated to
                    // parameter id 7 used by the arrow cases.
                    if (DocdrawTool.Bt16.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt16.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(7);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 17: // 畫雲型線(拋物線)
                    if (DocdrawTool.Bt17.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt17.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(22);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 18: // 畫箭頭(曲線)
                    if (DocdrawTool.Bt18.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt18.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(19);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 19: // 畫雲型線(圖框)
                    if (DocdrawTool.Bt19.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt19.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(8);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 20: // 畫帶狀線
                    if (DocdrawTool.Bt20.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt20.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(24);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 21: // 畫尺寸標註
                    // The entity type is the value of the class constant
                    // CSIDL_COMMON_DESKTOPDIRECTORY, used here only as a number.
                    if (DocdrawTool.Bt21.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt21.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(CSIDL_COMMON_DESKTOPDIRECTORY);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 22: // 畫半徑標註
                    // Cases 21 to 25 use entity types CSIDL_COMMON_DESKTOPDIRECTORY, 33, 26, 28
                    // and 29. Entity type 33 here is separate from the string parameter id 33 used
                    // in the stamp cases.
                    if (DocdrawTool.Bt22.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt22.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                                p.KoSetFunctionMode(0);
                                p.KoSetEntityType(33);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 23: // 畫直徑標註
                    if (DocdrawTool.Bt23.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt23.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(26);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 24: // 畫折徑標註
                    if (DocdrawTool.Bt24.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt24.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(28);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 25: // 文字標註
                    if (DocdrawTool.Bt25.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt25.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(29);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 26: // estPen
                    // VK_SPACE is used as an entity type here, and cases 36 and 37 use it as a
                    // parameter id, so both uses change if that constant changes.
                    if (DocdrawTool.Bt26.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt26.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(VK_SPACE);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 27:
                    // This case has no label comment, but it follows the same on/off pattern as
                    // the others, with entity type 30.
                    if (DocdrawTool.Bt27.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt27.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(30);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 28: // 圖層
                    // Cases 28 to 31 use entity types 38, 35, 39 and 36, each with no extra
                    // parameters.
                    if (DocdrawTool.Bt28.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt28.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(38);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 29: // 遮罩
                    if (DocdrawTool.Bt29.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt29.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(35);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 30: //印章押印
                    if (DocdrawTool.Bt30.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt30.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(39);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 31: // 安全印章
                    if (DocdrawTool.Bt31.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt31.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(36);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 32: //TIFF標章
                    // CR_INVALID_DATA serves as the entity type here, the same constant that case
                    // 5 uses as a parameter id.
                    if (DocdrawTool.Bt32.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt32.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(CR_INVALID_DATA);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 33: // 水印
                    if (DocdrawTool.Bt33.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt33.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(34);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 34: // 畫橢圓弧
                    // VK_ESCAPE and, in the next case, CR_NO_SUCH_VALUE are class constants passed
                    // only for their numeric values as entity types.
                    if (DocdrawTool.Bt34.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt34.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(VK_ESCAPE);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 35: // 畫圓
                    if (DocdrawTool.Bt35.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt35.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(CR_NO_SUCH_VALUE);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 36: // 蓋章
                    // Unlike the other cases, the stamp cases configure the control before the
                    // function mode and entity type are set. The image file and flags are
                    // therefore in place when entity type 11 becomes active.
                    if (DocdrawTool.Bt36.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt36.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            // Parameter id VK_SPACE is set to 2 only by cases 36 and 37. No other
                            // case in this method resets it.
                            p.KoSetParam(VK_SPACE, 0, 2);
                            // The path is rebuilt on each pass of the loop, but it has the same
                            // value for every control: the application's startup folder followed
                            // by \data\Stamp\dui.png.
                            var tickStampPath = new System.Text.StringBuilder();
                            tickStampPath.AppendFormat("{0}\\data\\Stamp\\dui.png", System.Windows.Forms.Application.StartupPath);
                            // The file is named by a path only; nothing here checks that the image
                            // exists before the control receives it.
                            p.KoSetStringParam( 33, 0, tickStampPath.ToString()); //STAMP_FILE
                            // Parameters 21 and 22 are both set to 1 here. Other tools leave them
                            // unchanged, so they keep these values after switching away from a
                            // stamp tool.
                            p.KoSetParam( 21, 0, 1 ); //legal_stamp
                            p.KoSetParam( 22, 0, 1 );
                            // The mode and entity type come last, after the image and flags, as
                            // the stamp cases require.
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
                case 37: // 蓋章-錯號
                    // Differs from case 36 only in the stamp image: cuo.png instead of dui.png,
                    // from the same data\Stamp folder under the startup path.
                    if (DocdrawTool.Bt37.Selected)
                    {
                        FindControlSeting();
                        DocdrawTool.Bt37.Selected = true;
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetParam(VK_SPACE, 0, 2);
                            var crossStampPath = new System.Text.StringBuilder();
                            crossStampPath.AppendFormat("{0}\\data\\Stamp\\cuo.png", System.Windows.Forms.Application.StartupPath);
                            p.KoSetStringParam(33, 0, crossStampPath.ToString());  //STAMP_FILE
                            p.KoSetParam(21, 0, 1); //legal_stamp
                            p.KoSetParam(22, 0, 1);
                            p.KoSetFunctionMode(0);
                            p.KoSetEntityType(11);
                        }
                    }
                    else
                    {
                        foreach (AxKoDrawLib.AxKoDraw p in wnds.KoWindows)
                        {
                            p.KoSetFunctionMode(6);
                        }
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Clears the selected window for a new document. If that window has changes, the user
        /// chooses through MsgFromIni2(27) to cancel, discard or save. Cancelling, or closing the
        /// save dialog without a file, returns before anything is reset.
        /// </summary>
        private void DocNew()
        {
            // The label's text must parse as an integer, or int.Parse throws before any state
            // changes. The parsed number, not SelectedWindowIndex, indexes frame.CurFilePath and
            // frame.rotateDegree.
            int index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
            // The ternary only turns the result into 0 or 1, so this is true whenever
            // KoCheckModify returns anything other than 0. An unmodified document skips the prompt
            // and goes straight to the reset below.
            if ((wnds.KoWindows[wnds.SelectedWindowIndex].KoCheckModify() == 0 ? 0 : 1) != 0)
            {
                // The prompt's result selects the path: 0 and 3 abort, 2 discards, and 1 saves.
                // Any other value falls through the switch with nothing saved, and the reset below
                // still runs.
                switch (this.MsgFromIni2(27))
                {
                    // Returning here leaves the document, the video player and the measurement
                    // lists unchanged.
                    case 0:
                    case 3:
                        return;
                    // The discard path resets the control, path and rotation here, then breaks to
                    // the common reset below, which does the same steps again and also clears the
                    // measurement lists.
                    case 2:
                        this.wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition); // 【bXY_Percent_auto】Default auto for measured scaling
                        this.wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(string.Empty, -1);
                        this.frame.CurFilePath[index] = string.Empty;
                        this.frame.rotateDegree[index] = 0;
                        break;
                    case 1:
                        // An empty CurFilePath slot means the page was never saved, so a target
                        // file must be chosen. Otherwise the page is written back to its known
                        // path.
                        if (string.IsNullOrEmpty(this.frame.CurFilePath[index]))
                        {
                            // Filter pairs alternate a display text and a pattern, so this offers
                            // four choices: jpg, bmp, png and pdf.
                            string filter = "*.jpg|*.jpg|*.bmp|*.bmp|*.png|*.png|*.pdf|*.pdf";
                            // The dialog opens in PictureSavePath even when the user later picks
                            // PDF, and the user may navigate elsewhere.
                            this.saveFileDialog.InitialDirectory = this.frame.PictureSavePath;
                            this.saveFileDialog.Filter = filter;
                            // If the save dialog is cancelled, nothing is saved and DocNew returns,
                            // leaving the page untouched.
                            if (this.saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                // When the chosen name already exists, olv.DelteFilesFromFilePath
                                // is called with it before KoSaveFile writes the new content to
                                // that name.
                                if (File.Exists(this.saveFileDialog.FileName))
                                {
                                    string path = this.saveFileDialog.FileName;
                                    olv.DelteFilesFromFilePath(path);
                                }
                                // The second argument is passed as 0. The format is not set here,
                                // so it rests with KoSaveFile and the chosen name.
                                this.wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(this.saveFileDialog.FileName, 0);
                                // This is exact string equality between GetDirectoryName's result
                                // and the configured folders. A file saved elsewhere, or under a
                                // differently written form of the same folder, is written but not
                                // listed, and CurFilePath is not updated.
                                if (System.IO.Path.GetDirectoryName(this.saveFileDialog.FileName) == this.frame.PictureSavePath ||
                                    System.IO.Path.GetDirectoryName(this.saveFileDialog.FileName) == this.frame.PDFSavePath)
                                {
                                    // Only files in the two managed folders enter the list view,
                                    // and their path is recorded in the slot for this window
                                    // label.
                                    olv.LoadDoc2ListView(this.saveFileDialog.FileName, IntPtr.Zero);
                                    this.frame.CurFilePath[index] = this.saveFileDialog.FileName;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            // An already-saved page is written back to its recorded path, and the
                            // list view is told that the file changed.
                            KoSaveExistingFile(this.frame.CurFilePath[index]);
                            olv.WhenFileBeChangedInFolder(this.frame.CurFilePath[index]);
                        }
                        break;
                }
            }
            // A window that was showing live video is switched back to its drawing control before
            // the new document is created.
            if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
            {
                // This re-reads the same label as at the start, so index is unchanged unless the
                // label text changed in the meantime.
                index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
                wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible = false;
                // Passes the label number, not SelectedWindowIndex, with false for the hidden
                // video player.
                SetmIPcamAPcScreenNO(index, false);
            }
            // This setting is applied before KoNewDocument, so the blank document starts with the
            // default scaling choice.
            this.wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition); // 【bXY_Percent_auto】Default auto for measured scaling
            // The empty name with -1 creates the new document. The same pair of arguments is used
            // in the discard branch above.
            this.wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(string.Empty, -1);
            // Clearing the path makes the next DocNew or save treat this page as never saved, and
            // the rotation starts again at 0 degrees.
            this.frame.CurFilePath[index] = string.Empty;
            this.frame.rotateDegree[index] = 0;

            // The measurement lists are chosen by SelectedWindowIndex, unlike frame's arrays,
            // which use the label number. Only indices 0 to 3 have lists, so any other index
            // clears none.
            switch (wnds.SelectedWindowIndex)
            {
                case 0:
                    this.Measured_output1.Clear();
                    this.Measured_delSave1.Clear();
                    break;
                case 1:
                    this.Measured_output2.Clear();
                    this.Measured_delSave2.Clear();
                    break;
                case 2:
                    this.Measured_output3.Clear();
                    this.Measured_delSave3.Clear();
                    break;
                case 3:
                    this.Measured_output4.Clear();
                    this.Measured_delSave4.Clear();
                    break;
            }

            // The shared result box is cleared for any window, even when the switch above cleared
            // no lists.
            this.tbResult.Text = "";
        }
    }

}
