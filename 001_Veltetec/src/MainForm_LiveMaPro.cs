/*
 * Lets the user pick a drawing colour for two annotation surfaces and runs a timed
 * continuous-snapshot mode. The two colour handlers push the chosen colour into a drawing control
 * (VideoDraw for the live camera view, MultipleScreen for the desktop view) through KoSetParam
 * calls. They then close the picker. For continuous snapshots, InitContinueSnap must run first on
 * a fresh csf form: it wires csf's buttons, text boxes, radio buttons and timer to the handlers
 * here, then resets the shared counters AllPic, AllTime, ElapsedTime, CurrentCountDown,
 * PeriodSeconds and the isRunning/isPaused flags. After that, Start, Pause and Stop change those
 * flags and the timer, while Timerun reads them on every tick and queues snapshots and label
 * updates onto the form with BeginInvoke.
 */
#define HIGHVERSION
using System;
using System.Drawing;
using System.Windows.Forms;
using Veltetec.oTool;
using AxKoDrawLib;

using Veltetec.oComponent;
using System.Runtime;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System.Drawing.Imaging;
using System.Timers;
using System.Media;
using Veltetec;
using System.Net.NetworkInformation;
using static Veltetec.oComponent.RadioButtonEx;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
namespace Veltetec {
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm {

        /// <summary>
        /// Applies the picker's colour to the selected camera's VideoDraw overlay. With no selected
        /// camera it returns at once, so the picker is not closed in that case.
        /// </summary>
        private void BoothcolorformcolorControl1_SelectedColorIndexChanged(object sender, EventArgs e) {
            var selectedCam = frame.SelectedCam;
            if (selectedCam == null) return;
            // Orders the two colour arguments so the first is KodarwParam and the second is fore
            // colour. When KodarwParam is back colour they are swapped, giving (fore, back)
            // instead of (back, fore).
            EDrawArgument DrawcolorParam = KodarwParam;
            EDrawArgument _DrawcolorParam = EDrawArgument.argSetForeColor;
            if (KodarwParam == EDrawArgument.argSetBackColor) {
                DrawcolorParam = EDrawArgument.argSetForeColor;
                _DrawcolorParam = EDrawArgument.argSetBackColor;
            }

            // In full-screen video all colour pushing is skipped and only the picker close at the
            // end runs.
            if (!IsVideoFullScreen) {
                // Exact, case-sensitive product-name match. For listed products the same colour is
                // pushed through a fixed run of parameter pairs, including every (74, n) pair and
                // the (25, 1) and (54, 54) pairs used by the active-tool switch below. For other
                // products only that switch applies the colour.
                if (Application.ProductName == "MJ WiFi System"
                    || Application.ProductName == "KoPa WiFi EDU"
                    || Application.ProductName == "Symerix WiFi EDU"
                    || Application.ProductName == "Micro WiFi EDU"
                    || Application.ProductName == "Micro WiFi Lab"
                    || Application.ProductName == "KoPa WiFi Lab"
                    || Application.ProductName == "实视"
                    || Application.ProductName == "Micro WIFI EDU LOGY"
                    || Application.ProductName == "KoPa WiFi EDU-S"
                    || Application.ProductName == "KoPa Capture"
                    || Application.ProductName == "Micro Capture"
                    || Application.ProductName == "KoPa Capture Pro"
                    || Application.ProductName == "SKYE View 3"
                    || Application.ProductName == "Selvora Vision"
                    || Application.ProductName == "Brilerex Image"
                    || Application.ProductName == "Symerix Pro_64bit"
                    || Application.ProductName == "Symerix Pro"
                        || Application.ProductName == "MKN Capture"
                        || Application.ProductName == "Prime Cam Pro"
                        || Application.ProductName == "ScanIt Capture Pro"
                        || Application.ProductName == "Torvitra Capture Pro"
                        || Application.ProductName == "Elrovik Image analysis system10.0"
                        || Application.ProductName == "Elrovik Microanalysis software V2.0"
                        || Application.ProductName == "Elrovik 3D scanning software V2.0"
                        || Application.ProductName == "JCAM Pro"
                        || Application.ProductName == "LW Scientific Capture Pro"
                        || Application.ProductName == "Kiwi pro"
                         || Application.ProductName=="Micro Capture Pro") {
                    VideoDraw.KoSetParam((int)DrawcolorParam, (int)_DrawcolorParam, (int)GetCustomColor(colorform.colorControl1.SelectedColor));
                    VideoDraw.KoSetParam(54, 54, (int)GetCustomColor(colorform.colorControl1.SelectedColor));
                    // Stores the choice in slot 0 of the camera view's colour array. The same
                    // store is repeated after this block so it also happens for products not in
                    // the list.
                    frame.BoothColorValue[0] = colorform.colorControl1.SelectedColor;
                    //鼠标\马克笔\直线\矩形\实心矩形\椭圆\
                    int BrushColor = (int)GetCustomColor(colorform.colorControl1.SelectedColor);
                    // 38 | 0 evaluates to 38, so this is a plain call with first argument 38.
                    VideoDraw.KoSetParam(38 | 0, 0, 1);
                    VideoDraw.KoSetParam(0, 0, BrushColor);
                    VideoDraw.KoSetParam(25, 1, BrushColor);
                    VideoDraw.KoSetParam(24, 1, BrushColor);
                    VideoDraw.KoSetParam(27, 1, BrushColor);
                    VideoDraw.KoSetParam(26, 1, BrushColor);
                    VideoDraw.KoSetParam(28, 1, BrushColor);
                    VideoDraw.KoSetParam(1, 0, BrushColor);
                    VideoDraw.KoSetParam(0, 0, BrushColor);
                    VideoDraw.KoSetParam(52, 0, BrushColor);
                    VideoDraw.KoSetParam(48, 0, BrushColor);
                    VideoDraw.KoSetParam(25, 1, BrushColor);
                    VideoDraw.KoSetParam(25, 1, BrushColor);
                    VideoDraw.KoSetParam(74, 4, BrushColor);
                    VideoDraw.KoSetParam(74, 93, BrushColor);
                    VideoDraw.KoSetParam(74, 7, BrushColor);
                    VideoDraw.KoSetParam(74, 33, BrushColor);
                    VideoDraw.KoSetParam(74, 26, BrushColor);
                    VideoDraw.KoSetParam(74, 24, BrushColor);
                    VideoDraw.KoSetParam(54, 54, BrushColor);
                }

                // Reached for every product when not full screen, so the stored colour always
                // matches the last pick here.
                frame.BoothColorValue[0] = colorform.colorControl1.SelectedColor;
                int customColor = (int)GetCustomColor(colorform.colorControl1.SelectedColor);
                // Reads the control's current mode and tool so that only the active tool's colour
                // is updated. Nothing is set unless the mode is 0. For example, with etLine active
                // the colour goes to (74, 4), the same pair the product block uses.
                EFunctionMode FunctionMode = (EFunctionMode)VideoDraw.KoGetFunctionMode();
                EEntityType EntityType = (EEntityType)VideoDraw.KoGetEntityType();
                if ((int)FunctionMode == 0 && EntityType == EEntityType.etPencil) {
                    VideoDraw.KoSetParam(25, 1, customColor);
                } else if ((int)FunctionMode == 0 && EntityType == EEntityType.etLine) {
                    VideoDraw.KoSetParam(74, 4, customColor);
                } else if ((int)FunctionMode == 0 && EntityType == EEntityType.etHighlighter) {
                    VideoDraw.KoSetParam(74, 93, customColor);
                } else if ((int)FunctionMode == 0 && EntityType == EEntityType.etRectangle) {
                    VideoDraw.KoSetParam(74, 7, customColor);
                } else if ((int)FunctionMode == 0 && EntityType == EEntityType.etConcentriCircles) {
                    VideoDraw.KoSetParam(74, 33, customColor);
                } else if ((int)FunctionMode == 0 && EntityType == EEntityType.etEllipse) {
                    VideoDraw.KoSetParam(74, 26, customColor);
                } else if ((int)FunctionMode == 0 && EntityType == EEntityType.etIsosceles_tri) {
                    VideoDraw.KoSetParam(74, 24, customColor);
                } else if ((int)FunctionMode == 0 && EntityType == EEntityType.etText) {
                    VideoDraw.KoSetParam(54, 54, customColor);
                }
            }

            // The picker closes after each selection, unless it is already disposed.
            if (colorform != null) {
                if (!colorform.IsDisposed) {
                    colorform.Close();
                }
            }
        }

        /// <summary>
        /// Desktop counterpart of the camera handler. It targets MultipleScreen, has no camera or
        /// full-screen check, and also copies the colour into the line-colour setting and both the
        /// draw and measure colour controls, so those panels show the new colour.
        /// </summary>
        private void DesktopcolorformcolorControl1_SelectedColorIndexChanged(object sender, EventArgs e) {
            EDrawArgument DrawcolorParam = KodarwParam;
            EDrawArgument _DrawcolorParam = EDrawArgument.argSetForeColor;
            if (KodarwParam == EDrawArgument.argSetBackColor) {
                DrawcolorParam = EDrawArgument.argSetForeColor;
                _DrawcolorParam = EDrawArgument.argSetBackColor;
            }
            // Same product list and parameter sequence as the camera handler, applied to
            // MultipleScreen.
            if (Application.ProductName == "MJ WiFi System"
               || Application.ProductName == "KoPa WiFi EDU"
               || Application.ProductName == "Symerix WiFi EDU"
               || Application.ProductName == "Micro WiFi EDU"
               || Application.ProductName == "Micro WiFi Lab"
               || Application.ProductName == "KoPa WiFi Lab"
               || Application.ProductName == "实视"
                || Application.ProductName == "Micro WIFI EDU LOGY"
                  || Application.ProductName == "KoPa WiFi EDU-S"
                    || Application.ProductName == "KoPa Capture"
                    || Application.ProductName == "Micro Capture"
                     || Application.ProductName == "KoPa Capture Pro"
                    || Application.ProductName == "SKYE View 3"
                    || Application.ProductName == "Selvora Vision"
                    || Application.ProductName == "Brilerex Image"
                    || Application.ProductName == "Symerix Pro_64bit"
                    || Application.ProductName == "Symerix Pro"
                        || Application.ProductName == "MKN Capture"
                        || Application.ProductName == "Prime Cam Pro"
                        || Application.ProductName == "ScanIt Capture Pro"
                        || Application.ProductName == "Torvitra Capture Pro"
                        || Application.ProductName == "Elrovik Image analysis system10.0"
                        || Application.ProductName == "Elrovik Microanalysis software V2.0"
                        || Application.ProductName == "Elrovik 3D scanning software V2.0"
                        || Application.ProductName == "JCAM Pro"
                        || Application.ProductName == "LW Scientific Capture Pro"
                        || Application.ProductName == "Kiwi pro"
                         || Application.ProductName == "Micro Capture Pro") {
                MultipleScreen.KoSetParam((int)DrawcolorParam, (int)_DrawcolorParam, (int)GetCustomColor(colorform.colorControl1.SelectedColor));
                MultipleScreen.KoSetParam(54, 54, (int)GetCustomColor(colorform.colorControl1.SelectedColor));
                frame.fullscreenColorValue[0] = colorform.colorControl1.SelectedColor;
                //鼠标\马克笔\直线\矩形\实心矩形\椭圆\
                int BrushColor = (int)GetCustomColor(colorform.colorControl1.SelectedColor);
                MultipleScreen.KoSetParam(38 | 0, 0, 1);
                MultipleScreen.KoSetParam(0, 0, BrushColor);
                MultipleScreen.KoSetParam(25, 1, BrushColor);
                MultipleScreen.KoSetParam(24, 1, BrushColor);
                MultipleScreen.KoSetParam(27, 1, BrushColor);
                MultipleScreen.KoSetParam(26, 1, BrushColor);
                MultipleScreen.KoSetParam(28, 1, BrushColor);
                MultipleScreen.KoSetParam(1, 0, BrushColor);
                MultipleScreen.KoSetParam(0, 0, BrushColor);
                MultipleScreen.KoSetParam(52, 0, BrushColor);
                MultipleScreen.KoSetParam(48, 0, BrushColor);
                MultipleScreen.KoSetParam(25, 1, BrushColor);
                MultipleScreen.KoSetParam(25, 1, BrushColor);
                MultipleScreen.KoSetParam(74, 4, BrushColor);
                MultipleScreen.KoSetParam(74, 93, BrushColor);
                MultipleScreen.KoSetParam(74, 7, BrushColor);
                MultipleScreen.KoSetParam(74, 33, BrushColor);
                MultipleScreen.KoSetParam(74, 26, BrushColor);
                MultipleScreen.KoSetParam(74, 24, BrushColor);
                MultipleScreen.KoSetParam(54, 54, BrushColor);
            }
            // Stored for every product, whether or not the list above matched.
            frame.fullscreenColorValue[0] = colorform.colorControl1.SelectedColor;
            AppSetZentatoId.Variables.st_LineColor = colorform.colorControl1.SelectedColor;
            // Chained assignment: both panel colour controls receive the picker's colour in one
            // statement.
            Docdrawset.ccColor.SelectedColor = Docmeasureset.ccColor.SelectedColor = colorform.colorControl1.SelectedColor;

            int _customColor = (int)GetCustomColor(colorform.colorControl1.SelectedColor);
            // Same active-tool mapping as in the camera handler, read from MultipleScreen instead
            // of VideoDraw.
            EFunctionMode _FunctionMode = (EFunctionMode)MultipleScreen.KoGetFunctionMode();
            EEntityType _EntityType = (EEntityType)MultipleScreen.KoGetEntityType();
            if ((int)_FunctionMode == 0 && _EntityType == EEntityType.etPencil) {
                MultipleScreen.KoSetParam(25, 1, _customColor);
            } else if ((int)_FunctionMode == 0 && _EntityType == EEntityType.etLine) {
                MultipleScreen.KoSetParam(74, 4, _customColor);
            } else if ((int)_FunctionMode == 0 && _EntityType == EEntityType.etHighlighter) {
                MultipleScreen.KoSetParam(74, 93, _customColor);
            } else if ((int)_FunctionMode == 0 && _EntityType == EEntityType.etRectangle) {
                MultipleScreen.KoSetParam(74, 7, _customColor);
            } else if ((int)_FunctionMode == 0 && _EntityType == EEntityType.etConcentriCircles) {
                MultipleScreen.KoSetParam(74, 33, _customColor);
            } else if ((int)_FunctionMode == 0 && _EntityType == EEntityType.etEllipse) {
                MultipleScreen.KoSetParam(74, 26, _customColor);
            } else if ((int)_FunctionMode == 0 && _EntityType == EEntityType.etIsosceles_tri) {
                MultipleScreen.KoSetParam(74, 24, _customColor);
            } else if ((int)_FunctionMode == 0 && _EntityType == EEntityType.etText) {
                MultipleScreen.KoSetParam(54, 54, _customColor);
            }
            // Closes the picker once the colour is applied, skipping a form that is already
            // disposed.
            if (colorform != null) {
                if (!colorform.IsDisposed) {
                    colorform.Close();
                }
            }
        }

        private void colorform_MouseLeave(object sender, EventArgs e) {
        }

        /// <summary>
        /// Prepares csf for a new continuous-snapshot session. Each handler is removed before it is
        /// added, so calling this again on the same csf instance leaves one subscription per
        /// handler rather than stacking duplicates.
        /// </summary>
        public void InitContinueSnap() {
            csf.btContinueSnapStart.Click -= new System.EventHandler(btContinueSnapStart_Click);
            csf.btContinueSnapStart.Click += new System.EventHandler(btContinueSnapStart_Click);

            csf.btContinueSnapPause.Click -= new System.EventHandler(btContinueSnapPause_Click);
            csf.btContinueSnapPause.Click += new System.EventHandler(btContinueSnapPause_Click);

            csf.btContinueSnapQuit.Click -= new System.EventHandler(btContinueSnapQuit_Click);
            csf.btContinueSnapQuit.Click += new System.EventHandler(btContinueSnapQuit_Click);
            csf.FormClosed -= new FormClosedEventHandler(csf_FormClosed);
            csf.FormClosed += new FormClosedEventHandler(csf_FormClosed);
            //连拍设置
            csf.txtTotalNumber.KeyPress -= new KeyPressEventHandler(txtSetAllPic_KeyPress);
            csf.txtTotalNumber.KeyPress += new KeyPressEventHandler(txtSetAllPic_KeyPress);
            csf.txtTotalNumber.KeyDown -= new KeyEventHandler(txtTotalNumber_KeyDown);
            csf.txtTotalNumber.KeyDown += new KeyEventHandler(txtTotalNumber_KeyDown);
            csf.txtPeriod.KeyPress -= new KeyPressEventHandler(txtSetAllPic_KeyPress);
            csf.txtPeriod.KeyPress += new KeyPressEventHandler(txtSetAllPic_KeyPress);
            csf.txtPeriod.KeyDown -= new KeyEventHandler(txtPeriod_KeyDown);
            csf.txtPeriod.KeyDown += new KeyEventHandler(txtPeriod_KeyDown);
            csf.txtTotalNumber.TextChanged -= new System.EventHandler(txtSetAllPic_TextChanged);
            csf.txtTotalNumber.TextChanged -= new System.EventHandler(txtSetAllPic_TextChanged);
            csf.txtTotalNumber.TextChanged += new System.EventHandler(txtSetAllPic_TextChanged);
            csf.txtPeriod.Leave -= new System.EventHandler(txtSetTime_Leave);
            csf.txtPeriod.Leave += new System.EventHandler(txtSetTime_Leave);


            csf.txtTotalTime.KeyPress -= new KeyPressEventHandler(txtSetAllPic_KeyPress);
            csf.txtTotalTime.KeyPress += new KeyPressEventHandler(txtSetAllPic_KeyPress);
            csf.txtTotalTime.KeyDown -= new KeyEventHandler(txtTotalTime_KeyDown);
            csf.txtTotalTime.KeyDown += new KeyEventHandler(txtTotalTime_KeyDown);
            csf.txtTotalTime.TextChanged -= new System.EventHandler(txtSetTotalTime_TextChanged);
            csf.txtTotalTime.TextChanged += new System.EventHandler(txtSetTotalTime_TextChanged);

            csf.rdTotalNumber.CheckedChanged -= new System.EventHandler(rdTotalNumber_CheckedChanged);
            csf.rdTotalNumber.CheckedChanged += new System.EventHandler(rdTotalNumber_CheckedChanged);
            csf.rdTotalTime.CheckedChanged -= new System.EventHandler(rdTotalTime_CheckedChanged);
            csf.rdTotalTime.CheckedChanged += new System.EventHandler(rdTotalTime_CheckedChanged);

            // In image mode 2 the form switches to font-based scaling with a 50-pixel title bar.
            if (IsImageMode == 2) {
                csf.AutoScaleDimensions = new SizeF(9F, 18F);
                csf.AutoScaleMode = AutoScaleMode.Font;
                csf.IsMaxMinBoxMode = 2;
                csf.TitleBarHeight = 50;
            }

            // Copies this form's colours and the current font onto csf and its direct child
            // controls. Controls nested inside containers are not reached by this loop.
            csf.BackColor = this.BackColor;
            csf.lbCountDownTime.Text = csf.txtPeriod.Text;
            csf.Font = frame.CurFont;
            csf.BackColor = this.BackColor;
            csf.ForeColor = this.ForeColor;
            foreach (Control c in csf.Controls) {
                c.Font = frame.CurFont;
                c.BackColor = csf.BackColor;
                c.ForeColor = csf.ForeColor;
            }
            csf.lbPeriod.ForeColor = csf.ForeColor;

            // AutoReset true makes Timerun fire repeatedly at the timer's interval until Stop, not
            // just once.
            this.csf.Timestart.Elapsed -= new ElapsedEventHandler(this.Timerun);
            this.csf.Timestart.Elapsed += new ElapsedEventHandler(this.Timerun);
            this.csf.Timestart.AutoReset = true;

            // Captions come from the language ini by section and key, so translations change
            // without code edits.
            csf.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_ContinueSnapForm");
            csf.lbCountDown.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_label5");
            csf.rdTotalNumber.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_label3");
            csf.lbPeriod.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_label1");
            csf.rdTotalTime.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_rdTotalTime");
            csf.btContinueSnapStart.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_Bt0");
            InitTipButtonImage(csf.btContinueSnapStart, "开始.png");
            csf.btContinueSnapPause.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_Bt1");
            InitTipButtonImage(csf.btContinueSnapPause, "暂停.png");
            csf.btContinueSnapQuit.Text = oLang.oReadLangFromIni("ContinueSnapForm", "Text_Bt2");
            InitTipButtonImage(csf.btContinueSnapQuit, "停止.png");

            // AllPic = 999 marks "no count loaded yet"; fmSnapShot checks for it before reading
            // the count box. PeriodSeconds starts at 5, the same value txtSetTime_Leave uses as
            // its minimum and fallback.
            csf.lbShotNumber.Text = "0";
            AllPic = 999;
            AllTime = 0;
            ElapsedTime = 0;
            CurrentCountDown = 0;
            PeriodSeconds = 5;
            isRunning = false;
            isPaused = false;

            // Idle state: only Start is usable, and only the limit box of the checked radio button
            // is enabled.
            csf.btContinueSnapStart.Enabled = true;
            csf.btContinueSnapPause.Enabled = false;
            csf.btContinueSnapQuit.Enabled = false;
            csf.txtTotalTime.Enabled = csf.rdTotalTime.Checked;
            csf.txtTotalNumber.Enabled = csf.rdTotalNumber.Checked;
            // The shot counter and its label stay visible only for the one product name compared
            // here.
            if (Application.ProductName != "新宏基教学助手")
                csf.lb8.Visible = csf.lbShotNumber.Visible = false;
        }

        /// <summary>
        /// Disposes the timer and form and clears csf. Any later handler that reads csf will throw
        /// until a new form is assigned and InitContinueSnap runs again.
        /// </summary>
        private void csf_FormClosed(object sender, FormClosedEventArgs e) {
            csf.Timestart.Dispose();
            csf.Close();
            csf.Dispose();
            csf = null;
        }

        /// <summary>
        /// Index 0 starts, 1 pauses and 2 resets. Start reads the count box only while AllPic still
        /// holds 999, so a paused run resumes with its remaining count. int.Parse throws if the box
        /// is empty or not numeric.
        /// </summary>
        private void fmSnapShot_SelectedIndexChanged(object sender, EventArgs e) {
            fmSnapShot csfmSnap = sender as fmSnapShot;
            switch (csfmSnap.SelectedIndex) {
                case 0:
                    if (AllPic == 999) {
                        AllPic = int.Parse(csf.txtTotalNumber.Text);
                    }
                    csf.Timestart.Enabled = true;
                    csf.Timestart.Start();
                    break;
                case 1:
                    csf.txtTotalNumber.Enabled = csf.txtPeriod.Enabled = true;
                    csf.Timestart.Stop();
                    break;
                // Reset puts the countdown label back to the period text, zeroes the shot label
                // and restores the 999 marker.
                case 2:
                    csf.txtTotalNumber.Enabled = csf.txtPeriod.Enabled = true;
                    csf.Timestart.Enabled = false;
                    csf.lbCountDownTime.Text = csf.txtPeriod.Text;
                    csf.lbShotNumber.Text = "0";
                    AllPic = 999;
                    break;
                default:
                    break;
            }
        }

        #region 连拍 
        /// <summary>
        /// 连拍
        /// </summary>
        public void Timerun(Object source, ElapsedEventArgs e) {
            // Ticks that arrive while not running do nothing, so a tick raised around a stop
            // cannot take a shot.
            if (!isRunning)
                return;

            // Both counters move by one per tick, so periods and totals are measured in timer
            // ticks.
            ElapsedTime++;
            CurrentCountDown--;
            // Count mode: once the remaining count reaches zero, the stop is queued onto the
            // form's thread. Any exception from BeginInvoke, such as the form having no handle, is
            // swallowed.
            if (csf.rdTotalNumber.Checked && AllPic <= 0) {
                // 张数模式，拍完设定数量停止
                try {
                    this.BeginInvoke(new Action(StopContinueSnap));
                } catch { }
                return;
            }
            // With PeriodSeconds 5, a run started with CurrentCountDown 5 counts 4, 3, 2, 1, 0.
            // The fifth tick takes the first shot and the countdown reloads to 5.
            if (CurrentCountDown <= 0) {
                // Time mode checks the limit before shooting; AllTime 0 means no time limit. For
                // example, with AllTime 10 and period 5, shots fire at ticks 5 and 10, and the
                // check further down stops the run at tick 11.
                if (csf.rdTotalTime.Checked && AllTime > 0 && ElapsedTime > AllTime) {
                    try {
                        this.BeginInvoke(new Action(StopContinueSnap));
                    } catch { }
                    return;
                }

                #region 拍照
                // 拍照
                CurrentCountDown = PeriodSeconds; // 使用PeriodSeconds

                try {
                    this.BeginInvoke(new Action(() => {
                        csf.lbCountDownTime.Text = CurrentCountDown.ToString();
                    }));
                } catch { }
                #endregion

                #region 截取操作
                // 使用异步方式执行截取操作
                this.BeginInvoke(new Action(() => {
                    try {
                        watcher.EnableRaisingEvents = false; // 在截取期间暂时停止监视
                        SnapShotExth();
                        watcher.EnableRaisingEvents = true; // 重新启用监视
                    } catch {
                        watcher.EnableRaisingEvents = true;
                    }

                }
                )); 
                #endregion

                #region 更新计数器
                // 使用异步方式更新计数器
                this.BeginInvoke(new Action(() => {
                    if (csf.rdTotalNumber.Checked) {
                        // 张数模式，每次拍照后减1
                        AllPic--;
                        csf.lbShotNumber.Text = (int.Parse(csf.txtTotalNumber.Text) - AllPic).ToString();
                        if (AllPic <= 0) {
                            StopContinueSnap();
                            return;
                        }
                    } else {
                        // 时间模式，增加计数器
                        int temp = int.Parse(csf.lbShotNumber.Text) + 1;
                        csf.lbShotNumber.Text = temp.ToString();
                    }
                }
                ));
                #endregion
            }

            // 检查是否达到总时长
            if (csf.rdTotalTime.Checked && AllTime > 0 && ElapsedTime > AllTime) {
                try {
                    this.BeginInvoke(new Action(StopContinueSnap));
                } catch { }
                return;
            }

            // 显示倒计时，确保不显示负数
            int displayValue = CurrentCountDown < 0 ? 0 : CurrentCountDown;
            try {
                this.BeginInvoke(new Action(() => {
                    csf.lbCountDownTime.Text = displayValue.ToString();
                }));
            } catch { }
        }

        /// <summary>
        /// Lets through only the characters 0 to 9 (codes 48 to 57) and backspace (8); every other
        /// key is marked handled and dropped.
        /// </summary>
        private void txtSetAllPic_KeyPress(object sender, KeyPressEventArgs e) {
            try {
                int keych = (int)e.KeyChar;
                if ((keych < 48 || keych > 57) && keych != 8)//也只为数字
                    e.Handled = true;
            } catch (Exception) { }
        }

        /// <summary>
        /// Keeps the count between 0 and 999: a negative value becomes 20 and anything above 999
        /// becomes 999. Text that does not parse, such as an empty box, is left untouched. Writing
        /// the text back can raise this handler again, but that pass finds the value in range.
        /// </summary>
        private void txtSetAllPic_TextChanged(object sender, EventArgs e) {
            try {
                var value = int.Parse(csf.txtTotalNumber.Text);
                if (value < 0) {
                    value = 20;
                } else if (value > 999) {
                    value = 999;
                }
                csf.txtTotalNumber.Text = value.ToString();
            } catch (Exception) { }
        }

        /// <summary>
        /// Runs when focus leaves the period box. Empty text becomes 5, and the value is clamped to
        /// 5 to 60 and mirrored into the countdown label. For example, 3 becomes 5 and 90 becomes
        /// 60; unparsable text resets both to 5.
        /// </summary>
        private void txtSetTime_Leave(object sender, EventArgs e) {
            try {
                if (string.IsNullOrEmpty(csf.txtPeriod.Text)) {
                    csf.txtPeriod.Text = "5";
                }
                int seconds = int.Parse(csf.txtPeriod.Text);
                // 限制输入范围
                if (seconds < 5) {
                    seconds = 5;
                } else if (seconds > 60) {
                    seconds = 60;
                }
                csf.lbCountDownTime.Text = csf.txtPeriod.Text = seconds.ToString();
            } catch (Exception) {
                csf.txtPeriod.Text = "5";
                csf.lbCountDownTime.Text = "5";
            }
        }

        #endregion

        #region 连拍按钮
        /// <summary>
        /// The three buttons delegate to StartContinueSnap, PauseContinueSnap and StopContinueSnap,
        /// which hold all the state changes.
        /// </summary>
        private void btContinueSnapStart_Click(object sender, EventArgs e) {
            StartContinueSnap();
        }

        private void btContinueSnapPause_Click(object sender, EventArgs e) {
            PauseContinueSnap();
        }

        private void btContinueSnapQuit_Click(object sender, EventArgs e) {
            StopContinueSnap();
        }

        /// <summary>
        /// The two radio handlers keep exactly one limit box enabled, the one matching the checked
        /// mode.
        /// </summary>
        private void rdTotalNumber_CheckedChanged(object sender, EventArgs e) {
            csf.txtTotalNumber.Enabled = csf.rdTotalNumber.Checked;
            csf.txtTotalTime.Enabled = !csf.rdTotalNumber.Checked;
        }
        private void rdTotalTime_CheckedChanged(object sender, EventArgs e) {
            csf.txtTotalTime.Enabled = csf.rdTotalTime.Checked;
            csf.txtTotalNumber.Enabled = !csf.rdTotalTime.Checked;
        }
        /// <summary>
        /// Starts a new run or resumes a paused one, and ignores the call while a run is active. A
        /// fresh start returns without changing anything if any needed box fails to parse.
        /// </summary>
        private void StartContinueSnap() {

            if (isRunning && !isPaused)
                return;

            // Fresh start: reads the period and the limit for the checked mode, zeroes the elapsed
            // time and shot label, and loads the countdown with the full period.
            if (!isPaused) // 新开始或从停止状态启动
            {
                // 从文本框读取设置值
                int period;
                if (!int.TryParse(csf.txtPeriod.Text, out period))
                    return;
                PeriodSeconds = period;
                // Count mode sets AllTime to 0 so the time checks in Timerun never stop the run;
                // time mode sets AllPic to 999 so the count check never fires.
                if (csf.rdTotalNumber.Checked) {
                    int number;
                    if (!int.TryParse(csf.txtTotalNumber.Text, out number))
                        return;
                    AllPic = number;
                    AllTime = 0;
                } else {
                    int seconds;
                    if (!int.TryParse(csf.txtTotalTime.Text, out seconds))
                        return;
                    AllTime = seconds;
                    AllPic = 999;
                }
                ElapsedTime = 0;
                csf.lbShotNumber.Text = "0";
                CurrentCountDown = PeriodSeconds;
                csf.lbCountDownTime.Text = CurrentCountDown.ToString();
            } else {
                int period;
                if (int.TryParse(csf.txtPeriod.Text, out period))
                    PeriodSeconds = period;
            }
            isRunning = true;
            isPaused = false;
            // While running, all settings are locked so Timerun reads stable values.
            csf.txtPeriod.Enabled = csf.txtTotalNumber.Enabled = csf.txtTotalTime.Enabled = false;
            csf.rdTotalNumber.Enabled = csf.rdTotalTime.Enabled = false;
            csf.lbPeriod.ForeColor = Color.FromArgb(24, 24, 24);
            csf.btContinueSnapStart.Enabled = false;
            csf.btContinueSnapPause.Enabled = true;
            csf.btContinueSnapQuit.Enabled = true;
            csf.Timestart.Enabled = true;
            csf.Timestart.Start();
        }

        /// <summary>
        /// Only acts on a running, unpaused session. isRunning stays true, so a later Start is
        /// treated as a resume and a later Stop still works.
        /// </summary>
        private void PauseContinueSnap() {

            if (!isRunning || isPaused)
                return;

            isPaused = true;
            csf.Timestart.Stop();
            // Only the period can be edited while paused; it is the one value StartContinueSnap
            // re-reads on resume.
            csf.txtPeriod.Enabled = true;
            csf.rdTotalNumber.Enabled = csf.rdTotalTime.Enabled = false;
            csf.txtTotalTime.Enabled = false;
            csf.txtTotalNumber.Enabled = false;
            csf.lbPeriod.ForeColor = csf.ForeColor;
            csf.btContinueSnapStart.Enabled = true;
            csf.btContinueSnapPause.Enabled = false;
        }

        /// <summary>
        /// Stops from either running or paused, since pausing keeps isRunning true. The flags are
        /// cleared before the timer stops, so a tick already in progress returns at its first
        /// check.
        /// </summary>
        private void StopContinueSnap() {
            if (!isRunning)
                return;

            isRunning = false;
            isPaused = false;
            csf.Timestart.Stop();
            csf.Timestart.Enabled = false;

            // 重置为用户设置的间隔时间
            PeriodSeconds = int.Parse(csf.txtPeriod.Text);
            CurrentCountDown = PeriodSeconds;
            csf.lbCountDownTime.Text = CurrentCountDown.ToString();

            // 重置已拍摄数量
            csf.lbShotNumber.Text = "0";
            // Restores the 999 marker and clears the time totals, matching the idle state set by
            // InitContinueSnap.
            AllPic = 999;
            AllTime = 0;
            ElapsedTime = 0;
            csf.txtPeriod.Enabled = true;
            csf.rdTotalNumber.Enabled = csf.rdTotalTime.Enabled = true;
            // Re-enables only the limit box belonging to the checked radio button, as in the idle
            // state.
            csf.txtTotalTime.Enabled = csf.rdTotalTime.Checked;
            csf.txtTotalNumber.Enabled = csf.rdTotalNumber.Checked;
            csf.lbPeriod.ForeColor = csf.ForeColor;
            csf.btContinueSnapStart.Enabled = true;
            csf.btContinueSnapPause.Enabled = false;
            csf.btContinueSnapQuit.Enabled = false;
        }

        /// <summary>
        /// Keeps the total time between 0 and 9999: a negative value becomes 20, anything above
        /// 9999 becomes 9999, and unparsable text is left as typed.
        /// </summary>
        private void txtSetTotalTime_TextChanged(object sender, EventArgs e) {
            try {
                var value = int.Parse(csf.txtTotalTime.Text);
                if (value < 0) {
                    value = 20;
                } else if (value > 9999) {
                    value = 9999;
                }
                csf.txtTotalTime.Text = value.ToString();
            } catch (Exception) { }
        }

        #endregion
    }
}
