/*
 * Handles the document whiteboard toolbar: line width and pen type choices, the menus that offer
 * them, clear-all, delete-object, eraser, highlighter, undo, redo and a straight-line tool. Most
 * handlers test the same condition: full screen, MJWifi doc edit, or a single screen whose
 * selected video player is hidden. When it holds, settings go to every AxKoDraw in wnds.KoWindows.
 * Otherwise they go to MultipleScreen alone, after its working mode is forced to 4 if it reports
 * another. Width and type picks tick one fulltoolform item with "√" and store the chosen index on
 * frame, with full-screen and windowed values kept in separate fields.
 */
using Veltetec.oComponent;
using AxKoDrawLib;
using Veltetec.oTool;
using System;
using System.Windows.Forms;
using System.Resources;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Microsoft.Win32;
using NPOI.XWPF.UserModel;

using OpenCvSharp;
using OpenCvSharp.Extensions;
using ThoughtWorks.QRCode.Codec;
using System.Media;
using System.Collections.Concurrent;
using System.Management;

namespace Veltetec {
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm {
        #region 电子白板模式下的画笔画线工具

        /// <summary>
        /// Sets width level 4, which the drawing controls receive as value 8. Each width handler
        /// sends twice its level (4 → 8), while frame stores the level itself. The first KoSetParam
        /// pair is (current KodarwParam, argSetLineWidth) unless background colour is the active
        /// parameter.
        /// </summary>
        private void Doclinewidth4_Click(object sender, EventArgs e) {
            EDrawArgument oldArg = this.KodarwParam;
            EDrawArgument newArg = EDrawArgument.argSetLineWidth;
            // When background colour is the active parameter, the pair is reversed to
            // (argSetLineWidth, argSetBackColor), so the width call does not pass argSetBackColor
            // as the old argument.
            if (this.KodarwParam == EDrawArgument.argSetBackColor) {
                oldArg = EDrawArgument.argSetLineWidth;
                newArg = EDrawArgument.argSetBackColor;
            }
            //由于线宽是单选关系，所以在进行选择时，先将线宽处于未选中状态
            this.fulltoolform.linewidth1.Text = "";
            this.fulltoolform.linewidth2.Text = "";
            this.fulltoolform.linewidth3.Text = "";
            // Only item 4 is ticked; the other six width items are blanked so that the menu shows
            // a single choice.
            this.fulltoolform.linewidth4.Text = "√";
            this.fulltoolform.linewidth5.Text = "";
            this.fulltoolform.linewidth6.Text = "";
            this.fulltoolform.linewidth7.Text = "";
            // This routing test appears in nearly every handler below. If any part is true, the
            // change applies to all whiteboard windows; otherwise it applies only to the
            // split-screen control. The index into VideoSourPlayerlist is SelectedWindowIndex, so
            // that index must be valid in the list.
            if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                // The full-screen width is kept apart from SaveDocLineWith, so switching between
                // the two display modes keeps each mode's own width.
                this.frame.SaveDocFullScreenLineWith = 4;//保存全屏函数线宽
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                    // The first call applies the width under the chosen argument pair. The calls
                    // after it send the same value 8 under further parameter codes, all with 3 as
                    // the middle argument, so every code gets the same width.
                    kodraw.KoSetParam((int)oldArg, (int)newArg, 8);
                    kodraw.KoSetParam(25, 3, 8);
                    kodraw.KoSetParam(3, 0, 8);
                    kodraw.KoSetParam(25, 3, 8);
                    kodraw.KoSetParam(24, 3, 8);
                    kodraw.KoSetParam(VK_ESCAPE, 3, 8);
                    kodraw.KoSetParam(26, 3, 8);
                    kodraw.KoSetParam(28, 3, 8);
                    // Code 49 is sent only on this all-windows path; the MultipleScreen branch
                    // below does not send it.
                    kodraw.KoSetParam(49, 0, 8);//新添加功能
                }
            } else {
                // The windowed path stores the level in SaveDocLineWith and leaves the full-screen
                // value untouched.
                this.frame.SaveDocLineWith = 4;//保存窗口线宽
                this.MultipleScreen.KoSetParam((int)oldArg, (int)newArg, 8);
                this.MultipleScreen.KoSetParam(25, 3, 8);
                // On MultipleScreen, the mouse state is set to 0 after the first two parameter
                // calls. The all-windows path has no such call.
                this.MultipleScreen.KoSetMouseState(0);
                this.MultipleScreen.KoSetParam(3, 0, 8);
                this.MultipleScreen.KoSetParam(25, 3, 8);
                this.MultipleScreen.KoSetParam(24, 3, 8);
                this.MultipleScreen.KoSetParam(VK_ESCAPE, 3, 8);
                this.MultipleScreen.KoSetParam(26, 3, 8);
                this.MultipleScreen.KoSetParam(28, 3, 8);
            }
        }

        /// <summary>
        /// Width level 3 is sent as value 6 and stored as 3. Apart from the tick and the numbers,
        /// it follows the same steps as the level 4 handler.
        /// </summary>
        private void Doclinewidth3_Click(object sender, EventArgs e) {
            EDrawArgument oldArg = this.KodarwParam;
            EDrawArgument newArg = EDrawArgument.argSetLineWidth;
            if (this.KodarwParam == EDrawArgument.argSetBackColor) {
                oldArg = EDrawArgument.argSetLineWidth;
                newArg = EDrawArgument.argSetBackColor;
            }
            //由于线宽是单选关系，所以在进行选择时，先将线宽处于未选中状态
            this.fulltoolform.linewidth1.Text = "";
            this.fulltoolform.linewidth2.Text = "";
            // Only item 3 gets the tick; items 1, 2 and 4 to 7 are blanked.
            this.fulltoolform.linewidth3.Text = "√";
            this.fulltoolform.linewidth4.Text = "";
            this.fulltoolform.linewidth5.Text = "";
            this.fulltoolform.linewidth6.Text = "";
            this.fulltoolform.linewidth7.Text = "";
            if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                // Stores 3 for full-screen use while the controls receive 6, keeping the rule that
                // the sent value is twice the level.
                this.frame.SaveDocFullScreenLineWith = 3;//保存全屏函数线宽
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                    // Each call on each control carries 6, so changing the width here means
                    // changing every one of these literals together.
                    kodraw.KoSetParam((int)oldArg, (int)newArg, 6);
                    kodraw.KoSetParam(25, 3, 6);
                    kodraw.KoSetParam(3, 0, 6);
                    kodraw.KoSetParam(25, 3, 6);
                    kodraw.KoSetParam(24, 3, 6);
                    kodraw.KoSetParam(VK_ESCAPE, 3, 6);
                    kodraw.KoSetParam(26, 3, 6);
                    kodraw.KoSetParam(28, 3, 6);
                    kodraw.KoSetParam(49, 0, 6);//新添加功能
                }
            } else {
                // The windowed level is stored separately, so a later full-screen switch still
                // finds the earlier full-screen width.
                this.frame.SaveDocLineWith = 3;//保存窗口线宽
                this.MultipleScreen.KoSetParam((int)oldArg, (int)newArg, 6);
                this.MultipleScreen.KoSetParam(25, 3, 6);
                this.MultipleScreen.KoSetMouseState(0);
                this.MultipleScreen.KoSetParam(3, 0, 6);
                this.MultipleScreen.KoSetParam(25, 3, 6);
                this.MultipleScreen.KoSetParam(24, 3, 6);
                this.MultipleScreen.KoSetParam(VK_ESCAPE, 3, 6);
                this.MultipleScreen.KoSetParam(26, 3, 6);
                this.MultipleScreen.KoSetParam(28, 3, 6);
            }
        }

        /// <summary>
        /// Width level 2 is sent as value 4 and stored as 2, using the same argument swap and
        /// routing as the other width handlers.
        /// </summary>
        private void Doclinewidth2_Click(object sender, EventArgs e) {
            EDrawArgument oldArg = this.KodarwParam;
            EDrawArgument newArg = EDrawArgument.argSetLineWidth;
            if (this.KodarwParam == EDrawArgument.argSetBackColor) {
                oldArg = EDrawArgument.argSetLineWidth;
                newArg = EDrawArgument.argSetBackColor;
            }
            //由于线宽是单选关系，所以在进行选择时，先将线宽处于未选中状态
            this.fulltoolform.linewidth1.Text = "";
            // Only item 2 is ticked, so the menu still shows one width.
            this.fulltoolform.linewidth2.Text = "√";
            this.fulltoolform.linewidth3.Text = "";
            this.fulltoolform.linewidth4.Text = "";
            this.fulltoolform.linewidth5.Text = "";
            this.fulltoolform.linewidth6.Text = "";
            this.fulltoolform.linewidth7.Text = "";
            if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                this.frame.SaveDocFullScreenLineWith = 2;//保存全屏函数线宽
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                    // The value 4 here is the pixel-side width, not the stored level 2.
                    kodraw.KoSetParam((int)oldArg, (int)newArg, 4);
                    kodraw.KoSetParam(25, 3, 4);
                    kodraw.KoSetParam(3, 0, 4);
                    kodraw.KoSetParam(25, 3, 4);
                    kodraw.KoSetParam(24, 3, 4);
                    kodraw.KoSetParam(VK_ESCAPE, 3, 4);
                    kodraw.KoSetParam(26, 3, 4);
                    kodraw.KoSetParam(28, 3, 4);
                    kodraw.KoSetParam(49, 0, 4);//新添加功能
                }
            } else {
                // Only SaveDocLineWith changes on this path.
                this.frame.SaveDocLineWith = 2;//保存窗口线宽
                this.MultipleScreen.KoSetParam((int)oldArg, (int)newArg, 4);
                this.MultipleScreen.KoSetParam(25, 3, 4);
                this.MultipleScreen.KoSetMouseState(0);
                this.MultipleScreen.KoSetParam(3, 0, 4);
                this.MultipleScreen.KoSetParam(25, 3, 4);
                this.MultipleScreen.KoSetParam(24, 3, 4);
                this.MultipleScreen.KoSetParam(VK_ESCAPE, 3, 4);
                this.MultipleScreen.KoSetParam(26, 3, 4);
                this.MultipleScreen.KoSetParam(28, 3, 4);
            }
        }

        /// <summary>
        /// Width level 1 is the thinnest choice offered here. It is sent as value 2 and stored as
        /// 1.
        /// </summary>
        private void Doclinewidth1_Click(object sender, EventArgs e) {
            EDrawArgument oldArg = this.KodarwParam;
            EDrawArgument newArg = EDrawArgument.argSetLineWidth;
            if (this.KodarwParam == EDrawArgument.argSetBackColor) {
                oldArg = EDrawArgument.argSetLineWidth;
                newArg = EDrawArgument.argSetBackColor;
            }
            //由于线宽是单选关系，所以在进行选择时，先将线宽处于未选中状态
            this.fulltoolform.linewidth1.Text = "√";
            this.fulltoolform.linewidth2.Text = "";
            this.fulltoolform.linewidth3.Text = "";
            this.fulltoolform.linewidth4.Text = "";
            this.fulltoolform.linewidth5.Text = "";
            this.fulltoolform.linewidth6.Text = "";
            this.fulltoolform.linewidth7.Text = "";
            if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                this.frame.SaveDocFullScreenLineWith = 1;//保存全屏函数线宽
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                    // Every control gets width 2 under the chosen pair, then under the same
                    // follow-up codes the other width handlers use.
                    kodraw.KoSetParam((int)oldArg, (int)newArg, 2);
                    kodraw.KoSetParam(25, 3, 2);
                    kodraw.KoSetParam(3, 0, 2);
                    kodraw.KoSetParam(25, 3, 2);
                    kodraw.KoSetParam(24, 3, 2);
                    kodraw.KoSetParam(VK_ESCAPE, 3, 2);
                    kodraw.KoSetParam(26, 3, 2);
                    kodraw.KoSetParam(28, 3, 2);
                    kodraw.KoSetParam(49, 0, 2);//新添加功能
                }
            } else {
                // Windowed level 1 goes to SaveDocLineWith while MultipleScreen gets value 2.
                this.frame.SaveDocLineWith = 1;//保存窗口线宽
                this.MultipleScreen.KoSetParam((int)oldArg, (int)newArg, 2);
                this.MultipleScreen.KoSetParam(25, 3, 2);
                this.MultipleScreen.KoSetMouseState(0);
                this.MultipleScreen.KoSetParam(3, 0, 2);
                this.MultipleScreen.KoSetParam(25, 3, 2);
                this.MultipleScreen.KoSetParam(24, 3, 2);
                this.MultipleScreen.KoSetParam(VK_ESCAPE, 3, 2);
                this.MultipleScreen.KoSetParam(26, 3, 2);
                this.MultipleScreen.KoSetParam(28, 3, 2);
            }
        }

        /// <summary>
        /// Pen type item 5 sends value 4 to the controls but stores 5 on frame. For every type
        /// handler, the stored index is one more than newVaule, so the first item sends 0.
        /// </summary>
        private void Doclinetype5_Click(object sender, EventArgs e) {
            int newVaule = 4;
            EDrawArgument oldArg = this.KodarwParam;
            EDrawArgument newArg = EDrawArgument.argSetLineType;
            // The argument pair is swapped the same way as in the width handlers, here using
            // argSetLineType instead of argSetLineWidth.
            if (this.KodarwParam == EDrawArgument.argSetBackColor) {
                oldArg = EDrawArgument.argSetLineType;
                newArg = EDrawArgument.argSetBackColor;
            }
            //由于画笔类型是单选关系，所以在进行选择时，先将画笔类型处于未选中状态
            this.fulltoolform.linetype1.Text = "";
            this.fulltoolform.linetype2.Text = "";
            this.fulltoolform.linetype3.Text = "";
            this.fulltoolform.linetype4.Text = "";
            // The type menu has five items. Only the fifth is ticked here.
            this.fulltoolform.linetype5.Text = "√";
            if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                // The full-screen type index is stored separately from SaveDocLinetype.
                this.frame.SaveDocFullScreenLinetype = 5;//保存全屏画笔类型
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                    // The follow-up calls pass 4 as the middle argument, whereas the width
                    // handlers pass 3. The value newVaule is repeated under each code.
                    kodraw.KoSetParam((int)oldArg, (int)newArg, newVaule);//如果修改值 则相应的 DrawConfig 中的xml值 需要修改一下
                    kodraw.KoSetParam(25, 4, newVaule);
                    kodraw.KoSetParam(24, 4, newVaule);
                    kodraw.KoSetParam(VK_ESCAPE, 4, newVaule);
                    kodraw.KoSetParam(26, 4, newVaule);
                    kodraw.KoSetParam(28, 4, newVaule);
                    // Code 50 is sent only on the all-windows path, as code 49 is for widths.
                    kodraw.KoSetParam(50, 0, newVaule);//新添加的功能
                }
            } else {
                // The windowed path makes no KoSetMouseState call, unlike the width handlers.
                this.frame.SaveDocLinetype = 5;//保存窗口画笔类型
                this.MultipleScreen.KoSetParam((int)oldArg, (int)newArg, newVaule);
                this.MultipleScreen.KoSetParam(25, 4, newVaule);
                this.MultipleScreen.KoSetParam(24, 4, newVaule);
                this.MultipleScreen.KoSetParam(VK_ESCAPE, 4, newVaule);
                this.MultipleScreen.KoSetParam(26, 4, newVaule);
                this.MultipleScreen.KoSetParam(28, 4, newVaule);
            }
        }

        /// <summary>
        /// Type item 4 sends value 3 and stores 4.
        /// </summary>
        private void Doclinetype4_Click(object sender, EventArgs e) {
            int newVaule = 3;
            EDrawArgument oldArg = this.KodarwParam;
            EDrawArgument newArg = EDrawArgument.argSetLineType;
            if (this.KodarwParam == EDrawArgument.argSetBackColor) {
                oldArg = EDrawArgument.argSetLineType;
                newArg = EDrawArgument.argSetBackColor;
            }
            //由于画笔类型是单选关系，所以在进行选择时，先将画笔类型处于未选中状态
            this.fulltoolform.linetype1.Text = "";
            this.fulltoolform.linetype2.Text = "";
            this.fulltoolform.linetype3.Text = "";
            // Ticks item 4 and blanks the others.
            this.fulltoolform.linetype4.Text = "√";
            this.fulltoolform.linetype5.Text = "";
            if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                this.frame.SaveDocFullScreenLinetype = 4;//保存全屏画笔类型
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                    // newVaule is 3 for each of these calls.
                    kodraw.KoSetParam((int)oldArg, (int)newArg, newVaule);//如果修改值 则相应的 DrawConfig 中的xml值 需要修改一下
                    kodraw.KoSetParam(25, 4, newVaule);
                    kodraw.KoSetParam(24, 4, newVaule);
                    kodraw.KoSetParam(VK_ESCAPE, 4, newVaule);
                    kodraw.KoSetParam(26, 4, newVaule);
                    kodraw.KoSetParam(28, 4, newVaule);
                    kodraw.KoSetParam(50, 0, newVaule);//新添加的功能
                }
            } else {
                // Stores 4 as the windowed pen type.
                this.frame.SaveDocLinetype = 4;//保存窗口画笔类型
                this.MultipleScreen.KoSetParam((int)oldArg, (int)newArg, newVaule);
                this.MultipleScreen.KoSetParam(25, 4, newVaule);
                this.MultipleScreen.KoSetParam(24, 4, newVaule);
                this.MultipleScreen.KoSetParam(VK_ESCAPE, 4, newVaule);
                this.MultipleScreen.KoSetParam(26, 4, newVaule);
                this.MultipleScreen.KoSetParam(28, 4, newVaule);
            }
        }

        /// <summary>
        /// Type item 3 sends value 2 and stores 3.
        /// </summary>
        private void Doclinetype3_Click(object sender, EventArgs e) {
            int newVaule = 2;
            EDrawArgument oldArg = this.KodarwParam;
            EDrawArgument newArg = EDrawArgument.argSetLineType;
            if (this.KodarwParam == EDrawArgument.argSetBackColor) {
                oldArg = EDrawArgument.argSetLineType;
                newArg = EDrawArgument.argSetBackColor;
            }
            //由于画笔类型是单选关系，所以在进行选择时，先将画笔类型处于未选中状态
            this.fulltoolform.linetype1.Text = "";
            this.fulltoolform.linetype2.Text = "";
            // Ticks item 3 and blanks the other four.
            this.fulltoolform.linetype3.Text = "√";
            this.fulltoolform.linetype4.Text = "";
            this.fulltoolform.linetype5.Text = "";
            if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                this.frame.SaveDocFullScreenLinetype = 3;//保存全屏画笔类型
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                    // Each code receives the same newVaule of 2.
                    kodraw.KoSetParam((int)oldArg, (int)newArg, newVaule);//如果修改值 则相应的 DrawConfig 中的xml值 需要修改一下
                    kodraw.KoSetParam(25, 4, newVaule);
                    kodraw.KoSetParam(24, 4, newVaule);
                    kodraw.KoSetParam(VK_ESCAPE, 4, newVaule);
                    kodraw.KoSetParam(26, 4, newVaule);
                    kodraw.KoSetParam(28, 4, newVaule);
                    kodraw.KoSetParam(50, 0, newVaule);//新添加的功能
                }
            } else {
                // Stores 3 as the windowed pen type.
                this.frame.SaveDocLinetype = 3;//保存窗口画笔类型
                this.MultipleScreen.KoSetParam((int)oldArg, (int)newArg, newVaule);
                this.MultipleScreen.KoSetParam(25, 4, newVaule);
                this.MultipleScreen.KoSetParam(24, 4, newVaule);
                this.MultipleScreen.KoSetParam(VK_ESCAPE, 4, newVaule);
                this.MultipleScreen.KoSetParam(26, 4, newVaule);
                this.MultipleScreen.KoSetParam(28, 4, newVaule);
            }
        }

        /// <summary>
        /// Type item 2 sends value 1 and stores 2.
        /// </summary>
        private void Doclinetype2_Click(object sender, EventArgs e) {
            int newVaule = 1;
            EDrawArgument oldArg = this.KodarwParam;
            EDrawArgument newArg = EDrawArgument.argSetLineType;
            if (this.KodarwParam == EDrawArgument.argSetBackColor) {
                oldArg = EDrawArgument.argSetLineType;
                newArg = EDrawArgument.argSetBackColor;
            }
            //由于画笔类型是单选关系，所以在进行选择时，先将画笔类型处于未选中状态
            this.fulltoolform.linetype1.Text = "";
            // Ticks item 2 and blanks the other four.
            this.fulltoolform.linetype2.Text = "√";
            this.fulltoolform.linetype3.Text = "";
            this.fulltoolform.linetype4.Text = "";
            this.fulltoolform.linetype5.Text = "";
            if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                this.frame.SaveDocFullScreenLinetype = 2;//保存全屏画笔类型
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                    // Each code receives newVaule 1.
                    kodraw.KoSetParam((int)oldArg, (int)newArg, newVaule);//如果修改值 则相应的 DrawConfig 中的xml值 需要修改一下
                    kodraw.KoSetParam(25, 4, newVaule);
                    kodraw.KoSetParam(24, 4, newVaule);
                    kodraw.KoSetParam(VK_ESCAPE, 4, newVaule);
                    kodraw.KoSetParam(26, 4, newVaule);
                    kodraw.KoSetParam(28, 4, newVaule);
                    kodraw.KoSetParam(50, 0, newVaule);//新添加的功能
                }
            } else {
                // Stores 2 as the windowed pen type.
                this.frame.SaveDocLinetype = 2;//保存窗口画笔类型
                this.MultipleScreen.KoSetParam((int)oldArg, (int)newArg, newVaule);
                this.MultipleScreen.KoSetParam(25, 4, newVaule);
                this.MultipleScreen.KoSetParam(24, 4, newVaule);
                this.MultipleScreen.KoSetParam(VK_ESCAPE, 4, newVaule);
                this.MultipleScreen.KoSetParam(26, 4, newVaule);
                this.MultipleScreen.KoSetParam(28, 4, newVaule);
            }
        }

        /// <summary>
        /// Type item 1 sends value 0 and stores 1. This keeps the offset of one between what the
        /// controls receive and what frame records.
        /// </summary>
        private void Doclinetype1_Click(object sender, EventArgs e) {
            int newVaule = 0;
            EDrawArgument oldArg = this.KodarwParam;
            EDrawArgument newArg = EDrawArgument.argSetLineType;
            if (this.KodarwParam == EDrawArgument.argSetBackColor) {
                oldArg = EDrawArgument.argSetLineType;
                newArg = EDrawArgument.argSetBackColor;
            }
            //由于画笔类型是单选关系，所以在进行选择时，先将画笔类型处于未选中状态
            this.fulltoolform.linetype1.Text = "√";
            this.fulltoolform.linetype2.Text = "";
            this.fulltoolform.linetype3.Text = "";
            this.fulltoolform.linetype4.Text = "";
            this.fulltoolform.linetype5.Text = "";
            if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                this.frame.SaveDocFullScreenLinetype = 1;//保存全屏画笔类型
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                    // newVaule 0 is passed under each parameter code.
                    kodraw.KoSetParam((int)oldArg, (int)newArg, newVaule);//如果修改值 则相应的 DrawConfig 中的xml值 需要修改一下
                    kodraw.KoSetParam(25, 4, newVaule);
                    kodraw.KoSetParam(24, 4, newVaule);
                    kodraw.KoSetParam(VK_ESCAPE, 4, newVaule);
                    kodraw.KoSetParam(26, 4, newVaule);
                    kodraw.KoSetParam(28, 4, newVaule);
                    kodraw.KoSetParam(50, 0, newVaule);//新添加的功能
                }
            } else {
                // Stores 1 as the windowed pen type.
                this.frame.SaveDocLinetype = 1;//保存窗口画笔类型
                this.MultipleScreen.KoSetParam((int)oldArg, (int)newArg, newVaule);
                this.MultipleScreen.KoSetParam(25, 4, newVaule);
                this.MultipleScreen.KoSetParam(24, 4, newVaule);
                this.MultipleScreen.KoSetParam(VK_ESCAPE, 4, newVaule);
                this.MultipleScreen.KoSetParam(26, 4, newVaule);
                this.MultipleScreen.KoSetParam(28, 4, newVaule);
            }
        }

        /// <summary>
        /// Only the menu's check state is handled here; no drawing control is changed.
        /// </summary>
        private void Docmnlinewidth_Click(object sender, EventArgs e) {
            //清除菜单的选定状态
            ClearCheckState(this.fulltoolform.mnlinewidth);
        }

        /// <summary>
        /// As with the width menu, no drawing parameter is sent when the menu itself is clicked.
        /// </summary>
        private void Docmnlinetype_Click(object sender, EventArgs e) {
            //清除菜单的选定状态
            ClearCheckState(this.fulltoolform.mnlinetype);
        }

        /// <summary>
        /// Opens the width menu at the cursor, shifted left by this.mnlinewidth.Width so that its
        /// right edge lands at the mouse X. In split-screen mode, MultipleScreen is first put into
        /// working mode 4. MainForm_Activated runs only when the app is in Doc mode and the form is
        /// visible. Any exception is swallowed, so the menu may simply not appear.
        /// </summary>
        private void DocfulldrawTool2Btline_Click(object sender, EventArgs e) {
            try {
                FindControlSeting();
                CloseOtherForm();
                // In whiteboard mode, the menu is shown without touching any drawing control.
                if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) this.fulltoolform.mnlinewidth.Show(Control.MousePosition.X - this.mnlinewidth.Width, Control.MousePosition.Y);
                else//分屏的时候
                {
                    // The working mode is read first, so KoSetWorkingMode(4) is called only when
                    // the control is in a different mode.
                    if (4 != this.MultipleScreen.KoGetWorkingMode())
                        this.MultipleScreen.KoSetWorkingMode(4);
                    if (this.frame.AppMode == AppMode.Doc && Visible) {
                        MainForm_Activated();
                    }
                    this.fulltoolform.mnlinewidth.Show(Control.MousePosition.X - this.mnlinewidth.Width, Control.MousePosition.Y);
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Works like the width menu opener but shows mnlinetype. Its offset also uses
        /// this.mnlinewidth.Width, so both menus open at the same horizontal offset from the
        /// cursor.
        /// </summary>
        private void DocfulldrawTool2Btlinetype_Click(object sender, EventArgs e) {
            try {
                FindControlSeting();
                CloseOtherForm();
                if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) this.fulltoolform.mnlinetype.Show(Control.MousePosition.X - this.mnlinewidth.Width, Control.MousePosition.Y);
                else//分屏的时候
                {
                    if (4 != this.MultipleScreen.KoGetWorkingMode())
                        this.MultipleScreen.KoSetWorkingMode(4);
                    if (this.frame.AppMode == AppMode.Doc && Visible) {
                        MainForm_Activated();
                    }
                    this.fulltoolform.mnlinetype.Show(Control.MousePosition.X - this.mnlinewidth.Width, Control.MousePosition.Y);
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Removes all entities, resets status and deletes all tags. Unlike most handlers here, it
        /// does not call FindControlSeting first.
        /// </summary>
        private void DocfulldrawTool2BtAllell_Click(object sender, EventArgs e) {
            try {
                CloseOtherForm();
                if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex])).Visible && wnds.ScreenNumber == 1)) {
                    // Each whiteboard control is cleared in the same order: remove entities, reset
                    // status, then delete tags.
                    foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                        kodraw.KoEntityOperate((int)EDrawOperate.kofRemoveAll, 0);
                        kodraw.KoResetStatus();
                        kodraw.KoDeleteAllTag();//新添加的功能
                    }
                } else {
                    if (4 != this.MultipleScreen.KoGetWorkingMode())
                        this.MultipleScreen.KoSetWorkingMode(4);
                    if (this.frame.AppMode == AppMode.Doc && Visible) {
                        MainForm_Activated();
                    }
                    this.MultipleScreen.KoEntityOperate((int)EDrawOperate.kofRemoveAll, 0);
                    this.MultipleScreen.KoResetStatus();
                    this.MultipleScreen.KoDeleteAllTag();//新添加的功能
                    // In split-screen mode, the two MultipleScreen_ collections are also emptied,
                    // so their contents do not outlive the cleared drawing.
                    this.tbResult.Text = "";
                    this.MultipleScreen_output1.Clear();
                    this.MultipleScreen_delSave1.Clear();
                }
                // tbResult is cleared on both paths. It is the only step the two branches share
                // after the routing test.
                this.tbResult.Text = "";
            } catch (Exception) {
            }
        }

        /// <summary>
        /// The routing test here only checks for a hidden player on a single screen; it ignores
        /// IsFullScreen and IsMJWifiSystemDocEdit. The handler puts the target controls into the
        /// select operation, closes measureform, then switches to the drag tool. It has no try
        /// block, so exceptions reach the caller.
        /// </summary>
        private void measureformbtDelobj_Click(object sender, EventArgs e) {
            FindControlSeting();
            if (!((Control)(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex])).Visible && wnds.ScreenNumber == 1) {
                foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                    kodraw.KoEntityOperate((int)EDrawOperate.kofSelect, 0);
                }
            } else {
                if (4 != this.MultipleScreen.KoGetWorkingMode())
                    this.MultipleScreen.KoSetWorkingMode(4);
                // On MultipleScreen, the mouse state is set to 0 before the select operation is
                // issued.
                this.MultipleScreen.KoSetMouseState(0);
                this.MultipleScreen.KoEntityOperate((int)EDrawOperate.kofSelect, 0);
            }
            // Closes the measuring form only if it exists and has not been disposed.
            if (this.measureform != null) if (!this.measureform.IsDisposed) this.measureform.Close();
            // Reuses the drag button handler with btDrag as sender and null event args. That
            // handler must therefore not rely on its EventArgs.
            DocfulldrawTool2BtDrag_Click(this.btDrag, null);
        }

        /// <summary>
        /// Switches the target controls to erase mode with the earse_algin_obj eraser type. In
        /// split-screen mode it also forces working mode 4 and sets the mouse state to 0 first.
        /// </summary>
        private void DocfulldrawTool2Bteraser_Click(object sender, EventArgs e) {
            try {
                FindControlSeting();
                CloseOtherForm();
                if ((IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex])).Visible && wnds.ScreenNumber == 1)) {
                    foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                        kodraw.KoSetFunctionMode((int)EDrawFunction.kofMode_Erase);
                        kodraw.KoSetEarseType((int)EEarseType.earse_algin_obj);
                    }
                } else {
                    if (4 != this.MultipleScreen.KoGetWorkingMode())
                        this.MultipleScreen.KoSetWorkingMode(4);
                    if (this.frame.AppMode == AppMode.Doc && Visible) {
                        MainForm_Activated();
                    }
                    this.MultipleScreen.KoSetMouseState(0);
                    this.MultipleScreen.KoSetFunctionMode((int)EDrawFunction.kofMode_Erase);
                    this.MultipleScreen.KoSetEarseType((int)EEarseType.earse_algin_obj);
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Turns on the highlighter pen and toggles ssIsBtYingYuangbi. The flag is saved before
        /// ssIsSetingInit and restored after it, then inverted. Whatever ssIsSetingInit does, the
        /// flag ends as the opposite of its value before the click; for example, false becomes
        /// true.
        /// </summary>
        private void DocfulldrawTool2BtYingYuangbi_Click(object sender, EventArgs e) {
            try {
                bool tempssIsBtYingYuangbi = this.ssIsBtYingYuangbi;
                ssIsSetingInit();
                this.ssIsBtYingYuangbi = tempssIsBtYingYuangbi;
                this.ssIsBtYingYuangbi = !this.ssIsBtYingYuangbi;
                FindControlSeting();
                // btYingYuangbi is marked selected before any drawing control is changed, so the
                // button shows selected even if a later step throws.
                this.btYingYuangbi.Selected = true;
                CloseOtherForm();
                if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                    // On the whiteboard path, MultipleScreen gets mouse state 1, while the
                    // split-screen path below sets 0. Each KoWindows control then draws with the
                    // highlight pen entity.
                    this.MultipleScreen.KoSetMouseState(1);
                    foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                        kodraw.KoSetFunctionMode((int)EDrawFunction.kofMode_MouseDraw);
                        kodraw.KoSetEntityType((int)EDrawEntity.ket_HighLightPen);
                    }
                } else {
                    if (4 != this.MultipleScreen.KoGetWorkingMode())
                        this.MultipleScreen.KoSetWorkingMode(4);
                    if (this.frame.AppMode == AppMode.Doc && Visible) {
                        MainForm_Activated();
                    }
                    // In split-screen mode only MultipleScreen is switched to mouse drawing with
                    // the highlight pen.
                    this.MultipleScreen.KoSetMouseState(0);
                    this.MultipleScreen.KoSetFunctionMode((int)EDrawFunction.kofMode_MouseDraw);
                    this.MultipleScreen.KoSetEntityType((int)EDrawEntity.ket_HighLightPen);
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Undoes the last operation and then leaves the controls in a non-drawing state with
        /// btDrag selected. In whiteboard mode every control is undone first, and only then is each
        /// given function mode 6.
        /// </summary>
        private void DocfulldrawTool2BtUndo_Click(object sender, EventArgs e) {
            try {
                CloseOtherForm();
                if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                    foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                        kodraw.KoEntityOperate((int)EDrawOperate.kofUndo, 0);
                    }
                    // The mode change runs in a second loop, so every undo has been issued before
                    // any control changes mode.
                    foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                        kodraw.KoSetFunctionMode(6);
                    }
                    this.btDrag.Selected = true;
                } else {
                    if (4 != this.MultipleScreen.KoGetWorkingMode())
                        this.MultipleScreen.KoSetWorkingMode(4);
                    if (this.frame.AppMode == AppMode.Doc && Visible) {
                        MainForm_Activated();
                    }
                    // The inner try makes a failure in these steps end silently inside this
                    // branch, without reaching the outer catch.
                    try {
                        // The mouse state is 0 during the undo and 1 after it, then MultipleScreen
                        // enters select mode.
                        this.MultipleScreen.KoSetMouseState(0);
                        this.MultipleScreen.KoEntityOperate((int)EDrawOperate.kofUndo, 0);
                        this.MultipleScreen.KoSetMouseState(1);
                        this.MultipleScreen.KoSetFunctionMode((int)EDrawFunction.kofMode_Select);
                        // On this path the whiteboard controls are also set to function mode 6,
                        // even though the undo went to MultipleScreen.
                        foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                            kodraw.KoSetFunctionMode(6);
                        }
                        this.btDrag.Selected = true;
                        // The magnifier is detached only on the split-screen path.
                        _magnifier.Detach();
                    } catch (Exception) {
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Mirrors the undo handler with kofRedo: the same two loops in whiteboard mode, and in
        /// split-screen mode the same mouse state 0 then 1 order, select mode, mode 6 on all
        /// KoWindows and the magnifier detach.
        /// </summary>
        private void DocfulldrawTool2BtRedo_Click(object sender, EventArgs e) {
            try {
                CloseOtherForm();
                if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                    foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                        kodraw.KoEntityOperate((int)EDrawOperate.kofRedo, 0);
                    }

                    // As in undo, each control changes mode only after all redos have run.
                    foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                        kodraw.KoSetFunctionMode(6);
                    }
                    this.btDrag.Selected = true;
                } else {
                    if (4 != this.MultipleScreen.KoGetWorkingMode())
                        this.MultipleScreen.KoSetWorkingMode(4);
                    if (this.frame.AppMode == AppMode.Doc && Visible) {
                        MainForm_Activated();
                    }
                    try {
                        // The mouse state 0 and 1 calls surround the redo exactly as they do
                        // around undo.
                        this.MultipleScreen.KoSetMouseState(0);
                        this.MultipleScreen.KoEntityOperate((int)EDrawOperate.kofRedo, 0);
                        this.MultipleScreen.KoSetMouseState(1);
                        this.MultipleScreen.KoSetFunctionMode((int)EDrawFunction.kofMode_Select);
                        foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                            kodraw.KoSetFunctionMode(6);
                        }
                        this.btDrag.Selected = true;
                        _magnifier.Detach();
                    } catch (Exception) {
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Selects the straight-line tool, toggling ssIsBtTRetLine with the same save, restore and
        /// invert steps the highlighter uses. Each target control is set to mouse drawing with the
        /// ket_Line entity, then gets value 2 under the ket_BezArrow code.
        /// </summary>
        private void DocfulldrawTool2BtTRetLine_Click(object sender, EventArgs e) {
            try {
                bool tempssIsBtTRetLine = this.ssIsBtTRetLine;
                ssIsSetingInit();
                this.ssIsBtTRetLine = tempssIsBtTRetLine;
                this.ssIsBtTRetLine = !this.ssIsBtTRetLine;
                FindControlSeting();
                this.btTRetLine.Selected = true;
                CloseOtherForm();
                if ((this.IsFullScreen || this.IsMJWifiSystemDocEdit) || (!((Control)(this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex])).Visible && this.wnds.ScreenNumber == 1)) {
                    // As with the highlighter, MultipleScreen gets mouse state 1 on the whiteboard
                    // path and 0 on the split-screen path.
                    this.MultipleScreen.KoSetMouseState(1);
                    foreach (AxKoDraw kodraw in this.wnds.KoWindows) {
                        // newVal is declared inside the loop, so each control receives the same 2.
                        int newVal = 2;
                        kodraw.KoSetFunctionMode((int)EDrawFunction.kofMode_MouseDraw);
                        kodraw.KoSetEntityType((int)EDrawEntity.ket_Line);//线段上加箭头
                        kodraw.KoSetParam((int)EDrawEntity.ket_BezArrow, 0, newVal);//箭头初始化为无箭头
                    }
                } else {
                    if (4 != this.MultipleScreen.KoGetWorkingMode())
                        this.MultipleScreen.KoSetWorkingMode(4);
                    // Unlike the other handlers, this one calls MainForm_Activated without
                    // checking for Doc mode or visibility.
                    this.MainForm_Activated();
                    try {
                        this.MultipleScreen.KoSetMouseState(0);
                        int newVal = 2;
                        this.MultipleScreen.KoSetFunctionMode((int)EDrawFunction.kofMode_MouseDraw);
                        this.MultipleScreen.KoSetEntityType((int)EDrawEntity.ket_Line);//线段上加箭头
                        // The arrow setting is sent after the entity type, so it applies once
                        // ket_Line is the active entity.
                        this.MultipleScreen.KoSetParam((int)EDrawEntity.ket_BezArrow, 0, newVal);//箭头初始化为无箭头
                    } catch (Exception) {
                    }
                }
            } catch (Exception) {
            }
        }
        #endregion
    }
}
