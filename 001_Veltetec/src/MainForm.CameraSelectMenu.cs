/*
 * Builds the camera-choice popup menu shown beside btSelectIPcam and switches the live preview to
 * the chosen camera. btSelectIPcam_Click_void creates a new menu each time. It lists either the
 * USB cameras (when mListCamsInfo holds two or more) or the network cameras, then an optional
 * combined two-camera entry and a trailing refresh item. selectCameraListMenuStrip_btRef_Click
 * rebuilds that same menu after enumerating devices again and shows it again. USB entries call
 * OpenOneCamera, which decodes an index into SelectUSBCamList from the item name "camN", while
 * network entries pass their menu position to OpenOneRtspCamera as an index into SelectIPCamList,
 * so both lists must keep the order their items were added in. OpenOneCamera stops the previous
 * camera, resets the drawing surface to one window, opens the new camera, sizes the zoom controls
 * and, in hudong_mode 0, starts the stream pusher and worker threads.
 */
using AxKoDrawLib;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Veltetec.oTool;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using SmartRelayDemo;
using System;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Management;
using System.Net.Http;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using ThoughtWorks.QRCode.Codec;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using ThreadState = System.Threading.ThreadState;
using Timer = System.Windows.Forms.Timer;

namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
	{
		/// <summary>
		/// Rebuilds the existing menu and shows it again; it is also the Click handler of the
		/// menu's own refresh item. An open USB camera selects the USB branch, and otherwise the
		/// network cameras are searched again. The menu is disabled during the rebuild and enabled
		/// again just before it is shown.
		/// </summary>
		private void selectCameraListMenuStrip_btRef_Click(object sender, EventArgs e)
		{
			this.selectCameraListMenuStrip.Enabled = false;
			if (this.selectedCam != null)
			{
				// The entries below are taken from mListCamsInfo after RefreshCamInfoList has run.
				this.RefreshCamInfoList("");
				this.SelectUSBCamList.Clear();
				this.selectCameraListMenuStrip.Items.Clear();
				for (int i = 0; i < this.mListCamsInfo.Count; i++)
				{
					// SelectUSBCamList keeps the order of mListCamsInfo, and that position becomes
					// the number in each item's name.
					this.SelectUSBCamList.Add(new oUvc(this.mListCamsInfo[i].DevPtr, this.mListCamsInfo[i].ComReadDeviceName));
				}
				for (int j = 0; j < this.SelectUSBCamList.Count; j++)
				{
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
					string path = SetIcoPath(3);
					toolStripMenuItem.Image = Rs.GetEmbeddedResourceImage(path+"返回预览.png");
					// An empty ComReadDeviceName falls back to the device's DeviceName as the
					// caption.
					if (this.SelectUSBCamList[j].ComReadDeviceName != "")
					{
						toolStripMenuItem.Text = this.SelectUSBCamList[j].ComReadDeviceName;
					}
					else
					{
						toolStripMenuItem.Text = this.SelectUSBCamList[j].DeviceName;
					}
					// OpenOneCamera parses the digits after "cam" back into an index into
					// SelectUSBCamList, so this name is the only link between item and camera;
					// e.g. item "cam2" opens SelectUSBCamList[2].
					toolStripMenuItem.Name = "cam" + j.ToString();
					toolStripMenuItem.Click += (s, e) => this.OpenOneCamera((ToolStripMenuItem)s);
					this.selectCameraListMenuStrip.Items.Add(toolStripMenuItem);
				}
				// The combined two-camera entry gets no Click handler here; it only serves as the
				// marked item when two cameras run.
				if (this.IsTwoCameraVoid())
				{
					string path = SetIcoPath(3);
					this.selectCameraListMenuStrip.Items.Add(this.TwoCameraBFandFLDispName, Rs.GetEmbeddedResourceImage(path+"返回预览.png"));
				}
				// With a second camera open the combined entry is marked, otherwise the USB entry
				// whose DevicePath matches the open camera. Index m can be used directly for the
				// menu because the USB items were added first, in list order.
				if (this.selectedCam != null && this.TwoselectedCam != null)
				{
					for (int l = 0; l < this.selectCameraListMenuStrip.Items.Count; l++)
					{
						if (this.selectCameraListMenuStrip.Items[l].Text == this.TwoCameraBFandFLDispName)
						{
							this.SetselectCameraListMenuStrip_SelectedItemIndex(this.selectCameraListMenuStrip, l);
						}
					}
				}
				else
				{
					for (int m = 0; m < this.SelectUSBCamList.Count; m++)
					{
						if (this.selectedCam != null && this.selectedCam.DevicePath == this.SelectUSBCamList[m].DevicePath)
						{
							this.SetselectCameraListMenuStrip_SelectedItemIndex(this.selectCameraListMenuStrip, m);
						}
					}
				}
			}
			else
			{
				// No USB camera is open: both network camera lists are emptied and refilled by a
				// new search before the menu is built.
				this.mTeacherIPCam.Clear();
				this.mIPCamApc.Clear();
				this.SearchesCameraVoid();
				this.GetAllIPCamWiFimodeSSID_void();
				bool b = this.SetmTeacherIPCamToSSID_void(AppSetZentatoId.Variables.WIFImodeFW_SSID);
				this.selectCameraListMenuStrip.Items.Clear();
				this.SelectIPCamList.Clear();
				// Teacher cameras are added first, then the others, before sorting.
				for (int n = 0; n < this.mTeacherIPCam.Count; n++)
				{
					this.SelectIPCamList.Add(this.mTeacherIPCam[n]);
				}
				for (int num = 0; num < this.mIPCamApc.Count; num++)
				{
					this.SelectIPCamList.Add(this.mIPCamApc[num]);
				}
				for (int num2 = 0; num2 < this.SelectIPCamList.Count; num2++)
				{
					for (int num3 = 0; num3 < this.SelectIPCamList.Count - 1 - num2; num3++)
					{
						string[] array = this.SelectIPCamList[num3].szIp.Split(new char[]
						{
									'.'
						});
						int num4 = int.Parse(array[3]);
						string[] array2 = this.SelectIPCamList[num3 + 1].szIp.Split(new char[]
						{
									'.'
						});
						int num5 = int.Parse(array2[3]);
						if (num4 > num5)
						{
							MainForm.IPCam value = this.SelectIPCamList[num3];
							this.SelectIPCamList[num3] = this.SelectIPCamList[num3 + 1];
							this.SelectIPCamList[num3 + 1] = value;
						}
					}
				}
				// Items are added in SelectIPCamList order with nothing before them, so
				// selectCameraListMenuStrip_IPCam_Click can use an item's menu index as its list
				// index. USBCamer1200Network devices show their SSID, others their
				// DisplayUserName.
				for (int num6 = 0; num6 < this.SelectIPCamList.Count; num6++)
				{
					string path = SetIcoPath(3);
					if (this.SelectIPCamList[num6].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network)
					{
						this.selectCameraListMenuStrip.Items.Add(this.SelectIPCamList[num6].SSID, Rs.GetEmbeddedResourceImage(path+"返回预览.png"), new EventHandler(this.selectCameraListMenuStrip_IPCam_Click));
					}
					else
					{
						this.selectCameraListMenuStrip.Items.Add(this.SelectIPCamList[num6].DisplayUserName, Rs.GetEmbeddedResourceImage(path+"返回预览.png"), new EventHandler(this.selectCameraListMenuStrip_IPCam_Click));
					}
				}
				if (this.IsTwoCameraVoid())
				{
					string path = SetIcoPath(3);
					this.selectCameraListMenuStrip.Items.Add(this.TwoCameraBFandFLDispName, Rs.GetEmbeddedResourceImage(path+"返回预览.png"));
				}
				// With both video players visible the combined entry is marked; otherwise every
				// entry whose DisplayUserName equals the first teacher camera's. Only the name is
				// compared here, while btSelectIPcam_Click_void also compares szIp. If several
				// entries match, the last one stays marked, because each call resets the others.
				if (this.selectCameraListMenuStrip.Items.Count > 0)
				{
					if (this.wnds.VideoSourPlayerlist[0].Visible && this.wnds.VideoSourPlayerlist[1].Visible)
					{
						for (int num7 = 0; num7 < this.selectCameraListMenuStrip.Items.Count; num7++)
						{
							if (this.selectCameraListMenuStrip.Items[num7].Text == this.TwoCameraBFandFLDispName)
							{
								this.SetselectCameraListMenuStrip_SelectedItemIndex(this.selectCameraListMenuStrip, num7);
							}
						}
					}
					else if (this.mTeacherIPCam.Count > 0)
					{
						for (int num8 = 0; num8 < this.SelectIPCamList.Count; num8++)
						{
							if (this.SelectIPCamList[num8].DisplayUserName == this.mTeacherIPCam[0].DisplayUserName)
							{
								this.SetselectCameraListMenuStrip_SelectedItemIndex(this.selectCameraListMenuStrip, num8);
							}
						}
					}
				}
			}
			// The refresh item is always added last, after any camera or combined entry, so it
			// never shifts the camera indexes.
			string path2 = SetIcoPath(3);
			this.selectCameraListMenuStrip.Items.Add(oLang.oReadLangFromIni("SelectIPCamform", "Text_btRef"), Rs.GetEmbeddedResourceImage(path2+"刷新.png"), new EventHandler(this.selectCameraListMenuStrip_btRef_Click));
			// Styles every item. MouseDown is removed before it is added, so an item never carries
			// the handler twice.
			foreach (ToolStripItem toolStripItem in this.selectCameraListMenuStrip.Items)
			{
				toolStripItem.ImageScaling = ToolStripItemImageScaling.None;
				toolStripItem.Font = frame.CurFont;
				toolStripItem.MouseDown -= new MouseEventHandler(this.btttime_MouseDown);
				toolStripItem.MouseDown += new MouseEventHandler(this.btttime_MouseDown);
			}
			this.selectCameraListMenuStrip.Enabled = true;
			// Places the menu at the screen point of btSelectIPcam.Location, shifted left by the
			// menu width; e.g. x 800 and a 200-wide menu give x 600.
			Point point = base.PointToScreen(this.btSelectIPcam.Location);
			this.selectCameraListMenuStrip.Show(point.X - this.selectCameraListMenuStrip.Width, point.Y);
			this.selectCameraListMenuStrip.AutoClose = true;
		}

		/// <summary>
		/// A network camera of the menu: its item's index is its place in SelectIPCamList.
		/// </summary>
		private void selectCameraListMenuStrip_IPCam_Click(object sender, EventArgs e)
		{
			this.OpenOneRtspCamera((ToolStripMenuItem)sender, this.selectCameraListMenuStrip.Items.IndexOf((ToolStripItem)sender));
		}

		/// <summary>
		/// Marks one item by aligning its text TopRight and resets every other item to MiddleLeft.
		/// An index outside 0..Count-1 leaves no item marked. Each call undoes earlier marks, so
		/// only the last call counts.
		/// </summary>
		private void SetselectCameraListMenuStrip_SelectedItemIndex(ContextMenuStrip SMenuStrip_, int index_)
		{
			for (int i = 0; i < SMenuStrip_.Items.Count; i++)
			{
				if (i == index_)
				{
					SMenuStrip_.Items[i].TextAlign = ContentAlignment.TopRight;
				}
				else
				{
					SMenuStrip_.Items[i].TextAlign = ContentAlignment.MiddleLeft;
				}
			}
		}

		/// <summary>
		/// Creates a new menu on every call. It fills the menu only when there are two or more USB
		/// cameras, or at least one teacher network camera, or no USB camera is open: then it lists the
		/// network cameras found (none before the first search) and the refresh item that searches for them.
		/// In any other case nothing is shown.
		/// </summary>
		private void btSelectIPcam_Click_void()
		{
			this.selectCameraListMenuStrip = new ContextMenuStrip();
			this.selectCameraListMenuStrip.Font = this.Font;
			this.selectCameraListMenuStrip.ForeColor = this.ForeColor;
			this.selectCameraListMenuStrip.BackColor = this.BackColor;
			this.selectCameraListMenuStrip.AutoClose = true; ;
			// UI_mode 0 and 1 pick a renderer; any other value keeps the default one.
			if (this.UI_mode == 0)
			{
				this.selectCameraListMenuStrip.Renderer = new WindowsApplication1.MyMenuRender();
			}
			else if (this.UI_mode == 1)
			{
				this.selectCameraListMenuStrip.Renderer = new WindowsApplication1.MyMenuRenderColor1();
			}
			// With two or more known USB devices, the list is built straight from mListCamsInfo,
			// with no new enumeration or network search.
			if (this.mListCamsInfo.Count >= 2)
			{
				this.SelectUSBCamList.Clear();
				for (int i = 0; i < this.mListCamsInfo.Count; i++)
				{
					this.SelectUSBCamList.Add(new oUvc(this.mListCamsInfo[i].DevPtr, this.mListCamsInfo[i].ComReadDeviceName));
				}
				for (int j = 0; j < this.SelectUSBCamList.Count; j++)
				{
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
					string path = SetIcoPath(3);
					toolStripMenuItem.Image = Rs.GetEmbeddedResourceImage(path+"返回预览.png");
					if (this.SelectUSBCamList[j].ComReadDeviceName != "")
					{
						toolStripMenuItem.Text = this.SelectUSBCamList[j].ComReadDeviceName;
					}
					else
					{
						toolStripMenuItem.Text = this.SelectUSBCamList[j].DeviceName;
					}
					toolStripMenuItem.Name = "cam" + j.ToString();
					toolStripMenuItem.Click += (s, e) => this.OpenOneCamera((ToolStripMenuItem)s);
					this.selectCameraListMenuStrip.Items.Add(toolStripMenuItem);
				}
				if (this.IsTwoCameraVoid())
				{
					string path = SetIcoPath(3);
					this.selectCameraListMenuStrip.Items.Add(this.TwoCameraBFandFLDispName, Rs.GetEmbeddedResourceImage(path+"返回预览.png"));
				}
				// Here the refresh item is added before marking; marking only targets camera or
				// combined entries, so the result is the same as in the refresh handler.
				string path2 = SetIcoPath(3);
				this.selectCameraListMenuStrip.Items.Add(oLang.oReadLangFromIni("SelectIPCamform", "Text_btRef"), Rs.GetEmbeddedResourceImage(path2+"刷新.png"), new EventHandler(this.selectCameraListMenuStrip_btRef_Click));
				if (this.selectedCam != null && this.TwoselectedCam != null)
				{
					for (int k = 0; k < this.selectCameraListMenuStrip.Items.Count; k++)
					{
						if (this.selectCameraListMenuStrip.Items[k].Text == this.TwoCameraBFandFLDispName)
						{
							this.SetselectCameraListMenuStrip_SelectedItemIndex(this.selectCameraListMenuStrip, k);
						}
					}
				}
				else
				{
					for (int l = 0; l < this.SelectUSBCamList.Count; l++)
					{
						if (this.selectedCam != null && this.selectedCam.DevicePath == this.SelectUSBCamList[l].DevicePath)
						{
							this.SetselectCameraListMenuStrip_SelectedItemIndex(this.selectCameraListMenuStrip, l);
						}
					}
				}
				foreach (ToolStripItem toolStripItem in this.selectCameraListMenuStrip.Items)
				{
					toolStripItem.ImageScaling = ToolStripItemImageScaling.None;
					toolStripItem.Font = frame.CurFont;
					toolStripItem.MouseDown -= new MouseEventHandler(this.btttime_MouseDown);
					toolStripItem.MouseDown += new MouseEventHandler(this.btttime_MouseDown);
				}
				Point point = base.PointToScreen(this.btSelectIPcam.Location);
				this.selectCameraListMenuStrip.Show(point.X - this.selectCameraListMenuStrip.Width, point.Y);
			}
			else if (this.mTeacherIPCam.Count > 0 || this.selectedCam == null)
			{
				// Reached when fewer than two USB devices are known and either a teacher camera
				// exists or no USB camera is open. GetAllIPCamWiFimodeSSID_void runs, but no new
				// search does, so the lists hold what the last search left.
				this.GetAllIPCamWiFimodeSSID_void();
				this.SelectIPCamList.Clear();
				for (int m = 0; m < this.mTeacherIPCam.Count; m++)
				{
					this.SelectIPCamList.Add(this.mTeacherIPCam[m]);
				}
				for (int num = 0; num < this.mIPCamApc.Count; num++)
				{
					this.SelectIPCamList.Add(this.mIPCamApc[num]);
				}
				// The same last-octet sort as in the refresh handler, keeping menu order equal to
				// SelectIPCamList order.
				for (int num2 = 0; num2 < this.SelectIPCamList.Count; num2++)
				{
					for (int num3 = 0; num3 < this.SelectIPCamList.Count - 1 - num2; num3++)
					{
						string[] array = this.SelectIPCamList[num3].szIp.Split(new char[]
						{
							'.'
						});
						int num4 = int.Parse(array[3]);
						string[] array2 = this.SelectIPCamList[num3 + 1].szIp.Split(new char[]
						{
							'.'
						});
						int num5 = int.Parse(array2[3]);
						if (num4 > num5)
						{
							MainForm.IPCam value = this.SelectIPCamList[num3];
							this.SelectIPCamList[num3] = this.SelectIPCamList[num3 + 1];
							this.SelectIPCamList[num3 + 1] = value;
						}
					}
				}
				for (int num6 = 0; num6 < this.SelectIPCamList.Count; num6++)
				{
					string path = SetIcoPath(3);
					if (this.SelectIPCamList[num6].DeviceType == DVS_MACHINE_TYPE.USBCamer1200Network)
					{
						this.selectCameraListMenuStrip.Items.Add(this.SelectIPCamList[num6].SSID, Rs.GetEmbeddedResourceImage(path+"返回预览.png"), new EventHandler(this.selectCameraListMenuStrip_IPCam_Click));
					}
					else
					{
						this.selectCameraListMenuStrip.Items.Add(this.SelectIPCamList[num6].DisplayUserName, Rs.GetEmbeddedResourceImage(path+"返回预览.png"), new EventHandler(this.selectCameraListMenuStrip_IPCam_Click));
					}
				}
				if (this.IsTwoCameraVoid())
				{
					string path = SetIcoPath(3);
					this.selectCameraListMenuStrip.Items.Add(this.TwoCameraBFandFLDispName, Rs.GetEmbeddedResourceImage(path+"返回预览.png"));
				}
				if (this.selectCameraListMenuStrip.Items.Count > 0)
				{
					if (this.wnds.VideoSourPlayerlist[0].Visible && this.wnds.VideoSourPlayerlist[1].Visible)
					{
						for (int k = 0; k < this.selectCameraListMenuStrip.Items.Count; k++)
						{
							if (this.selectCameraListMenuStrip.Items[k].Text == this.TwoCameraBFandFLDispName)
							{
								this.SetselectCameraListMenuStrip_SelectedItemIndex(this.selectCameraListMenuStrip, k);
							}
						}
					}
					else if (this.mTeacherIPCam.Count > 0)
					{
						// Here both DisplayUserName and szIp must match the first teacher camera.
						for (int l = 0; l < this.SelectIPCamList.Count; l++)
						{
							if (this.SelectIPCamList[l].DisplayUserName == this.mTeacherIPCam[0].DisplayUserName && this.SelectIPCamList[l].szIp == this.mTeacherIPCam[0].szIp)
							{
								this.SetselectCameraListMenuStrip_SelectedItemIndex(this.selectCameraListMenuStrip, l);
							}
						}
					}
				}
				string path2 = SetIcoPath(3);
				this.selectCameraListMenuStrip.Items.Add(oLang.oReadLangFromIni("SelectIPCamform", "Text_btRef"), Rs.GetEmbeddedResourceImage(path2+"刷新.png"), new EventHandler(this.selectCameraListMenuStrip_btRef_Click));
				foreach (ToolStripItem toolStripItem in this.selectCameraListMenuStrip.Items)
				{
					toolStripItem.ImageScaling = ToolStripItemImageScaling.None;
					toolStripItem.Font = frame.CurFont;
					toolStripItem.MouseDown -= new MouseEventHandler(this.btttime_MouseDown);
					toolStripItem.MouseDown += new MouseEventHandler(this.btttime_MouseDown);
				}
				Point point = base.PointToScreen(this.btSelectIPcam.Location);
				this.selectCameraListMenuStrip.Show(point.X - this.selectCameraListMenuStrip.Width, point.Y);
			}
			
		}

		/// <summary>
		/// Switches the preview to the USB camera named by ss_yy ("camN"). With ss_yy null it keeps
		/// selectedCam and rebuilds its format lists and zoom. With option 0, a click on the
		/// already open single camera does nothing; any other value forces a reopen.
		/// </summary>
		private void OpenOneCamera(ToolStripMenuItem ss_yy, int option = 0)
		{
			int num = -1;
			int w = 0;
			int h = 0;
			if (ss_yy != null)
			{
				// "cam3" gives 3; a name that is not "cam" followed by an integer makes int.Parse
				// throw.
				num = int.Parse(ss_yy.Name.Replace("cam", ""));
				// An index past the end is reported through MsgFromToIPCamOpenFaile with the
				// item's text, and the current camera keeps running.
				if (num > this.SelectUSBCamList.Count - 1)
				{
					MsgFromToIPCamOpenFaile(138, ss_yy.Text);
					return;
				}
				if (this.selectedCam != null)
				{
					if (this.selectedCam.DevicePath == this.SelectUSBCamList[num].DevicePath && this.TwoselectedCam == null && option == 0)
					{
						return;
					}

					w = 0;
					h = 0;
					// Before the old camera closes, a default preview size is written to the ini,
					// chosen by the caption of the clicked item. BF_camera stores width 4000 and
					// height 3000, and FL_camera stores 1920 and 1080, both in any letter case.
					// Any other caption stores the closing camera's PreviewRes as parsed by
					// ReadResToInt.
					if (ss_yy.Text.ToLower() == "BF_camera".ToLower())
					{
						oLang.WritePrivateProfileString("DefaultCam", "DefaultCamPreviewResH", 3000.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
						oLang.WritePrivateProfileString("DefaultCam", "DefaultCamPreviewResW", 4000.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					}
					else if (ss_yy.Text.ToLower() == "FL_camera".ToLower())
					{
						oLang.WritePrivateProfileString("DefaultCam", "DefaultCamPreviewResH", 1080.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
						oLang.WritePrivateProfileString("DefaultCam", "DefaultCamPreviewResW", 1920.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					}
					else
					{
						ReadResToInt(this.selectedCam.PreviewRes, ref w, ref h);
						oLang.WritePrivateProfileString("DefaultCam", "DefaultCamPreviewResH", h.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
						oLang.WritePrivateProfileString("DefaultCam", "DefaultCamPreviewResW", w.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					}
					// Marks the old camera stopping and closed; selectedCam still refers to it
					// until it is replaced below.
					this.selectedCam.VideoStatus = VideoStatus.Stoping;
					this.selectedCam.OpenStatus = OpenStatus.Close;
				}
			}
			// A second camera is closed and cleared on every call that gets this far, even when
			// ss_yy is null.
			if (this.TwoselectedCam != null)
			{
				this.TwoselectedCam.VideoStatus = VideoStatus.Stoping;
				this.TwoselectedCam.OpenStatus = OpenStatus.Close;
				this.TwoselectedCam = null;
			}
			// Clears drawings, tags, the text result and saved outputs on MultipleScreen, and
			// leaves any video drawing mode before the new stream starts.
			this.MultipleScreen.KoEntityOperate(20, 0);
			this.MultipleScreen.KoResetStatus();
			this.MultipleScreen.KoDeleteAllTag();
			this.tbResult.Text = "";
			this.MultipleScreen_output1.Clear();
			this.MultipleScreen_delSave1.Clear();
			this.MultipleScreen.KoExitAnyVideoDraw();
			this.MultipleScreen.KoSetWorkingMode(4);
			// Aborts and drops the thread held in GetVideoParamToUI_oThread.
			if (this.GetVideoParamToUI_oThread != null)
			{
				this.GetVideoParamToUI_oThread.Abort();
				this.GetVideoParamToUI_oThread = null;
			}
			// Forces a single screen with window 0 selected; all later sizing uses
			// VideoSourPlayerlist[0] and videoInfo[0].
			this.wnds.SelectedWindowIndex = 0;
			if (this.wnds.ScreenNumber != 1)
			{
				this.wnds.ScreenNumber = 1;
			}
			// With ss_yy null, num stays -1 and the else branch runs instead.
			if (ss_yy != null && num != -1)
			{
				this.WriteUSBCameraParmToINI("USBCamera1200WorkMode", "-1");
				// selectedCam is replaced before OpenCam, so everything below works on the new
				// camera.
				this.selectedCam = this.SelectUSBCamList[num];
				this.selectedCam.str_displayName = this.selectedCam.DisplayName;
				this.OpenCam(this.selectedCam, this.wnds.VideoSourPlayerlist[0].ClientRectangle, "");
				// This setup runs only when OpenCam has left the camera open and not yet
				// previewing.
				if (this.selectedCam.OpenStatus == OpenStatus.Open && this.selectedCam.VideoStatus == VideoStatus.Stoping)
				{
					// Removing the handler before adding it keeps exactly one
					// CbPreviewRes_SelectedIndexChanged subscription across repeated opens.
					this.cbPreRes.SelectedIndexChanged -= new EventHandler(this.CbPreviewRes_SelectedIndexChanged);
					this.cbPreRes.SelectedIndexChanged += new EventHandler(this.CbPreviewRes_SelectedIndexChanged);
					this.selectedCam.EnumSnapMediaTypeToComBox(this.cbSnapFormat, this.cbSnapRes);
					this.IsG3_FW = true;
					this.GetWordMode_VideoParm_Def();
					this.Delay(VERTRES);
					this.CameraSN = this.Get_SN();
					// If IsCheckSN_allow rejects the serial number, the method ends here: the
					// camera stays opened, but preview is not started and the controls are not
					// enabled.
					bool flag = this.IsCheckSN_allow(this.CameraSN);
					if (!flag)
					{
						return;
					}
					// ReadResToInt parses the preview size from selectedCam.PreviewRes into
					// ddMainWidth and ddMainHeight, which feed the zoom computation.
					if (this.cbPreRes.SelectedItem != null)
					{
						int num2 = 0;
						int num3 = 0;
						this.ReadResToInt(this.selectedCam.PreviewRes, ref num2, ref num3);
						this.ddMainWidth = num2;
						this.ddMainHeight = num3;
						HHSDK.HH_CHANNEL_INFO_SIMPLE info = default(HHSDK.HH_CHANNEL_INFO_SIMPLE);
						HHSDK.HHAV_INFO handle = default(HHSDK.HHAV_INFO);
						handle.nVideoWidth = this.ddMainWidth;
						handle.nVideoHeight = this.ddMainHeight;
						// IsOpenImage is true only while the zoom value for window 0 is computed
						// from the frame size.
						this.IsOpenImage = true;
						Point point = new Point(0, 0);
						Size size = new Size(0, 0);
						if (this.wnds.ScreenNumber == 1)
						{
							this.videoInfo[0].ZoomValue = this.mn1ScreenSetWindowMode(this.videoInfo[0].ZoomMode, handle.nVideoWidth, handle.nVideoHeight, 1, ref point, ref size);
						}
						else
						{
							this.videoInfo[0].ZoomValue = this.SetWindowMode(this.videoInfo[0].ZoomMode, handle.nVideoWidth, handle.nVideoHeight, 1, ref point, ref size);
						}
						this.IsOpenImage = false;
						if (this.wnds.ScreenNumber == 1)
						{
							// The zoom slider spans 5 to 200. Its change event is detached while
							// Value is assigned and re-attached afterwards, so the assignment does
							// not reach DocTezoom_ValueChaned.
							this.DoctheLowerToolbar.Tezoom.Max = 200;
							this.DoctheLowerToolbar.Tezoom.Min = 5;
							this.DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(this.DocTezoom_ValueChaned);
							this.DoctheLowerToolbar.Tezoom.Value = this.videoInfo[0].ZoomValue;
							this.DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(this.DocTezoom_ValueChaned);
							// In UI_mode 1, trackZoom mirrors the same range and value, with its
							// own handler detached the same way.
							if (UI_mode == 1)
							{
								this.trackZoom.TrackValueChaned -= new System.EventHandler(this.trackZoom_TrackValueChaned);
								this.trackZoom.Min = this.DoctheLowerToolbar.Tezoom.Min;
								this.trackZoom.Max = this.DoctheLowerToolbar.Tezoom.Max;
								this.trackZoom.Value = this.DoctheLowerToolbar.Tezoom.Value;
								this.trackZoom.TrackValueChaned += new System.EventHandler(this.trackZoom_TrackValueChaned);
							}
							this.videoInfo[0].avInfo = handle;
							this.IPCam_MultipleScreen_OneScreen_Size();
						}
						// videoInfo[0] gets the frame size, an empty channel record and no channel
						// handle, bound to window 0.
						this.videoInfo[0].avInfo = handle;
						this.videoInfo[0].chInfo = info;
						this.videoInfo[0].handleChannel = IntPtr.Zero;
						this.videoInfo[0].wndIndex = 0;
					}
				}
				// The player is hidden while preview is set up, then brought to front and shown
				// afterwards.
				this.wnds.VideoSourPlayerlist[0].Visible = false;
				this.selectedCam.MultiThreadPreview = true;
				this.selectedCam.VideoStatus = VideoStatus.Previewing;
				this.selectedPanel = this.wnds.VideoSourPlayerlist[0];
				this.selectedCam.HwndParent = this.selectedPanel.Handle;
				// One-shot switch to H264: after a one-second wait the flag is cleared, preview
				// restarts in H264 with MultiThreadPreview off, and the format is written to the
				// ini. StopSyncDevice is true only while cbPreRes is set to the camera's own
				// PreviewRes.
				if (this.Is_OpenCam_MJPG_To_H264)
				{
					this.DelaySeconds(1);
					this.Is_OpenCam_MJPG_To_H264 = false;
					this.selectedCam.MultiThreadPreview = false;
					this.selectedCam.PreviewFormat = "H264";
					this.selectedCam.StopSyncDevice = true;
					this.cbPreRes.SelectedItem = this.selectedCam.PreviewRes;
					this.selectedCam.StopSyncDevice = false;
					this.selectedPanel = this.wnds.VideoSourPlayerlist[0];
					this.selectedCam.HwndParent = this.selectedPanel.Handle;
					this.selectedCam.VideoStatus = VideoStatus.Previewing;
					oLang.WritePrivateProfileString("USBCamera", "PreviewFormat", this.selectedCam.PreviewFormat.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
				}
				this.wnds.VideoSourPlayerlist[0].BringToFront();
				this.wnds.VideoSourPlayerlist[0].Visible = true;
				this.Ge_VideoParm_Val_and_QDCodeToUI();
				// Enables the measuring and preview controls, then opens the video settings page
				// by calling its click handler directly.
				this.btMeause_t.Enabled = (this.plPage13.Enabled = true);
				this.lbPreRes.Enabled = (this.cbPreRes.Enabled = true);
				this.lbPreFormat.Enabled = (this.cbPreFormat.Enabled = true);
				this.btVideoSetting.Selected = true;
				this.btVideoSetting_Click(this.btVideoSetting, null);
				// Chained assignment: every listed tool button ends up enabled.
				bool enabled = this.btpinjinAuto.Enabled = true;
				this.btAutoFocus.Enabled = this.btLighting.Enabled = this.btCorross.Enabled = (this.btqiaozhinsheng.Enabled = (this.btautoqiaozhinsheng.Enabled = (this.btpinjin.Enabled = enabled)));
				this.videoPageAdj.BringToFront();
				this.videoPageAdj.Visible = true;
				// Only hudong_mode 0 starts streaming; mode 1 and any other value do nothing more.
				if (this.hudong_mode == 0)
				{
					// ddd_77777 runs on a background thread; an older thread is aborted before a
					// new one starts.
					if (this.oThrea_ddd_77777 != null )
						this.oThrea_ddd_77777.Abort();
					this.oThrea_ddd_77777 = new System.Threading.Thread(ddd_77777);
					this.oThrea_ddd_77777.IsBackground = true;
					this.oThrea_ddd_77777.Start();
					//启动推流
					this.UsbCamera_Pusher_ = new nt_stream_relay_wrapper[1];
					if (this.UsbCamera_Pusher_[0] == null)
					{
						this.UsbCamera_Pusher_[0] = new nt_stream_relay_wrapper();
					}
					var pusher0 = this.UsbCamera_Pusher_[0];
					// Push size: a preview resolution that Is16Ratio9 accepts, read from
					// cbPreRes's text, gives 1920 x 1080; anything else, or no selection, gives
					// 1280 x 960.
					bool is16Ratio9 = this.cbPreRes.SelectedItem != null && Is16Ratio9(this.cbPreRes.SelectedItem.ToString());
					if (is16Ratio9)
					{
						destWidth = 1920;
						destHeight = 1080;
					}
					else
					{
						destWidth = 1280;
						destHeight = 960;
					}
					// The pusher gets the handle of player 0, the panel set as the camera's
					// HwndParent above.
					pusher0.UsbCameraPush(this.wnds.VideoSourPlayerlist[0].Handle, destWidth, destHeight);
					// ddd_FromFile_void is restarted the same way as ddd_77777.
					if (this.oThrea_ddd_FromFile != null)
						this.oThrea_ddd_FromFile.Abort();
					this.oThrea_ddd_FromFile = new System.Threading.Thread(ddd_FromFile_void);
					this.oThrea_ddd_FromFile.IsBackground = true;
					this.oThrea_ddd_FromFile.Start();
				}
				else if (this.hudong_mode == 1)
				{
				}
			}
			else
			{
				// With ss_yy null, selectedCam must be non-null here. The camera is not reopened;
				// only its format lists and zoom are rebuilt and its status set to previewing
				// again.
				this.selectedCam.str_displayName = this.selectedCam.DisplayName;
				// IMX174_1 cameras fill cbPreRes through IMX174_1_cbPreRes_void. Others enumerate
				// preview formats with cbPreFormat_SelectedIndexChanged detached during the fill,
				// then copy ExpType to the exposure control.
				if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX174_1)
				{
					this.IMX174_1_cbPreRes_void();
				}
				else
				{
					this.cbPreFormat.SelectedIndexChanged -= new EventHandler(this.cbPreFormat_SelectedIndexChanged);
					this.selectedCam.EnumPreviewMediaTypeToComBox(this.cbPreFormat, this.cbPreRes);
					this.cbPreFormat.SelectedIndexChanged += new EventHandler(this.cbPreFormat_SelectedIndexChanged);
					if (this.selectedCam != null)
						this.videoParam.TeExposure.Exptype = (int)selectedCam.ExpType;
				}
				// Unlike the branch above, the size comes from the text of cbPreRes's selected
				// item rather than from selectedCam.PreviewRes.
				if (this.cbPreRes.SelectedItem != null)
				{
					int num2 = 0;
					int num3 = 0;
					this.ReadResToInt(this.cbPreRes.SelectedItem.ToString(), ref num2, ref num3);
					this.ddMainWidth = num2;
					this.ddMainHeight = num3;
					HHSDK.HH_CHANNEL_INFO_SIMPLE info = default(HHSDK.HH_CHANNEL_INFO_SIMPLE);
					HHSDK.HHAV_INFO handle = default(HHSDK.HHAV_INFO);
					handle.nVideoWidth = this.ddMainWidth;
					handle.nVideoHeight = this.ddMainHeight;
					this.IsOpenImage = true;
					Point point = new Point(0, 0);
					Size size = new Size(0, 0);
					if (this.wnds.ScreenNumber == 1)
					{
						this.videoInfo[0].ZoomValue = this.mn1ScreenSetWindowMode(this.videoInfo[0].ZoomMode, handle.nVideoWidth, handle.nVideoHeight, 1, ref point, ref size);
					}
					else
					{
						this.videoInfo[0].ZoomValue = this.SetWindowMode(this.videoInfo[0].ZoomMode, handle.nVideoWidth, handle.nVideoHeight, 1, ref point, ref size);
					}
					this.IsOpenImage = false;
					if (this.wnds.ScreenNumber == 1)
					{
						this.DoctheLowerToolbar.Tezoom.Max = 200;
						this.DoctheLowerToolbar.Tezoom.Min = 5;
						this.DoctheLowerToolbar.Tezoom.TrackValueChaned -= new EventHandler(this.DocTezoom_ValueChaned);
						this.DoctheLowerToolbar.Tezoom.Value = this.videoInfo[0].ZoomValue;
						this.DoctheLowerToolbar.Tezoom.TrackValueChaned += new EventHandler(this.DocTezoom_ValueChaned);
						if (UI_mode == 1)
						{
							this.trackZoom.TrackValueChaned -= new System.EventHandler(this.trackZoom_TrackValueChaned);
							this.trackZoom.Min = this.DoctheLowerToolbar.Tezoom.Min;
							this.trackZoom.Max = this.DoctheLowerToolbar.Tezoom.Max;
							this.trackZoom.Value = this.DoctheLowerToolbar.Tezoom.Value;
							this.trackZoom.TrackValueChaned += new System.EventHandler(this.trackZoom_TrackValueChaned);
						}
						this.videoInfo[0].avInfo = handle;
						this.IPCam_MultipleScreen_OneScreen_Size();
					}
					this.videoInfo[0].avInfo = handle;
					this.videoInfo[0].chInfo = info;
					this.videoInfo[0].handleChannel = IntPtr.Zero;
					this.videoInfo[0].wndIndex = 0;
				}
				this.wnds.VideoSourPlayerlist[0].Visible = false;
				this.selectedCam.MultiThreadPreview = true;
				this.selectedCam.VideoStatus = VideoStatus.Previewing;
				this.selectedPanel = this.wnds.VideoSourPlayerlist[0];
				this.selectedCam.HwndParent = this.selectedPanel.Handle;
				this.lbPreRes.Enabled = (this.cbPreRes.Enabled = true);
				this.lbPreFormat.Enabled = (this.cbPreFormat.Enabled = true);
				this.wnds.VideoSourPlayerlist[0].BringToFront();
				this.wnds.VideoSourPlayerlist[0].Visible = true;
				// All listed tool buttons are enabled; this path starts no serial check, pusher or
				// worker threads.
				bool enabled = this.plPage13.Enabled = true;
				this.btMeause_t.Enabled = enabled;
				bool flag = this.btAutoFocus.Enabled = this.btLighting.Enabled = this.btCorross.Enabled = (this.btqiaozhinsheng.Enabled = (this.btautoqiaozhinsheng.Enabled = (this.btpinjin.Enabled = (this.btpinjinAuto.Enabled = true))));
			}
		}
	}
}
