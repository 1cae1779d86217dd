/*
 * Button handlers for list-panel tool slots 13 through 34 each select the matching video window in
 * wnds and then call DocOpen. Because of that order, DocOpen always runs with the clicked slot
 * already selected. A separate handler opens the platform-connection selection dialog. A helper
 * reports whether the selected USB camera is open and previewing or displaying inside the
 * currently selected window.
 */
using AForge.Controls;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using System;
using System.Windows.Forms;

namespace Veltetec
{
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
	{
		/// <summary>
		/// The index is written before DocOpen is called, so clicking tool 13's second button runs
		/// DocOpen with window 13 selected; each handler below repeats this with its own number.
		/// </summary>
		private void Listpaneltool13_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 13;
			this.DocOpen();
		}

		private void Listpaneltool14_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 14;
			this.DocOpen();
		}

		private void Listpaneltool15_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 15;
			this.DocOpen();
		}

		private void Listpaneltool16_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 16;
			this.DocOpen();
		}

		private void Listpaneltool17_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 17;
			this.DocOpen();
		}

		private void Listpaneltool18_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 18;
			this.DocOpen();
		}

		private void Listpaneltool19_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 19;
			this.DocOpen();
		}

		private void Listpaneltool20_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 20;
			this.DocOpen();
		}

		private void Listpaneltool21_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 21;
			this.DocOpen();
		}

		private void Listpaneltool22_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 22;
			this.DocOpen();
		}

		private void Listpaneltool23_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 23;
			this.DocOpen();
		}

		private void Listpaneltool24_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 24;
			this.DocOpen();
		}

		private void Listpaneltool25_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 25;
			this.DocOpen();
		}

		private void Listpaneltool26_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 26;
			this.DocOpen();
		}

		private void Listpaneltool27_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 27;
			this.DocOpen();
		}

		private void Listpaneltool28_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 28;
			this.DocOpen();
		}

		private void Listpaneltool29_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 29;
			this.DocOpen();
		}

		private void Listpaneltool30_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 30;
			this.DocOpen();
		}

		private void Listpaneltool31_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 31;
			this.DocOpen();
		}

		private void Listpaneltool32_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 32;
			this.DocOpen();
		}

		private void Listpaneltool33_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 33;
			this.DocOpen();
		}

		/// <summary>
		/// The last slot handled here is 34; a new slot needs its own handler that sets its index
		/// before calling DocOpen.
		/// </summary>
		private void Listpaneltool34_btn2_Click(object sender, EventArgs e)
		{
			this.wnds.SelectedWindowIndex = 34;
			this.DocOpen();
		}

		/// <summary>
		///「選擇平台端連線」按鈕事件
		/// </summary>
		private void DoctheLowerToolbar_btSelectScreenTo_Click(object sender, EventArgs e)
		{
            // A fresh dialog is created on each click and kept in the field;
            // SelectScreenToFormInit runs before ShowDialog, which blocks until the dialog closes
            // and is owned by this form.
            selectScreenToForm = new SelectScreenToForm();
			SelectScreenToFormInit();
			selectScreenToForm.ShowDialog(this);
		}

		private bool IsUSBCamera_RePreviewing()
		{
			// Starting at false means a null camera, or a failure partway through the check,
			// reports not previewing.
			var result = false;
			try
			{
				if (selectedCam != null)
				{
					// All three conditions must hold. The camera's parent handle must match the
					// player at the selected index, the camera must be open, and its status must
					// be Previewing or Dispalying. An open camera that is previewing in window 3
					// while window 5 is selected returns false.
					if (selectedCam.HwndParent == this.wnds.VideoSourPlayerlist[this.wnds.SelectedWindowIndex].Handle
						&& selectedCam.OpenStatus == OpenStatus.Open
						&& (selectedCam.VideoStatus == VideoStatus.Previewing
						|| selectedCam.VideoStatus == VideoStatus.Dispalying))
					{
						result = true;
					}
				}
				return result;
			}
			catch (Exception)
			{
				// Any exception raised while reading the camera or the player list is swallowed,
				// and false is returned.
				return result;
			}
		}
	}
}
