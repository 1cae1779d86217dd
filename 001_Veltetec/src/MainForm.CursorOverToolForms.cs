/*
 * Part of the main window that tests whether the cursor is over one of its floating tool windows,
 * sets camera display flags, and switches a frame into document-page mode. CheckWeishiDiaoDinForm
 * walks a fixed list of child forms and menu strips and returns true on the first one whose
 * on-screen rectangle holds the mouse. SetmIPcamAPcScreenNO first closes the auto-focus window,
 * then updates the display-visibility flag on either the teacher camera or the network cameras for
 * one screen number. OnRunDocPage forces a single-screen layout, rebuilds the document UI, syncs
 * the split selector without firing its handler, and recreates the full-screen toolbar.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Media;
using Microsoft.Win32;
using System.Security;
using System.Net.Sockets;
using Veltetec.oComponent;
using Veltetec.oTool;
using KoDrawLib;
using ThoughtWorks.QRCode.Codec;
using System.Reflection.Emit;
using OpenCvSharp;
using static Veltetec.MainForm;
using OpenCvSharp.Extensions;
using Newtonsoft.Json;

using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing;
using System.Drawing.Drawing2D;

using Veltetec;
using Veltetec.oTool;
using SmartRelayDemo;
using System.Web;

namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
	{
		/// <summary>
		/// Returns true when the mouse is over any tracked window. It also returns true when no
		/// window is hit but MsgFromIni2_Display is -1. Every window check is skipped while
		/// IsVideoFullScreen or IsFullScreen is set. The windows are tested in the order written,
		/// and the first hit ends the search.
		/// </summary>
		private bool CheckWeishiDiaoDinForm()
		{
			bool result = false;
			try
			{
				// The first four windows (Str_StudentAskform, cf, etTagform, CameraSetform) are
				// not checked for Visible. A hidden but undisposed one still counts as a hit if
				// the cursor falls inside its last bounds.
				if (Str_StudentAskform != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (Str_StudentAskform.IsDisposed == false)
					{
						// The point starts at (0,0), so ClientToScreen gives the screen position
						// of the client-area top-left corner. The rectangle is then sized with the
						// form's outer Width and Height. Example: an origin at (300,200) and a
						// 400x250 form cover x 300 to 699 and y 200 to 449. Rectangle.Contains
						// excludes the right and bottom edges, so (700,449) is a miss.
						POINTAPI apt = new POINTAPI();
						ClientToScreen(Str_StudentAskform.Handle, ref apt);
						Rectangle rc = new Rectangle(0, 0, 0, 0);
						rc.X = apt.x; rc.Y = apt.y;
						rc.Width = Str_StudentAskform.Width;
						rc.Height = Str_StudentAskform.Height;
						if (rc.Contains(Control.MousePosition))
						{
							result = true;
							return result;
						}
					}
				}
				// Same origin-plus-size test as above, applied to cf. A match returns immediately,
				// so later windows are not examined.
				if (cf != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (cf.IsDisposed == false)
					{
						POINTAPI apt = new POINTAPI();
						ClientToScreen(cf.Handle, ref apt);
						Rectangle rc = new Rectangle(0, 0, 0, 0);
						rc.X = apt.x; rc.Y = apt.y;
						rc.Width = cf.Width;
						rc.Height = cf.Height;
						if (rc.Contains(Control.MousePosition))
						{
							result = true;
							return result;
						}
					}
				}
				if (etTagform != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (etTagform.IsDisposed == false)
					{
						POINTAPI apt = new POINTAPI();
						ClientToScreen(etTagform.Handle, ref apt);
						Rectangle rc = new Rectangle(0, 0, 0, 0);
						rc.X = apt.x; rc.Y = apt.y;
						rc.Width = etTagform.Width;
						rc.Height = etTagform.Height;
						if (rc.Contains(Control.MousePosition))
						{
							result = true;
							return result;
						}
					}
				}
				if (CameraSetform != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (CameraSetform.IsDisposed == false)
					{
						POINTAPI apt = new POINTAPI();
						ClientToScreen(CameraSetform.Handle, ref apt);
						Rectangle rc = new Rectangle(0, 0, 0, 0);
						rc.X = apt.x; rc.Y = apt.y;
						rc.Width = CameraSetform.Width;
						rc.Height = CameraSetform.Height;
						if (rc.Contains(Control.MousePosition))
						{
							result = true;
							return result;
						}
					}
				}
				// From this window onward, each check also requires Visible. A closed-by-hiding
				// tool window therefore never captures the cursor.
				if (VideoParmform != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (VideoParmform.IsDisposed == false)
					{
						if (VideoParmform.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(VideoParmform.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = VideoParmform.Width;
							rc.Height = VideoParmform.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (DarwToolSetform != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (DarwToolSetform.IsDisposed == false)
					{
						if (DarwToolSetform.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(DarwToolSetform.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = DarwToolSetform.Width;
							rc.Height = DarwToolSetform.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (AdtSettingform != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (AdtSettingform.IsDisposed == false)
					{
						if (AdtSettingform.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(AdtSettingform.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = AdtSettingform.Width;
							rc.Height = AdtSettingform.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (MultiChannelform != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (MultiChannelform.IsDisposed == false)
					{
						if (MultiChannelform.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(MultiChannelform.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = MultiChannelform.Width;
							rc.Height = MultiChannelform.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (floatResultForm != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (floatResultForm.IsDisposed == false)
					{
						if (floatResultForm.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(floatResultForm.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = floatResultForm.Width;
							rc.Height = floatResultForm.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (UpDataFwform != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (UpDataFwform.IsDisposed == false)
					{
						if (UpDataFwform.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(UpDataFwform.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = UpDataFwform.Width;
							rc.Height = UpDataFwform.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				// Menu strips are tested through their window handle in the same way as the forms.
				if (selectCameraListMenuStrip != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (selectCameraListMenuStrip.IsDisposed == false)
					{
						if (selectCameraListMenuStrip.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(selectCameraListMenuStrip.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = selectCameraListMenuStrip.Width;
							rc.Height = selectCameraListMenuStrip.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (mn9split != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (mn9split.IsDisposed == false)
					{
						if (mn9split.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(mn9split.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = mn9split.Width;
							rc.Height = mn9split.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (mn1ScreenRight != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (mn1ScreenRight.IsDisposed == false)
					{
						if (mn1ScreenRight.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(mn1ScreenRight.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = mn1ScreenRight.Width;
							rc.Height = mn1ScreenRight.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (AutoFocusForm != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (AutoFocusForm.IsDisposed == false)
					{
						if (AutoFocusForm.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(AutoFocusForm.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = AutoFocusForm.Width;
							rc.Height = AutoFocusForm.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (SetMotorPosForm != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (SetMotorPosForm.IsDisposed == false)
					{
						if (SetMotorPosForm.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(SetMotorPosForm.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = SetMotorPosForm.Width;
							rc.Height = SetMotorPosForm.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (LightingForm != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (LightingForm.IsDisposed == false)
					{
						if (LightingForm.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(LightingForm.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = LightingForm.Width;
							rc.Height = LightingForm.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				if (csf != null && IsVideoFullScreen == false && IsFullScreen == false)
				{
					if (csf.IsDisposed == false)
					{
						if (csf.Visible)
						{
							POINTAPI apt = new POINTAPI();
							ClientToScreen(csf.Handle, ref apt);
							Rectangle rc = new Rectangle(0, 0, 0, 0);
							rc.X = apt.x; rc.Y = apt.y;
							rc.Width = csf.Width;
							rc.Height = csf.Height;
							if (rc.Contains(Control.MousePosition))
							{
								result = true;
								return result;
							}
						}
					}
				}
				// This is reached only when no tracked window contains the cursor. A value of -1
				// here still makes the method report true.
				if (MsgFromIni2_Display == -1)
					return result = true;
				return result;
			}
			catch (Exception)
			{
				// Every path that sets result to true has already returned before this point. So
				// any exception during the checks yields false.
				return result;
			}
		}


		/// <summary>
		/// Closes a visible auto-focus window before changing any flags. The teacher-camera branch
		/// ignores ScreenNo and IsVisble entirely.
		/// </summary>
		private void SetmIPcamAPcScreenNO(int ScreenNo, bool IsVisble)
		{
			if (AutoFocusForm != null && !AutoFocusForm.IsDisposed && AutoFocusForm.Visible)
				AutoFocusForm.Close();
			if (btTeacherCamera.Selected)
			{

				// Indexes PlayerRelays with the selected window index. The teacher camera's flag
				// is cleared only when that player is currently playing. It is only ever set to
				// false here, never back to true.
				if (PlayerRelays[wnds.SelectedWindowIndex] != null)
				{
					if (PlayerRelays[wnds.SelectedWindowIndex].IsPlaying())
					{
						// The IPs are compared as strings against the first teacher camera entry
						// only.
						if (PlayerRelays[wnds.SelectedWindowIndex].IP.ToString() == mTeacherIPCam[0].szIp.ToString())
						{
							mTeacherIPCam[0].mVisbleDisplay = false;
						}
					}

				}
			}
			else
			{
				
				// Every network camera whose ScreenNo matches gets the new flag, so duplicates are
				// all updated. When nothing matches, no flag changes.
				for (int i = 0; i < mIPCamApc.Count; i++)
				{
					if (ScreenNo == mIPCamApc[i].ScreenNo)
					{
						mIPCamApc[i].mVisbleDisplay = IsVisble;
					}
				}
			}
		}

		private void ssskkkkkkk()
		{

		}
		private void OnSplitScreenDoc()
		{

		}

		/// <summary>
		/// Switches the given frame into document-to-video mode and reconfigures the shared window
		/// grid and toolbars around it.
		/// </summary>
		private void OnRunDocPage(FrameClass frame)
		{
			frame.IsDocToVideo = true;
			// The split is rebuilt only when the frame is not already single-screen. This avoids a
			// redundant OnSetCamSplitMode call.
			if (frame.CamMode != SplitMode.OneScreen)
			{
				frame.CamMode = SplitMode.OneScreen;
				OnSetCamSplitMode(frame);
			}
			// This reads StartMode from the form's frame field, not from the parameter. The
			// splitter moves to 120 for every mode except Booth.
			if (this.frame.StartMode != StartMode.Booth)
			{
				spEx1.SplitterDistance = 120;
			}

			InitDocPageUI(frame);
			// The IsDisposed guards skip forms that have already been torn down. The references
			// themselves are left in place.
			if (cf != null)
			{
				if (cf.IsDisposed == false)
					cf.Close();
			}
			if (showform != null)
			{
				if (showform.IsDisposed == false)
					showform.Close();
			}
			// This assignment runs while SplitDocScreen_SelectedIndexChanged is still subscribed.
			// That differs from the assignments in the switch below.
			this.DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 0;

			// Every index in VisibleWindowIndex is made visible before BindWindow is turned on.
			foreach (int index in wnds.VisibleWindowIndex)
			{
				this.wnds.KoWindows[index].Visible = true;
			}
			wnds.BindWindow = true;
			// Maps the window count to the selector position: 1 goes to index 0, 2 to index 1, and
			// 4 to index 2. Any other count leaves the index at 0 from the earlier assignment. The
			// handler is detached around each assignment so the sync does not re-run the split
			// logic.
			switch (wnds.ScreenNumber)
			{
				case 1:
					DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged -= SplitDocScreen_SelectedIndexChanged;
					DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 0;
					DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged += SplitDocScreen_SelectedIndexChanged;
					// The previous and next picture buttons are shown only for the single-screen
					// layout.
					btPrePictrue.Visible = btNextPicture.Visible = true;
					break;
				case 2:
					DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged -= SplitDocScreen_SelectedIndexChanged;
					DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 1;
					DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged += SplitDocScreen_SelectedIndexChanged;
					btPrePictrue.Visible = btNextPicture.Visible = false;
					break;
				case 4:
					DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged -= SplitDocScreen_SelectedIndexChanged;
					DoctheLowerToolbar.SplitDocScreen.SelectedIndex = 2;
					DoctheLowerToolbar.SplitDocScreen.SelectedIndexChanged += SplitDocScreen_SelectedIndexChanged;
					btPrePictrue.Visible = btNextPicture.Visible = false;
					break;
				default:
					break;
			}

			// Runs after the window and selector state is settled, so it sees the final layout.
			DocEventProc(frame);
			// Any existing full tool form is closed and replaced. FullToolFormInit is called
			// between construction and Show, so its setup applies to the new instance before the
			// form is displayed.
			if (fulltoolform != null) if (fulltoolform.IsDisposed == false) fulltoolform.Close();
			fulltoolform = new FullToolForm();
			FullToolFormInit();
			fulltoolform.Show();
		}
	}
}
