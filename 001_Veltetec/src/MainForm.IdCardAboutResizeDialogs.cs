/*
 * Sets up and drives three dialogs owned by the main form: a two-step identity-card capture
 * dialog, an about box, and an image resize dialog. The capture dialog matches snapshot resolution
 * to preview resolution and disables both resolution combo boxes while it is open. Its OK and OK2
 * buttons take turns, so each press takes one snapshot, and closing it re-enables the combos. The
 * resize dialog reads the image shown in the selected window and keeps its height and width boxes
 * linked. It then writes a resized copy, moves that copy onto the original path and reloads the
 * window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using oPhotoAlbum2;
using System.Security.Principal;
using System.IO.Ports;
using Microsoft.Win32;
using System.Threading;
using System.Management;
using System.Net.Http;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
	{
		//show form done
		public void showformSetting()
		{
			showform.Owner = this;
			showform.Font = frame.CurFont;
			showform.BackColor = BackColor;
			showform.ForeColor = ForeColor;
			showform.Label1.ForeColor = ForeColor;
			showform.Label1.BackColor = BackColor;
			showform.Text = this.Text;
			showform.Label1.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_Label777");
			showform.OK.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_OK");
			showform.OK2.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_OK2");
			showform.ManualSingleClip.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_ManualSingleClip");

			showform.OK2.Visible = false;

			// Each handler is removed before it is added, so running this setup more than once
			// still leaves a single subscription per handler.
			showform.OK.Click -= new System.EventHandler(OK_Click);
			showform.OK.Click += new System.EventHandler(OK_Click);
			showform.OK2.Click -= new System.EventHandler(OK2_Click);
			showform.OK2.Click += new System.EventHandler(OK2_Click);
			//手动拍摄框选
			showform.ManualSingleClip.CheckedChanged -= new System.EventHandler(ManualSingleClip_CheckedChanged);
			showform.ManualSingleClip.CheckedChanged += new System.EventHandler(ManualSingleClip_CheckedChanged);
			showform.FormClosing -= new FormClosingEventHandler(showform_FormClosing);
			showform.FormClosing += new FormClosingEventHandler(showform_FormClosing);


			//本窗体做拍摄，预览分辨率设置也要同时修改
			if (frame.SelectedCam.PreviewRes != frame.SelectedCam.SnapRes) {
				// The resolution-change handler is detached while the combo is synced, so this
				// programmatic selection does not run the normal resolution-change path.
				frame.SelectedCam.SnapRes = frame.SelectedCam.PreviewRes;
				videoParam.CbSnapRes.SelectedIndexChanged -= new System.EventHandler(CbSnapRes_SelectedIndexChanged);
				videoParam.CbSnapRes.SelectedItem = frame.SelectedCam.PreviewRes;
				videoParam.CbSnapRes.SelectedIndexChanged += new System.EventHandler(CbSnapRes_SelectedIndexChanged);
				frame.SelectedCam.VideoStatus = VideoStatus.Previewing;
			}

			//与拍照片相关的设置都禁用
			//预览分辨率
			if (videoParam.CbPreviewRes.Visible) {
				videoParam.CbPreviewRes.Enabled = false;
			}
			//拍摄分辨率
			if (videoParam.CbSnapRes.Visible) {
				videoParam.CbSnapRes.Enabled = false;
			}
			//去白边设为自动
			frame.SelectedCam.EdgeCheckStatus = EdgeCheckStatus.Auto;
			// The region starts as SingleClip, and OK_Click switches it to IdentityCard before the
			// first capture.
			frame.SelectedCam.SnapShotRegion = SnapShotRegion.SingleClip;
		}

		private void ManualSingleClip_CheckedChanged(object sender, EventArgs e)
		{
		}

		//确定按钮
		void OK_Click(object sender, EventArgs e)
		{
			// A PDF snapshot type gets message 18, and the buttons stay as they are, so no card
			// capture starts.
			if (frame.SelectedCam.SnapFileType.ToString() == ".pdf") {
				MsgFromIni2(18);
			} else {
				System.Threading.Thread.Sleep(300);


				//拍摄分辨率
				frame.SelectedCam.SnapRes = videoParam.CbSnapRes.SelectedItem.ToString();
				//拍摄设置为身份证模式
				frame.SelectedCam.SnapShotRegion = SnapShotRegion.IdentityCard; //得到正反朝向图像

				// The sound plays only when the file exists and the audio flag is set. PlaySync
				// blocks until the sound ends, so the shutter sound finishes before SnapShot runs.
				if (System.IO.File.Exists(".\\Res\\SnapVoice.wav")) {
					if (AppSetZentatoId.Variables.IsSanpShotAudio == true) {
						System.Media.SoundPlayer sp = new System.Media.SoundPlayer(Application.StartupPath + @"\Res\SnapVoice.wav");
						sp.PlaySync();
					}
				}

				frame.SelectedCam.SnapShot();
				// After the first side is captured, OK is swapped for OK2 and the label asks for
				// the next side.
				showform.OK.Visible = false;
				showform.OK2.Visible = true;
				showform.Label1.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_Label888");
			}
		}
		/// <summary>
		/// Takes the second snapshot. SnapShotRegion is not reset here, so it stays IdentityCard
		/// from OK_Click. Afterwards OK is shown again, so the next press starts a new pair.
		/// </summary>
		void OK2_Click(object sender, EventArgs e)
		{
			//拍摄分辨率
			frame.SelectedCam.SnapRes = videoParam.CbSnapRes.SelectedItem.ToString();

			if (System.IO.File.Exists(".\\Res\\SnapVoice.wav")) {
				if (AppSetZentatoId.Variables.IsSanpShotAudio == true) {
					System.Media.SoundPlayer sp = new System.Media.SoundPlayer(Application.StartupPath + @"\Res\SnapVoice.wav");
					sp.PlaySync();
				}
			}

			frame.SelectedCam.SnapShot();
			showform.Label1.Text = oLang.oReadLangFromIni("ShowMessageForm", "Text_Label999");
			showform.OK.Visible = true;
			showform.OK2.Visible = false;
		}


		void showform_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs only if no earlier handler cancelled the close. For cameras matching either of
			// the two vendor/product ID pairs, the combos stay disabled.
			if (!e.Cancel) {
				if (!frame.SelectedCam.IsDevice("04f2", "a003") && !frame.SelectedCam.IsDevice("04f2", "a002")) {
					//取消拍摄设置禁用
					//拍摄分辨率
					if (videoParam.CbSnapRes.Visible) {
						videoParam.CbSnapRes.Enabled = true;
					}

					//预览分辨率
					if (videoParam.CbPreviewRes.Visible) {
						videoParam.CbPreviewRes.Enabled = true;
					}
				}
			}
		}

		//about form done
		public void InitAboutSetting()
		{
			fmAboutSet.Font = frame.CurFont;
			// The font goes only to the form's top-level controls, not to controls nested inside
			// them.
			foreach (Control con in fmAboutSet.Controls) {
				con.Font = frame.CurFont;
			}
			fmAboutSet.BackColor = this.BackColor;
			fmAboutSet.ForeColor = this.ForeColor;
			fmAboutSet.Icon = this.Icon;
			fmAboutSet.Text = oLang.oReadLangFromIni("AboutForm", "Text_AboutForm") + " " + frame.AppMainTilte;
			fmAboutSet.lbProduct.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbProduct") + ":" + frame.AppProductName;
			fmAboutSet.lbVersion.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbVersion") + ":" + frame.VerMajor + "." + frame.VerMinor;
			fmAboutSet.lbCopyRight.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCopyRight") + ":" + frame.AppCopyRight;
			fmAboutSet.lbCompany.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbCompany") + ":" + frame.CompanyNameFull;
			fmAboutSet.lbWebSiteMore.Text = oLang.oReadLangFromIni("AboutForm", "Text_lbWebSiteMore");
			fmAboutSet.lklbWebSite.Text = frame.WebSite;
		}

		private void lklbWebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			fmAboutSet.lklbWebSite.LinkVisited = true;
			// The link label's text is passed to Process.Start, so the shell opens whatever that
			// text holds.
			System.Diagnostics.Process.Start(fmAboutSet.lklbWebSite.Text);
		}
		//ImageSizeSetting done
		public void ImageSizesetting()
		{
			iss.Owner = this;
			iss.Font = frame.CurFont;
			foreach (Control con in iss.Controls) {
				con.Font = frame.CurFont;
			}
			iss.BackColor = this.BackColor;
			iss.ForeColor = this.ForeColor;
			iss.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_Formtext");
			iss.GroupBoxEx1.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_GroupBoxEx1");
			iss.RbPre.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_RbPre");
			iss.RbPix.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_RbPix");
			iss.LbH.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_LbH");
			iss.LbV.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_LbV");
			iss.cbKeepAspectRatio.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_cbKeepAspectRatio");
			iss.BtOk.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_BtOk");
			iss.BtCencel.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_BtCencel");
			iss.LbB.Text = oLang.oReadLangFromIni("ImageSizeSet", "Text_lbB");
			iss.BtCencel.ForeColor = iss.BtOk.ForeColor = Color.White;

			// The selected window's label text is the index into frame.CurFilePath, and int.Parse
			// throws if it is not numeric.
			int index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
			Image image = Image.FromFile(frame.CurFilePath[index]);
			// TxVV is the height box and TxHH the width box.
			iss.TxVV.Text = image.Height.ToString();
			iss.TxHH.Text = image.Width.ToString();
			// InitialSizeH holds the original height and InitialSizeV the original width. The
			// percentage and aspect-ratio math below depends on this pairing.
			InitialSizeH = image.Height;
			InitialSizeV = image.Width;
			// The image is disposed right after reading its size, so the file is not held open.
			image.Dispose();
			iss.RbPre.Click -= new EventHandler(RbPre_Click);
			iss.RbPre.Click += new EventHandler(RbPre_Click);
			iss.RbPix.Click -= new EventHandler(RbPix_Click);
			iss.RbPix.Click += new EventHandler(RbPix_Click);
			iss.BtOk.Click -= new EventHandler(BtImageSizeSetOk_Click);
			iss.BtOk.Click += new EventHandler(BtImageSizeSetOk_Click);
			iss.txV.KeyPress -= new KeyPressEventHandler(txV_KeyPress);
			iss.txV.KeyPress += new KeyPressEventHandler(txV_KeyPress);
			iss.txH.KeyPress -= new KeyPressEventHandler(txH_KeyPress);
			iss.txH.KeyPress += new KeyPressEventHandler(txH_KeyPress);
			iss.TxVV.TextChanged -= new EventHandler(txVV_TextChanged);
			iss.TxVV.TextChanged += new EventHandler(txVV_TextChanged);
			iss.TxHH.TextChanged -= new EventHandler(txHH_TextChanged);
			iss.TxHH.TextChanged += new EventHandler(txHH_TextChanged);
		}
		//按像素
		void RbPix_Click(object sender, EventArgs e)
		{
			// Resets both boxes to the selected image's original pixel size.
			int index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
			Image image = Image.FromFile(frame.CurFilePath[index]);
			iss.TxVV.Text = image.Height.ToString();
			iss.TxHH.Text = image.Width.ToString();
			image.Dispose();
		}
		//按百分比
		void RbPre_Click(object sender, EventArgs e)
		{
			// The TextChanged handlers are detached while both boxes are set to 100. This keeps
			// the range checks and mirroring from running halfway through the update.
			iss.TxVV.TextChanged -= new EventHandler(txVV_TextChanged);
			iss.TxVV.Text = "100";
			iss.TxVV.TextChanged += new EventHandler(txVV_TextChanged);
			iss.TxHH.TextChanged -= new EventHandler(txHH_TextChanged);
			iss.TxHH.Text = "100";
			iss.TxHH.TextChanged += new EventHandler(txHH_TextChanged);
		}
		//修理图片大小确定键
		void BtImageSizeSetOk_Click(object sender, EventArgs e)
		{
			// An empty box ends the click without any message. Convert.ToInt32 below throws on any
			// other non-numeric text.
			if (iss.TxVV.Text == null || iss.TxVV.Text == "")
				return;
			if (iss.TxHH.Text == null || iss.TxHH.Text == "")
				return;
			int v = Convert.ToInt32(iss.TxVV.Text);
			int h = Convert.ToInt32(iss.TxHH.Text);

			int index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
			filename = frame.CurFilePath[index];
			// A temporary name is built next to the original, for example C:\a\img.jpg becomes
			// C:\a\img_1.jpg.
			string name = Path.GetDirectoryName(filename) + "\\" + Path.GetFileNameWithoutExtension(filename) + "_1";
			string fileextension = Path.GetExtension(filename);
			name += fileextension;
			// In percentage mode the typed values scale the original size. With an 800x600 image,
			// 50 and 50 give h = 400 and v = 300.
			if (iss.RbPre.Checked) {
				float vb = (float)v / 100 * InitialSizeH;
				float hb = (float)h / 100 * InitialSizeV;
				v = Convert.ToInt32(vb);
				h = Convert.ToInt32(hb);
			}
			Bitmap bitmap = new Bitmap(filename);
			Bitmap img;
			try {
				// The Bitmap constructor takes width then height, so h comes before v. If resizing
				// fails, for example on a zero size, message 62 is shown and the original file is
				// left unchanged.
				img = new Bitmap(bitmap, h, v);
			} catch {
				MsgFromIni2(62);
				bitmap.Dispose();

				return;
			}

			img.Save(name);
			// The source bitmap is disposed before the original path is touched, because a Bitmap
			// built from a file keeps that file open.
			bitmap.Dispose();
			img.Dispose();
			if (!string.IsNullOrEmpty(filename)) {
				olv.DelteFilesFromFilePath(filename);
			}
			// File.Move fails if something already exists at filename, so this step depends on the
			// call above having cleared that path.
			File.Move(name, filename);

			// Reloads the rewritten file into the selected window, zooms it and centres the
			// canvas.
			wnds.KoWindows[wnds.SelectedWindowIndex].KoSetParam(72, 0, defaultScalePosition);
			wnds.KoWindows[wnds.SelectedWindowIndex].KoNewDocument(filename, -1);
			wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1, 300);
			wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
			index = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);
			frame.CurFilePath[index] = filename;
			tbResult.Text = null;
			PictureRefreshValueReset(filename);
			// Document loading then continues on a background thread, and the dialog closes
			// without waiting for it.
			oThread = new Thread(Tread_LoadDoc);
			oThread.IsBackground = true;
			oThread.Start();
			iss.Close();
		}
		//宽的数值
		void txHH_TextChanged(object sender, EventArgs e)
		{
			// With aspect ratio kept in pixel mode, a new width scales the height. For an 800x600
			// original, typing 400 gives xscl 0.5 and a height of 300.
			if (iss.CbKeepAspectRatio.Checked) {
				if (iss.RbPix.Checked) {
					if (iss.TxHH.Text == "")
						return;
					float xscl;
					int newHeight;
					int typedWidth = Convert.ToInt32(iss.TxHH.Text);
					xscl = (float)typedWidth / InitialSizeV;
					newHeight = Convert.ToInt32(InitialSizeH * xscl);
					// The height handler is detached while its box is set, so the two handlers do
					// not trigger each other without end.
					iss.TxVV.TextChanged -= new EventHandler(txVV_TextChanged);
					iss.TxVV.Text = newHeight.ToString();
					iss.TxVV.TextChanged += new EventHandler(txVV_TextChanged);
				}
			}

			// In percentage mode the height always copies the width, whether or not aspect ratio
			// is checked. A value outside 1–200 shows message 61, but it is still copied and
			// accepted.
			if (iss.RbPre.Checked) {
				if (iss.TxHH.Text == "")
					return;
				if (iss.TxVV.Text != "" && (Convert.ToInt32(iss.TxVV.Text) < 1 || Convert.ToInt32(iss.TxVV.Text) > 200)) {
					MsgFromIni2(61);
				}
				if (Convert.ToInt32(iss.TxHH.Text) < 1 || Convert.ToInt32(iss.TxHH.Text) > 200) {
					MsgFromIni2(61);
				}
				iss.TxVV.TextChanged -= new EventHandler(txVV_TextChanged);
				iss.TxVV.Text = iss.TxHH.Text;
				iss.TxVV.TextChanged += new EventHandler(txVV_TextChanged);
			}
		}
		//高的数值
		void txVV_TextChanged(object sender, EventArgs e)
		{
			// Mirror of txHH_TextChanged. For an 800x600 original in pixel mode, typing height 300
			// gives xscl 0.5 and a width of 400.
			if (iss.CbKeepAspectRatio.Checked) {
				if (iss.RbPix.Checked) {
					if (iss.TxVV.Text == "")
						return;
					float xscl;
					int newWidth;
					int typedHeight = Convert.ToInt32(iss.TxVV.Text);
					xscl = (float)typedHeight / InitialSizeH;
					newWidth = Convert.ToInt32(InitialSizeV * xscl);
					iss.TxHH.TextChanged -= new EventHandler(txHH_TextChanged);
					iss.TxHH.Text = newWidth.ToString();
					iss.TxHH.TextChanged += new EventHandler(txHH_TextChanged);
				}
			}

			// In percentage mode the width copies the height. A value outside 1–200 only shows
			// message 61.
			if (iss.RbPre.Checked) {
				if (iss.TxVV.Text == "")
					return;
				if (Convert.ToInt32(iss.TxVV.Text) < 1 || Convert.ToInt32(iss.TxVV.Text) > 200) {
					MsgFromIni2(61);
				}
				if (iss.TxHH.Text != "" && (Convert.ToInt32(iss.TxHH.Text) < 1 || Convert.ToInt32(iss.TxHH.Text) > 200)) {
					MsgFromIni2(61);
				}
				iss.TxHH.TextChanged -= new EventHandler(txHH_TextChanged);
				iss.TxHH.Text = iss.TxVV.Text;
				iss.TxHH.TextChanged += new EventHandler(txHH_TextChanged);
			}
		}
		//高的键盘
		void txH_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only numeric characters and backspace (char 8) get through. char.IsNumber accepts
			// any Unicode numeric character, not only 0–9.
			if (!char.IsNumber((e.KeyChar)) && e.KeyChar != 8) {
				e.Handled = true;
			} else {
			}
		}
		//宽的键盘
		void txV_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!char.IsNumber((e.KeyChar)) && e.KeyChar != 8) {
				e.Handled = true;
			} else {
			}
		}
	}
}
