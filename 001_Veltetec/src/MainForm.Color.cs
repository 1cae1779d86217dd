/*
 * Runs the pen color and transparency popup for the main form. ColorFormInit styles the popup and
 * picks one of three handler sets (desktop, booth or document) from frame.StartMode and
 * frame.AppMode. It loads that mode's stored color and slider value and lays out the controls, so
 * it has to run before the popup is shown for any handler to be attached. Each slider handler
 * turns the slider percentage into a 0–255 alpha, sends it to the drawing controls through
 * KoSetParam, then writes the raw percentage back into the frame field that ColorFormInit later
 * reads. Color changes take the same KoSetParam path, and whenever the popup closes its
 * FormClosing handler copies the chosen color onto a toolbar button.
 */
using AxKoDrawLib;
using Veltetec.oComponent;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
	{
		/// <summary>
		/// 初始化与画笔相关的窗体
		/// </summary>
		public void ColorFormInit()
		{
			// The frame font is set on the popup and on each direct child; controls nested inside
			// those children are not reached by this loop.
			colorform.Font = frame.CurFont;
			foreach (Control c in colorform.Controls) c.Font = frame.CurFont;
			colorform.Text = "";
			colorform.BackColor = this.BackColor;
			colorform.ForeColor = this.ForeColor;
			colorform.teLineParent.BackColor = this.BackColor;
			colorform.teLineParent.ForeColor = this.ForeColor;
			colorform.label1.ForeColor = colorform.lbteLineParent.ForeColor = this.ForeColor;
			colorform.label1.Text = oLang.oReadLangFromIni("ColorForm", "Text_label1");
			colorform.lbteLineParent.Text = oLang.oReadLangFromIni("ColorForm", "Text_lbteLineParent");
			// Removing before adding keeps exactly one Deactivate subscription when ColorFormInit
			// runs again on the same popup instance.
			colorform.Deactivate -= ColorForm_Deactivate;
			colorform.Deactivate += ColorForm_Deactivate;

			// 根据当前的情况来区分调用哪套事件区域
			if (frame.StartMode == StartMode.Desktop) // 桌面模式
			{
				// The change handler is detached while SelectedColor is loaded from the stored
				// value, so that if loading raises the event it does not send the color back to
				// the drawing controls; it is attached again right after. The slider and every
				// other mode below follow the same detach, load, attach order.
				colorform.colorControl1.SelectedColorIndexChanged -= DesktopcolorformcolorControl1_SelectedColorIndexChanged;
				colorform.colorControl1.SelectedColor = frame.fullscreenColorValue[0];
				colorform.colorControl1.SelectedColorIndexChanged += DesktopcolorformcolorControl1_SelectedColorIndexChanged;
				colorform.teLineParent.TrackValueChaned -= DesktopcolorformteLineParent_TrackValueChaned;
				// fullscreenAlphaValue holds the slider percentage, because the alpha handler
				// writes the percentage back after converting, so it can feed the slider directly;
				// the cast drops any fraction.
				colorform.teLineParent.Value = (int)frame.fullscreenAlphaValue;
				colorform.teLineParent.TrackValueChaned += DesktopcolorformteLineParent_TrackValueChaned;

				// Detach then attach, so repeated initialisation leaves one closing handler for
				// this mode.
				colorform.FormClosing -= DesktopColorForm_FormClosing;
				colorform.FormClosing += DesktopColorForm_FormClosing;
			}
			else if (frame.AppMode == AppMode.Booth && frame.StartMode == StartMode.Booth) // 展台模式
			{
				// Booth mode needs both AppMode and StartMode to be Booth. Color and alpha come
				// from the full-screen pair when the video is full screen and from the normal pair
				// otherwise.
				colorform.colorControl1.SelectedColorIndexChanged -= BoothcolorformcolorControl1_SelectedColorIndexChanged;
				if (IsVideoFullScreen)
					colorform.colorControl1.SelectedColor = frame.BoothFullScreenColorValue[0];
				else
					colorform.colorControl1.SelectedColor = frame.BoothColorValue[0];
				colorform.colorControl1.SelectedColorIndexChanged += BoothcolorformcolorControl1_SelectedColorIndexChanged;
				colorform.teLineParent.TrackValueChaned -= BoothcolorformteLineParent_TrackValueChaned;
				if (IsVideoFullScreen)
					colorform.teLineParent.Value = (int)frame.BoothFullScreenAlphaValue;
				else
					colorform.teLineParent.Value = (int)frame.BoothAlphaValue;
				colorform.teLineParent.TrackValueChaned += BoothcolorformteLineParent_TrackValueChaned;

				colorform.FormClosing -= BoothColorForm_FormClosing;
				colorform.FormClosing += BoothColorForm_FormClosing;
			}
			else if (frame.AppMode == AppMode.Doc) // 文档模式
			{
				colorform.colorControl1.SelectedColorIndexChanged -= DoccolorformcolorControl1_SelectedColorIndexChanged;
				// The test reads as: IsFullScreen or IsMJWifiSystemDocEdit is set, or the selected
				// video player is hidden while ScreenNumber is 1. The doc handlers repeat it, so
				// the popup loads the same stored pair they write. The list is indexed only when
				// the first part is false, and then SelectedWindowIndex must be a valid index into
				// VideoSourPlayerlist.
				if (!(!IsFullScreen && !IsMJWifiSystemDocEdit) || ((!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible) && wnds.ScreenNumber == 1))
					colorform.colorControl1.SelectedColor = frame.DocFullScreenColorValue[0];
				else
					colorform.colorControl1.SelectedColor = frame.DocColorValue[0];
				colorform.colorControl1.SelectedColorIndexChanged += DoccolorformcolorControl1_SelectedColorIndexChanged;
				colorform.teLineParent.TrackValueChaned -= DoccolorformteLineParent_TrackValueChaned;
				if (!(!IsFullScreen && !IsMJWifiSystemDocEdit) || ((!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible) && wnds.ScreenNumber == 1))
					colorform.teLineParent.Value = (int)frame.DocFullScreenAlphaValue;
				else
					colorform.teLineParent.Value = (int)frame.DocAlphaValue;
				colorform.teLineParent.TrackValueChaned += DoccolorformteLineParent_TrackValueChaned;

				colorform.FormClosing -= DocColorForm_FormClosing;
				colorform.FormClosing += DocColorForm_FormClosing;
			}

			// If none of the three mode branches matched, no color or slider handler is attached
			// and only this layout work runs. label1, the color grid, the slider label and the
			// slider are stacked top to bottom with 5 pixel gaps, and each keeps its X.
			colorform.colorControl1.Location = new Point(colorform.colorControl1.Location.X, colorform.label1.Location.Y + colorform.label1.Height + 5);
			colorform.lbteLineParent.Location = new Point(colorform.lbteLineParent.Location.X, colorform.colorControl1.Location.Y + colorform.colorControl1.Height + 5);
			colorform.teLineParent.Location = new Point(colorform.teLineParent.Location.X, colorform.lbteLineParent.Location.Y + colorform.lbteLineParent.Height + 5);
			// IsImageMode 1 and 2 resize direct children that are TrackEditBarEx or
			// ComboBoxExLineX to 200x28 and enlarge the color boxes and popup width. Mode 1 uses
			// 39 pixel boxes and width 362, mode 2 uses 63 pixel boxes and width 410; any other
			// value keeps the designer sizes.
			if (IsImageMode == 1)
			{
				foreach (Control c in colorform.Controls)
				{
					if (c is TrackEditBarEx || c is ComboBoxExLineX)
					{
						c.Width = 200;
						c.Height = 28;
					}
				}
				colorform.colorControl1.SingleBoxSize = new Size(39, 39);
				colorform.Width = 362;

			}
			else if (IsImageMode == 2)
			{
				foreach (Control c in colorform.Controls)
				{
					if (c is TrackEditBarEx || c is ComboBoxExLineX)
					{
						c.Width = 200;
						c.Height = 28;
					}
				}
				colorform.colorControl1.SingleBoxSize = new Size(63, 63);
				colorform.Width = 410;
			}

			//调整属性窗体
			int RefValue = 5;
			// The stack is laid out again because colorControl1's height may differ once
			// SingleBoxSize has been set, which would leave the positions from above stale.
			colorform.lbteLineParent.Location = new Point(colorform.lbteLineParent.Location.X, colorform.colorControl1.Location.Y + colorform.colorControl1.Height + RefValue);
			colorform.teLineParent.Location = new Point(colorform.teLineParent.Location.X, colorform.lbteLineParent.Location.Y + colorform.lbteLineParent.Height + RefValue);
			// The height reaches the slider's bottom edge plus the title bar and one gap. For a
			// slider at Y 150 with height 28 and a 30 pixel title bar: 150 + 28 + 30 + 5 = 213.
			colorform.Height = colorform.teLineParent.Location.Y + colorform.teLineParent.Height + colorform.TitleBarHeight + RefValue;


		}

		/// <summary>
		/// 文档模式的窗体关闭的时候更改状态
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DocColorForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs on every close of the popup, including the Close in ColorForm_Deactivate and at
			// the end of the doc color handler. It is skipped when fulltoolform is null.
			if (fulltoolform != null)
			{
				fulltoolform.fulldrawTool2.Btcolor.BackColor = colorform.colorControl1.SelectedColor;
			}
		}

		/// <summary>
		/// 展台模式的窗体关闭的时候更改状态
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BoothColorForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Same as the document case: the chosen color is shown on fulltoolform's color button
			// when that form exists.
			if (fulltoolform != null)
			{
				fulltoolform.fulldrawTool2.Btcolor.BackColor = colorform.colorControl1.SelectedColor;
			}
		}

		/// <summary>
		/// 桌面模式的窗体关闭的时候更改状态
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DesktopColorForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Desktop mode shows the color on m_ToolBoxForm's button, not fulltoolform's.
			if (m_ToolBoxForm != null)
			{
				m_ToolBoxForm.fulldrawTool1.Btcolor.BackColor = colorform.colorControl1.SelectedColor;
			}
		}

		/// <summary>
		/// 窗体失去焦点关闭窗体
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void ColorForm_Deactivate(object sender, EventArgs e)
		{
			// Closing here raises FormClosing, which runs the handler that ColorFormInit attached
			// for the current mode. A null or disposed popup is left alone.
			if (colorform != null)
			{
				if (!colorform.IsDisposed)
				{
					colorform.Close();
				}
			}
		}

		/// <summary>
		/// 文档模式切换画笔透明度
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoccolorformteLineParent_TrackValueChaned(object sender, EventArgs e)
		{
			// When the current argument is argSetBackColor, the pair is reordered so argSetAlpha
			// goes first and argSetBackColor second. Otherwise the current argument is sent first
			// with argSetAlpha as the second value.
			EDrawArgument DrawArgument = KodarwParam;
			EDrawArgument SecondArgument = EDrawArgument.argSetAlpha;
			if (KodarwParam == EDrawArgument.argSetBackColor)
			{
				DrawArgument = EDrawArgument.argSetAlpha;
				SecondArgument = EDrawArgument.argSetBackColor;
			}
			// The same test as in ColorFormInit decides the target. In the full-screen case every
			// window in wnds.KoWindows gets the alpha; otherwise only MultipleScreen does.
			if (!(!IsFullScreen && !IsMJWifiSystemDocEdit) || ((!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible) && wnds.ScreenNumber == 1))
			{
				frame.DocFullScreenAlphaValue = colorform.teLineParent.Value;
				// The slider percentage is inverted into a 0–255 alpha: 0 gives 255, 100 gives 0,
				// and 40 gives (1.0 - 0.4) * 255 = 153. The (int) casts below truncate the
				// fractional result.
				frame.DocFullScreenAlphaValue = (1.0 - frame.DocFullScreenAlphaValue / 100) * 255;

				foreach (AxKoDraw ax in wnds.KoWindows)
				{
					// After the primary argument pair, the same alpha is sent under five fixed
					// parameter codes, each with 2 as the second value.
					ax.KoSetParam((int)DrawArgument, (int)SecondArgument, (int)frame.DocFullScreenAlphaValue);
					ax.KoSetParam(0x19, 2, (int)frame.DocFullScreenAlphaValue);
					ax.KoSetParam(0x18, 2, (int)frame.DocFullScreenAlphaValue);
					ax.KoSetParam(0x1b, 2, (int)frame.DocFullScreenAlphaValue);
					ax.KoSetParam(0x1a, 2, (int)frame.DocFullScreenAlphaValue);
					ax.KoSetParam(0x1c, 2, (int)frame.DocFullScreenAlphaValue);
				}
				// The converted value is only used by the calls above. Storing the slider
				// percentage back is what lets ColorFormInit reload the slider from this field.
				frame.DocFullScreenAlphaValue = colorform.teLineParent.Value;
			}
			else
			{
				frame.DocAlphaValue = colorform.teLineParent.Value;
				frame.DocAlphaValue = (1.0 - frame.DocAlphaValue / 100) * 255;

				MultipleScreen.KoSetParam((int)DrawArgument, (int)SecondArgument, (int)frame.DocAlphaValue);
				// Only the MultipleScreen path resets the mouse state to msNormal, between the
				// primary call and the fixed codes.
				MultipleScreen.KoSetMouseState((int)EMouseState.msNormal);
				MultipleScreen.KoSetParam(0x19, 2, (int)frame.DocAlphaValue);
				MultipleScreen.KoSetParam(0x18, 2, (int)frame.DocAlphaValue);
				MultipleScreen.KoSetParam(0x1b, 2, (int)frame.DocAlphaValue);
				MultipleScreen.KoSetParam(0x1a, 2, (int)frame.DocAlphaValue);
				MultipleScreen.KoSetParam(0x1c, 2, (int)frame.DocAlphaValue);

				frame.DocAlphaValue = colorform.teLineParent.Value;
			}
		}

		/// <summary>
		/// 展台模式切换画笔透明度
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BoothcolorformteLineParent_TrackValueChaned(object sender, EventArgs e)
		{
			// With no selected camera, nothing is converted or applied.
			if (frame.SelectedCam == null) return;
			EDrawArgument DrawArgument = KodarwParam;
			EDrawArgument SecondArgument = EDrawArgument.argSetAlpha;
			if (KodarwParam == EDrawArgument.argSetBackColor)
			{
				DrawArgument = EDrawArgument.argSetAlpha;
				SecondArgument = EDrawArgument.argSetBackColor;
			}
			if (IsVideoFullScreen)
			{
			}
			else
			{
				// With the video not full screen, the value is converted as in the document
				// handler (25 gives 0.75 * 255 = 191 after truncation), sent to VideoDraw, and the
				// percentage is stored back.
				frame.BoothAlphaValue = colorform.teLineParent.Value;
				frame.BoothAlphaValue = (1.0 - frame.BoothAlphaValue / 100) * 255;

				VideoDraw.KoSetParam((int)DrawArgument, (int)SecondArgument, (int)frame.BoothAlphaValue);
				VideoDraw.KoSetParam(0x19, 2, (int)frame.BoothAlphaValue);
				VideoDraw.KoSetParam(0x18, 2, (int)frame.BoothAlphaValue);
				VideoDraw.KoSetParam(0x1b, 2, (int)frame.BoothAlphaValue);
				VideoDraw.KoSetParam(0x1a, 2, (int)frame.BoothAlphaValue);
				VideoDraw.KoSetParam(0x1c, 2, (int)frame.BoothAlphaValue);
				frame.BoothAlphaValue = colorform.teLineParent.Value;
			}
		}

		/// <summary>
		/// 桌面模式切换画笔透明度
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DesktopcolorformteLineParent_TrackValueChaned(object sender, EventArgs e)
		{
			// Desktop mode sends the same argument pair and fixed codes to MultipleScreen without
			// any full-screen test.
			EDrawArgument DrawArgument = KodarwParam;
			EDrawArgument SecondArgument = EDrawArgument.argSetAlpha;
			if (KodarwParam == EDrawArgument.argSetBackColor)
			{
				DrawArgument = EDrawArgument.argSetAlpha;
				SecondArgument = EDrawArgument.argSetBackColor;
			}
			// The percentage is converted to a 0–255 alpha for the calls below, then restored into
			// the field at the end.
			frame.fullscreenAlphaValue = colorform.teLineParent.Value;
			frame.fullscreenAlphaValue = (1.0 - frame.fullscreenAlphaValue / 100) * 255;

			MultipleScreen.KoSetParam((int)DrawArgument, (int)SecondArgument, (int)frame.fullscreenAlphaValue);
			MultipleScreen.KoSetParam(0x19, 2, (int)frame.fullscreenAlphaValue);
			MultipleScreen.KoSetParam(0x19, 2, (int)frame.fullscreenAlphaValue);
			MultipleScreen.KoSetParam(0x18, 2, (int)frame.fullscreenAlphaValue);
			MultipleScreen.KoSetParam(0x1b, 2, (int)frame.fullscreenAlphaValue);
			MultipleScreen.KoSetParam(0x1a, 2, (int)frame.fullscreenAlphaValue);
			MultipleScreen.KoSetParam(0x1c, 2, (int)frame.fullscreenAlphaValue);
			frame.fullscreenAlphaValue = colorform.teLineParent.Value;
		}

		/// <summary>
		/// 文档模式切换颜色
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoccolorformcolorControl1_SelectedColorIndexChanged(object sender, EventArgs e)
		{
			// Color uses argSetForeColor in the slot where the alpha handlers use argSetAlpha,
			// with the same reordering when the current argument is argSetBackColor.
			EDrawArgument DrawArgument = KodarwParam;
			EDrawArgument SecondArgument = EDrawArgument.argSetForeColor;
			if (KodarwParam == EDrawArgument.argSetBackColor)
			{
				DrawArgument = EDrawArgument.argSetForeColor;
				SecondArgument = EDrawArgument.argSetBackColor;
			}
			// This is the same full-screen test as ColorFormInit, so the color is stored in
			// DocFullScreenColorValue here and in DocColorValue in the other branch.
			if (!(!IsFullScreen && !IsMJWifiSystemDocEdit) || ((!wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible) && wnds.ScreenNumber == 1))
			{
				//投影模式或者非可见窗体为空的时候设置全屏的颜色
				if ((Application.ProductName == "MJ WiFi System")
					|| (Application.ProductName == "KoPa WiFi EDU")
					|| (Application.ProductName == "Symerix WiFi EDU")
					|| (Application.ProductName == "Micro WiFi EDU")
					|| (Application.ProductName == "Micro WiFi Lab")
					|| (Application.ProductName == "KoPa WiFi Lab")
					|| (Application.ProductName == "实视")
					|| (Application.ProductName == "Micro WIFI EDU LOGY") || (Application.ProductName == "KoPa WiFi EDU-S")
					 || (Application.ProductName == "KoPa Capture")
					 || (Application.ProductName == "Micro Capture") || (Application.ProductName == "KoPa Capture Pro") || (Application.ProductName == "TalmeTo 3") || (Application.ProductName == "Selvora Vision")
					 || (Application.ProductName == "Brilerex Image") || (Application.ProductName == "Symerix Pro_64bit") || (Application.ProductName == "Symerix Pro") || (Application.ProductName == "BELBEBEX Capture")
					  || (Application.ProductName == "Prime Cam Pro") || (Application.ProductName == "AlraRen Capture Pro") || (Application.ProductName == "Torvitra Capture Pro") || (Application.ProductName == "Elrovik Image analysis system10.0")
					   || (Application.ProductName == "Elrovik Microanalysis software V2.0")
					   || (Application.ProductName == "Elrovik 3D scanning software V2.0")
					   || (Application.ProductName == "JALRATIX Pro")
					   || (Application.ProductName == "PelneMex Capture Pro")
					   || (Application.ProductName == "Kiwi pro")
					   || (Application.ProductName == "Micro Capture Pro"))
				{
					frame.DocFullScreenColorValue[0] = colorform.colorControl1.SelectedColor;
					foreach (AxKoDraw ax in wnds.KoWindows)
					{
						ax.KoSetParam((int)DrawArgument, (int)SecondArgument, (int)GetCustomColor(colorform.colorControl1.SelectedColor));
						ax.KoSetParam(0x36, 0x36, (int)GetCustomColor(colorform.colorControl1.SelectedColor));
					}
					// DocGetCustomColor and GetCustomColor are separate conversions. The fixed
					// codes in the loops below take the DocGetCustomColor result, while the
					// argument pair and the per-tool step use GetCustomColor.
					int iTexutColor = (int)DocGetCustomColor(colorform.colorControl1.SelectedColor);
					foreach (AxKoDraw ax in wnds.KoWindows)
					{
						ax.KoSetParam(0x26, 0, 1);
						ax.KoSetParam(0, 0, iTexutColor);
					}
					foreach (AxKoDraw ax in wnds.KoWindows)
					{
						ax.KoSetParam(0x19, 1, iTexutColor);
						ax.KoSetParam(0x18, 1, iTexutColor);
						ax.KoSetParam(0x1b, 1, iTexutColor);
						ax.KoSetParam(0x1a, 1, iTexutColor);
						ax.KoSetParam(0x1c, 1, iTexutColor);
					}
					foreach (AxKoDraw ax in wnds.KoWindows)
					{
						ax.KoSetParam(1, 0, iTexutColor);
						ax.KoSetParam(0, 0, iTexutColor);
						ax.KoSetParam(0x34, 0, iTexutColor);
						ax.KoSetParam(0x30, 0, iTexutColor);
						ax.KoSetParam(0x19, 1, iTexutColor);
						ax.KoSetParam(0x19, 1, iTexutColor);
						ax.KoSetParam(0x4a, 4, iTexutColor);
						ax.KoSetParam(0x4a, 0x5d, iTexutColor);
						ax.KoSetParam(0x4a, 7, iTexutColor);
						ax.KoSetParam(0x4a, 0x21, iTexutColor);
						ax.KoSetParam(0x4a, 0x1a, iTexutColor);
						ax.KoSetParam(0x4a, 0x18, iTexutColor);
						ax.KoSetParam(0x36, 0x36, iTexutColor);
					}
				}
				// For every product name, each window then gets the color only under the code
				// matching its own active tool. That tool is read per window through
				// KoGetFunctionMode and KoGetEntityType; a window not in fmLabel mode, or with an
				// entity not listed, gets nothing here.
				frame.DocFullScreenColorValue[0] = colorform.colorControl1.SelectedColor;
				int FullScreenCustomColor = (int)GetCustomColor(colorform.colorControl1.SelectedColor);
				foreach (AxKoDraw window in wnds.KoWindows)
				{
					EFunctionMode WindowFunctionMode = (EFunctionMode)window.KoGetFunctionMode();
					EEntityType WindowEntityMode = (EEntityType)window.KoGetEntityType();
					if ((WindowFunctionMode == EFunctionMode.fmLabel) && (WindowEntityMode == EEntityType.etPencil))
					{
						window.KoSetParam(0x19, 1, FullScreenCustomColor);
					}
					else if ((WindowFunctionMode == EFunctionMode.fmLabel) && (WindowEntityMode == EEntityType.etLine))
					{
						window.KoSetParam(0x4a, 4, FullScreenCustomColor);
					}
					else if ((WindowFunctionMode == EFunctionMode.fmLabel) && (WindowEntityMode == EEntityType.etHighlighter))
					{
						window.KoSetParam(0x4a, 0x5d, FullScreenCustomColor);
					}
					else if ((WindowFunctionMode == EFunctionMode.fmLabel) && (WindowEntityMode == EEntityType.etRectangle))
					{
						window.KoSetParam(0x4a, 7, FullScreenCustomColor);
					}
					else if ((WindowFunctionMode == EFunctionMode.fmLabel) && (WindowEntityMode == EEntityType.etConcentriCircles))
					{
						window.KoSetParam(0x4a, 0x21, FullScreenCustomColor);
					}
					else if ((WindowFunctionMode == EFunctionMode.fmLabel) && (WindowEntityMode == EEntityType.etEllipse))
					{
						window.KoSetParam(0x4a, 0x1a, FullScreenCustomColor);
					}
					else if ((WindowFunctionMode == EFunctionMode.fmLabel) && (WindowEntityMode == EEntityType.etIsosceles_tri))
					{
						window.KoSetParam(0x4a, 0x18, FullScreenCustomColor);
					}
					else if ((WindowFunctionMode == EFunctionMode.fmLabel) && (WindowEntityMode == EEntityType.etText))
					{
						window.KoSetParam(0x36, 0x36, FullScreenCustomColor);
					}
				}
			}
			else
			{
				// Without full screen, the same product-name test applies the same broad series,
				// but to MultipleScreen alone and with a reset to msNormal partway through.
				if ((Application.ProductName == "MJ WiFi System")
					|| (Application.ProductName == "KoPa WiFi EDU")
					|| (Application.ProductName == "Symerix WiFi EDU")
					|| (Application.ProductName == "Micro WiFi EDU")
					 || (Application.ProductName == "KoPa WiFi EDU-S")
					|| (Application.ProductName == "Micro WiFi Lab")
					|| (Application.ProductName == "KoPa WiFi Lab")
					|| (Application.ProductName == "实视")
					|| (Application.ProductName == "Micro WIFI EDU LOGY")
					 || (Application.ProductName == "KoPa Capture")
					  || (Application.ProductName == "Micro Capture") || (Application.ProductName == "KoPa Capture Pro") || (Application.ProductName == "TalmeTo 3") || (Application.ProductName == "Selvora Vision")
					  || (Application.ProductName == "Brilerex Image") || (Application.ProductName == "Symerix Pro_64bit") || (Application.ProductName == "Symerix Pro") || (Application.ProductName == "BELBEBEX Capture")
					  || (Application.ProductName == "Prime Cam Pro") || (Application.ProductName == "AlraRen Capture Pro") || (Application.ProductName == "Torvitra Capture Pro")
					  || (Application.ProductName == "Elrovik Image analysis system10.0")
					   || (Application.ProductName == "Elrovik Microanalysis software V2.0")
					   || (Application.ProductName == "Elrovik 3D scanning software V2.0")
					   || (Application.ProductName == "JALRATIX Pro")
					  || (Application.ProductName == "PelneMex Capture Pro")
					  || (Application.ProductName == "Kiwi pro")
					    || (Application.ProductName == "Micro Capture Pro"))
				{
					frame.DocColorValue[0] = colorform.colorControl1.SelectedColor;
					MultipleScreen.KoSetParam((int)DrawArgument, (int)SecondArgument, (int)GetCustomColor(colorform.colorControl1.SelectedColor));
					MultipleScreen.KoSetParam(0x36, 0x36, (int)GetCustomColor(colorform.colorControl1.SelectedColor));
					int iTexutColor = (int)DocGetCustomColor(colorform.colorControl1.SelectedColor);
					MultipleScreen.KoSetParam(0x26, 0, 1);
					MultipleScreen.KoSetParam(0, 0, iTexutColor);
					MultipleScreen.KoSetMouseState((int)EMouseState.msNormal);
					MultipleScreen.KoSetParam(0x19, 1, iTexutColor);
					MultipleScreen.KoSetParam(0x18, 1, iTexutColor);
					MultipleScreen.KoSetParam(0x1b, 1, iTexutColor);
					MultipleScreen.KoSetParam(0x1a, 1, iTexutColor);
					MultipleScreen.KoSetParam(0x1c, 1, iTexutColor);
					MultipleScreen.KoSetParam(1, 0, iTexutColor);
					MultipleScreen.KoSetParam(0, 0, iTexutColor);
					MultipleScreen.KoSetParam(0x34, 0, iTexutColor);
					MultipleScreen.KoSetParam(0x30, 0, iTexutColor);
					MultipleScreen.KoSetParam(0x19, 1, iTexutColor);
					MultipleScreen.KoSetParam(0x19, 1, iTexutColor);
					MultipleScreen.KoSetParam(0x4a, 4, iTexutColor);
					MultipleScreen.KoSetParam(0x4a, 0x5d, iTexutColor);
					MultipleScreen.KoSetParam(0x4a, 7, iTexutColor);
					MultipleScreen.KoSetParam(0x4a, 0x21, iTexutColor);
					MultipleScreen.KoSetParam(0x4a, 0x1a, iTexutColor);
					MultipleScreen.KoSetParam(0x4a, 0x18, iTexutColor);
					MultipleScreen.KoSetParam(0x36, 0x36, iTexutColor);
				}
				// Unlike the full-screen branch, the function mode and entity type are read once
				// from MultipleScreen, and one matching code is sent to it.
				frame.DocColorValue[0] = colorform.colorControl1.SelectedColor;
				int CustomColor = (int)GetCustomColor(colorform.colorControl1.SelectedColor);
				EFunctionMode CurrentFunctionMode = (EFunctionMode)MultipleScreen.KoGetFunctionMode();
				EEntityType CurrentEntityMode = (EEntityType)MultipleScreen.KoGetEntityType();
				if ((CurrentFunctionMode == EFunctionMode.fmLabel) && (CurrentEntityMode == EEntityType.etPencil))
				{
					MultipleScreen.KoSetParam(0x19, 1, CustomColor);
				}
				else if ((CurrentFunctionMode == EFunctionMode.fmLabel) && (CurrentEntityMode == EEntityType.etLine))
				{
					MultipleScreen.KoSetParam(0x4a, 4, CustomColor);
				}
				else if ((CurrentFunctionMode == EFunctionMode.fmLabel) && (CurrentEntityMode == EEntityType.etHighlighter))
				{
					MultipleScreen.KoSetParam(0x4a, 0x5d, CustomColor);
				}
				else if ((CurrentFunctionMode == EFunctionMode.fmLabel) && (CurrentEntityMode == EEntityType.etRectangle))
				{
					MultipleScreen.KoSetParam(0x4a, 7, CustomColor);
				}
				else if ((CurrentFunctionMode == EFunctionMode.fmLabel) && (CurrentEntityMode == EEntityType.etConcentriCircles))
				{
					MultipleScreen.KoSetParam(0x4a, 0x21, CustomColor);
				}
				else if ((CurrentFunctionMode == EFunctionMode.fmLabel) && (CurrentEntityMode == EEntityType.etEllipse))
				{
					MultipleScreen.KoSetParam(0x4a, 0x1a, CustomColor);
				}
				else if ((CurrentFunctionMode == EFunctionMode.fmLabel) && (CurrentEntityMode == EEntityType.etIsosceles_tri))
				{
					MultipleScreen.KoSetParam(0x4a, 0x18, CustomColor);
				}
				else if ((CurrentFunctionMode == EFunctionMode.fmLabel) && (CurrentEntityMode == EEntityType.etText))
				{
					MultipleScreen.KoSetParam(0x36, 0x36, CustomColor);
				}
			}
			// Picking a document color closes the popup, which runs DocColorForm_FormClosing to
			// copy the color onto the toolbar button. The alpha handlers do not close it.
			if (colorform != null)
			{
				if (!colorform.IsDisposed)
				{
					colorform.Close();
				}
			}
		}
	}
}
