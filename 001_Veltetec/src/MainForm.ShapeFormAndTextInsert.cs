/*
 * Drives the scale-calibration dialog, the floating shape panel and the text-insert tool of the
 * main form, all on top of the KoDraw drawing controls. ShapeFormInit styles the shape panel and
 * wires its buttons to one of three handler sets, chosen by start mode and app mode. The
 * text-insert handlers put a drawing control into function mode 0 with entity type 9 and subscribe
 * to its OnShowTextEdit event. The OnShowTextEdit handlers then run a floating text box: one event
 * opens it at the clicked point, and a later event commits the typed text through KoAddText.
 * Between events they share instrfont, pt, m_bEdit and the text box Tag.
 */
using AxKoDrawLib;
using Veltetec.oComponent;
using Veltetec.oTool;
using static Veltetec.oTool.TheUpperToolbar;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace Veltetec {
	/// <summary>
	/// 当前集成的所有EYE-D-VMF 教学演示系统MainForm类
	/// 包含应用层摄像头的管理，多媒体展台的管理以及 KoDrwaLib 画图处理层的管理
	/// </summary>
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm {

		/// <summary>
		/// Win32-style LOGFONT that is copied byte for byte to and from unmanaged memory when
		/// reading the control's font, so field order, field types and the 32-character inline face
		/// name must stay exactly as declared.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct LOGFONT {
			public int lfHeight;
			public int lfWidth;
			public int lfEscapement;
			public int lfOrientation;
			public int lfWeight;
			public byte lfItalic;
			public byte lfUnderline;
			public byte lfStrikeOut;
			public byte lfCharSet;
			public byte lfOutPrecision;
			public byte lfClipPrecision;
			public byte lfQuality;
			public byte lfPitchAndFamily;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public String lfFaceName;
		}

		/// <summary>
		/// Opens the calibration form and switches the drawing controls to function mode 0, entity
		/// type 55. A form that is still open is reused. In Preview mode only the selected camera's
		/// window is switched, and with no camera nothing happens at all. In other modes every
		/// KoWindow is switched.
		/// </summary>
		private void SetScaleformbtbiaoding_Click(object sender, EventArgs e) {

			if (frame.AppMode == AppMode.Preview) {
				var cam = frame.SelectedCam;
				if (cam == null) return;
				FindControl(objectTool);
				FindControl(DocobjectTool);
				if (cf == null || cf.IsDisposed) {
					cf = new CalibrationForm();
					CalibrationSetting();
					cf.Show(this);
					// Places the form so its bottom-right corner meets the main form's
					// bottom-right corner, using the form's own size.
					cf.Location = new Point(this.Width - cf.Width, this.Height - cf.Height);
				}
				cam.KoWnd.KoSetFunctionMode(0);
				cam.KoWnd.KoSetEntityType(55);
			} else {
				FindControl(objectTool);
				FindControl(DocobjectTool);
				if (cf == null || cf.IsDisposed) {
					cf = new CalibrationForm();
					CalibrationSetting();
					cf.Show(this);
					// This branch uses fixed offsets instead of the calibration form's size.
					cf.Location = new Point(this.Width - 764, this.Height - 347);
				}
				//将标注刻度设置应用BOOTH窗口
				foreach (AxKoDraw kw in wnds.KoWindows) {
					kw.KoSetFunctionMode(0);
					kw.KoSetEntityType(55);
				}
			}
		}

		//确定 以按所选单位进行刻度设置
		private void SetScaleformbtOK_Click(object sender, EventArgs e) {
			// Index 1 sends value 0 for parameter 90 and stores a segment count of "1". Any other
			// index, including -1 when nothing is selected, sends 1 and stores "10".
			if (SetScaleform.cbType.SelectedIndex == 1) {
				// When the selected window's video player is visible, the setting goes to
				// MultipleScreen instead of that window's KoDraw control.
				if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible) {
					MultipleScreen.KoSetParam(90, 0, 0);
				} else {
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(90, 0, 0);
				}
				oLang.oWrite("ScaleParam", "ScaleSegmentCount", "1");
			} else {
				if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible) {
					MultipleScreen.KoSetParam(90, 0, 1);
				} else {
					wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(90, 0, 1);
				}
				oLang.oWrite("ScaleParam", "ScaleSegmentCount", "10");
			}
			// Saves the chosen index to <SettingIniFilePath>\setting\app\<product name>.ini, under
			// section AdsetForm and key SetScaleType. This runs before the length check below, so
			// the type is saved even when that check returns early.
			oLang.WritePrivateProfileString("AdsetForm", "SetScaleType", SetScaleform.cbType.SelectedIndex.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
			//根据用户选择的尺的标度进行计算
			if (SetScaleform.Ck_MuScale.Checked) {
				try {
					// An empty length shows message 63 and returns with the dialog still open so
					// the user can enter a value.
					if (SetScaleform.txtLength.Text == "") {
						MsgFromIni2(63);
						return;
					}
					float length = 0f;
					// TryParse sets length to 0 when parsing fails, so text such as "abc" passes 0
					// to Set_Mu_SetScale. The custom-length path does not close the dialog here.
					float.TryParse(SetScaleform.txtLength.Text, out length);
					Set_Mu_SetScale(length);
				} catch (Exception ex) {
					// Exceptions are logged as a marker line followed by the full exception text,
					// and are not rethrown.
					writeLog("error1222");
					writeLog(ex.ToString());
				}
			} else {
				// Converts the zero-based list index to a one-based scale value, so the first
				// entry passes 1, then closes the dialog.
				Set_SetScale(SetScaleform.cblenght.SelectedIndex + 1);
				SetScaleform.Close();
			}
		}

		private void SetScaleformbtCancel_Click(object sender, EventArgs e) {
			// Both checks are needed so that a dialog that was never created, or is already
			// disposed, is not closed again.
			if (SetScaleform != null) {
				if (!SetScaleform.IsDisposed) {
					SetScaleform.Close();
				}
			}
		}

		/// <summary>
		/// Applies the current font to the panel and its direct child controls, then sets colours,
		/// localized labels, images and click handlers. Only one handler set is wired.
		/// StartMode.Desktop is checked first and wins over AppMode. Otherwise Preview gets the
		/// Booth handlers and Doc gets the Doc handlers. Any other mode gets no images or click
		/// handlers.
		/// </summary>
		public void ShapeFormInit() {
			shapeform.Font = frame.CurFont;
			foreach (Control ctrl in shapeform.Controls) {
				ctrl.Font = frame.CurFont;
			}
			shapeform.BackColor = BackColor;
			shapeform.ForeColor = Color.White;
			shapeform.btinsterFont.BackColor = BackColor;
			shapeform.btinsterFont.ForeColor = Color.White;
			shapeform.btetRectangle.BackColor = BackColor;
			shapeform.btetRectangle.ForeColor = Color.White;
			shapeform.btetIsosceles_tri.BackColor = BackColor;
			shapeform.btetIsosceles_tri.ForeColor = Color.White;
			shapeform.btetEllipse.BackColor = BackColor;
			shapeform.btetEllipse.ForeColor = Color.White;
			shapeform.btetConcentriCircles.BackColor = BackColor;
			shapeform.btetConcentriCircles.ForeColor = Color.White;
			// Each handler is removed before it is added, so calling this method again leaves
			// exactly one subscription instead of several.
			shapeform.Deactivate -= ShapeForm_Deactivate;
			shapeform.Deactivate += ShapeForm_Deactivate;

			shapeform.btetRectangle.Text = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt16");
			shapeform.btetConcentriCircles.Text = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt22");
			shapeform.btetEllipse.Text = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt23");
			shapeform.btetIsosceles_tri.Text = oLang.oReadLangFromIni("drawTool", "ToolTipText_bt20");
			shapeform.btinsterFont.Text = oLang.oReadLangFromIni("InsertFontPic", "ToolTipText_btInsertFont");
			//插入文字按钮不可见
			shapeform.btinsterFont.Visible = false;
			// Narrows the panel by the width of the hidden text button so the remaining buttons
			// fill it.
			shapeform.Size = new System.Drawing.Size(shapeform.Width - shapeform.btinsterFont.Width, shapeform.Height);//宽度随着插入文字按钮减少
			if (frame.StartMode == StartMode.Desktop) {
				string prefix = "oTool.Resources.ShapFormdrawtool.";
				// Every button takes four images built as prefix + name + suffix. The "_down"
				// image is used for the selected state.
				shapeform.btetRectangle.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "rectangle_default.png");
				shapeform.btetRectangle.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "rectangle_over.png");
				shapeform.btetRectangle.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "rectangle_down.png");
				shapeform.btetRectangle.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "rectangle_disable.png");
				shapeform.btetRectangle.Click -= shapeformbtetRectangle_Click;
				shapeform.btetRectangle.Click += shapeformbtetRectangle_Click;
				shapeform.btetConcentriCircles.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_default.png");
				shapeform.btetConcentriCircles.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_over.png");
				shapeform.btetConcentriCircles.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_down.png");
				shapeform.btetConcentriCircles.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_disable.png");
				shapeform.btetConcentriCircles.Click -= shapeformbtetConcentriCircles_Click;
				shapeform.btetConcentriCircles.Click += shapeformbtetConcentriCircles_Click;
				shapeform.btetEllipse.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "ellipes_default.png");
				shapeform.btetEllipse.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "ellipes_over.png");
				shapeform.btetEllipse.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "ellipes_down.png");
				shapeform.btetEllipse.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "ellipes_disable.png");
				shapeform.btetEllipse.Click -= shapeformbtetEllipse_Click;
				shapeform.btetEllipse.Click += shapeformbtetEllipse_Click;
				shapeform.btetIsosceles_tri.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_default.png");
				shapeform.btetIsosceles_tri.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_over.png");
				shapeform.btetIsosceles_tri.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_down.png");
				shapeform.btetIsosceles_tri.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_disable.png");
				shapeform.btetIsosceles_tri.Click -= shapeformbtetIsosceles_tri_Click;
				shapeform.btetIsosceles_tri.Click += shapeformbtetIsosceles_tri_Click;
				shapeform.btinsterFont.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_default.png");
				shapeform.btinsterFont.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_over.png");
				shapeform.btinsterFont.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_down.png");
				shapeform.btinsterFont.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_disable.png");
				shapeform.btinsterFont.Click -= shapeformbtinsterFont_Click;
				shapeform.btinsterFont.Click += shapeformbtinsterFont_Click;
			} else if (frame.AppMode == AppMode.Preview) {
				string prefix = "oTool.Resources.ShapFormdrawtool.";
				shapeform.btetRectangle.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "rectangle_default.png");
				shapeform.btetRectangle.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "rectangle_over.png");
				shapeform.btetRectangle.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "rectangle_down.png");
				shapeform.btetRectangle.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "rectangle_disable.png");
				// Preview mode wires the Booth handlers, which act on the camera's VideoDraw
				// control.
				shapeform.btetRectangle.Click -= BoothshapeformbtetRectangle_Click;
				shapeform.btetRectangle.Click += BoothshapeformbtetRectangle_Click;
				shapeform.btetConcentriCircles.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_default.png");
				shapeform.btetConcentriCircles.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_over.png");
				shapeform.btetConcentriCircles.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_down.png");
				shapeform.btetConcentriCircles.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_disable.png");
				shapeform.btetConcentriCircles.Click -= BoothshapeformbtetConcentriCircles_Click;
				shapeform.btetConcentriCircles.Click += BoothshapeformbtetConcentriCircles_Click;
				shapeform.btetEllipse.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "ellipes_default.png");
				shapeform.btetEllipse.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "ellipes_over.png");
				shapeform.btetEllipse.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "ellipes_down.png");
				shapeform.btetEllipse.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "ellipes_disable.png");
				shapeform.btetEllipse.Click -= BoothshapeformbtetEllipse_Click;
				shapeform.btetEllipse.Click += BoothshapeformbtetEllipse_Click;
				shapeform.btetIsosceles_tri.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_default.png");
				shapeform.btetIsosceles_tri.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_over.png");
				shapeform.btetIsosceles_tri.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_down.png");
				shapeform.btetIsosceles_tri.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_disable.png");
				shapeform.btetIsosceles_tri.Click -= BoothshapeformbtetIsosceles_tri_Click;
				shapeform.btetIsosceles_tri.Click += BoothshapeformbtetIsosceles_tri_Click;
				shapeform.btinsterFont.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_default.png");
				shapeform.btinsterFont.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_over.png");
				shapeform.btinsterFont.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_down.png");
				shapeform.btinsterFont.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_disable.png");
				shapeform.btinsterFont.Click -= BoothshapeformbtinsterFont_Click;
				shapeform.btinsterFont.Click += BoothshapeformbtinsterFont_Click;
			} else if (frame.AppMode == AppMode.Doc) {
				string prefix = "oTool.Resources.ShapFormdrawtool.";
				shapeform.btetRectangle.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "rectangle_default.png");
				shapeform.btetRectangle.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "rectangle_over.png");
				shapeform.btetRectangle.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "rectangle_down.png");
				shapeform.btetRectangle.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "rectangle_disable.png");
				// Doc mode wires the Doc handlers, which act on MultipleScreen or the document
				// KoWindows.
				shapeform.btetRectangle.Click -= DocshapeformbtetRectangle_Click;
				shapeform.btetRectangle.Click += DocshapeformbtetRectangle_Click;
				shapeform.btetConcentriCircles.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_default.png");
				shapeform.btetConcentriCircles.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_over.png");
				shapeform.btetConcentriCircles.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_down.png");
				shapeform.btetConcentriCircles.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "concentriccircles_disable.png");
				shapeform.btetConcentriCircles.Click -= DocshapeformbtetConcentriCircles_Click;
				shapeform.btetConcentriCircles.Click += DocshapeformbtetConcentriCircles_Click;
				shapeform.btetEllipse.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "ellipes_default.png");
				shapeform.btetEllipse.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "ellipes_over.png");
				shapeform.btetEllipse.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "ellipes_down.png");
				shapeform.btetEllipse.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "ellipes_disable.png");
				shapeform.btetEllipse.Click -= DocshapeformbtetEllipse_Click;
				shapeform.btetEllipse.Click += DocshapeformbtetEllipse_Click;
				shapeform.btetIsosceles_tri.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_default.png");
				shapeform.btetIsosceles_tri.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_over.png");
				shapeform.btetIsosceles_tri.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_down.png");
				shapeform.btetIsosceles_tri.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "isoscelestriangle_disable.png");
				shapeform.btetIsosceles_tri.Click -= DocshapeformbtetIsosceles_tri_Click;
				shapeform.btetIsosceles_tri.Click += DocshapeformbtetIsosceles_tri_Click;
				shapeform.btinsterFont.ImageDefault = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_default.png");
				shapeform.btinsterFont.ImageOver = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_over.png");
				shapeform.btinsterFont.ImageSelect = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_down.png");
				shapeform.btinsterFont.ImageDisable = Rs.GetEmbeddedResourceImage(prefix + "wenzicharu_disable.png");
				shapeform.btinsterFont.Click -= DocshapeformbtinsterFont_Click;
				shapeform.btinsterFont.Click += DocshapeformbtinsterFont_Click;
			}
		}

		//笔头，校正按钮事件
		private void btCorross_Click(object sender, EventArgs e) {
			// Runs the settings initialization and the control lookup before the correction step.
			// It then calls the drag button's click handler directly, passing btDrag as the sender
			// and null as the event arguments.
			ssIsSetingInit();  //在没有点设置按钮的情况下点绘制按钮 bug ID 878
			FindControlSeting();
			btCorrose_Click_void();
			DocfulldrawTool2BtDrag_Click(btDrag, null);
		}

		// 插入文字按钮点击事件
		private void DocshapeformbtinsterFont_Click(object sender, EventArgs e) {
			try {
				ssIsSetingInit(); //在没有点设置按钮的情况下点绘制按钮 bug ID 878
				FindControlSeting();
				btinsterFont.Selected = true;
				// The first condition is true when IsFullScreen or IsMJWifiSystemDocEdit is set;
				// the second needs the selected video player hidden and ScreenNumber equal to 1.
				// Example: neither flag set, player hidden, ScreenNumber 2, so the else branch
				// runs and MultipleScreen handles the text.
				if (!(!IsFullScreen && !IsMJWifiSystemDocEdit) || (!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible && wnds.ScreenNumber == 1)) {
					// On this path MultipleScreen gets mouse state 1, and every KoWindow is
					// switched to text entry instead.
					MultipleScreen.KoSetMouseState(1);
					foreach (AxKoDraw kw in wnds.KoWindows) {
						kw.KoSetFunctionMode(0);
						kw.KoSetEntityType(9);
					}
				} else {
					// Working mode 4 is set only when it is not already active, so the call is
					// skipped when nothing would change.
					if (4 != MultipleScreen.KoGetWorkingMode()) MultipleScreen.KoSetWorkingMode(4);//kowindow改编模式
					if (frame.AppMode == AppMode.Doc && Visible) {
						MainForm_Activated();
					}
					// Subscribes the Doc text-edit handler, removing it first so that repeated
					// clicks do not stack it.
					MultipleScreen.OnShowTextEdit -= DocMultipleScreen_OnShowTextEdit;
					MultipleScreen.OnShowTextEdit += DocMultipleScreen_OnShowTextEdit;
					MultipleScreen.KoSetMouseState(0);
					MultipleScreen.KoSetFunctionMode(0);
					MultipleScreen.KoSetEntityType(9);
				}
				//关闭形状面板
				if (shapeform != null) {
					// The shape panel is closed on both paths. Any exception in this handler is
					// swallowed without logging.
					shapeform.Close();
				}
			} catch (Exception) {
			}
		}

		// 插入文字按钮点击事件
		private void BoothshapeformbtinsterFont_Click(object sender, EventArgs e) {
			var cam = frame.SelectedCam;
			// With no selected camera the handler returns before closing the shape panel.
			if (cam == null) return;

			// In video full-screen mode VideoDraw is left unchanged and only the shape panel is
			// closed.
			if (IsVideoFullScreen) {
			} else {
				//将前端的画图控件，点击标注事件与
				//调用下面的showTextEdit事件绑定
				VideoDraw.OnShowTextEdit -= VideoMultipleScreen_OnShowTextEdit;
				VideoDraw.OnShowTextEdit += VideoMultipleScreen_OnShowTextEdit;
				VideoDraw.KoSetMouseState(0);
				VideoDraw.KoSetFunctionMode(0);
				VideoDraw.KoSetEntityType(9);
			}
			//关闭形状面板
			if (shapeform != null) {
				shapeform.Close();
			}
		}

		//视频全屏系统- 插入文字事件
		private void VideoFullScreen_OnShowTextEdit(object sender, AxKoDrawLib._DKoDrawEvents_OnShowTextEditEvent e) {
			//生成文字输入框
			if (instrfont == null || instrfont.IsDisposed) {
				instrfont = new fullScreenInstrFontForm();
				instrfont.Location = new Point(Control.MousePosition.X, Control.MousePosition.Y);
				instrfont.Visible = false;
			}

			//输入文字文本内容
			string text = instrfont.txtInsertText.Text;
			//获取输入文字窗口矩形框
			Rectangle rect = instrfont.txtInsertText.Bounds;
			//设置矩形框背景色
			instrfont.txtInsertText.BackColor = Color.White;

			// For an edit event the event's coordinates are replaced by the edited entity's
			// position, so the box anchors to the existing text.
			if (1 == e.bEdit) {
				e.x = e.editX;
				e.y = e.editY;
			}
			// The anchor pt is taken only while the box is empty, so text already typed keeps its
			// first click position.
			if ("" == text) {
				pt.x = e.x;
				pt.y = e.y;
			}

			Point point = new Point(this.pt.x, this.pt.y);

			// The Tag holds the entity id only after an edit event, so new text uses 0.
			int tag = m_bEdit ? (int)instrfont.txtInsertText.Tag : 0;
			//不显示文本框
			if (e.bShow == 0) {
				//清空文本框
				instrfont.txtInsertText.Text = "";
				//隐藏文本框
				instrfont.txtInsertText.Visible = false;
				//设置文本框位置
				instrfont.Location = new Point(this.pt.x, this.pt.y);
				//不显示文本框
				instrfont.Visible = false;
				//插入的是文字标记设置
				m_bEdit = false;
			}
			//显示文本框
			else {
				//文本不为空
				if ("" != text) {
					return;
				} else {
					//类型为修改文字插入框
					if (1 == e.bEdit) {
						//赋值内容
						instrfont.txtInsertText.Text = e.orgText;
					} else {
						//文件内容为空
						instrfont.txtInsertText.Text = "";
						// A new box gets a width of 400. That width is written back through Bounds
						// below, because rect is a copy.
						rect.Width = 400;
						instrfont.Show();
					}
					//出入矩形设置图形框的影响矩形
					instrfont.txtInsertText.Bounds = rect;
					//文本文字颜色
					StringBuilder strcolor = new StringBuilder();
					strcolor.AppendFormat("#{0:X6}", e.textColor);
				}
			}
		}

		//视频系统跟系统共有 插入文字事件
		private void VideoMultipleScreen_OnShowTextEdit(object sender, AxKoDrawLib._DKoDrawEvents_OnShowTextEditEvent e) {
			//生成文字输入框
			if (instrfont == null || instrfont.IsDisposed) {
				instrfont = new fullScreenInstrFontForm();
				instrfont.Location = new Point(Control.MousePosition.X, Control.MousePosition.Y);
				instrfont.Visible = false;
			}

			//输入文字文本内容
			string text = instrfont.txtInsertText.Text;
			//获取输入文字窗口矩形框
			Rectangle rect = instrfont.txtInsertText.Bounds;
			//设置矩形框背景色
			instrfont.txtInsertText.BackColor = Color.White;

			if (1 == e.bEdit) {
				e.x = e.editX;
				e.y = e.editY;
			}
			// Capturing pt only while the box is empty is what keeps committed text at its first
			// click position, not the later one.
			if ("" == text) {
				pt.x = e.x;
				pt.y = e.y;
			}

			Point point = new Point(this.pt.x, this.pt.y);

			// Reads the entity id stored on the previous event. KoAddText receives that id for
			// edited text and 0 for new text.
			int tag = m_bEdit ? (int)instrfont.txtInsertText.Tag : 0;
			//不显示文本框
			if (e.bShow == 0) {
				//文本不四空
				if ("" != text) {
					// When the box is hidden, any pending text is committed before the box is
					// cleared.
					VideoDraw.KoAddText(text, point.X, point.Y, tag);
				}
				//清空文本框
				instrfont.txtInsertText.Text = "";
				//隐藏文本框
				instrfont.txtInsertText.Visible = false;
				//设置文本框位置
				instrfont.Location = new Point(this.pt.x, this.pt.y);
				//不显示文本框
				instrfont.Visible = false;
				//插入的是文字标记设置
				m_bEdit = false;
			}
			//显示文本框
			else {
				// When a show event arrives while text is pending, the text is committed and the
				// box hidden. No new box opens on that event; the next event on an empty box opens
				// one.
				if ("" != text) {
					VideoDraw.KoAddText(text, point.X, point.Y, tag);
					instrfont.txtInsertText.Visible = false;
					instrfont.Location = new Point(this.pt.x, this.pt.y);
					instrfont.Visible = false;
					instrfont.txtInsertText.Text = "";
					m_bEdit = false;
				} else {
					if (1 == e.bEdit) {
						//赋值内容
						instrfont.txtInsertText.Text = e.orgText;
					} else {
						//文件内容为空
						instrfont.txtInsertText.Text = "";
						rect.Width = 400;
						instrfont.Show();
					}
					//出入矩形设置图形框的影响矩形
					instrfont.txtInsertText.Bounds = rect;
					//文本文字颜色
					StringBuilder strcolor = new StringBuilder();
					strcolor.AppendFormat("#{0:X6}", e.textColor);
					//字体颜色设置
					int lineColor = VideoDraw.KoGetParam(54, 0);
					Color color = intToColor(lineColor);
					instrfont.txtInsertText.ForeColor = color;
					//字体大小设置
					LOGFONT lft = new LOGFONT();
					// Allocates an unmanaged buffer of LOGFONT size and copies the empty struct
					// into it. KoGetFont with 6 fills the buffer, the result is copied back, and
					// only then is the buffer freed.
					IntPtr pLogFont = Marshal.AllocHGlobal(Marshal.SizeOf(lft));
					Marshal.StructureToPtr(lft, pLogFont, false);
					VideoDraw.KoGetFont(6, (int)pLogFont);
					lft = (LOGFONT)Marshal.PtrToStructure(pLogFont, typeof(LOGFONT));
					Marshal.FreeHGlobal(pLogFont);
					// Converts the control's LOGFONT into a managed Font so the box previews the
					// drawn text style.
					System.Drawing.Font new_font = System.Drawing.Font.FromLogFont(lft);
					instrfont.txtInsertText.Font = new_font;
					//重画字体输入框
					instrfont.Location = new Point(point.X, point.Y);
					// Shows the box position on button3 as "X=Y".
					this.button3.Text = instrfont.Location.X.ToString() + "=" + instrfont.Location.Y.ToString();
					instrfont.Visible = true;
					instrfont.txtInsertText.Visible = true;
					instrfont.txtInsertText.Focus();
					// Records whether this box edits an existing entity and keeps that entity's id
					// in Tag. The next event reads both to pass the id to KoAddText.
					m_bEdit = 1 == e.bEdit ? true : false;
					instrfont.txtInsertText.Tag = e.nEntityId;
				}
			}
		}
	}
}
