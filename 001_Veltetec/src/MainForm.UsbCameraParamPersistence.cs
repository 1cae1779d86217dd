/*
 * Connects the application to network cameras over UDP, reacts to the wireless camera and video
 * crop controls, reads an identifier from a USB camera, and saves and restores USB camera video
 * settings in the product INI file. Saving and restoring work as a pair.
 * Write_UsbCameraAllParm_To_INI stores slider and checkbox values in the USBCamera section, keyed
 * by control Name. GetINIDaat_WriteUsbCamera reads the same keys back and pushes them to
 * selectedCam: as one parameter list for IMX678 devices, or property by property otherwise. Many
 * camera accesses here write a number to Aperture.Val first and then read or write Pan or Tilt.
 * Several handlers start background threads, aborting any earlier thread held in the same field
 * first, and share selectedCam, frame and the videoParam controls.
 */
using Veltetec.Connect;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Veltetec.oComponent;
using Veltetec.oTool;

namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
	{
		#region 方法

		#region   UDP
		/// <summary>
		/// Starts camera discovery according to hudong_mode. Mode 0 opens two UDP listeners on
		/// HostIP. Mode 1 probes for IP cameras on each network card and falls back to a WiFi
		/// camera search when none answer. Other mode values do nothing. An exception is shown in a
		/// message box and sets IsAutoAPCConintaoThreadExit to true.
		/// </summary>
		private void AutoApcConinte()
		{
			try
			{
				if (hudong_mode == 0) //中控核
				{
					// An empty HostIP string stops discovery before any socket is opened;
					// MsgFromIni2 shows message 135 instead.
					if (HostIP.ToString() == "")
					{
						//获取主机IP失败，
						MsgFromIni2(135);
						return;
					}
					PicListenCallback = new UdpTest.UdpNet.CallbackDelegateListenCB(PicUdpListenCB);    // 图片UDP消息回调函数
					// Ports 8199 and 8299 each get a unicast listener on HostIP and a broadcast
					// remote. Both listeners deliver to PicUdpListenCB, so that one callback
					// receives traffic from both ports.
					bool is_ok = mUdp.StartListen(UdpTest.UdpNet.NetComMode.Unicast, 8199, HostIP.ToString(), new UdpTest.UdpNet.CallbackDelegateListenCB(PicUdpListenCB));
					is_ok = mUdp.ConnectRemote(UdpTest.UdpNet.NetComMode.Broadcast, MAX_SIZE_DEVICE_DESCRIPTION, 8199, NetAddress("Broadcast"));
					is_ok = mUdp_SnedFile.StartListen(UdpTest.UdpNet.NetComMode.Unicast, 8299, HostIP.ToString(), new UdpTest.UdpNet.CallbackDelegateListenCB(PicUdpListenCB));
					is_ok = mUdp_SnedFile.ConnectRemote(UdpTest.UdpNet.NetComMode.Broadcast, MAX_SIZE_DEVICE_DESCRIPTION, 8299, NetAddress("Broadcast"));
					mTeacherIPCam.Clear();
				}
				else if (hudong_mode == 1)  //讲师机
				{
					// Mode 1 discovery runs only while no camera is selected; with one already
					// selected, the method returns without probing.
					if (selectedCam == null)
					{
						// Camera_Received is armed on Camera_udpServer before any probe below is
						// sent.
						Camera_udpServer.BeginReceive(new AsyncCallback(Camera_Received), Camera_udpServer);
						SearchNetworkCards();
						// With no network card found, the loading picture is hidden, any current
						// child form is closed and TopMost is cleared, so the main form no longer
						// stays above other windows.
						if (!(listNetCards.Count > 0))
						{
							picLoading.Visible = false;
							if (Generics.CurrentChildForm != null)
							{
								((IMyChildForm)Generics.CurrentChildForm).Iclose();
							}
							this.TopMost = false;
							return;
						}
						foreach (NetworkCard nc in listNetCards)
						{
							// Each card gets one APC probe and three set-to-UDP probes to HostIP, 500 ms
							// apart. This is about 2 s per card on the UI path.
							IPCamAPkkTOoUDP();
							Delay(500);
							IPCamSetToUDP(HostIP.ToString());
							Delay(500);
							IPCamSetToUDP(HostIP.ToString());
							Delay(500);
							IPCamSetToUDP(HostIP.ToString());
							Delay(500);
						}

						// SendMessage delivers WM_FindIPCamFinish synchronously, so this call
						// returns only after the form has handled it. The test below is the exact
						// complement of this one, so exactly one of the two branches runs.
						if (mIPCamApc.Count != 0 || mTeacherIPCam.Count != 0)
						{
							SendMessage(this.Handle, WM_FindIPCamFinish, 0, 0);
						}

						// With no camera found in either list, discovery switches to WiFi cameras.
						// It stores the form handle, clears WiFiCameraIPList, arms Received on
						// udpServer and restarts the WiFiCamera_UDP_ worker.
						if (mIPCamApc.Count == 0 && mTeacherIPCam.Count == 0)
						{

							AppSetZentatoId.Variables.MaFormHandle = this.Handle;
							WiFiCameraIPList.Clear();
							IPEndPoint anyEP = new IPEndPoint(IPAddress.Any, 8196);
							udpServer.BeginReceive(new AsyncCallback(Received), udpServer);
							// Any earlier worker in this field is aborted before being replaced.
							// IsBackground lets the process exit while the worker is still
							// running.
							if (WiFiCamera_UDP_oThread != null) WiFiCamera_UDP_oThread.Abort();
							WiFiCamera_UDP_oThread = new Thread(WiFiCamera_UDP_);
							WiFiCamera_UDP_oThread.IsBackground = true;
							WiFiCamera_UDP_oThread.Start();
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
				IsAutoAPCConintaoThreadExit = true;
			}
		}
		#endregion

		#region "视频调整"
		private void videoParamRdVideoCorpMenu_CheckedChanged(object sender, EventArgs e)
		{
			CamUi cam = frame.SelectedCam;
			if (cam == null) return;
			if (sender is RadioButtonEx)
			{
				RadioButtonEx rd = sender as RadioButtonEx;
				if (!this.videoParam.CkVideoCrop.Checked)
					return;
			}
		}

		private void videoParamRdVideoCorpAuto_CheckedChanged(object sender, EventArgs e)
		{
			CamUi cam = frame.SelectedCam;
			if (cam == null) return;
			if (sender is RadioButtonEx)
			{
				RadioButtonEx rd = sender as RadioButtonEx;
				if (!this.videoParam.CkVideoCrop.Checked)
					return;
			}
		}

		/// <summary>
		/// The crop radio buttons follow the crop checkbox: checking it enables both the manual and
		/// auto choices, and unchecking disables both. Nothing changes while no camera is selected.
		/// </summary>
		private void videoParamCkVideoCrop_CheckedChanged(object sender, EventArgs e)
		{
			CamUi cam = frame.SelectedCam;
			if (cam == null) return;

			CheckBox ck = sender as CheckBox;
			if (ck.Checked)
			{
				this.videoParam.RdVideoCorpMenu.Enabled = this.videoParam.RdVideoCorpAuto.Enabled = true;
			}
			else
			{
				this.videoParam.RdVideoCorpMenu.Enabled = this.videoParam.RdVideoCorpAuto.Enabled = false;
			}
		}
		#endregion
		/// <summary>
		/// Handles the wireless camera toggle. Checking it selects device index 0, saves IsWiFi,
		/// opens the preview and, for a wireless camera, starts the message, LED, video parameter
		/// and key check threads. Unchecking saves the flag and closes a selected wireless camera.
		/// </summary>
		private void ckWireless_CheckedChanged(object sender, EventArgs e)
		{
			if (this.videoParam.CkWirlessCam.Checked) //点击无线摄像头时所执行的代码
			{
				int old_i = -1;
				cbVideoDevice.SelectedIndex = old_i = 0;
				RefreshSelectedCam(old_i);
				frame.IsTrySelsetDev = true;
				try
				{
					// IsWiFi is written as "True" or "False" in the AdsetForm section. A failed
					// write is caught and ignored, so the toggle still proceeds.
					oLang.WritePrivateProfileString("AdsetForm", "IsWiFi", this.videoParam.CkWirlessCam.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
				}
				catch (Exception e1)
				{
				}
				this.videoParam.CkWirlessCam.Refresh();
				if (fulltoolform != null)
					if (!fulltoolform.IsDisposed)
						fulltoolform.Refresh();
				if (frame.SelectedCam != null)
				{
					frame.IsDocToVideo = false;
					OnRunPreviewPage(frame);
				}


				if (frame.SelectedCam != null)
				{
					// A camera still in the Stoping state after the preview request counts as an
					// open failure. An empty OpenErr.bin is created in SettingIniFilePath, message
					// 73 is shown, and no wireless thread is started.
					if (frame.SelectedCam.VideoStatus == VideoStatus.Stoping)
					{
						try
						{
							System.IO.File.Create(AppSetZentatoId.Variables.SettingIniFilePath + "\\OpenErr.bin").Close();
						}
						catch (Exception ex)
						{
						}
						MsgFromIni2(73);
						return;
					}
				}

				if (frame.SelectedCam != null && frame.SelectedCam.IsDevice("wireless", "cam"))
				{
					// The message check thread gets 500 ms and is then aborted. IsWifiMsgChcekOK,
					// as it stands after that window, decides whether the LED controls are shown.
					// The sleep runs inside this event handler, so the form waits for it.
					oThread = new Thread(new ThreadStart(this.Tread_WifiMsgChcek));
					oThread.IsBackground = true;
					oThread.Start();

					System.Threading.Thread.Sleep(500);
					oThread.Abort();

					if (IsWifiMsgChcekOK)
					{
						if (oThread != null)
						{
							oThread.Abort();
						}
						oThread = new Thread(new ThreadStart(this.WifiLedTimer_Chcek));
						oThread.IsBackground = true;
						oThread.Start();

						this.videoParam.TeLed.Visible = this.videoParam.CkLed.Visible = true;

						// Each handler is removed before it is added, so toggling again does not
						// attach it twice. The LED slider range, 0 to 4, is set while its value
						// handler is detached.
						this.videoParam.TeLed.TrackValueChaned -= new EventHandler(TeLed_ValueChaned);
						this.videoParam.TeLed.Max = 4;
						this.videoParam.TeLed.Min = 0;
						this.videoParam.TeLed.TrackValueChaned += new EventHandler(TeLed_ValueChaned);
						this.videoParam.TeLed.MouseUp -= new MouseEventHandler(TeLed_MouseUp);
						this.videoParam.TeLed.MouseUp += new MouseEventHandler(TeLed_MouseUp);
						this.videoParam.CkLed.CheckedChanged -= new EventHandler(CkLed_CheckedChanged);
						this.videoParam.CkLed.CheckedChanged += new EventHandler(CkLed_CheckedChanged);

						theLowerToolbar.LedUser1.Ledtxt.Text = frame.SelectedCam.LedValue.Val.ToString();
						theLowerToolbar.LedUser1.BtLedAdd.Click -= new EventHandler(BtLedAdd_Click);
						theLowerToolbar.LedUser1.BtLedAdd.Click += new EventHandler(BtLedAdd_Click);
						theLowerToolbar.LedUser1.BtLedLoss.Click -= new EventHandler(BtLedLoss_Click);
						theLowerToolbar.LedUser1.BtLedLoss.Click += new EventHandler(BtLedLoss_Click);

						// The lower toolbar LED control is shown only in Booth start mode.
						if (!(frame.StartMode == StartMode.Booth))
						{
							theLowerToolbar.LedUser1.Visible = false;
						}
						else
						{
							theLowerToolbar.LedUser1.Visible = true;
						}
					}
					else
					{
						this.videoParam.TeLed.Visible = this.videoParam.CkLed.Visible = false;
					}

					if (frame.SelectedCam.IsDevice("wireless", "cam"))
					{
						// Each thread field is aborted before being replaced, so the field holds
						// one video parameter refresh thread and one key check thread at a time.
						if (WifiCamVideoPrmoThread != null)
						{
							WifiCamVideoPrmoThread.Abort();
						}
						WifiCamVideoPrmoThread = new Thread(new ThreadStart(this.WifiRefreshVideoParam));
						WifiCamVideoPrmoThread.IsBackground = true;
						WifiCamVideoPrmoThread.Start();
					}
					if (KeyCheckoThread != null)
					{
						KeyCheckoThread.Abort();
					}
					KeyCheckoThread = new Thread(new ThreadStart(this.WifiKeyCheck));
					KeyCheckoThread.IsBackground = true;
					KeyCheckoThread.Start();
				}
			}
			else
			{
				try
				{
					oLang.WritePrivateProfileString("AdsetForm", "IsWiFi", this.videoParam.CkWirlessCam.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + frame.AppProductName + ".ini");
				}
				catch (Exception e2)
				{
				}
				// Unchecking closes only a wireless camera: it is marked stopped and closed,
				// removed from openCams and deselected, and IsTrySelsetDev is cleared. A camera of
				// another type stays selected.
				if (frame.SelectedCam != null)
				{
					if (frame.SelectedCam.IsDevice("wireless", "cam"))
					{
						frame.SelectedCam.VideoStatus = VideoStatus.Stoping;
						frame.SelectedCam.OpenStatus = OpenStatus.Close;
						frame.openCams.Remove(frame.SelectedCam);

						frame.IsTrySelsetDev = false;
						frame.SelectedCam = null;
					}
				}
			}
		}
		private void CallbackDelegateUserWndProc(IntPtr ptrDev, IntPtr hwnd, int msg, int wparam, int lparam)
		{

		}
		#region IPClientList
		/// <summary>
		/// Returns an identifier for selectedCam, or an empty string when none is selected. With an
		/// open serial port, the identifier comes from GetDataReceivedSN. Otherwise it is built
		/// from two rounds of Pan and Tilt reads, after writing 160 and then 170 to Aperture; each
		/// 16-bit reading adds two characters, high byte first.
		/// </summary>
		string Camera_Get_SN()
		{
			oUvc cam = selectedCam;
			if (cam == null) return "";
			string sn = "";
			int ap, Pan, tilt;
			ap = Pan = tilt = 0;
			if (cam.comport != null && cam.comport.IsOpen)
			{
				sn = GetDataReceivedSN(cam.comport);
			}
			else
			{
				cam.Aperture.Val = 160;
				Pan = 0;
				tilt = 0;
				int K = 0;
				// Polls Pan until it is non-zero, waiting about 20 ms per try. It gives up after
				// MAX_SIZE_DEVICE_DESCRIPTION + 1 reads and keeps the last value, which may still
				// be 0.
				do
				{
					Delay(10);
					Pan = cam.Pan.Val;
					Delay(10);
					K = K + 1;
					if (K > MAX_SIZE_DEVICE_DESCRIPTION)
					{
						break;
					}
				} while (Pan == 0);
				int J = 0;
				do
				{
					Delay(10);
					tilt = cam.Tilt.Val;
					Delay(10);
					J = J + 1;
					if (J > MAX_SIZE_DEVICE_DESCRIPTION)
					{
						break;
					}
				} while (tilt == 0);
				// Example: Pan 0x1234 and Tilt 0x0056 append the characters U+0012, U+0034, U+0000
				// and U+0056. The U+0000 is stripped below.
				sn += ((char)((Pan >> 8) & 0xFF)).ToString() + ((char)(Pan & 0xFF)).ToString() + ((char)((tilt >> 8) & 0xFF)).ToString() + ((char)(tilt & 0xFF)).ToString();
				// Wireless cameras get an extra 500 ms before the second Aperture write.
				if (cam.IsDevice("wireless", "cam"))
					Delay(500);
				cam.Aperture.Val = 170;
				K = 0;
				do
				{
					Delay(10);
					Pan = cam.Pan.Val;
					Delay(10);
					K = K + 1;
					if (K > MAX_SIZE_DEVICE_DESCRIPTION)
					{
						break;
					}
				} while (Pan == 0);
				J = 0;
				do
				{
					Delay(10);
					tilt = cam.Tilt.Val;
					Delay(10);
					J = J + 1;
					if (J > MAX_SIZE_DEVICE_DESCRIPTION)
					{
						break;
					}
				} while (tilt == 0);
				sn += ((char)((Pan >> 8) & 0xFF)).ToString() + ((char)(Pan & 0xFF)).ToString() + ((char)((tilt >> 8) & 0xFF)).ToString() + ((char)(tilt & 0xFF)).ToString();
				// Stripping U+0000 can leave fewer than eight characters, and an empty string when
				// every byte read was zero.
				sn = sn.Replace("\0", "");
				return sn;
			}

			return sn;
		}
		#endregion
		#endregion
		//记录USBCamera的数据
		private void WriteUSBCameraParmToINI(string parm_name, string parm_value)
		{

			// Writes one key to the USBCamera section of
			// SettingIniFilePath\setting\app\<frame_AppProductName>.ini. GetINIDaat_WriteUsbCamera
			// reads this same section and path back.
			oLang.WritePrivateProfileString("USBCamera", parm_name, parm_value, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
		}

		/// <summary>
		/// Saves the current video settings to the INI. Nothing is saved while
		/// USBCamera1200_GetVideoParam_oThread is set, or for an IMX678 camera whose serial port is
		/// null or closed. Roll is saved only when the camera reports Roll.Support == 1.
		/// </summary>
		private void Write_UsbCameraAllParm_To_INI()
		{
			if (USBCamera1200_GetVideoParam_oThread != null)
				return;

			if (selectedCam != null)
			{
				if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && (selectedCam.comport == null || !selectedCam.comport.IsOpen))
				{
					Veltetec.tools.LogHelper.Info("Serial port is null or not open yet, will not save params");
					return;
				}
				if (selectedCam.Roll.Support == 1)
					WriteUSBCameraParmToINI("Roll", selectedCam.Roll.Val.ToString());
			}

			if (is_1200USBCamera)
			{
				if (this.selectedCam != null)
				{
					// For a 1200 camera, the Pan value read after writing 453170 to Aperture is
					// saved as SliceMode. The restore repeats the same write and read and compares
					// the result with this saved value.
					this.selectedCam.Aperture.Val = 453170;
					WriteUSBCameraParmToINI("SliceMode", this.selectedCam.Pan.Val.ToString());
				}
			}
			//============判断UI画布是否为0改变=================
			if (UI_mode == 0)
			{
				if (selectedCam != null)
				{
					// Auto exposure is taken from Exposure.Flag when a camera is selected (1 gives
					// "True", anything else "False") and from the checkbox otherwise. White
					// balance below follows the same rule. Slider values always come from the UI.
					WriteUSBCameraParmToINI(this.videoParam.CkExposure.Name.ToString(), selectedCam.Exposure.Flag == 1 ? "True" : "False");
				}
				else
				{
					WriteUSBCameraParmToINI(this.videoParam.CkExposure.Name.ToString(), this.videoParam.CkExposure.Checked.ToString());
				}
				WriteUSBCameraParmToINI(this.videoParam.TeExposure.Name.ToString(), this.videoParam.TeExposure.Value.ToString());

				if (selectedCam != null)
				{
					WriteUSBCameraParmToINI(this.videoParam.CkWb.Name.ToString(), selectedCam.WhiteBalance.Flag == 1 ? "True" : "False");
				}
				else
				{
					WriteUSBCameraParmToINI(this.videoParam.CkWb.Name.ToString(), this.videoParam.CkWb.Checked.ToString());
				}
				WriteUSBCameraParmToINI(this.videoParam.TeWBR.Name.ToString(), this.videoParam.TeWBR.Value.ToString());
				WriteUSBCameraParmToINI(this.videoParam.TeWBB.Name.ToString(), this.videoParam.TeWBB.Value.ToString());

				WriteUSBCameraParmToINI(this.videoParam.TeBrightness.Name.ToString(), this.videoParam.TeBrightness.Value.ToString());
				WriteUSBCameraParmToINI(this.videoParam.TeContrast.Name.ToString(), this.videoParam.TeContrast.Value.ToString());
				WriteUSBCameraParmToINI(this.videoParam.TeSaturation.Name.ToString(), this.videoParam.TeSaturation.Value.ToString());
				WriteUSBCameraParmToINI(this.videoParam.teHUE.Name.ToString(), this.videoParam.teHUE.Value.ToString());
				WriteUSBCameraParmToINI(this.videoParam.TeGamma.Name.ToString(), this.videoParam.TeGamma.Value.ToString());
				WriteUSBCameraParmToINI(this.videoParam.TeSHARPNESS.Name.ToString(), this.videoParam.TeSHARPNESS.Value.ToString());

			}
		}

		private void videoParam_ckSaveVideoParam_CheckedChanged(object sender, EventArgs e)
		{
			// Persists the save-parameters checkbox as IsSaveVideoParam in the VideoParam section.
			// RegisterSaveParamCheckbox detaches this handler while it loads the value, so loading
			// does not write the value back.
			oLang.WritePrivateProfileString("VideoParam", "IsSaveVideoParam", this.videoParam.ckSaveVideoParam.Checked.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
		}

		/// <summary>
		/// Restores saved settings to selectedCam when the save-parameters checkbox is on;
		/// otherwise it calls GuoZhan_btDefaultVideoParma_void. For a 1200 camera, the restore also
		/// requires USBCamera1200WorkMode to equal the Pan value read after writing 453140 to
		/// Aperture. Exceptions are logged, not rethrown, and steps applied before a failure stay
		/// applied.
		/// </summary>
		private void GetINIDaat_WriteUsbCamera()
		{
			try
			{
				if (this.selectedCam == null) return;

				this.RegisterSaveParamCheckbox();
				bool flag = true;
				if (is_1200USBCamera)
				{
					string userConfig = oLang.oReadStringFromIni("USBCamera", "USBCamera1200WorkMode", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					this.selectedCam.Aperture.Val = 453140;
					string str2 = this.selectedCam.Pan.Val.ToString();
					if (userConfig == str2)
						flag = true;
					else
						flag = false;
				}
				if (this.videoParam.ckSaveVideoParam.Checked && flag)//保存
				{
					// int.TryParse sets value to 0 when parsing fails, so an unparsable Roll entry
					// writes 0 rather than the initial 90. An empty entry leaves Roll unchanged.
					int value = 90;
					string UsebCamera_Roll = oLang.oReadStringFromIni("USBCamera", "Roll", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					if (UsebCamera_Roll != "")
					{
						int.TryParse(UsebCamera_Roll.ToString(), out value);
						this.selectedCam.Roll.Val = value;
					}

					string CkExposure = oLang.oReadStringFromIni("USBCamera", this.videoParam.CkExposure.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					string CkWb = oLang.oReadStringFromIni("USBCamera", this.videoParam.CkWb.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");

					string TeBrightness = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeBrightness.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					string TeContrast = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeContrast.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					string TeSaturation = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeSaturation.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					string teHUE = oLang.oReadStringFromIni("USBCamera", this.videoParam.teHUE.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					string TeGamma = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeGamma.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					string TeSHARPNESS = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeSHARPNESS.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					// When all six slider entries are exactly "0", the restore stops here. For
					// IMX678, the camera's current parameter list is still cached in
					// PUcurCameraParameter. An empty entry is not "0", so it does not trigger this
					// exit.
					if (TeBrightness == "0" && TeContrast == "0" && TeSaturation == "0" && teHUE == "0" && TeGamma == "0" && TeSHARPNESS == "0")
					{
						if (this.selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678)
						{
							PUcurCameraParameter = selectedCam.GetCameraParameter();
						}
						return;
					}

					string SliceMode = oLang.oReadStringFromIni("USBCamera", "SliceMode", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
					// SliceMode is applied only for 1200 cameras that are neither IMX174_1 nor
					// IMX678, and only when the camera's current value differs. Then 460850 goes
					// to Aperture and the saved value to Pan, and WhiteBalance.Flag is set to 2
					// and back to 1, 200 ms apart.
					if (SliceMode != "" && is_1200USBCamera && this.selectedCam.ExpType != DVS_MACHINE_TYPE.IMX174_1 && this.selectedCam.ExpType != DVS_MACHINE_TYPE.IMX678)
					{
						int.TryParse(SliceMode.ToString(), out value);
						this.selectedCam.Aperture.Val = 453170;
						int t_Pan4 = this.selectedCam.Pan.Val;
						if (t_Pan4 != value)
						{
							this.selectedCam.Aperture.Val = 460850;
							this.selectedCam.Pan.Val = value;
							this.selectedCam.WhiteBalance.Flag = 2;
							Delay(200);
							this.selectedCam.WhiteBalance.Flag = 1;
						}
					}

					if (selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678)
					{
						PUcurCameraParameter = selectedCam.GetCameraParameter();
					}
					// IMX678 cameras are restored by editing the fetched list and sending it once
					// with SetCameraParameter; a null or empty list takes the per-property path
					// instead. Index map: 0 brightness, 1 exposure mode (8 for "true", otherwise
					// 1), 2 exposure value, 4 white balance mode, 5 TeWBR, 6 TeWBB, 7 contrast, 8
					// hue, 9 saturation, 10 sharpness, 11 gamma. Index 3 keeps the value read from
					// the camera.
					if (this.selectedCam.ExpType == DVS_MACHINE_TYPE.IMX678 && PUcurCameraParameter != null && PUcurCameraParameter.Count > 0)
					{
						if (TeBrightness != "")
						{
							int.TryParse(TeBrightness.ToString(), out value);

							PUcurCameraParameter[0] = Glabal.GetBrightnessValueForUsb(this.selectedCam, value);
						}

						if (CkExposure != "")
						{
							if (CkExposure.ToLower() == "true")
								PUcurCameraParameter[1] = 8;
							else
							{
								PUcurCameraParameter[1] = 1;
								string TeExposure = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeExposure.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
								if (TeExposure != "")
								{
									int.TryParse(TeExposure.ToString(), out value);
									PUcurCameraParameter[2] = value;
								}
							}
						}

						// CkWb is not tested for empty here, so an empty entry counts as manual
						// white balance and sets index 4 to 0.
						if (CkWb.ToLower() == "true")
						{
							PUcurCameraParameter[4] = 1;
						}
						else
						{
							PUcurCameraParameter[4] = 0;
							string TeWBR = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeWBR.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
							string TeWBB = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeWBB.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");


							// WbG receives the TeWBR value and value receives the TeWBB value.
							// Both entries must be present, or neither index changes.
							if (TeWBB != "" && TeWBR != "")
							{
								int WbG = 0;
								int.TryParse(TeWBB.ToString(), out value);
								int.TryParse(TeWBR.ToString(), out WbG);
								PUcurCameraParameter[5] = WbG;
								PUcurCameraParameter[6] = value;

							}
						}

						if (TeContrast != "")
						{
							int.TryParse(TeContrast.ToString(), out value);
							PUcurCameraParameter[7] = value;
						}
						if (teHUE != "")
						{
							int.TryParse(teHUE.ToString(), out value);
							PUcurCameraParameter[8] = value;
						}
						if (TeSaturation != "")
						{
							int.TryParse(TeSaturation.ToString(), out value);
							PUcurCameraParameter[9] = value;
						}
						if (TeSHARPNESS != "")
						{
							int.TryParse(TeSHARPNESS.ToString(), out value);
							PUcurCameraParameter[10] = value;
						}
						if (TeGamma != "")
						{
							int.TryParse(TeGamma.ToString(), out value);
							PUcurCameraParameter[11] = value;
						}

						selectedCam.SetCameraParameter(PUcurCameraParameter, false);
					}
					else
					{
						//曝光
						if (CkExposure != "")
						{
							// An empty exposure entry ends the restore, so white balance,
							// brightness and the other sliders are not applied. Manual exposure
							// sets Exposure.Flag to 2, waits one second, then writes 80 to
							// Aperture and the saved value to Pan.
							if (CkExposure.ToLower() == "false")
							{
								this.selectedCam.Exposure.Flag = 2;

								string TeExposure = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeExposure.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
								if (TeExposure != "")
								{
									DelaySeconds(1);
									int.TryParse(TeExposure.ToString(), out value);

									this.selectedCam.Aperture.Val = 80;
									this.selectedCam.Pan.Val = value;

								}
							}
							else
							{
								this.selectedCam.Exposure.Flag = 1;
							}
						}
						else
						{
							return;
						}

						//白平衡
						if (CkWb != "" && this.selectedCam.ExpType != DVS_MACHINE_TYPE.IMX174_1)
						{
							// White balance is skipped for IMX174_1. Manual white balance first
							// sets VideoStatus to Dispalying on non-1200 cameras. It then waits
							// 500 ms before setting WhiteBalance.Flag to 2 and writing the saved
							// channels.
							if (CkWb.ToLower() == "false")
							{
								if (!is_1200USBCamera && this.selectedCam != null)
								{
									this.selectedCam.VideoStatus = VideoStatus.Dispalying;
								}
								Delay(500);
								this.selectedCam.WhiteBalance.Flag = 2;
								string WbR = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeWBR.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
								string WbB = oLang.oReadStringFromIni("USBCamera", this.videoParam.TeWBB.Name, AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");


								if (WbB != "" && WbR != "")
								{
									int WbG = 0;
									int.TryParse(WbB.ToString(), out value);
									int.TryParse(WbR.ToString(), out WbG);

									// A camera with IsBacklightCompensation and a serial port
									// object that is not open gets both channels through
									// oDshowEx.SetDeviceProperty. Every other camera gets TeWBB
									// through Tilt and TeWBR through Pan, each after 40 is written
									// to Aperture.
									if (this.selectedCam.IsBacklightCompensation
										&& this.selectedCam.comport != null && !this.selectedCam.comport.IsOpen)
									{
										int ret1 = oDshowEx.SetDeviceProperty(this.selectedCam.DevPtr, 1, 3, WbG, 2, "");
										int ret2 = oDshowEx.SetDeviceProperty(this.selectedCam.DevPtr, 1, 6, value, 2, "");
									}
									else
									{
										this.selectedCam.Aperture.Val = 40;
										this.selectedCam.Tilt.Val = value;
										this.selectedCam.Aperture.Val = 40;
										this.selectedCam.Pan.Val = WbG;
									}
								}

							}
							else
							{
								this.selectedCam.WhiteBalance.Flag = 1;
							}
						}
						//亮度
						if (TeBrightness != "")
						{
							// Brightness goes to Gain after conversion by
							// Glabal.GetBrightnessValueForUsb. Before that, 453140 is written to
							// Aperture and Pan is read.
							int.TryParse(TeBrightness.ToString(), out value);
							this.selectedCam.Aperture.Val = 453140;
							int t_Pan = this.selectedCam.Pan.Val;
							this.selectedCam.Gain.Val = Glabal.GetBrightnessValueForUsb(this.selectedCam, value);
						}
						if (TeContrast != "")
						{
							int.TryParse(TeContrast.ToString(), out value);
							this.selectedCam.Contrast.Val = value;

						}
						// Saturation and hue, like white balance, are not restored on IMX174_1
						// cameras.
						if (TeSaturation != "" && this.selectedCam.ExpType != DVS_MACHINE_TYPE.IMX174_1)
						{
							int.TryParse(TeSaturation.ToString(), out value);
							this.selectedCam.Saturation.Val = value;
						}
						//Hue
						if (teHUE != "" && this.selectedCam.ExpType != DVS_MACHINE_TYPE.IMX174_1)
						{
							int.TryParse(teHUE.ToString(), out value);
							this.selectedCam.Hue.Val = value;
						}
						if (TeGamma != "")
						{
							int.TryParse(TeGamma.ToString(), out value);
							this.selectedCam.Gamma.Val = value;
						}
						if (TeSHARPNESS != "")
						{
							int.TryParse(TeSHARPNESS.ToString(), out value);
							this.selectedCam.Sharpness.Val = value;
						}
					}
				}
				else
				{
					GuoZhan_btDefaultVideoParma_void();
				}
			}
			catch (Exception ex)
			{
				writeLog("Error2693");
				writeLog(ex.ToString());
			}
		}

		/// <summary>
		/// Loads IsSaveVideoParam into the checkbox with its handler detached, so the load does not
		/// trigger a write, and the handler ends up attached once. Any value other than "true", in
		/// any letter case, unchecks the box.
		/// </summary>
		private void RegisterSaveParamCheckbox()
		{
			this.videoParam.ckSaveVideoParam.CheckedChanged -= new EventHandler(this.videoParam_ckSaveVideoParam_CheckedChanged);
			string CkSaveVideoParam2 = oLang.oReadStringFromIni("VideoParam", "IsSaveVideoParam", AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
			if (CkSaveVideoParam2.ToLower() == "true")
				this.videoParam.ckSaveVideoParam.Checked = true;
			else
				this.videoParam.ckSaveVideoParam.Checked = false;
			this.videoParam.ckSaveVideoParam.CheckedChanged += new EventHandler(this.videoParam_ckSaveVideoParam_CheckedChanged);
		}

		private void PhoneAppQDcode_Click(object sender, EventArgs e)
		{
			// Closes any live QDCodeForm and replaces it with a new one initialised with 1 and
			// shown owned by the main form. PicQdCode_Click does the same with 0.
			if (QDCodeform != null)
				if (!QDCodeform.IsDisposed)
					QDCodeform.Close();
			QDCodeform = new QDCodeForm();
			QDCodeformInit(1);
			QDCodeform.Show(this);
		}

		private void PicQdCode_Click(object sender, EventArgs e)
		{
			if (QDCodeform != null)
				if (!QDCodeform.IsDisposed)
					QDCodeform.Close();
			QDCodeform = new QDCodeForm();
			QDCodeformInit(0);
			QDCodeform.Show(this);
		}
	}

}
