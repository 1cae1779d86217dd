/*
 * Partial MainForm code that toggles a centred crosshair, switches and opens cameras, and runs an
 * endless self-test loop that drives the form's own click and value handlers with pauses between
 * steps. It also polls whether the window is covered, to hide or show the floating tool and menu
 * forms, and keeps the preview-resolution slider in step with the resolution combo box. Helpers
 * start an external recorder process, read a whole file, convert NV12 frames to BGRA and listen
 * for UDP text. Shared state includes AppSetZentatoId.Variables, selectedCam, mListCamsInfo and
 * frame. Many of the event handlers here are empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Drawing.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using AxKoDrawLib;
using Veltetec.oComponent;
using Veltetec.oTool;

using TabControl = System.Windows.Forms.TabControl;


namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter,IMyParentForm
	{
		/// <summary>
		/// Flips the crosshair flag and either lays out the two line controls or hides them. Both
		/// lines are 10% of the panel width long and are centred on the panel. For an 800x600
		/// panel: Corror1 is 80x1 at (360,300) and Corror2 is 1x80 at (400,260).
		/// </summary>
		void btCorrose_Click_void()
		{
			AppSetZentatoId.Variables.IsCorrosDisplay = !AppSetZentatoId.Variables.IsCorrosDisplay;
			if (AppSetZentatoId.Variables.IsCorrosDisplay)
			{
				btCorross.Selected = true;
				Corror1.Height = 1;
				Corror1.Width = (int)(this.tabVideoPage.Panel2.Width * 0.1);
				Corror2.Width = 1;
				Corror2.Height = (int)(this.tabVideoPage.Panel2.Width * 0.1);
				Corror1.BackColor = Corror2.BackColor = AppSetZentatoId.Variables.st_LineColor;
				Corror1.Location = new Point(this.tabVideoPage.Panel2.Width / 2 - Corror1.Width / 2, this.tabVideoPage.Panel2.Height / 2 - Corror1.Height / 2);
				Corror2.Location = new Point(this.tabVideoPage.Panel2.Width / 2 - Corror2.Width / 2, this.tabVideoPage.Panel2.Height / 2 - Corror2.Height / 2);
				Corror2.Visible = Corror1.Visible = true;
				// Both lines are brought in front so the video surface does not hide them.
				Corror1.BringToFront();
				Corror2.BringToFront();
			}
			else
			{
				Corror2.Visible = Corror1.Visible = false;
				btCorross.Selected = false;
			}
		}

		/// <summary>
		/// The arg parameter is replaced by a fixed argument string built from the "RtspCameraIP"
		/// address. That string copies the RTSP stream into 10-second segment files. The call waits
		/// until the process exits, so the calling thread is held for the whole recording.
		/// </summary>
		private void ExeCmd_ffmpegRecord(string exe, string arg)
		{
			arg = "-i rtsp://" + NetAddress("RtspCameraIP") + "/av0_1 -c copy -f segment -segment_time 10 -movflags frag_keyframe+empty_moov -strftime 1 d:\\333.mp4";
			System.Diagnostics.Process p = new System.Diagnostics.Process();
			p.StartInfo.FileName = exe;
			p.StartInfo.Arguments = arg;
			p.StartInfo.UseShellExecute = false;
			p.StartInfo.RedirectStandardInput = false;
			p.StartInfo.RedirectStandardOutput = false;
			p.StartInfo.RedirectStandardError = false;
			p.StartInfo.CreateNoWindow = true;
			p.Start();
			p.WaitForExit();
			p.Close();
		}
		/// <summary>
		/// Loops forever and never returns. Any exception ends only the current pass, and the next
		/// pass starts again from the top.
		/// </summary>
		private void DemTest()
		{
			button1.Text = "正在测试中";
			while (true)
			{
				try
				{
						writeLog("test-111=检查文件数");
						//删除测试图片
						DirectoryInfo direction = new DirectoryInfo(frame.PictureSavePath);
						FileSystemInfo[] files = direction.GetFileSystemInfos();
						
						// After 20 or more saved entries, the picture folder is cleared and the
						// picture list is refreshed, so test snapshots do not pile up.
						if (files.Length >= 20) {


							DelectDir(frame.PictureSavePath);
							mnRightrefresh_Click(mnRightrefresh, null);
							writeLog("test-111=删除图片");
							
						}
						
						// With no camera selected, the list is enumerated again and the first
						// camera is opened into the first player. The resolution handler is
						// removed before it is added, so repeated passes never attach it twice.
						if (selectedCam == null)
						{
							writeLog("test-没有找到相机，重新枚举相机出图");
							RefreshCamInfoList("");
							if (mListCamsInfo.Count > 0)
							{
								selectedCam = new oUvc(mListCamsInfo[0].DevPtr, mListCamsInfo[0].ComReadDeviceName);

							selectedCam.str_displayName = selectedCam.DisplayName;

							OpenCam(selectedCam, wnds.VideoSourPlayerlist[0].ClientRectangle,"");
							if(selectedCam.OpenStatus == OpenStatus.Open && selectedCam.VideoStatus == VideoStatus.Stoping)
							{
								//增加分辨率下拉框事件
								this.cbPreRes.SelectedIndexChanged -= CbPreviewRes_SelectedIndexChanged;
								this.cbPreRes.SelectedIndexChanged += CbPreviewRes_SelectedIndexChanged;
								Ge_VideoParm_Val_and_QDCodeToUI();
							}
						}
						}
						DelaySeconds(1);
						btVideoSetting_Click(btVideoSetting, null);
						btVideoSetting.Selected = true;
						writeLog("test-111=切换到视频参数栏");
						DelaySeconds(2);

						
						
						// Shows the serial number read from the camera in a large label centred
						// under the video panel for three seconds.
						CameraSN = Get_SN();
						this.lbToAvi.Text = "读取SN=" + CameraSN.ToString();
						this.lbToAvi.Font = new Font(frame.CurFont.Name, 40F);
						this.lbToAvi.Location = new Point(tabVideoPage.Location.X + tabVideoPage.Panel2.Width / 2 - this.lbToAvi.Width / 2, tabVideoPage.Location.Y + tabVideoPage.Panel2.Height - lbToAvi.Height - MAX_PULL_ADDR_NUM);
						this.lbToAvi.Visible = true;
						this.lbToAvi.BringToFront();
				
						writeLog("test-111=读取SN");
						DelaySeconds(3);
						
						this.lbToAvi.Visible = false;
						btVideoSetting_Click(btVideoSetting, null);
						btVideoSetting.Selected = true;
						writeLog("test-111=切换到视频参数栏");
						DelaySeconds(2);

						btFitMirrow_Click(btFitMirrow, null);
						DelaySeconds(2);
						btfitFilp_Click(btfitFilp, null);
						DelaySeconds(2);

						writeLog("test-111=设置图像方向");
						// Each control value is set and then its change handler is called directly
						// with null event args, so those handlers must accept null.
						videoParam.teHUE.Value = 200;
						videoParam_TeHUE_TrackValueChaned(videoParam.teHUE, null);
						DelaySeconds(2);

						//饱和度
						videoParam.TeSaturation.Value = 53;
						videoParam_TeSaturation_TrackValueChaned(videoParam.TeSaturation, null);

						// Checks only the first radio option that is both visible and not yet
						// checked; if all are already checked or hidden, nothing changes.
						writeLog("test-111=设置图像属性");
						//远近景
						if (videoParam.ChRd1_BF_RD_GD.Visible && !videoParam.ChRd1_BF_RD_GD.Checked)
							videoParam.ChRd1_BF_RD_GD.Checked = true;
						else if (videoParam.ChRd2_BF_GN.Visible && !videoParam.ChRd2_BF_GN.Checked)
							videoParam.ChRd2_BF_GN.Checked = true;
						else if (videoParam.ChRd3_DF.Visible && !videoParam.ChRd3_DF.Checked)
							videoParam.ChRd3_DF.Checked = true;
						writeLog("test-111=切片模式");
						DelaySeconds(20);
						writeLog("test-111=恢复默认参数");
						btSnapShot_Click(btSnapshot, null);
						DelaySeconds(5);
						writeLog("test-111=拍照");
						
						

				}
				catch (Exception)
				{

				}
			}
		}
		/// <summary>
		/// FileMode.OpenOrCreate creates a missing file, which then comes back as an empty array.
		/// The buffer length is the file length cast to int.
		/// </summary>
		protected byte[] AuthGetFileData(string fileUrl)
		{
			using (FileStream fs = new FileStream(fileUrl, FileMode.OpenOrCreate, FileAccess.Read))
			{
				byte[] buffur = new byte[fs.Length];
				fs.Read(buffur, 0, (int)fs.Length);
				return buffur;

			}
		}
		/// <summary>
		/// 将NV12格式的YUV数据转换为BGRA格式
		/// </summary>
		/// <param name="yuvData">YUV数据的字节数组</param>
		/// <param name="width">图像的宽度</param>
		/// <param name="height">图像的高度</param>
		/// <returns>转换后的BGRA格式的OpenCvSharp Mat对象</returns>
		static OpenCvSharp.Mat ConvertYuv2NV12ToMat(byte[] yuvData, int width, int height)
		{
			// NV12 stores a full-size Y plane followed by a half-height interleaved UV plane, so
			// the data is wrapped as one single-channel image 1.5 times as tall. A 640x480 frame
			// gives 720 rows of 640 bytes, which is 460800 bytes.
			OpenCvSharp.Mat yuvMat = OpenCvSharp.Mat.FromPixelData(height + (height / 2), width, OpenCvSharp.MatType.CV_8UC1, yuvData);
			OpenCvSharp.Mat bgrMat = new OpenCvSharp.Mat(height, width, OpenCvSharp.MatType.CV_8UC3);
			// The destination is allocated with three channels, but CvtColor reallocates it to
			// four-channel BGRA for this conversion code.
			OpenCvSharp.Cv2.CvtColor(yuvMat, bgrMat, OpenCvSharp.ColorConversionCodes.YUV2BGRA_NV12);
			return bgrMat;
		}

		/// <summary>
		/// Blocks forever, receiving datagrams from any sender on port 59123 and writing each one
		/// to the console decoded with Encoding.Default.
		/// </summary>
		static void RecvThread()
		{
			// 创建一个UDP客户端，监听端口59123
			UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Any, 59123));

			// 创建一个终结点，用于接收发送方的地址
			IPEndPoint remoteEP = new IPEndPoint(IPAddress.Any, 0);

			while (true)
			{
				// 接收数据报
				byte[] data = client.Receive(ref remoteEP);

				// 将数据转换为字符串
				string message = Encoding.Default.GetString(data);

				// 输出消息
				Console.WriteLine(message);
			}
		}

		void FullScreenDraw1_OnCreateDemarcate(object sender, _DKoDrawEvents_OnCreateDemarcateEvent e)
		{
			
		}
		void pnDoc1_MouseCaptureChanged(object sender, EventArgs e)
		{
			
		}
		// 视屏源选择切换
		void cbVideoDevice_SelectedIndexChanged(object sender, EventArgs e)
		{
			// deal with thr parameter setting of device object

			ComboBox comCombox = sender as ComboBox;
			int i = comCombox.SelectedIndex;
			if (i < 0) return;
			
			
				// The index is used directly into mListCamsInfo, so the combo box items must be in
				// the same order as that list.
				CamUi uvc = new CamUi(mListCamsInfo[i].DevPtr);
			// A device that reports itself already open is disposed and not previewed again.
			if (uvc.OpenStatus == OpenStatus.Open)
			{
				uvc.Dispose();
				return;
			}
			if (uvc == null)
				return;

			InitCamUi(frame, uvc);
			StartPreview(frame.SelectedCam);
		}
			void MainForm_Paint(object sender, PaintEventArgs e)
		{
			// Records whether this paint request covers any area, so other code can tell whether
			// the window is actually being drawn.
			if (e.ClipRectangle.Width > 0 && e.ClipRectangle.Height > 0)
				windowPaint = true;
			else 
				windowPaint = false;
		}
		/// <summary>
		/// Polls the window's clip box: when nothing of the window is visible, the floating tool
		/// form and menu are hidden. Otherwise the tool form is shown only when the window is not
		/// maximized.
		/// </summary>
		void mainformIsshow_Tick(object sender, EventArgs e)
		{
			if (!IsWindowVisible(Handle))
			{
				return;
			}
			IntPtr hdc = GetWindowDC(Handle);
			try
			{
				Rectangle lpRect = new Rectangle();
				// GetClipBox fills a RECT (left, top, right, bottom), which lands in the
				// Rectangle's X, Y, Width and Height fields. So Width - Left is the clip width and
				// Height - Top is the clip height.
				GetClipBox(hdc, ref lpRect);
				if (lpRect.Width - lpRect.Left<= 0&& lpRect.Height - lpRect.Top <= 0)
				{
					if (this.fulltoolform != null)
						if (!this.fulltoolform.IsDisposed) this.fulltoolform.Visible = false;
					if (this.FormMenu != null)
						if (!this.FormMenu.IsDisposed) this.FormMenu.Visible = false;
					return;
				}
				if (WindowStage != oComponent.WindowStage.Maximized)
				{
					if (this.fulltoolform != null)
						if (!this.fulltoolform.IsDisposed) this.fulltoolform.Visible = true;
				}
				else
				{
					if (this.fulltoolform != null)
						if (!this.fulltoolform.IsDisposed) this.fulltoolform.Visible = false;
				}
			}				
			finally
			{
				//释放DC
				ReleaseDC(Handle,hdc);
			}
			
		}
		/// <summary>
		/// Returns true only when the window is visible but its clip box is empty, meaning it is
		/// fully covered. A hidden window returns false.
		/// </summary>
		public bool WindowPall(IntPtr AHandle)
		{
			if (!IsWindowVisible(AHandle))
			{
				return false;
			}
			IntPtr hdc = GetWindowDC(AHandle);
			try
			{
				Rectangle lpRect = new Rectangle();
				GetClipBox(hdc, ref lpRect);
                return lpRect.Width - lpRect.Left <= 0 && lpRect.Height - lpRect.Top <= 0;

            }
			finally
			{
				//释放DC
				ReleaseDC(AHandle, hdc);
			}
		}
		
		/// <summary>
		/// Posts AutoApcConinte to the UI thread only when called from another thread; a call on
		/// the UI thread does nothing.
		/// </summary>
		void start()
		{
			if (this.InvokeRequired)
			{
				BeginInvoke(new NewDel(AutoApcConinte));
			}
		}
		/// <summary>
		/// Starts device enumeration, then waits 30 seconds for callbacks. If none were counted, it
		/// sends WM_FindIPCamFinish to its own window. The toolbar controls are re-enabled whatever
		/// the outcome.
		/// </summary>
		void ssIPCamSearch()
		{
			Delay(300);
			mOnvifLib.EnumDevices2(3000, mEnumCallback);
            DelaySeconds(30);

			if (this.isConistCount == 0)
            {
					//添加虚拟的，控制wifi无按钮响应
					SendMessage(Handle, WM_FindIPCamFinish, 1, 0);
			}
			DoctheLowerToolbar.Enabled = btTeacherCamera.Enabled = tabVideoScreen.Enabled = btCamera.Enabled = btPull.Enabled = btPush.Enabled = btRighTop_tList.Enabled = btOpenFile.Enabled = btsave.Enabled = btReCamera.Enabled = fpltoptools.Enabled = true;
		}
		/// <summary>
		/// 按SSID更新节点显示的屏幕号
		/// </summary>
		/// <param name="node"></param>
		/// <param name="WifiCamSSID"></param>
		/// <param name="NewScreenNo"></param>
		
		void FetchNode(TreeNode node, string WifiCamSSID,string NewScreenNo)
		{
			// Goes depth first: children are updated before their parent's entry is matched.
			for (int i =0; i < node.Nodes.Count; i++)
			{
				FetchNode(node.Nodes[i], WifiCamSSID, NewScreenNo);
			    // TreeNode.ToString returns "TreeNode: " followed by the text, so s[1] is the node
			    // text. A colon inside the text would cut it short.
			    string[] s= node.Nodes[i].ToString().Split(':');
				if(s[1].ToString().Contains(WifiCamSSID))
				{
					if (NewScreenNo != "")
					{
						// A matching node becomes "SSID=S<screen>", or just the SSID when no
						// screen number is given.
						node.Nodes[i].Text=WifiCamSSID+"=S"+ NewScreenNo;
					}
					else
                    {
						node.Nodes[i].Text =WifiCamSSID ;
						
					}
					 
				}

			}
		}
		
		void button5_Click(object sender, EventArgs e)
		{
			MessageBox.Show(DoctheLowerToolbar.Tezoom.Value.ToString());
		}

		void button3_Click(object sender, EventArgs e)
		{
			wnds.VideoSourPlayerlist[2].Visible = true;
			wnds.VideoSourPlayerlist[2].BringToFront();
			// Each stored camera is attached to the first player's window, fit to its client area
			// and set to preview, even though the third player is the one made visible.
			for (int i = 0; i < SaveWificam.Length; i++)
			{

				if (SaveWificam[i] != null)
				{
					CamUi uvc = SaveWificam[i];
					uvc.CursorFunction = CursorFunction.Hand;
					uvc.HwndUserMsg = frame.UserMsgWnd;
					uvc.HwndParent = wnds.VideoSourPlayerlist[0].Handle;
					uvc.PreRegion = wnds.VideoSourPlayerlist[0].ClientRectangle;
					uvc.WndMode = ZoomMode.FitSize;
					uvc.VideoStatus = VideoStatus.Previewing;
				}
			}
		}
		
		void AllVideolistCombox_SelectedIndexChanged(object sender, EventArgs e)
		{
			
			
			
		}

		
		
		/// <summary>
		/// The slider is disabled while updating and the tooltip shows the resolution text at the
		/// slider's position. The combo box selection is committed only when the left button is not
		/// held, so dragging previews the choice and MouseUp commits it.
		/// </summary>
		void BootPreviewRes_ValueChanged(object sender, EventArgs e)
		{
			//设置工具窗体提示位置
			if (this.BootPreviewResform != null)
				if (!this.BootPreviewResform.IsDisposed) this.BootPreviewResform.BootPreviewRes.Enabled = false;
			PreviewResToolTip.SetToolTip(this.BootPreviewResform.BootPreviewRes, this.videoParam.CbPreviewRes.Items[this.BootPreviewResform.BootPreviewRes.Value].ToString());
			PreviewResToolTip.AutomaticDelay = 0;
			PreviewResToolTip.AutoPopDelay = 8000;
			if (Control.MouseButtons != MouseButtons.Left)
			{
				this.videoParam.CbPreviewRes.SelectedIndex = this.BootPreviewResform.BootPreviewRes.Value;
				if (this.BootPreviewResform != null)
					if (!this.BootPreviewResform.IsDisposed) this.BootPreviewResform.BootPreviewRes.Focus();
			}
			if (this.BootPreviewResform != null)
				if (!this.BootPreviewResform.IsDisposed) this.BootPreviewResform.BootPreviewRes.Enabled = true;
		}
		void BootPreviewRes_MouseUp(object sender, MouseEventArgs e)
		{
			// Repeats the value-changed logic after the drag ends, so the last slider position
			// gets committed.
			BootPreviewRes_ValueChanged(this.BootPreviewResform.BootPreviewRes, null);
		}
		void BootPreviewResPL_MouseLeave(object sender, EventArgs e)
		{
		}
		void tabLowerToolbar_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void RunOKTrgAf_Tick(object sender, EventArgs e)
		{
		}

		void uPlayer1_Paint(object sender, PaintEventArgs e)
		{
		}
		
		void tbResult_TextChanged(object sender, EventArgs e)
		{
			if (this.floatResultForm !=null )
				if (!this.floatResultForm.IsDisposed)
			{
			}
		}

		void treeDevices_DragDrop(object sender, DragEventArgs e)
		{
			
		}

		void treeDevices_MouseDown(object sender, MouseEventArgs e)
		{
			
		}

		void treeDevices_AfterCheck(object sender, TreeViewEventArgs e)
		{
			
		}

		void treeDevices_AfterSelect(object sender, TreeViewEventArgs e)
		{
			
		}
		
		void treeDevices_DragEnter(object sender, DragEventArgs e)
		{
			// Only dragged TreeNode data is accepted, and only as a move.
			if (e.Data.GetDataPresent(typeof(TreeNode)))
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
		}
		
		void treeDevices_GiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			
		}
		
		void wndsVideoSourPlayerlistMain0_GiveFeedback(object sender, GiveFeedbackEventArgs e)
			{
			
			}
		
		void label1_DragEnter(object sender, DragEventArgs e)

		{
			
		}
	}
}
