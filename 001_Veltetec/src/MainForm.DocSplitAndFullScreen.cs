/*
 * Switches the document view between window grids, applies zoom modes, and opens full-screen
 * views. The layout handlers call FindControlSeting, set wnds.ScreenNumber, zoom and center each
 * visible KoWindow, and end with IPcammVisbleDisplay, which re-shows the video players whose
 * assigned camera screen number matches. The zoom handlers branch on whether the selected window's
 * video player is visible. A visible player gets a camera zoom mode and a new preview region;
 * otherwise the KoWindow canvas is zoomed and centered. Full screen either opens a
 * FullScreenFormNew for video or hides this form and makes the selected KoWindow full screen, and
 * it rewires the right-click menu handlers each time.
 */
namespace Veltetec {
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Collections.Generic;
	using System.Management;
	using System.Media;
	using System.Security.Policy;
	using System.Net.Sockets;
	using System.Timers;


	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm {
		/// <summary> 屏幕2、4显示选择摄像头 </summary>	
		private void IPcammVisbleDisplay() {
			// Players are only ever made visible here. A player that matches no condition keeps
			// whatever visibility it already had.
			foreach (int i in wnds.VisibleWindowIndex) {
				if (mTeacherStatus == TeacherStatus.Cammera) {
					if (selectedCam != null) {
						// The selected local camera is shown when its parent window handle is this
						// player's own handle.
						if (((Control)wnds.VideoSourPlayerlist[i]).Handle == selectedCam.HwndParent) {
							((Control)wnds.VideoSourPlayerlist[i]).Visible = true;
						}
					}
					if (btTeacherCamera.Selected) {
						for (int j = 0; j < mTeacherIPCam.Count; j++) {
							// Screen numbers are 1-based, so window i = 0 matches ScreenNo 1.
							// Teacher cameras are compared without the tab offset that the other
							// lists use.
							int index = i + 1;
							if (index == mTeacherIPCam[j].ScreenNo && mTeacherIPCam[j].mVisbleDisplay) {
								((Control)wnds.VideoSourPlayerlist[i]).Visible = true;
							}
						}
					} else {
						for (int k = 0; k < mIPCamApc.Count; k++) {
							int index = i + 1;
							// Adds the tab page offset. With MaxScreenCount 4, tab 1 and window i
							// = 2, index becomes 1 * 4 + 3 = 7.
							index = tabVideoScreen.SelectedIndex * MaxScreenCount + index;
							if (index == mIPCamApc[k].ScreenNo && mIPCamApc[k].mVisbleDisplay) {
								((Control)wnds.VideoSourPlayerlist[i]).Visible = true;
							}
						}
					}
				} else if (mTeacherStatus == TeacherStatus.Moniting) {
					for (int j = 0; j < PhoneList.Count; j++) {
						var index = i + 1;
						index = tabVideoScreen.SelectedIndex * MaxScreenCount + index;
						// Null phone entries are skipped, so an empty slot in PhoneList never
						// shows a player.
						if (PhoneList[j] != null) {
							if (index == PhoneList[j].ScreenNo && PhoneList[j].mVisbleDisplay && j < PhoneList.Count) {
								((Control)wnds.VideoSourPlayerlist[i]).Visible = true;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Lays out MaxScreenCount windows, switches off measuring, video settings and the camera
		/// list, selects the comment drawing tool, and zooms every visible window before re-showing
		/// the matching camera players.
		/// </summary>
		private void Doc35Screen(FrameClass frame) {
			DoctheLowerToolbar.Bt35Screen.Selected = true;
			ssIsSetingInit();
			wnds.ScreenNumber = MaxScreenCount;
			DoctheLowerToolbar.bt35Screen.Enabled = true;
			DoctheLowerToolbar.bt35Screen.Selected = true;
			btMeause_t.Visible = true;
			btMeause_t.Enabled = this.plPage13.Enabled = false;
			btVideoSetting.Enabled = videoParam.Enabled = false;
			btCameraList.Enabled = false;//屏幕为3、5、不可以打开摄像头列表
			// The click handler is invoked directly so that its side effects run; the button is
			// then marked selected.
			btDianPingDraw_Click(btDianPingDraw, null);
			btDianPingDraw.Selected = true;
			foreach (int i in wnds.VisibleWindowIndex) {
				// Windows whose video player is visible get a further KoCanvasZoom(0, 300) after
				// centering. Windows without a visible player stop after centering.
				if (((Control)wnds.VideoSourPlayerlist[i]).Visible) {
					wnds.KoWindows[i].KoCanvasZoom(-1, 300);
					wnds.KoWindows[i].KoCenterCanvas(0);
					wnds.KoWindows[i].KoCanvasZoom(0, 300);
				} else {
					wnds.KoWindows[i].KoCanvasZoom(-1, 300);
					wnds.KoWindows[i].KoCenterCanvas(0);
				}
			}
			MultipleScreen.KoCanvasTransitionZoom(300, -1);
			// In WifiMode "1", the key-check thread is aborted when it exists.
			if (frame.WifiMode == "1") {
				if (KeyCheckoThread != null) {
					KeyCheckoThread.Abort();
				}
			}
			if (mTeacherStatus == TeacherStatus.Cammera) {
				btRighTop_tList.Enabled = false;
			}
			// Runs last, after the grid and the zoom are set, so the players it shows sit in the
			// final layout.
			IPcammVisbleDisplay();
		}
		/// <summary>
		/// Lays out MAX_PULL_ADDR_NUM windows. In group teaching mode it shows each saved Wi-Fi
		/// camera in its window, chooses the preview resolution, and makes sure a window holding a
		/// camera is selected.
		/// </summary>
		private void Doc100Screen(FrameClass frame) {
			DoctheLowerToolbar.Bt35Screen.Selected = true;
			ssIsSetingInit();
			wnds.ScreenNumber = MAX_PULL_ADDR_NUM;
			MultipleScreen.KoCanvasTransitionZoom(300, -1);
			foreach (int i in wnds.VisibleWindowIndex) {
				wnds.KoWindows[i].KoCanvasZoom(-1, 300);
				wnds.KoWindows[i].KoCenterCanvas(0);
			}
			if (DoctheLowerToolbar.BtGroupTeaching.Selected) {
				foreach (int i in wnds.VisibleWindowIndex) {
					if (SaveWificam[i] != null) {
						((Control)wnds.VideoSourPlayerlist[i]).Visible = true;
						// ScreenNumber was just set to MAX_PULL_ADDR_NUM, so the 640×480 branch is
						// taken unless that value is 1.
						if (!(wnds.ScreenNumber == 1)) {
							// The resolution is changed only when it differs, followed by a
							// Delay(300) pause before previewing starts.
							if (SaveWificam[i].PreviewRes != "640×480") {
								SaveWificam[i].PreviewRes = "640×480";
								Delay(300);
							}
							SaveWificam[i].VideoStatus = VideoStatus.Previewing;
						}
						else {
							// In this branch Previewing is set only when the resolution had to
							// change. The 640×480 branch above always sets it.
							if (SaveWificam[i].PreviewRes != "2592×1944") {
								SaveWificam[i].PreviewRes = "2592×1944";
								Delay(300);
								SaveWificam[i].VideoStatus = VideoStatus.Previewing;
							}
						}
						// A further Delay(300) runs before the window mode is set to FitSize, in
						// both branches.
						Delay(300);
						SaveWificam[i].WndMode = ZoomMode.FitSize;
						// The camera in the selected window becomes frame.SelectedCam.
						if (i == wnds.SelectedWindowIndex)
							frame.SelectedCam = SaveWificam[i];
					}
				}
			}
			// Fallback: when the selected window holds no camera, the first visible window that
			// does becomes selected. If there is none, the selection stays unchanged.
			// SelectedWindowIndex must be a valid index into SaveWificam.
			if (SaveWificam[wnds.SelectedWindowIndex]==null) {
			   foreach (int i in wnds.VisibleWindowIndex) {
				   if (SaveWificam[i] != null) {
						frame.SelectedCam = SaveWificam[i];
						wnds.SelectedWindowIndex = i;
						break;
					}
				}
			}
			if (frame.WifiMode == "1") {
				if (KeyCheckoThread != null) {
					KeyCheckoThread.Abort();
				}
			}
			IPcammVisbleDisplay();
		}
		/// <summary>
		/// Only forwards to the full-screen handler, using the toolbar's full-screen button as the
		/// sender.
		/// </summary>
		private void DoctheLowerToolbarbtFitScreenForm_Click(object sender, EventArgs e) {
			DocbtFullsen_Click(DoctheLowerToolbar.BtFullsen, null);
		}

		/// <summary>
		/// Toggles the lock style between LKS_NONE and LKS_ROTATE_ALL. The zoom and rotate controls
		/// are shown only while windows are unlocked.
		/// </summary>
		private void DocbtScreenSyn_Click(object sender, EventArgs e) {
			wnds.Locked_Style = wnds.Locked_Style == KoWindow.LockedStyle.LKS_NONE ? KoWindow.LockedStyle.LKS_ROTATE_ALL : KoWindow.LockedStyle.LKS_NONE;
			var rotate = DoctheLowerToolbar.TeRotate;
			var zoom = DoctheLowerToolbar.Tezoom;
			var rotateVisible = (wnds.Locked_Style == KoWindow.LockedStyle.LKS_NONE) ? 1 : 0;
			bool visible = rotateVisible != 0 ? true : false;
			zoom.Visible = visible;
			rotate.Visible = visible;
		}
		/// <summary>
		/// Runs FindControl on six tool panels; each layout handler calls this first.
		/// </summary>
		void FindControlSeting() {
			FindControl(objectTool);
			FindControl(DocobjectTool);
			FindControl(fpltoptools);
			FindControl(drawtoolPl);
			FindControl(Docmeasure);
			FindControl(UI_1_Top);
		}

		/// <summary>
		/// Index 0 is one window, 1 is two and 2 is four. Every case ends by putting all windows
		/// into function mode 6 after the layout call.
		/// </summary>
		private void SplitDocScreen_SelectedIndexChanged(object sender, System.EventArgs e) {
			FindControlSeting();
			DoctheLowerToolbar.BtScreenSyn.Selected = false;
			switch (DoctheLowerToolbar.SplitDocScreen.SelectedIndex) {
				case 0:
					// Single-window view must not stay locked. Toggling through
					// DocbtScreenSyn_Click returns to LKS_NONE, and zoom and rotate are then
					// shown.
					if (wnds.Locked_Style != KoWindow.LockedStyle.LKS_NONE) {
						DocbtScreenSyn_Click(DoctheLowerToolbar.BtScreenSyn, e);
						var rotate = DoctheLowerToolbar.TeRotate;
						DoctheLowerToolbar.Tezoom.Visible = rotate.Visible = true;
					}
					DoctheLowerToolbar.BtScreenSyn.Visible = false;
					// Next and previous picture buttons are visible only in the single-window
					// view.
					btNextPicture.Visible = btPrePictrue.Visible = true;
					DocOnScreen(frame);
					foreach (var win in wnds.KoWindows) {
						win.KoSetFunctionMode(6);
					}
					break;
				case 1:
					btNextPicture.Visible = btPrePictrue.Visible = false;
					DoctheLowerToolbar.BtScreenSyn.Visible = false;
					DocTwoScreen(frame);
					foreach (var win in wnds.KoWindows) {
						win.KoSetFunctionMode(6);
					}
					break;
				case 2:
					btNextPicture.Visible = btPrePictrue.Visible = false;
					DoctheLowerToolbar.BtScreenSyn.Visible = false;
					DocFourScreen(frame);
					foreach (var win in wnds.KoWindows) {
						win.KoSetFunctionMode(6);
					}
					break;
			}
		}
		/// <summary>
		/// Index 3 of this combo box means full screen. Indexes 0 to 2 are copied to ChangeScreen,
		/// and that handler is then called explicitly.
		/// </summary>
		private void tsComboBox_changeScreen_SelectedIndexChanged(object sender,System.EventArgs e) {
			if (DoctheLowerToolbar.tsComboBox_changeScreen.SelectedIndex == 3) {
				DocbtFullsen_Click(DoctheLowerToolbar.BtFullsen, null);
			} else {
				DoctheLowerToolbar.ChangeScreen.SelectedIndex = DoctheLowerToolbar.tsComboBox_changeScreen.SelectedIndex;
				DocChangeScreen_SelectedIndexChanged(DoctheLowerToolbar.ChangeScreen, null);
			}
		}

		/// <summary>
		/// Index 0 applies Actual, 1 FitWidthScale and 2 FitSize. Canvas windows get the same
		/// KoCanvasZoom arguments the right-click menus use for those modes, applied to every
		/// operation window, not only the selected one.
		/// </summary>
		private void DocChangeScreen_SelectedIndexChanged(object sender, System.EventArgs e) {
			FindControlSeting();
			foreach (var win in wnds.KoWindows) {
				win.KoSetFunctionMode(6);
			}

			switch (DoctheLowerToolbar.ChangeScreen.SelectedIndex) {
				case 0:
					// A visible player with no saved Wi-Fi camera in the selected window leaves
					// everything unchanged.
					if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible) {
						if (SaveWificam[wnds.SelectedWindowIndex] != null) {
							frame.SelectedCam = SaveWificam[wnds.SelectedWindowIndex];
							frame.SelectedCam.WndMode = ZoomMode.Actual;
						}
					} else {
						foreach (int i in wnds.OperationWindowIndex) {
							wnds.KoWindows[i].KoCanvasZoom(100f, -1);
							wnds.KoWindows[i].KoCenterCanvas(0);
							wnds.KoWindows[i].KoSetFunctionMode(6);
						}
					}
					break;
				case 1:
					if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible) {
						if (SaveWificam[wnds.SelectedWindowIndex] != null) {
							frame.SelectedCam = SaveWificam[wnds.SelectedWindowIndex];
							frame.SelectedCam.WndMode = ZoomMode.FitWidthScale;
						}
					} else {
						foreach (int i in wnds.OperationWindowIndex) {
							wnds.KoWindows[i].KoCanvasZoom(-2, 300);
							wnds.KoWindows[i].KoCenterCanvas(0);
							wnds.KoWindows[i].KoSetFunctionMode(6);
						}
					}
					break;
				case 2:
					if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible) {
						if (SaveWificam[wnds.SelectedWindowIndex] != null) {
							frame.SelectedCam = SaveWificam[wnds.SelectedWindowIndex];
							frame.SelectedCam.WndMode = ZoomMode.FitSize;
						}
					} else {
						foreach (int i in wnds.OperationWindowIndex) {
							wnds.KoWindows[i].KoCanvasZoom(-1, 300);
							wnds.KoWindows[i].KoCenterCanvas(0);
							wnds.KoWindows[i].KoSetFunctionMode(6);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Full screen is refused while recording (message 71). In a two- or four-window grid, the
		/// matching flag is set and mn1Screen_Click_void_1215 runs before the rest of this handler.
		/// </summary>
		private void DocbtFullsen_Click(object sender, System.EventArgs e) {
			if (is_recordVideoing_) {
				MsgFromIni2(71);
			} else {
				if (wnds.ScreenNumber == 2) {
					twoScreenOpenFullWin = true;
					mn1Screen_Click_void_1215();
				}
				if (wnds.ScreenNumber == 4) {
					fourScreenOpenFullWin = true;
					mn1Screen_Click_void_1215();
				}

				// While btShow is selected, message 93 is shown and no full-screen view opens; the
				// show and 35 buttons stay selected.
				if (btShow.Selected) {
					MsgFromIni2(93);
					btShow.Selected = true;
					DoctheLowerToolbar.bt35Screen.Selected = true;
				} else {
					FindControlSeting();
					// A visible video player takes the FullScreenFormNew path; otherwise the
					// canvas of the selected KoWindow itself goes full screen.
					if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible) {
						// An existing, undisposed full-screen form ends the call, so only one such
						// form is open at a time.
						if (fullscreenform != null)
							if (!fullscreenform.IsDisposed) return;
						// A selected local camera uses USBCameraFullScreenFormInit; otherwise the
						// hardware-decoded stream players are prepared.
						if (selectedCam != null) {

							fullscreenform = new FullScreenFormNew();
							fullscreenform.FormBorderStyle = FormBorderStyle.None;
							fullscreenform.Show(this);
							USBCameraFullScreenFormInit();
							// Each handler is removed before it is added, so repeated full-screen
							// entries leave exactly one subscription per menu item.
							mnRightFullScreenFitWidthScale.Click -= new EventHandler(DocmnRightFullScreenFitWidthScale_Click);
							mnRightFullScreenFitWidthScale.Click += new EventHandler(DocmnRightFullScreenFitWidthScale_Click);
							mnRightFullScreenActual.Click -= this.DocmnRightFullScreenActual_Click;
							mnRightFullScreenActual.Click += this.DocmnRightFullScreenActual_Click;
							mnRightFullScreenFitSizeScale.Click -= this.DocmnRightFullScreenFitSizeScale_Click;
							mnRightFullScreenFitSizeScale.Click += new EventHandler(DocmnRightFullScreenFitSizeScale_Click);
							mnRightFullScreenQuit.Click -= this.DocmnRightFullScreenQuit_Click;
							mnRightFullScreenQuit.Click += new EventHandler(DocmnRightFullScreenQuit_Click);
						} else {
							// A playing bidu_hw_Players entry replaces the hw_Players entry for
							// the selected window.
							if (bidu_hw_Players[wnds.SelectedWindowIndex] != null) {
								if (bidu_hw_Players[wnds.SelectedWindowIndex].IsPlaying) {
									hw_Players[wnds.SelectedWindowIndex] = bidu_hw_Players[wnds.SelectedWindowIndex];
								}
							}
							// In single-window view, the playing player is remembered in
							// before_fullscereen_relay. Its decoder context is destroyed and
							// cleared, and it is marked not playing. A player that is not playing
							// leaves the relay null. A playing player with a zero context is
							// remembered but keeps IsPlaying true.
							if (wnds.ScreenNumber == 1) {
								if (hw_Players != null) {
									if (hw_Players[wnds.SelectedWindowIndex] != null) {
										if (hw_Players[wnds.SelectedWindowIndex].IsPlaying) {
											before_fullscereen_relay = hw_Players[wnds.SelectedWindowIndex];
											if (hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl != System.IntPtr.Zero) {
												Decode_DestroyCtrl(hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl);
												hw_Players[wnds.SelectedWindowIndex].m_pH264DecCtxl = System.IntPtr.Zero;
												hw_Players[wnds.SelectedWindowIndex].IsPlaying = false;
											}
										} else {
											before_fullscereen_relay = null;
										}
									}
								}
							}
							fullscreenform = new FullScreenFormNew();
							fullscreenform.FormBorderStyle = FormBorderStyle.None;
							fullscreenform.Show(this);
							FullScreenFormInit();
							mnRightFullScreenFitWidthScale.Click -= new EventHandler(DocmnRightFullScreenFitWidthScale_Click);
							mnRightFullScreenFitWidthScale.Click += new EventHandler(DocmnRightFullScreenFitWidthScale_Click);
							mnRightFullScreenActual.Click -= this.DocmnRightFullScreenActual_Click;
							mnRightFullScreenActual.Click += this.DocmnRightFullScreenActual_Click;
							mnRightFullScreenFitSizeScale.Click -= this.DocmnRightFullScreenFitSizeScale_Click;
							mnRightFullScreenFitSizeScale.Click += new EventHandler(DocmnRightFullScreenFitSizeScale_Click);
							mnRightFullScreenQuit.Click -= this.DocmnRightFullScreenQuit_Click;
							mnRightFullScreenQuit.Click += new EventHandler(DocmnRightFullScreenQuit_Click);
						}
					} else {
						// Canvas path: IsFullScreen is set and the main form is hidden while the
						// selected KoWindow shows full screen.
						IsFullScreen = true;
						wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFullScreen(1);
						wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
						wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
						this.Visible = false;
						wnds.KoWindows[wnds.SelectedWindowIndex].KoSetFunctionMode(6);
						mnRightFullScreenFitWidthScale.Click -= new EventHandler(DocmnRightFullScreenFitWidthScale_Click);
						mnRightFullScreenFitWidthScale.Click += new EventHandler(DocmnRightFullScreenFitWidthScale_Click);
						mnRightFullScreenActual.Click -= this.DocmnRightFullScreenActual_Click;
						mnRightFullScreenActual.Click += this.DocmnRightFullScreenActual_Click;
						mnRightFullScreenFitSizeScale.Click -= this.DocmnRightFullScreenFitSizeScale_Click;
						mnRightFullScreenFitSizeScale.Click += new EventHandler(DocmnRightFullScreenFitSizeScale_Click);
						mnRightFullScreenQuit.Click -= this.DocmnRightFullScreenQuit_Click;
						mnRightFullScreenQuit.Click += new EventHandler(DocmnRightFullScreenQuit_Click);
					}
				}
			}
		}

		/// <summary>
		/// Works only in single-window view. For a visible player it computes the fit-width zoom
		/// value, stores it in videoInfo, syncs the zoom sliders and redraws. Otherwise it zooms
		/// the canvas with -2 and centers it. IS_mnRight1_Click is true only for the duration of
		/// the video branch.
		/// </summary>
		private void mnRight1ScreenFitWidthScale_Click(object sender, System.EventArgs e) {
			if (wnds.ScreenNumber == 1) {
				if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible) {

					IS_mnRight1_Click = true;
					Point pt = new System.Drawing.Point(0, 0);
					Size size = new System.Drawing.Size(0, 0);
					videoInfo[wnds.SelectedWindowIndex].ZoomValue = mn1ScreenSetWindowMode(IPCamZoomMode.FitWidthScale, videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth, videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight
							, wnds.SelectedWindowIndex + 1, ref pt, ref size);
					IsOpenImage = false;
					// Always true here, since the outer check already required ScreenNumber == 1.
					if (wnds.ScreenNumber == 1) {
						if (selectedCam != null) {
							// The local camera, if it sits in this player, gets the player's
							// client rectangle as its preview region. It is set to FitSizeFill
							// whatever mode the menu chose.
							if (selectedCam.HwndParent == ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Handle) {
								selectedCam.PreRegion = ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).ClientRectangle;
								selectedCam.VideoStatus = VideoStatus.Previewing;
								selectedCam.WndMode = ZoomMode.FitSizeFill;
							}
						}
						// The handler is detached while Value is copied, which keeps
						// DocTezoom_ValueChaned from running for this change.
						DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
						DoctheLowerToolbar.Tezoom.Value = videoInfo[wnds.SelectedWindowIndex].ZoomValue;
						DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
						// In UI_mode 1, the second slider copies the range and value of the
						// toolbar slider, again with its handler detached.
						if (UI_mode == 1) {
							trackZoom.TrackValueChaned -= new EventHandler(trackZoom_TrackValueChaned);
							trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
							trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
							trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
							trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
						}
						IPCam_MultipleScreen_OneScreen_Size();
					}
					// The P1 overlay is rescaled with round-half-up. For example, DrawWbRec.X =
					// 100 at zoom 1.5 gives (int)(150 + 0.5) = 150.
					if (P1 != null && P1.Visible) {
						float zoomValue = GetVideoZoomP();
						int p1x = (int)(DrawWbRec.X * zoomValue + 0.5);
						int p1y = (int)(DrawWbRec.Y * zoomValue + 0.5);
						int dw = (int)(DrawWbRec.Width * zoomValue + 0.5);
						int dh = (int)(DrawWbRec.Height * zoomValue + 0.5);
						SetP1_P4(p1x, p1y, dw, dh, 1, Color.Red, "");
					}
					spEx3.Refresh();
					IS_mnRight1_Click = false;
				} else {
					wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-2f, 300);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
				}
			}
		}

		/// <summary>
		/// Same flow as the fit-width handler but with IPCamZoomMode.Actual. The canvas fallback
		/// zooms to 100f with -1.
		/// </summary>
		private void mnRight1ScreenActual_Click(object sender, System.EventArgs e) {
			if (wnds.ScreenNumber == 1) {
				if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible) {

					IS_mnRight1_Click = true;
					Point pt = new System.Drawing.Point(0, 0);
					Size size = new System.Drawing.Size(0, 0);
					videoInfo[wnds.SelectedWindowIndex].ZoomValue = mn1ScreenSetWindowMode(IPCamZoomMode.Actual, videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth, videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight
							, wnds.SelectedWindowIndex + 1, ref pt, ref size);
					IsOpenImage = false;
					if (wnds.ScreenNumber == 1) {
						if (selectedCam != null) {
							if (selectedCam.HwndParent == ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Handle) {
								selectedCam.PreRegion = ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).ClientRectangle;
								selectedCam.VideoStatus = VideoStatus.Previewing;
								selectedCam.WndMode = ZoomMode.FitSizeFill;
							}
						}
						DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
						DoctheLowerToolbar.Tezoom.Value = videoInfo[wnds.SelectedWindowIndex].ZoomValue;
						DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
						if (UI_mode == 1) {
							trackZoom.TrackValueChaned -= new EventHandler(trackZoom_TrackValueChaned);
							trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
							trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
							trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
							trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
						}
						IPCam_MultipleScreen_OneScreen_Size();
					}
					if (P1 != null && P1.Visible) {
						float zoomValue = GetVideoZoomP();
						int p1x = (int)(DrawWbRec.X * zoomValue + 0.5);
						int p1y = (int)(DrawWbRec.Y * zoomValue + 0.5);
						int dw = (int)(DrawWbRec.Width * zoomValue + 0.5);
						int dh = (int)(DrawWbRec.Height * zoomValue + 0.5);
						SetP1_P4(p1x, p1y, dw, dh, 1, Color.Red, "");
					}
					spEx3.Refresh();
					IS_mnRight1_Click = false;
				} else {
					wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(100f, -1);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
				}
			}
		}

		/// <summary>
		/// Same flow as the fit-width handler but with IPCamZoomMode.FitSize. The canvas fallback
		/// uses KoCanvasZoom(-1, 300).
		/// </summary>
		private void mnRight1ScreenFitSizeScale_Click(object sender, System.EventArgs e) {
			if (wnds.ScreenNumber == 1) {
				if (((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Visible) {

					IS_mnRight1_Click = true;
					Point pt = new System.Drawing.Point(0, 0);
					Size size = new System.Drawing.Size(0, 0);
					videoInfo[wnds.SelectedWindowIndex].ZoomValue = mn1ScreenSetWindowMode(IPCamZoomMode.FitSize, videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth, videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight
							, wnds.SelectedWindowIndex + 1, ref pt, ref size);
					IsOpenImage = false;
					if (wnds.ScreenNumber == 1) {
						if (selectedCam != null) {
							if (selectedCam.HwndParent == ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).Handle) {
								selectedCam.PreRegion = ((Control)wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex]).ClientRectangle;
								selectedCam.VideoStatus = VideoStatus.Previewing;
								selectedCam.WndMode = ZoomMode.FitSizeFill;
							}
						}
						DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(DocTezoom_ValueChaned);
						DoctheLowerToolbar.Tezoom.Value = videoInfo[wnds.SelectedWindowIndex].ZoomValue;
						DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(DocTezoom_ValueChaned);
						if (UI_mode == 1) {
							trackZoom.TrackValueChaned -= new EventHandler(trackZoom_TrackValueChaned);
							trackZoom.Min = DoctheLowerToolbar.Tezoom.Min;
							trackZoom.Max = DoctheLowerToolbar.Tezoom.Max;
							trackZoom.Value = DoctheLowerToolbar.Tezoom.Value;
							trackZoom.TrackValueChaned += new EventHandler(trackZoom_TrackValueChaned);
						}
						IPCam_MultipleScreen_OneScreen_Size();
					}
					if (P1 != null && P1.Visible) {
						float zoomValue = GetVideoZoomP();
						int p1x = (int)(DrawWbRec.X * zoomValue + 0.5);
						int p1y = (int)(DrawWbRec.Y * zoomValue + 0.5);
						int dw = (int)(DrawWbRec.Width * zoomValue + 0.5);
						int dh = (int)(DrawWbRec.Height * zoomValue + 0.5);
						SetP1_P4(p1x, p1y, dw, dh, 1, Color.Red, "");
					}
					spEx3.Refresh();
					IS_mnRight1_Click = false;
				} else {
					wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
				}
			}
		}

		/// <summary>
		/// 挂起控件绘制
		/// </summary>
		/// <param name="control">要挂起的控件</param>
		/// <param name="blnToFreeze">挂起/解挂</param>
		public static void FreezeControl(Control control, bool blnToFreeze) {
			// Freezes only a control that has a handle, is visible, is not disposed, and is not
			// already marked frozen; an entry of false counts as not frozen.
			if (blnToFreeze) {
				if (control.IsHandleCreated && control.Visible && !control.IsDisposed
					&& (!m_lstFreezeControl.ContainsKey(control) || (m_lstFreezeControl.ContainsKey(control) && !m_lstFreezeControl[control]))) {
					m_lstFreezeControl[control] = true;
					// The Disposed handler removes the control's entry when the control goes away.
					control.Disposed += new System.EventHandler(control_Disposed);
					// Sends a message to the control's native handle; freeze and unfreeze make the
					// same call with the same arguments.
					SendMessage(control.Handle, 0, 0, 0);
				}
			} else {
				// Unfreezing acts only on a control recorded as frozen. It removes the entry,
				// sends the message, and invalidates the control together with its children.
				if (!control.IsDisposed && m_lstFreezeControl.ContainsKey(control) && m_lstFreezeControl[control]) {
					m_lstFreezeControl.Remove(control);
					SendMessage(control.Handle, 0, 0, 0);
					control.Invalidate(true);
				}
			}
		}

		/// <summary>
		/// Removes the disposed control from the frozen map; any exception during removal is
		/// swallowed.
		/// </summary>
		private static void control_Disposed(object sender, System.EventArgs e) {
			try {
				if (m_lstFreezeControl.ContainsKey((Control)sender)) m_lstFreezeControl.Remove((Control)sender);
			} catch {
			}
		}

		/// <summary>
		/// In video full screen, applies FitWidthScale through FullScreen_SetWindowMode with window
		/// index 0 and discards the returned zoom value. Otherwise it zooms the selected canvas
		/// with -2 and centers it. Every exception is caught and ignored.
		/// </summary>
		private void DocmnRightFullScreenFitWidthScale_Click(object sender, System.EventArgs e) {
			try {
				if (IsVideoFullScreen) {
					fullscreenform.Update();
					Point pt = new System.Drawing.Point(0, 0);
					Size size = new System.Drawing.Size(0, 0);
					int zoomvalue = FullScreen_SetWindowMode(IPCamZoomMode.FitWidthScale, FullScreen_Video_Width, FullScreen_Video_Height, 0, ref pt, ref size);
					if (selectedCam != null) {
						// Only a local camera parented to the full-screen panel gets the panel's
						// client rectangle and FitSizeFill.
						if (selectedCam.HwndParent == fullscreenform.FullScreenPanel.Handle) {
							selectedCam.PreRegion = fullscreenform.FullScreenPanel.ClientRectangle;
							selectedCam.VideoStatus = VideoStatus.Previewing;
							selectedCam.WndMode = ZoomMode.FitSizeFill;
						}
					}
					spEx3.Update();
				} else {
					wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-2f, 300);
					wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
				}
			} catch (Exception) {
			}
		}
		/// <summary>
		/// Same as the fit-width handler with IPCamZoomMode.Actual, but without the try-catch, so
		/// exceptions propagate to the caller. The canvas branch zooms to 100f with -1 and centers
		/// it.
		/// </summary>
		private void DocmnRightFullScreenActual_Click(object sender, EventArgs e) {
			if (IsVideoFullScreen) {
				fullscreenform.Update();
				Point pt = new System.Drawing.Point(0, 0);
				Size size = new System.Drawing.Size(0, 0);
				int zoomvalue = FullScreen_SetWindowMode(IPCamZoomMode.Actual, FullScreen_Video_Width, FullScreen_Video_Height, 0, ref pt, ref size);
				if (selectedCam != null) {
					if (selectedCam.HwndParent == fullscreenform.FullScreenPanel.Handle) {
						selectedCam.PreRegion = fullscreenform.FullScreenPanel.ClientRectangle;
						selectedCam.VideoStatus = VideoStatus.Previewing;
						selectedCam.WndMode = ZoomMode.FitSizeFill;
					}
				}
			} else {
				wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(100f, -1);
				wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
			}
		}
	}
}
