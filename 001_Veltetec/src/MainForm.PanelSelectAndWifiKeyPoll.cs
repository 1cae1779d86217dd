/*
 * Drives the document-camera main form's annotation buttons, window selection, a snapshot/export
 * loop and Wi-Fi camera key polling. The three draw-tool handlers share one pattern: flip a toggle
 * flag, refresh the shortcut buttons, then set a function mode either on every KoDraw window or on
 * the MultipleScreen control. Window-selection handlers set wnds.SelectedWindowIndex and, when
 * that window's video player is visible, make the matching SaveWificam entry the selected camera.
 * Tread_Pinje and WifiKeyCheck loop forever and must run on their own threads. Tread_Pinje talks
 * to another tool only through keys in the INI file pinje_Configefile.
 */
namespace Veltetec {
	#region Using Directives

	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.IO.Ports;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Runtime.Serialization.Json;
	using System.Threading;

	using System.Windows.Forms;

	using Veltetec.oComponent;
	using oComponent;
	using Veltetec.tools;
	using AxKoDrawLib;
	using KoDrawLib;

using NPOI.SS.Formula.Functions;
using System.Management;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using ThoughtWorks.QRCode.Codec;
	#endregion

	
	public partial class MainForm : KoPaLayoutForm,IMessageFilter, Veltetec.IMyParentForm {
		#region 无网络操作
		/// <summary>
		/// Toggles the modify/resize tool and leaves drawing mode. The current mode and entity type
		/// come from MultipleScreen when the selected window's video player is visible, otherwise
		/// from that window's KoDraw control. Every exception in the handler is swallowed, so a
		/// failing step silently skips the steps after it.
		/// </summary>
		private void DocfulldrawTool2BtefModifyReSize_Click(object sender, EventArgs e)
		{
             
          try
			{
				EFunctionMode mode;
				EEntityType type;
			  
				if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
				{
					mode = (EFunctionMode)MultipleScreen.KoGetFunctionMode();
					type = (EEntityType)MultipleScreen.KoGetEntityType();
				}
				else
				{
					mode = (EFunctionMode)wnds.KoWindows[wnds.SelectedWindowIndex].KoGetFunctionMode();
					type = (EEntityType)wnds.KoWindows[wnds.SelectedWindowIndex].KoGetEntityType();
				}

				//判断取消(文字显示)模式退出
				if (mode == EFunctionMode.fmDraw && type == EEntityType.etTag)
				{

					// Only the text-tag drawing state (fmDraw with etTag) owns the tag input form,
					// so it is closed only in that state.
					if (etTagform!=null)
					if (!etTagform.IsDisposed)
					{
						// Detaching etTagform_FormClosing before Close keeps that handler out of
						// this close. Each -= removes one subscription and does nothing when none
						// is left.
						etTagform.FormClosing -= new FormClosingEventHandler(etTagform_FormClosing);
						etTagform.FormClosing -= new FormClosingEventHandler(etTagform_FormClosing);
						etTagform.Close();
					}
				}
                
				// ssIsSetingInit can reset this flag along with the other shortcut flags, so it is
				// saved and restored before being flipped. A flag that was false before the click
				// ends up true.
				bool b=ssIsBtefModifyReSize;
				//设置快捷按钮的状态
				ssIsSetingInit();
                ssIsBtefModifyReSize = b;
				//设置这个按钮的目标状态
				ssIsBtefModifyReSize = !ssIsBtefModifyReSize;
				//打开或者关闭窗口
				FindControlSeting();
		 
			   // Selected is set after FindControlSeting so this button stays highlighted whatever
			   // that call changed.
			   btefModifyReSize.Selected = true;//最后选中

				//自动对焦也随着改变
				if (this.AutoFocusForm != null)
				{
					// The auto-focus button is re-highlighted only while its form exists, is not
					// disposed and is visible.
					if (!this.AutoFocusForm.IsDisposed)
					{
					  if (this.AutoFocusForm.Visible)
					  {
						  btAutoFocus.Selected = true;
					  }
					}
				}

				//关闭其他拍摄选项
				CloseOtherForm();
                
				//放大镜的
				_magnifier.Detach();
			  

				// Local mode covers full screen, Wi-Fi document edit, or a single screen whose
				// selected video player is hidden. In that case every KoDraw window gets fmExit.
				// Otherwise the MultipleScreen control is first forced into document working mode
				// and then given fmExit.
				if (IsFullScreen || IsMJWifiSystemDocEdit || (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false && wnds.ScreenNumber == 1))
				{
					MultipleScreen.KoSetMouseState(1);
					foreach (AxKoDraw axKoDraw in wnds.KoWindows)
					{
						axKoDraw.KoSetFunctionMode((int)EFunctionMode.fmExit);
					}
				}
				else
				{
					//增加关闭批注工具
					if (MultipleScreen.KoGetWorkingMode() != (int)EWorkingMode.wmDocment)
						MultipleScreen.KoSetWorkingMode((int)EWorkingMode.wmDocment);

					//发送一次更新

					if (frame.AppMode == AppMode.Doc && this.Visible == true)
					{
						// The activation refresh runs only while the form is visible in Doc mode.
						MainForm_Activated();
					}
					 
					// This inner try lets a failing MultipleScreen call end quietly without
					// reaching the outer catch.
					try
					{
						MultipleScreen.KoSetMouseState(0);
						MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmExit);

					} catch (Exception ex)
					{ }
					 
				}
         
			}
			catch (Exception ex)
			{ }
		}
		
		/// <summary>
		/// Turns on freehand drawing: entity type 1 is the line type in the KoDraw code table noted
		/// below. The toggle flag is saved, reset and flipped as in the resize handler. Unlike the
		/// resize and straight-line handlers, the MultipleScreen path here calls MainForm_Activated
		/// without checking the app mode or visibility.
		/// </summary>
		private void DocfulldrawTool2BtPencil_Click(object sender, EventArgs e)
		{
			
		  try
			{
					
				 
				   // Saved so ssIsSetingInit cannot lose the pencil's own state before it is
				   // flipped.
				   bool  bsave = ssIsBtPencil;
					//设置快捷按钮的状态
					ssIsSetingInit();
					ssIsBtPencil = bsave;
					//设置这个按钮的目标状态
				ssIsBtPencil=!ssIsBtPencil;
					//打开或者关闭窗口
					FindControlSeting();
					btPencil.Selected = true;


				//关闭其他拍摄选项
				CloseOtherForm();

				// Same local-mode test as the resize handler. Here each KoDraw window is switched
				// to drawing, and the MultipleScreen mouse state is left as it was.
				if (IsFullScreen || IsMJWifiSystemDocEdit || (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false && wnds.ScreenNumber == 1))
				{

					//开始绘图模式
					foreach (AxKoDraw axKoDraw in wnds.KoWindows)
					{
						axKoDraw.KoSetFunctionMode((int)EFunctionMode.fmDraw);
						//设置线条类型1绘图，2文字，3图片
						axKoDraw.KoSetEntityType(1);
					}
				}
				else
				{
					//增加关闭批注工具
					if (MultipleScreen.KoGetWorkingMode() != (int)EWorkingMode.wmDocment)
						MultipleScreen.KoSetWorkingMode((int)EWorkingMode.wmDocment);

					MainForm_Activated();
					 
					try
					{									
							  // Mouse state 0 is paired with MultipleScreen drawing in every
							  // handler of this file. Mouse state 1 is paired with the local
							  // KoDraw path.
							  MultipleScreen.KoSetMouseState(0);
								MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmDraw);
								MultipleScreen.KoSetEntityType(1);
					}
					catch (Exception ex)
					{ }

				}

			}
			catch (Exception ex)
			{ }
		}
		
		/// <summary>
		/// Turns on straight-line drawing: entity etLine, with the frame offset mode set to
		/// cfomMove with zero offsets. These same three settings go either to every KoDraw window
		/// or to MultipleScreen.
		/// </summary>
		private void DocfulldrawTool2Btzhixian_Click(object sender, EventArgs e)
		{
					
		  try
			{
                   
					bool b = ssIsBtzhixian;
					//设置快捷按钮的状态
					ssIsSetingInit();
					ssIsBtzhixian = b;
					//设置这个按钮的目标状态
				ssIsBtzhixian = !ssIsBtzhixian;
					//打开或者关闭窗口
					FindControlSeting();

					btzhixian.Selected = true;


				//关闭其他拍摄选项
				CloseOtherForm();

				if (IsFullScreen || IsMJWifiSystemDocEdit || (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false && wnds.ScreenNumber == 1))
				{

					// Mouse state 1 goes with the local KoDraw path, as in the resize handler.
					MultipleScreen.KoSetMouseState(1);

					foreach (AxKoDraw axKoDraw in wnds.KoWindows)
					{
						axKoDraw.KoSetFunctionMode((int)EFunctionMode.fmDraw);
						axKoDraw.KoSetEntityType((int)EEntityType.etLine);
						// cfomMove with offsets 0,0 is sent after the entity type, on both paths.
						axKoDraw.KoSetParam((int)EChartletFrameOffsetMode.cfomMove, 0, 0);
					}
                         
			   }
				else
				{
					//增加关闭批注工具
					if (MultipleScreen.KoGetWorkingMode() != (int)EWorkingMode.wmDocment)
						MultipleScreen.KoSetWorkingMode((int)EWorkingMode.wmDocment);

					//发送一次更新

					if (frame.AppMode == AppMode.Doc && this.Visible == true)
					{
						MainForm_Activated();
					}

					// These calls are not guarded by an inner try, so any failure here goes
					// straight to the outer catch.
					MultipleScreen.KoSetMouseState(0);
					MultipleScreen.KoSetFunctionMode((int)EFunctionMode.fmDraw);
					MultipleScreen.KoSetEntityType((int)EEntityType.etLine);
					MultipleScreen.KoSetParam((int)EChartletFrameOffsetMode.cfomMove, 0, 0);
				}

			}
			catch (Exception ex)
			{ }
		}
         
		private void Listpaneltool0_btn1_Click(object sender, EventArgs e)
		{
             

		}
		/// <summary>
		/// Selecting window 0 must happen before DocOpen, because the Listpaneltool handlers below
		/// pass the target only through wnds.SelectedWindowIndex.
		/// </summary>
		private  void Listpaneltool0_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 0; 
            DocOpen();
		}
		/// <summary>
		/// Hides every video player, which leaves each window showing its KoDraw view; the
		/// local-mode tests in the draw handlers depend on that visibility.
		/// </summary>
		private void DocVideoNoShow(  ) {

			for ( int i = 0; i < wnds.VideoSourPlayerlist.Count; i++)
			 
			{
				wnds.VideoSourPlayerlist[i].Visible = false;
			}
		}
		/// <summary>
		/// Builds a 24-bit RGB bitmap from raw pixels by copying widthstep*h bytes as one block
		/// from Scan0. Rows line up when the bitmap stride equals widthstep; with w=1280 both are
		/// 3840. The caller owns the returned bitmap. On failure the exception is shown in a
		/// message box and null is returned.
		/// </summary>
		public System.Drawing.Image GetImg(byte[] bytes, int w, int h, int widthstep)
		{
			System.Drawing.Image img = null;
			try
			{
				System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(w, h, PixelFormat.Format24bppRgb);
				BitmapData bmpData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
				// The source array must hold at least widthstep*h bytes. A shorter array throws
				// and ends up in the message-box branch.
				Marshal.Copy(bytes, 0, bmpData.Scan0, widthstep * h);
				bitmap.UnlockBits(bmpData);
				return bitmap ;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.ToString());
			}
			return img;
		}
		/// <summary>
		/// Scales the whole source to exactly newW x newH with bicubic sampling, without keeping
		/// the aspect ratio. A 1600x1200 source asked for 1280x720 is squeezed vertically. Returns
		/// null on any failure, and leaves the source bitmap to the caller.
		/// </summary>
		public static Bitmap KiResizeImage(Bitmap bmp, int newW, int newH)
		{
			try
			{
				Bitmap b = new Bitmap(newW, newH);
				Graphics g = Graphics.FromImage(b);
				// 插值算法的质量
				g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
				g.Dispose();

				return b;
			}
			catch
			{
				return null;
			}
		}
		/// <summary>
		/// Background loop that polls the shared settings file (section "pinje") every cycle and
		/// answers three requests from the stitching tool: a snapshot, a stop of the file-watch
		/// handling, and a bulk copy of all stitched images. It never returns, so it must run on
		/// its own thread. Any exception
		/// ends only the current cycle, not the loop.
		/// </summary>
		public void Tread_Pinje() {
            while (true)
            {
                
                try
                {
					
					// The 300 ms pause sets the polling rate; each of the three requests is
					// checked at most once per cycle.
					Delay(300);



				//拼接订阅消息
				//单张截图

				string snapshot = oLang.oReadStringFromIni("pinje", "snapshot", pinje_Configefile);
					// A snapshot value of "1" is a request; the reply written back is "3".
					string pinjeStat, OutPutAllImage;

				if (snapshot == "1")
				{
					//截图开始

					edfoCount++;
					// Default target is Image<n>.jpg in pinze_wfile, with n being edfoCount after
					// the increment. A count of 4 gives Image5.jpg. A non-empty snapshot_filename
					// key replaces the whole path.
					string picpath_file = "Image" + Convert.ToString(edfoCount) + ".jpg";
					string img_path = pinze_wfile + @"\" + picpath_file;
					string snapshot_filename = oLang.oReadStringFromIni("pinje", "snapshot_filename", pinje_Configefile);
					if (snapshot_filename != "") img_path = snapshot_filename;


					int width = 0;
					int height = 0;
					 
					if (selectedCam != null)
					{
						if (selectedCam.PreviewFormat == "H264")
						{

							// H264 path: the frame is grabbed as BGR32, 4 bytes per pixel. A
							// 1920x1080 preview needs 1920*1080*4 = 8,294,400 bytes.
							ReadResToInt(selectedCam.PreviewRes, ref width, ref height);
							int wid = width; int hei = height;
							int type = 4;
							int pixelElements = wid * hei * type;//求出图片大小
							byte[] arryJpeg = new byte[pixelElements];
							oDshowEx.GrabberBGR32ImageData(selectedCam.DevPtr, arryJpeg, wid, hei);
							//变换图片
							Bitmap tgBitmap = BytesToImage32(wid, hei, arryJpeg);
							//图片大小检测

							bool is16Ratio9 = Is16Ratio9(wid + "×" + hei);


							// Large frames are capped by aspect ratio. A frame that is not 16:9
							// becomes 1280x960 when either side exceeds it; a 16:9 frame becomes
							// 1280x720. So 1920x1080 is saved at 1280x720, and 640x480 is saved
							// unchanged.
							if (is16Ratio9 == false)//4：3
							{
								if (wid > 1280 || hei > 960)
								{
									tgBitmap = KiResizeImage(tgBitmap, 1280, 960);
								}
							}
							else
							{
								if (wid > 1280 || hei > 720)
								{
									tgBitmap = KiResizeImage(tgBitmap, 1280, 720);
								}
							}


							tgBitmap.SaveFormatAsFileExt(img_path);
							tgBitmap.Dispose();
							tgBitmap = null;

						}
						else
						{ //MJPG

							// MJPG path: the frame is grabbed as 24-bit data with a row step of
							// width*3, which GetImg expects.
							ReadResToInt(selectedCam.PreviewRes, ref width, ref height);

							int widthstep = width * 3;
							long pixelElements = (widthstep * height);
							byte[] arryJpeg = new byte[pixelElements];

							oDshowEx.GrabberImageData(selectedCam.DevPtr, arryJpeg);
							System.Drawing.Image img2 = GetImg(arryJpeg, width, height, widthstep);
							// Rotate180FlipX gives the same result as a plain vertical flip, so
							// only the row order changes.
							img2.RotateFlip(RotateFlipType.Rotate180FlipX);
							 

							Veltetec.tools.ImageExtension.SaveFormatAsFileExt(img2, img_path);
							 

							img2.Dispose();
						}
					}
					else
					{
						// Without a selected camera, the hardware-decoder snapshot covers only
						// windows 0 and 1. Any other window hits continue, which skips the stop
						// and export checks for this cycle. Snapshot stays "1", so the request is
						// retried on the next cycle.
						if (Is_hwDecodeSDK == true)
						{
							if (wnds.SelectedWindowIndex == 0)
							{
								Decode_GetSnapshot(this.hw_Players[0].m_pH264DecCtxl, img_path);                           
							}
							else if (wnds.SelectedWindowIndex == 1)
							{
								Decode_GetSnapshot(this.hw_Players[1].m_pH264DecCtxl, img_path);                                
							}
							else
							{ continue; }
						}
					 
					}




					// The reply "3" and the final path are written only when the file exists. A
					// failed save leaves the request at "1", and the retry uses a fresh edfoCount.
					if (File.Exists(img_path.Trim())==true)
					{
						oLang.WritePrivateProfileString("pinje", "snapshot", "3", pinje_Configefile);
						oLang.WritePrivateProfileString("pinje", "snapshot_filename", img_path.ToString(), pinje_Configefile);
					}

					// PlaySync blocks this polling thread until the shutter sound finishes, which
					// stretches that cycle.
					System.Media.SoundPlayer sp = new System.Media.SoundPlayer(Application.StartupPath + "\\Res\\SnapVoice.wav");
					 sp.PlaySync();

                           // Forces a collection after the large pixel buffers so their memory is
                           // freed before the next cycle.
                           GC.Collect();
                       GC.WaitForPendingFinalizers();

                }

				//订阅消息线程停止
				 pinjeStat = oLang.oReadStringFromIni("pinje", "pinjeStat", pinje_Configefile);
				// The flag is reset to "0" before anything else, so each stop request is handled
				// once. Is_stop_OnCreated_void is set and cleared within this block. The stored
				// path is cleared only when it names a file that exists.
				if (pinjeStat == "1")
				{
					oLang.WritePrivateProfileString("pinje", "pinjeStat", "0", pinje_Configefile);

					string pinjeStatFilePathName = oLang.oReadStringFromIni("pinje", "pinjeStatFilePathName", pinje_Configefile);

					Is_stop_OnCreated_void = true;
                        if (pinjeStatFilePathName != "")
					{
						if (File.Exists(pinjeStatFilePathName.Trim())==true)
						{
							oLang.WritePrivateProfileString("pinje", "pinjeStatFilePathName", "", pinje_Configefile);
						} 
						
					} 
						Is_stop_OnCreated_void = false;
                    

				}

            
				//所有图片转储
				OutPutAllImage = oLang.oReadStringFromIni("pinje", "OutPutAllImage", pinje_Configefile);
				// An export request first waits six 200 ms delays, about 1.2 s, and only then
				// clears the flag. A request written during that wait is cleared along with it.
				if (OutPutAllImage == "1")
				{
						//大合成拼接2
						 
							Delay(200);
							Delay(200);
							Delay(200);
							Delay(200);
							Delay(200);
							Delay(200);
							oLang.WritePrivateProfileString("pinje", "OutPutAllImage", "0", pinje_Configefile);

							DirectoryInfo TheFolder = new DirectoryInfo(pinze_wfile);
							int imgCount = 0;

							//提取文件
							Is_stop_OnCreated_void = true;
							foreach (FileInfo NextFile in TheFolder.GetFiles())
							{
								// The suffix test is case-sensitive, so only names ending in
								// lowercase "jpg" are taken.
								if (NextFile.Name.Substring(NextFile.Name.Length - 3, 3) == "jpg")
								{

									// testimage.jpg is never copied. Copies overwrite files of the
									// same name in frame.PictureSavePath.
									if (NextFile.Name.ToString() != "testimage.jpg")
									{
										string pinzhe_image_Name = pinze_wfile + @"\" + NextFile.Name.ToString();
										if (File.Exists(pinzhe_image_Name.Trim())==true)
										{

											string target_image_Name = this.frame.PictureSavePath + @"\" + NextFile.Name.ToString();
											File.Copy(pinzhe_image_Name, target_image_Name, true);
											Delay(200);
										}
									} 
									 

									// imgCount also counts testimage.jpg, so a folder holding only
									// that file still triggers the refresh below.
									imgCount++;
								}


							}
							if (imgCount > 0)
							{
								// The picture list is refreshed only when at least one jpg was
								// seen.
								mnRightrefresh_Click(null, null);
							}
							//重新开始

							Delay(20);
						Is_stop_OnCreated_void = false;
                    
				}
			}
			catch   (Exception ex)
			{

			}


			}
		}

		/// <summary>
		/// Shared label handler that finds the clicked label by comparing window handles; the last
		/// match in wnds.listLabel wins. An unknown label returns without changing the selection.
		/// </summary>
		private void wndslistLabel_Click(object sender, EventArgs e)
		{
			Label clickedLabel = sender as Label;
			int SelectedIndex = -1;
			for (int i = 0; i < wnds.listLabel.Count; i++)
			{
				if (wnds.listLabel[i].Handle == clickedLabel.Handle) SelectedIndex = i;
			}

			if (SelectedIndex == -1) return;
			wnds.SelectedWindowIndex = SelectedIndex;


			// Zoom and flip are hidden only when the selected window shows live video and more
			// than one screen is in use. On a single screen they stay visible even with video.
			if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true && wnds.ScreenNumber != 1)
			{
				DoctheLowerToolbar.Tezoom.Visible = false;
				DoctheLowerToolbar.Flip.Visible = false;
			}
			else
			{
				DoctheLowerToolbar.Tezoom.Visible = true;
				DoctheLowerToolbar.Flip.Visible = true;
			}

			// Called after the index update, so it acts on the newly selected window.
			wnd_setEnabledPlaying(false);
		}

		/// <summary>
		/// Unlike the shared handler, label 0 hides zoom and flip whenever its video player is
		/// visible, regardless of ScreenNumber.
		/// </summary>
		private void wndslistLabel0_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 0;
			if (wnds.VideoSourPlayerlist[0].Visible == true) frame.SelectedCam = SaveWificam[0];



			if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == true)
			{
				DoctheLowerToolbar.Tezoom.Visible = false;
				DoctheLowerToolbar.Flip.Visible = false;
			}
			else
			{
				DoctheLowerToolbar.Tezoom.Visible = true;
				DoctheLowerToolbar.Flip.Visible = true;
			}


		}
		/// <summary>
		/// Each numbered handler from here on selects window n and, only when player n is visible,
		/// makes SaveWificam[n] the selected camera. These handlers leave the toolbar and playback
		/// state untouched, and index n must exist in both VideoSourPlayerlist and SaveWificam.
		/// </summary>
		private void wndslistLabel1_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 1;
			if (wnds.VideoSourPlayerlist[1].Visible == true) frame.SelectedCam = SaveWificam[1];

		}
		private void wndslistLabel2_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 2;
			if (wnds.VideoSourPlayerlist[2].Visible == true) frame.SelectedCam = SaveWificam[2];
		}
		private void wndslistLabel3_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 3;
			if (wnds.VideoSourPlayerlist[3].Visible == true) frame.SelectedCam = SaveWificam[3];
		}
		private void wndslistLabel4_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 4;
			if (wnds.VideoSourPlayerlist[4].Visible == true) frame.SelectedCam = SaveWificam[4];
		}
		private void wndslistLabel5_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 5;
			if (wnds.VideoSourPlayerlist[5].Visible == true) frame.SelectedCam = SaveWificam[5];
		}
		private void wndslistLabel6_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 6;
			if (wnds.VideoSourPlayerlist[6].Visible == true) frame.SelectedCam = SaveWificam[6];
		}
	   private void wndslistLabel7_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 7;
			if (wnds.VideoSourPlayerlist[7].Visible == true) frame.SelectedCam = SaveWificam[7];
		}
		private void wndslistLabel8_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 8;
			if (wnds.VideoSourPlayerlist[8].Visible == true) frame.SelectedCam = SaveWificam[8];
		}

		private void wndslistLabel9_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 9;
			if (wnds.VideoSourPlayerlist[9].Visible == true) frame.SelectedCam = SaveWificam[9];
		}

		private void wndslistLabel10_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 10;
			if (wnds.VideoSourPlayerlist[10].Visible == true) frame.SelectedCam = SaveWificam[10];
		}

		private void wndslistLabel11_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 11;
			if (wnds.VideoSourPlayerlist[11].Visible == true) frame.SelectedCam = SaveWificam[11];
		}

		private void wndslistLabel12_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 12;
			if (wnds.VideoSourPlayerlist[12].Visible == true) frame.SelectedCam = SaveWificam[12];
		}

		/// <summary>
		/// Clicking label 13 changes neither the selected window nor the camera.
		/// </summary>
		private void wndslistLabel13_Click(object sender, EventArgs e)
		{
		}

		private void wndslistLabel14_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 14;
			if (wnds.VideoSourPlayerlist[14].Visible == true) frame.SelectedCam = SaveWificam[14];
		}
		private void wndslistLabel15_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 15;
			if (wnds.VideoSourPlayerlist[15].Visible == true) frame.SelectedCam = SaveWificam[15];
		}

		private void wndslistLabel16_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 16;
			if (wnds.VideoSourPlayerlist[16].Visible == true) frame.SelectedCam = SaveWificam[16];
		}

		private void wndslistLabel17_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 17;
			if (wnds.VideoSourPlayerlist[17].Visible == true) frame.SelectedCam = SaveWificam[17];
		}

		private void wndslistLabel18_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 18;
			if (wnds.VideoSourPlayerlist[18].Visible == true) frame.SelectedCam = SaveWificam[18];
		}

		private void wndslistLabel19_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 19;
			if (wnds.VideoSourPlayerlist[19].Visible == true) frame.SelectedCam = SaveWificam[19];
		}

		private void wndslistLabel20_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 20;
			if (wnds.VideoSourPlayerlist[20].Visible == true) frame.SelectedCam = SaveWificam[20];
		}

		private void wndslistLabel21_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 21;
			if (wnds.VideoSourPlayerlist[21].Visible == true) frame.SelectedCam = SaveWificam[21];
		}

		private void wndslistLabel22_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 22;
			if (wnds.VideoSourPlayerlist[22].Visible == true) frame.SelectedCam = SaveWificam[22];
		}

		private void wndslistLabel23_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 23;
			if (wnds.VideoSourPlayerlist[23].Visible == true) frame.SelectedCam = SaveWificam[23];
		}

		private void wndslistLabel24_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 24;
			if (wnds.VideoSourPlayerlist[24].Visible == true) frame.SelectedCam = SaveWificam[24];
		}

		private void wndslistLabel25_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 25;
			if (wnds.VideoSourPlayerlist[25].Visible == true) frame.SelectedCam = SaveWificam[25];
		}

		private void wndslistLabel26_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 26;
			if (wnds.VideoSourPlayerlist[26].Visible == true) frame.SelectedCam = SaveWificam[26];
		}

		private void wndslistLabel27_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 27;
			if (wnds.VideoSourPlayerlist[27].Visible == true) frame.SelectedCam = SaveWificam[27];
		}

		private void wndslistLabel28_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 28;
			if (wnds.VideoSourPlayerlist[28].Visible == true) frame.SelectedCam = SaveWificam[28];
		}

		private void wndslistLabel29_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 29;
			if (wnds.VideoSourPlayerlist[29].Visible == true) frame.SelectedCam = SaveWificam[29];
		}

		private void wndslistLabel30_Click(object sender, EventArgs e)
		{

			wnds.SelectedWindowIndex = 30;
			if (wnds.VideoSourPlayerlist[30].Visible == true) frame.SelectedCam = SaveWificam[30];
		}

		private void wndslistLabel31_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 31;
			if (wnds.VideoSourPlayerlist[31].Visible == true) frame.SelectedCam = SaveWificam[31];
		}

		private void wndslistLabel32_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 32;
			if (wnds.VideoSourPlayerlist[32].Visible == true) frame.SelectedCam = SaveWificam[32];
		}

		private void wndslistLabel33_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 33;
			if (wnds.VideoSourPlayerlist[33].Visible == true) frame.SelectedCam = SaveWificam[33];
		}

		private void wndslistLabel34_Click(object sender, EventArgs e)
		{
			wnds.SelectedWindowIndex = 34;
			if (wnds.VideoSourPlayerlist[34].Visible == true) frame.SelectedCam = SaveWificam[34];
		}

		#endregion



		/// <summary>
		/// Opens the Wi-Fi list as a single modeless instance. While a live, undisposed instance
		/// exists the click does nothing, and WifiListFormInit runs on each new form before it is
		/// shown.
		/// </summary>
		private void Listpaneltool0_btn3_Click(object sender, EventArgs e)
		{
			//传网络(强制选摄像头)



			if (wifiListform != null)
				if (!wifiListform.IsDisposed) return;

			wifiListform = new WifiListFrom();
			WifiListFormInit();
			wifiListform.Show();

		}
	   

		/// <summary>
		/// Polls the camera's Tilt value every 20 ms and turns key codes into window messages. The
		/// camera is read once at entry, so a later change of frame.SelectedCam is not followed,
		/// and a null camera returns at once. Otherwise the loop never returns and needs its own
		/// thread.
		/// </summary>
		private void WifiKeyCheck()
		{


			CamUi nowSelectedCam = frame.SelectedCam;

			if (nowSelectedCam == null) return;

			while (true)
			{

				int nopySet = nowSelectedCam.Tilt.Val;
				if (nopySet != 0)
				{
					// Resetting to 0 before dispatch makes each code fire one message. Nonzero
					// codes outside the table are cleared without any message.
					nowSelectedCam.Tilt.Val = 0;

					// Each message accepts three codes k, 10k and 3600k: 2, 20 and 7200 all send
					// WM_USER+26, and 1, 10 and 3600 send WM_USER+31. SendMessage blocks until the
					// form has handled the message.
					switch (nopySet)
					{
						case 20:
						case 2:
						case 7200:
							SendMessage(this.Handle, WM_USER + 26, 0, 0);
							break;
						case 30:
						case 3:
						case 10800:
							SendMessage(this.Handle, WM_USER + 27, 0, 0);
							break;
						case 90:
						case 9:
						case 32400:
							SendMessage(this.Handle, WM_USER + 28, 0, 0);
							break;
						case 80:
						case 8:
						case 28800:
							SendMessage(this.Handle, WM_USER + 29, 0, 0);
							break;
						case 70:
						case 7:
						case 25200:
							SendMessage(this.Handle, WM_USER + 30, 0, 0);
							break;
						case 10:
						case 1:
						case 3600:
							SendMessage(this.Handle, WM_USER + 31, 0, 0);
							break;


					}




				}
				System.Threading.Thread.Sleep(20);
			}


		}
		/// <summary>
		/// While the option form is visible, the checked camera button is disabled and unchecked.
		/// The label for the selected window is moved to that button's row and shows the localized
		/// text followed by the 1-based window number, so index 2 shows number 3.
		/// </summary>
		private void WifiSelectCamVisFalse()
		{
            if (wifioptionform != null)
            {
                if (wifioptionform.IsDisposed == false)
                {
                    if (wifioptionform.Visible == true)
                    {
                        foreach (RadioButton rbtn in wifioptionform.groupBox1.Controls)
                        {

                            if (rbtn.Checked == true)
                            {
                                rbtn.Enabled = false;
                                rbtn.Checked = false;

                                foreach (Label lb in wifioptionform.groupBox2.Controls)
                                {
                                    if (lb.Name.Contains(wnds.SelectedWindowIndex.ToString()))
                                    {

                                        lb.Location = new Point(lb.Location.X, rbtn.Location.Y);
                                        lb.Visible = true;
                                        string Text_SelectCamNo = oLang.oReadLangFromIni("wifioptionform", "Text_SelectCamNo");

                                        lb.Text = Text_SelectCamNo + (wnds.SelectedWindowIndex + 1).ToString();

                                    }
                                }

                            }
                        }
                    }

                }
            }
		}
		/// <summary>
		/// Shows the Wi-Fi option form, recreating and initialising it when it is null or disposed.
		/// It is centred in the working area when the main form is visible and not minimised: a
		/// 1920-wide area and a 400-wide form give x = 760. Otherwise the form is shown at
		/// -1024,-1024 and hidden, so it and its controls exist without appearing.
		/// </summary>
		private void WifiDisplay()
		{
            if (wifioptionform == null || wifioptionform.IsDisposed)
            {
                wifioptionform = new WifiOptionForm();
                WifiOptionFormInit();
            }
            if (wifioptionform != null)
            {
                if (wifioptionform.IsDisposed == false)
                {
                    if (this.Visible == true && this.WindowStage != WindowStage.Minisize)
                    {



                        wifioptionform.StartPosition = FormStartPosition.Manual;


                        Rectangle scrrect = Screen.GetWorkingArea(this);
                        var xpos = scrrect.Width / 2 - wifioptionform.Width / 2;
                        var ypos = scrrect.Height / 2 - wifioptionform.Height / 2;

                        wifioptionform.Location = new System.Drawing.Point(xpos, ypos);


                        wifioptionform.Visible = true;

                    }
                    else
                    {
                        wifioptionform.StartPosition = FormStartPosition.Manual;
                        wifioptionform.Location = new System.Drawing.Point(-1024, -1024);
                        wifioptionform.Show();
                        wifioptionform.Visible = false;
                    }



                    //全部复选恢复
                    foreach (RadioButton rbtn in wifioptionform.groupBox1.Controls)
                    {
                        rbtn.Enabled = true;

                    }
                    // For each SaveWificam slot i that holds a camera, the button with the same
                    // SSID is unchecked and disabled. The label for slot i moves to that button's
                    // row and shows i+1.
                    for (int i = 0; i < SaveWificam.Length; i++)
                    {
                        foreach (RadioButton rbtn in wifioptionform.groupBox1.Controls)
                        {
                            if (SaveWificam[i] != null)
                            {
                                if (SaveWificam[i].WifiSSID.ToString() == rbtn.Text)
                                {
                                    rbtn.Checked = false;
                                    rbtn.Enabled = false;




                                    foreach (Label lb in wifioptionform.groupBox2.Controls)
                                    {
                                        if (lb.Name.Contains(i.ToString()))
                                        {

                                            lb.Location = new Point(lb.Location.X, rbtn.Location.Y);
                                            lb.Visible = true;
                                            string Text_SelectCamNo = oLang.oReadLangFromIni("wifioptionform", "Text_SelectCamNo");

                                            lb.Text = Text_SelectCamNo + (i + 1).ToString();

                                        }
                                    }
                                }
                            }



                        }
                    }

                    //禁用掉教师机的ssid

                    if (TeacherWifiCam != null)
                    {
                        // The teacher camera's SSID is disabled after the slot pass, so it can
                        // never be picked for a window.
                        foreach (RadioButton rbtn in wifioptionform.groupBox1.Controls)
                        {
                            if (TeacherWifiCam.WifiSSID.ToString() == rbtn.Text)
                                rbtn.Enabled = false;
                        }
                    }
                }
            }
        }
		/// <summary>
		/// Each Listpaneltool handler from 1 to 12 sets its window index and then calls DocOpen, as
		/// the handler for window 0 does.
		/// </summary>
		private void Listpaneltool1_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 1;
			DocOpen();
		}



		private void Listpaneltool2_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 2;
			DocOpen();
		}



		private void Listpaneltool3_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 3;
			DocOpen();
		}



		private void Listpaneltool4_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 4;
			DocOpen();
		}



		private void Listpaneltool5_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 5;
			DocOpen();
		}



		private void Listpaneltool6_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 6;
			DocOpen();
		}



		private void Listpaneltool7_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 7;
			DocOpen();
		}



		private void Listpaneltool8_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 8;
			DocOpen();
		}



		private void Listpaneltool9_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 9;
			DocOpen();
		}



		private void Listpaneltool10_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 10;
			DocOpen();
		}



		private void Listpaneltool11_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 11;
			DocOpen();
		}



		private void Listpaneltool12_btn2_Click(object sender, EventArgs e)
		{
			//视频选中
			wnds.SelectedWindowIndex = 12;
			DocOpen();
		}
   


    }
}
