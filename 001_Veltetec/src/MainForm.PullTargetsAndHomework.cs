/*
 * Builds and drives two pickers of connected devices on the main form. One picks which devices to
 * pull from and also holds audio and push-mode options; the other picks which devices get a
 * homework file. Both fill their lists from PhoneList, skipping null entries and those with no
 * Phone_IP. Each row is labelled "DisplayUserName/StudentName", and a pick is matched back to its
 * device by the text after the slash. The pull picker is kept current by a background thread that
 * rebuilds its list on the UI thread. Its OK handler saves the options, records the chosen IPs and
 * sets Is_toSelcetPullCountform_btOK, while the homework send button prunes
 * toWorkHome_TempPhoneList and hands it to SendFile on a worker thread.
 */
using Veltetec.oComponent;
using Veltetec.oTool;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Threading;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Data.SqlTypes;
using System.Net.Sockets;
using System.Media;
using System.Net.Mail;
using System.Net.Mime;
using log4net;
using log4net.Config;

using Microsoft.Win32;
using System.Web;

namespace Veltetec
{
	#region class MainForm
	public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
	{
		#region 自訂函數

		/// <summary>
		/// Prepares the pull picker before it is shown: it sizes and lays out the controls, fills
		/// the list with every row ticked, starts the refresh thread and wires the handlers.
		/// Is_toSelcetPullCountform_btOK is cleared here and is only set true again at the end of
		/// the OK handler.
		/// </summary>
		public void ToSelectPullformInit()
		{
            #region  原功能   
            DocfulldrawTool2BtDrag_Click(btDrag, null);
            Is_toSelcetPullCountform_btOK = false;

            toSelcetPullCountform.Font = frame.CurFont;
            foreach (Control oCnt in toSelcetPullCountform.Controls) {
                oCnt.Font = frame.CurFont;
            }
            toSelcetPullCountform.listBoxCompute.BackColor = TextBoxBackColor;
            // In IsImageMode 2 the dialog and every child are scaled by 1.5 in size and position.
            // For example, a control at (10, 20) sized 100×24 becomes (15, 30) sized 150×36. The
            // title bar height (50) and the check-button width (20) are set as fixed values, not
            // scaled.
            if (IsImageMode == 2)
            {
                toSelcetPullCountform.IsMaxMinBoxMode = 2;
                toSelcetPullCountform.TitleBarHeight = 50;
                // The int casts truncate, so an odd size loses half a pixel: 333 becomes 499.5 and
                // then 499.
                toSelcetPullCountform.Width  = (int)(toSelcetPullCountform.Width * 1.5f);
                toSelcetPullCountform.Height = (int)(toSelcetPullCountform.Height * 1.5f);
                foreach (Control oCnt in toSelcetPullCountform.Controls)
                {
                    if (oCnt is CheckBoxEx)
                    {
                        CheckBoxEx c = oCnt as CheckBoxEx;
                        c.DefaultCheckButtonWidth = 20;
                    }
                    oCnt.Width = (int)(oCnt.Width * 1.5f);
                    oCnt.Height = (int)(oCnt.Height * 1.5f);
                    oCnt.Location = new Point((int)(oCnt.Location.X * 1.5f), (int)(oCnt.Location.Y * 1.5f));
                }
            }
            // Captions come from the language ini. The list, tick-all and OK captions use the
            // toSelcetPullCountForm section; the audio and push-mode captions use keys from the
            // AdSetForm section.
            toSelcetPullCountform.Text = "";
            toSelcetPullCountform.ck_all.Text = oLang.oReadLangFromIni("toSelcetPullCountForm", "Text_ck_all");
             toSelcetPullCountform.btOk.Text = oLang.oReadLangFromIni("toSelcetPullCountForm", "Text_btOk");

            toSelcetPullCountform.btn_check_auido_mic_input_.Text = oLang.oReadLangFromIni("AdSetForm", "Text_btn_check_auido_mic_input_");
            // The audio tick starts from the stored IsPush_audio setting, and the OK handler
            // writes the tick back to it.
            toSelcetPullCountform.btn_check_auido_mic_input_.Checked = AppSetZentatoId.Variables.IsPush_audio;
            toSelcetPullCountform.Rd_PushMode1.Text = oLang.oReadLangFromIni("AdSetForm", "Text_Rd_PushMode1");
            toSelcetPullCountform.Rd_PushMode2.Text = oLang.oReadLangFromIni("AdSetForm", "Text_Rd_PushMode2");
            // Rd_PushMod 0 selects the first push mode and any other value selects the second; the
            // OK handler only ever stores 0 or 1.
            if (Rd_PushMod==0)
            {
                toSelcetPullCountform.Rd_PushMode1.Checked = true;
                toSelcetPullCountform.Rd_PushMode2.Checked = false;
            }
            else
            {
                toSelcetPullCountform.Rd_PushMode1.Checked = false;
                toSelcetPullCountform.Rd_PushMode2.Checked = true;
            }
           
            // Each of the three option captions is measured in its own font. If a caption is
            // non-empty and wider than the whole form, the form is widened to caption width plus
            // the control's X plus 20. For example, a 300.4 px caption at X 12 on a 280 px form
            // gives 300 + 12 + 20 = 332. Each check compares against the width the previous check
            // may already have raised.
            Graphics g = this.toSelcetPullCountform.CreateGraphics();
            SizeF size = g.MeasureString(toSelcetPullCountform.btn_check_auido_mic_input_.Text, toSelcetPullCountform.btn_check_auido_mic_input_.Font);
            if (toSelcetPullCountform.btn_check_auido_mic_input_.Text != ""&size.Width > this.toSelcetPullCountform.Width)
            {
                this.toSelcetPullCountform.Width = (int)size.Width + toSelcetPullCountform.btn_check_auido_mic_input_.Location.X + 20;
            }
            // Each Graphics from CreateGraphics is disposed right after its measurement.
            g.Dispose();
            g = null;

            g = this.toSelcetPullCountform.CreateGraphics();
            size = g.MeasureString(toSelcetPullCountform.Rd_PushMode1.Text, toSelcetPullCountform.Rd_PushMode1.Font);
            if (toSelcetPullCountform.Rd_PushMode1.Text != "" & size.Width > this.toSelcetPullCountform.Width)
            {
                this.toSelcetPullCountform.Width = (int)size.Width + toSelcetPullCountform.Rd_PushMode1.Location.X + 20;
            }
            g.Dispose();
            g = null;

            g = this.toSelcetPullCountform.CreateGraphics();
            size = g.MeasureString(toSelcetPullCountform.Rd_PushMode2.Text, toSelcetPullCountform.Rd_PushMode2.Font);
            if (toSelcetPullCountform.Rd_PushMode2.Text != "" & size.Width > this.toSelcetPullCountform.Width)
            {
                this.toSelcetPullCountform.Width = (int)size.Width + toSelcetPullCountform.Rd_PushMode2.Location.X + 20;
            }
            g.Dispose();
            g = null;


            Graphics g3 = this.toSelcetPullCountform.CreateGraphics();
            SizeF size3 = g3.MeasureString(toSelcetPullCountform.btOk.Text, toSelcetPullCountform.btOk.Font);
            // The OK button is sized to its measured caption plus VERTRES of padding. VERTRES is
            // also the button's right margin below.
            toSelcetPullCountform.btOk.Width = (int)size3.Width+ VERTRES;
            g3.Dispose();
            g3 = null;
            
            // i is the vertical gap between stacked controls: VERTRES normally, and 30 in
            // IsImageMode 2.
            int i = VERTRES;
            if (IsImageMode == 2) {
                i = 30;
            }
            // The list keeps its left offset as the margin on both sides. This must come after the
            // width adjustments above so that it spans the final form width.
            toSelcetPullCountform.listBoxCompute.Width = toSelcetPullCountform.Width - toSelcetPullCountform.listBoxCompute.Location.X*2; //列表框
           
            // The controls under the list are stacked top to bottom, each at the previous
            // control's Y plus its height plus i. Moving one means changing the reference in the
            // line that follows it.
            toSelcetPullCountform.ck_all.Location                = new Point( toSelcetPullCountform.listBoxCompute.Location.X, toSelcetPullCountform.listBoxCompute.Location.Y + toSelcetPullCountform.listBoxCompute.Height + i);
            toSelcetPullCountform.btn_check_auido_mic_input_.Location = new Point(toSelcetPullCountform.listBoxCompute.Location.X, toSelcetPullCountform.ck_all.Location.Y + toSelcetPullCountform.ck_all.Height + i);
            toSelcetPullCountform.Rd_PushMode1.Location = new Point(toSelcetPullCountform.listBoxCompute.Location.X, toSelcetPullCountform.btn_check_auido_mic_input_.Location.Y + toSelcetPullCountform.btn_check_auido_mic_input_.Height + i);
            toSelcetPullCountform.Rd_PushMode2.Location = new Point(toSelcetPullCountform.listBoxCompute.Location.X, toSelcetPullCountform.Rd_PushMode1.Location.Y + toSelcetPullCountform.Rd_PushMode1.Height + i);
            // OK is right-aligned: x = form width − button width − VERTRES.
            toSelcetPullCountform.btOk.Location = new Point(toSelcetPullCountform.Width - toSelcetPullCountform.btOk.Width- VERTRES, toSelcetPullCountform.Rd_PushMode2.Location.Y+toSelcetPullCountform.Rd_PushMode2.Height + i);

            // The form height ends i below the OK button, so the form grows or shrinks to fit the
            // stack.
            toSelcetPullCountform.Height = toSelcetPullCountform.btOk.Location.Y + toSelcetPullCountform.btOk.Height+ i;
           
            toSelcetPullCountform.ForeColor = this.ForeColor;
            toSelcetPullCountform.BackColor = this.BackColor;

            toSelcetPullCountform.TopMost = true;
            toSelcetPullCountform.Icon = this.Icon;
            // Removing each handler before adding it leaves a single subscription if this init
            // runs again on the same form instance; ck_all and btOk use the same pattern below.
            toSelcetPullCountform.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.toSelcetPullCountform_FormClosing);
            toSelcetPullCountform.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.toSelcetPullCountform_FormClosing);

            // toWorkHome_TempPhoneList is shared with the homework picker. It is cleared here and
            // refilled by the pull picker's OK handler.
            lock (toWorkHome_TempPhoneList) {
                toWorkHome_TempPhoneList.Clear();
            }
            // OK stays disabled unless at least one device with an IP is listed, so an empty list
            // cannot be confirmed.
            toSelcetPullCountform.btOk.Enabled = false;
            for (int ii = 0; ii < PhoneList.Count; ii++)
            {
                if (PhoneList[ii] == null) { continue; }
                if (PhoneList[ii].Phone_IP == null || PhoneList[ii].Phone_IP.ToString() == "") { continue; }
                // The row text format is relied on elsewhere: rows are split on '/' and the second
                // part is compared with StudentName, so this matching expects DisplayUserName to
                // contain no '/'.
                toSelcetPullCountform.listBoxCompute.Items.Add(new CusCheckedListBox.CoolItem(PhoneList[ii].DisplayUserName.ToString() + "/" + PhoneList[ii].StudentName.ToString(),false));
                toSelcetPullCountform.btOk.Enabled = true;
                
            }
             // Every row starts ticked, in step with ck_all, which is set true below.
             for (int ik = 0; ik < toSelcetPullCountform.listBoxCompute.Items.Count; ik++)
            {
                toSelcetPullCountform.listBoxCompute.SetItemChecked(ik, true);
            }
            // A refresh thread left from an earlier opening is aborted before the new one starts,
            // so one loop watches the current form.
            if (PhoneListRef_oThread != null)
                PhoneListRef_oThread.Abort();

            PhoneListRef_oThread = new System.Threading.Thread(Tread_toSelcetPullCountform_PhoneListRef);   //设备列表刷新线程
            // As a background thread it does not keep the process alive when the main form exits.
            PhoneListRef_oThread.IsBackground = true;
            PhoneListRef_oThread.Start();



            
            // The handler is detached while ck_all is set in code, so this change does not run the
            // tick-all loop. It is attached again right after.
            toSelcetPullCountform.ck_all.CheckedChanged -= new System.EventHandler(this.toSelcetPullCountform_ck_all_CheckedChanged);
            toSelcetPullCountform.ck_all.Checked = true;
            toSelcetPullCountform.ck_all.CheckedChanged += new System.EventHandler(this.toSelcetPullCountform_ck_all_CheckedChanged);
            

            toSelcetPullCountform.btOk.Click -= new System.EventHandler(this.toSelcetPullCountform_btOk_Click);
            toSelcetPullCountform.btOk.Click += new System.EventHandler(this.toSelcetPullCountform_btOk_Click);
            #endregion
        }
        /// <summary>
        /// Clears Checked_CountList, then adds the text of each ticked row in list order and
        /// returns how many were added. For example, three rows with the first and third ticked
        /// return 2 and those two texts. Only the list's contents change through the ref parameter.
        /// </summary>
        public int Get_listBoxCompute_ItemChecked_CountList(CusCheckedListBox.CoolCheckedListBox listBoxCompute, ref List<string> Checked_CountList)
        {
            int r = 0;
            Checked_CountList.Clear();
            for (int i = 0; i < listBoxCompute.Items.Count; i++)
            {
               
                if (listBoxCompute.GetItemChecked(i)==true) {
                    r++;
                    Checked_CountList.Add( listBoxCompute.Items[i].ToString());
                }
            }
            return r;
        
        }
         /// <summary>
         /// Ticks every row whose text equals an entry in Checked_CountList and returns the number
         /// of ticks made. Rows not named are left as they are, and an empty list ticks nothing. If
         /// two rows share a text, both are ticked and both are counted. Together with the getter
         /// it carries ticks across a rebuild.
         /// </summary>
         public int  Set_listBoxCompute_ItemChecked_CountList(CusCheckedListBox.CoolCheckedListBox listBoxCompute, List<string> Checked_CountList)
        {
            int r = 0;
            for (int i = 0; i < Checked_CountList.Count; i++)
            {
                for (int ii = 0; ii < listBoxCompute.Items.Count; ii++)
                {
                  if (Checked_CountList[i].ToString() == listBoxCompute.Items[ii].ToString()) {
                      r++;
                      listBoxCompute.SetItemChecked(ii,true);
                     
                  }
                }
            }
            return r;
        }
 
		/// <summary>
		/// Every second this marshals a check onto the picker's UI thread. Any exception ends the
		/// loop silently, for example when Invoke is called after the picker was closed and its
		/// field set to null.
		/// </summary>
		public void Tread_toSelcetPullCountform_PhoneListRef()
		{
			try
			{
				int Phone_count = 0;
				while (true)
				{
					DelaySeconds(1);
					// The list is a control owned by the UI thread, so it is only read and rebuilt
					// inside Invoke.
					toSelcetPullCountform.Invoke((MethodInvoker)delegate
					{
					// The count and any rebuild read PhoneList under one lock, so both see the
					// same entries as long as every writer takes that lock.
					lock (this.PhoneList)
					{
                        lock (toSelcetPullCountform.listBoxCompute) {
                            Phone_count = 0;
                            for (int i = 0; i < PhoneList.Count; i++)
                            {
                                if (PhoneList[i] == null) { continue; }
                                if (PhoneList[i].Phone_IP == null || PhoneList[i].Phone_IP.ToString() == "") { continue; }
                                Phone_count++;
                            }
                            // Only a change in the number of eligible devices triggers a rebuild.
                            // A device swapped for another keeps the same count and leaves the
                            // rows as they are; 4 rows against 5 eligible devices rebuilds.
                            if (Phone_count != toSelcetPullCountform.listBoxCompute.Items.Count) //参与列表总数
                            {
                                List<string> Tem_Checked_CountList = new List<string>();

                                // Ticked texts are saved before the clear, so rows that still
                                // exist can be ticked again. Devices that are new since the last
                                // pass come in unticked, unlike the first fill, where every row is
                                // ticked.
                                int Checked_count = Get_listBoxCompute_ItemChecked_CountList(toSelcetPullCountform.listBoxCompute, ref Tem_Checked_CountList);
                                toSelcetPullCountform.listBoxCompute.Items.Clear();
                                toSelcetPullCountform.btOk.Enabled = false;
                                for (int i = 0; i < PhoneList.Count; i++)
                                {
                                    if (PhoneList[i] == null) { continue; }
                                    if (PhoneList[i].Phone_IP == null || PhoneList[i].Phone_IP.ToString() == "") { continue; }
                                    toSelcetPullCountform.listBoxCompute.Items.Add(new CusCheckedListBox.CoolItem(PhoneList[i].DisplayUserName.ToString()+ "/" + PhoneList[i].StudentName.ToString(),false));
                                    toSelcetPullCountform.btOk.Enabled = true;
                                }
                               int Items_count= Set_listBoxCompute_ItemChecked_CountList(toSelcetPullCountform.listBoxCompute, Tem_Checked_CountList);
                            }    
                        }

					}
					});
				}
			}
			catch (Exception e)
			{
			}
		}

        private bool FindPhonelistIsto(CusCheckedListBox.CoolCheckedListBox listBoxCompute, MainForm.Phone sdut_, int PhoneList_index) //某学生序列是否存在
        {
            // The search matches the text after the first '/' of each row against the student's
            // name. Any exception returns the value reached so far.
            bool Isto = false;
            try
            {

                int index = 0;
                for (int i = 0; i < listBoxCompute.Items.Count; i++)
                {

                    string[] line = listBoxCompute.Items[i].ToString().Split('/');
                    if (line.Length < 2) { continue; }
                    if (line[1].ToString()== sdut_.StudentName.ToString())
                    {
                        Isto = true;
                        index = i;
                        break;
                    }
                }
                if (Isto==false)
                {
                    // When the student is not found and PhoneList_index is above 0, a row for this
                    // student is inserted after each row whose name matches the PhoneList entry
                    // just before PhoneList_index.
                    if (PhoneList_index > 0)
                    {

                        for (int i = 0; i < listBoxCompute.Items.Count; i++)
                        {
                            string[] line = listBoxCompute.Items[i].ToString().Split('/');
                            if (line.Length < 2) { continue; }
                            if (PhoneList[PhoneList_index - 1].StudentName.ToString() == line[1].ToString())
                            {
                                listBoxCompute.Items.Insert(i + 1, new CusCheckedListBox.CoolItem(sdut_.DisplayUserName.ToString()+ "/" + sdut_.StudentName.ToString(), false));
                            }
                        }
                    }
                }
                else if (Isto==true)
                {
                    listBoxCompute.Items.Add(new CusCheckedListBox.CoolItem(sdut_.DisplayUserName.ToString() + "/" + sdut_.StudentName.ToString(), false)); 
                }
                return Isto;
            }
            catch (Exception e)
            {
                return Isto;
            }
        
        }

   
        
        private void toSelcetPullCountform_bb_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves the two options, works out which devices were picked, then closes the picker.
        /// Everything read from the form must come before Close and the null assignment at the end.
        /// </summary>
        private void toSelcetPullCountform_btOk_Click(object sender, EventArgs e)
        {

            AppSetZentatoId.Variables.IsPush_audio = toSelcetPullCountform.btn_check_auido_mic_input_.Checked;
            // Both options go to the same ini file,
            // <SettingIniFilePath>\setting\app\<frame_AppProductName>.ini, under the section
            // AdsetForm.
            oLang.WritePrivateProfileString("AdsetForm", "IsPush_audio", AppSetZentatoId.Variables.IsPush_audio.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            if (toSelcetPullCountform.Rd_PushMode1.Checked)
            {              
                Rd_PushMod = 0;
                oLang.WritePrivateProfileString("AdsetForm", "Rd_PushMod", Rd_PushMod.ToString(),  AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }
            else
            {
                Rd_PushMod = 1;
                oLang.WritePrivateProfileString("AdsetForm", "Rd_PushMod", Rd_PushMod.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
            }



            // Rebuilt from PhoneList under lock with the same filter the list uses, plus a skip
            // for entries whose ToString is empty.
            toWorkHome_TempPhoneList.Clear();
            lock (PhoneList)
            {
                for (int i = 0; i < PhoneList.Count; i++)
                {
                    if (PhoneList[i] == null) { continue; }
                    if (PhoneList[i].ToString() == "") { continue; }
                    if (PhoneList[i].Phone_IP == null || PhoneList[i].Phone_IP.ToString() == "") { continue; }
                    toWorkHome_TempPhoneList.Add(PhoneList[i]);
                }
            }



            // Only this copy is pruned, so toWorkHome_TempPhoneList keeps the full count for the
            // comparison below.
            List<Phone> WorkHome_TempPhoneList = new List<Phone>();
            for (int ii = 0; ii < toWorkHome_TempPhoneList.Count; ii++)
            {
                WorkHome_TempPhoneList.Add(toWorkHome_TempPhoneList[ii]);
            }
            
            // For each unticked row, every device in the copy whose StudentName equals the text
            // after the slash is removed.
            for (int ii = 0; ii < toSelcetPullCountform.listBoxCompute.Items.Count; ii++)
            {
                if (toSelcetPullCountform.listBoxCompute.GetItemChecked (ii)==false)
                {
                    for (int i = 0; i <WorkHome_TempPhoneList.Count; i++)
                    {
                        string[] line = toSelcetPullCountform.listBoxCompute.Items[ii].ToString().Split('/');
                        if (line.Length < 2) { continue; }
                        if (WorkHome_TempPhoneList[i].StudentName.ToString() == line[1].ToString())
                        {
                            WorkHome_TempPhoneList.RemoveAt(i);
                           
                        }
                    }
                }
            
            }
            // If nothing was removed, IsAllpull_ is set and Pull_Select_PhoneList_ is left as it
            // was. Otherwise the remaining IPs are joined with '#': kept devices A, B and C give
            // "A#B#C", and with no row ticked the string is empty.
            IsAllpull_ = false;
            if (WorkHome_TempPhoneList.Count == toWorkHome_TempPhoneList.Count) { IsAllpull_ = true; }
            else
            {
                IsAllpull_ = false;
                Pull_Select_PhoneList_ = "";
                for (int ii = 0; ii < WorkHome_TempPhoneList.Count; ii++)
                {
                    if (Pull_Select_PhoneList_ == "") { Pull_Select_PhoneList_ = WorkHome_TempPhoneList[ii].Phone_IP.ToString(); }
                    else { Pull_Select_PhoneList_ = Pull_Select_PhoneList_ + "#" + WorkHome_TempPhoneList[ii].Phone_IP.ToString(); }
                }
            }
            // Close raises FormClosing, whose handler also nulls the field. The OK flag is set
            // only after the picker is gone.
            toSelcetPullCountform.Close();

            toSelcetPullCountform = null;
            Is_toSelcetPullCountform_btOK = true;
        }
        private void toSelcetPullCountform_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Nulling the field on any close also makes the refresh thread's next Invoke throw,
            // which ends that thread.
            toSelcetPullCountform = null;
        }
        /*--------- 全選button事件---------*/
        private void toSelcetPullCountform_ck_all_CheckedChanged(object sender, EventArgs e)
        {
            // Every row follows ck_all's new state. Init sets ck_all with this handler detached,
            // so only a change made after init triggers it.
            CheckBoxEx ck = sender as CheckBoxEx;
            for (int i = 0; i < toSelcetPullCountform.listBoxCompute.Items.Count; i++)
            {
                toSelcetPullCountform.listBoxCompute.SetItemChecked(i, ck.Checked);
            }
        }
        /// <summary>
        /// Prepares the homework picker. It applies the main form's font and colours, shows the
        /// chosen file name, adds one ticked check box per device with an IP, records those devices
        /// in toWorkHome_TempPhoneList and wires the handlers. There is no refresh thread here, so
        /// the boxes are those present when the picker opens.
        /// </summary>
        public void ToWorkHomeformInit()
        {
            #region 原功能...
            ToWorkHomeform.Font = frame.CurFont; 

            foreach (Control oCnt in ToWorkHomeform.Controls)
            {
                oCnt.Font = frame.CurFont;
            }
            ToWorkHomeform.ForeColor = this.ForeColor;
            ToWorkHomeform.BackColor = this.BackColor;
             
            ToWorkHomeform.TopMost = true;
            ToWorkHomeform.Icon = this.Icon;


            ToWorkHomeform.Text = "";
            // The shown title is the part after the last backslash, so "dir\\task.docx" gives
            // "task.docx". With no backslash, LastIndexOf returns −1 and the whole name is kept.
            string filename = toWorkHomeOpenFileDialog.FileName;
            int pos = filename.LastIndexOf("\\");
            string title = filename.Substring(pos + 1);
            ToWorkHomeform.lb_text1.Text = oLang.oReadLangFromIni("ToWorkHomeform", "Text_lb_text1") + title;  
            
            ToWorkHomeform.lb_text2.Text = oLang.oReadLangFromIni("ToWorkHomeform", "Text_lb_text2");


            lock (toWorkHome_TempPhoneList)
            {
                toWorkHome_TempPhoneList.Clear();
            }
            for (int i = 0; i < PhoneList.Count; i++)
            {
                if (PhoneList[i] == null) { continue; }
                if (PhoneList[i].Phone_IP == null || PhoneList[i].Phone_IP.ToString() == "") { continue; }
                
                // Each box is named after StudentName, and the send handler removes unticked
                // devices by that Name. Devices sharing a StudentName are therefore all removed if
                // any one of their boxes is unticked.
                CheckBox ck = new CheckBox();

                
                ToWorkHomeform.flowLayoutPanel1.Controls.Add(ck);
                ck.Name = PhoneList[i].StudentName.ToString();
                ck.Text = PhoneList[i].DisplayUserName.ToString() + "/" + PhoneList[i].StudentName.ToString();
                ck.Checked = true;
                ck.CheckedChanged -= new System.EventHandler(this.ToWorkHomeform_bb_CheckedChanged);
                ck.CheckedChanged += new System.EventHandler(this.ToWorkHomeform_bb_CheckedChanged);
                // A flow break after each box puts one device per line.
                ToWorkHomeform.flowLayoutPanel1.SetFlowBreak(ck, true);
                // The shared list receives the same devices as the boxes, in the same order.
                lock (toWorkHome_TempPhoneList)
                {
                    toWorkHome_TempPhoneList.Add(PhoneList[i]);
                }

            }
            
            ToWorkHomeform.ck_all.Text = oLang.oReadLangFromIni("ToWorkHomeform", "Text_ck_all");
            ToWorkHomeform.btSendFile.Text = oLang.oReadLangFromIni("ToWorkHomeform", "Text_btSendFile");
            ToWorkHomeform.btClose.Text = oLang.oReadLangFromIni("ToWorkHomeform", "Text_btClose");

            // As in the pull picker, ck_all is set while its handler is detached, so the boxes are
            // not looped over again.
            ToWorkHomeform.ck_all.CheckedChanged -= new System.EventHandler(this.ToWorkHomeform_ck_all_CheckedChanged);
            ToWorkHomeform.ck_all.Checked = true;
            ToWorkHomeform.ck_all.CheckedChanged += new System.EventHandler(this.ToWorkHomeform_ck_all_CheckedChanged);
           

            /*---------------------------------------------*/
            ToWorkHomeform.btSendFile.Click -= new System.EventHandler(this.ToWorkHomeform_btSendFile_Click);
            ToWorkHomeform.btSendFile.Click += new System.EventHandler(this.ToWorkHomeform_btSendFile_Click);
            ToWorkHomeform.FormClosing -= new System.Windows.Forms.FormClosingEventHandler(this.ToWorkHomeform_FormClosing);
            ToWorkHomeform.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ToWorkHomeform_FormClosing);

            ToWorkHomeform.btClose.Click -= new System.EventHandler(this.ToWorkHomeform_btClose_Click);
            ToWorkHomeform.btClose.Click += new System.EventHandler(this.ToWorkHomeform_btClose_Click);

            #endregion
        }
        



        /// <summary>
        /// Unticking any single box clears ck_all, with its handler detached so the other boxes
        /// stay as they are. Ticking a box again leaves ck_all unchanged.
        /// </summary>
        private void ToWorkHomeform_bb_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox caf = sender as CheckBox;
            if (caf.Checked == false)
            {
                if (ToWorkHomeform != null)
                {
                    if (!ToWorkHomeform.IsDisposed)
                    {
                        ToWorkHomeform.ck_all.CheckedChanged -= new System.EventHandler(this.ToWorkHomeform_ck_all_CheckedChanged);
                        ToWorkHomeform.ck_all.Checked = false;
                        ToWorkHomeform.ck_all.CheckedChanged += new System.EventHandler(this.ToWorkHomeform_ck_all_CheckedChanged);
                    }
                }
            }
        }
        

        private void ToWorkHomeform_btClose_Click(object sender, EventArgs e)
        {
            if (ToWorkHomeform != null) if (!ToWorkHomeform.IsDisposed) ToWorkHomeform.Close();
        }
        /// <summary>
        /// Each control in the panel is cast to CheckBox; init adds only check boxes there. Every
        /// change fires the per-box handler, which on an untick only clears ck_all quietly.
        /// </summary>
        private void ToWorkHomeform_ck_all_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox ck = sender as CheckBox;
            foreach (CheckBox ck_2 in ToWorkHomeform.flowLayoutPanel1.Controls)
            {
                ck_2.Checked = ck.Checked;
            }
        }
        private void ToWorkHomeform_FormClosing(object sender, FormClosingEventArgs e)
        {
          
        }
        /// <summary>
        /// Runs on a worker thread. It sends the file to each device left ticked in the dialog
        /// (the click took the unticked ones out before the dialog closed), one after another,
        /// 10 ms apart.
        /// </summary>
        public void SendFile()
        {
            // Works on a copy of the shared list; with no devices it returns at once, leaving the
            // progress notice unchanged and open.
            List<Phone> WorkHome_TempPhoneList = new List<Phone>();
            for (int ii = 0; ii < toWorkHome_TempPhoneList.Count; ii++)
            {
                WorkHome_TempPhoneList.Add(toWorkHome_TempPhoneList[ii]);
            }
            if (WorkHome_TempPhoneList.Count == 0) { return; }
            lock (WorkHome_TempPhoneList)
            {
                string Send_file_path =    toWorkHomeOpenFileDialog.FileName;
                // name carries the bare file name set by the click handler followed by "#老师#",
                // while filename carries the full path.
                string Send_name = Send_file_name + "#老师#";

                for (int i = 0; i < WorkHome_TempPhoneList.Count; i++)
                {
                    try
                    {
                        if (WorkHome_TempPhoneList[i] == null) { continue; }
                        if (WorkHome_TempPhoneList[i].Phone_IP == null || WorkHome_TempPhoneList[i].Phone_IP.ToString() == "") { continue; }
                        // One sendfile_to_app per device. A SocketException for one device is
                        // swallowed and the loop moves on, while any other exception leaves the
                        // loop and ends the thread.
                        sendfile_to_app s_c = new sendfile_to_app();
                        s_c.to_send = WorkHome_TempPhoneList[i];
                        s_c.name = Send_name;
                        s_c.filename = Send_file_path; 
                        s_c.main();
                        Delay(10);
                    }
                    catch (SocketException e)
                    { }
                }

            }
            // This runs on the send thread, so the notice is changed and closed on its own thread.
            if (sendfileMsgform != null)  if (!sendfileMsgform.IsDisposed)
              sendfileMsgform.Invoke((MethodInvoker)delegate
              {                  
                  sendfileMsgform.lbtext_2.Text = oLang.oReadLangFromIni("ToWorkHomeform", "Text_lbtext2_OK");
                  sendfileMsgform.Refresh();
              });
            // The finished text stays up for 5 seconds before the notice is closed through Invoke
            // on its own thread.
            DelaySeconds(5);
            if (sendfileMsgform != null)  if (!sendfileMsgform.IsDisposed) sendfileMsgform.Invoke((MethodInvoker)sendfileMsgform.Close);
          
            
        }
        /// <summary>
        /// Stores the bare file name, takes the unticked devices out of the list, restarts the
        /// send thread, closes the picker, and shows a new progress notice. The copy-and-count
        /// check returns early when no device was listed.
        /// </summary>
        private void ToWorkHomeform_btSendFile_Click(object sender, EventArgs e)
        {
            // The copy serves only the empty check: with no devices, nothing is pruned or started.
            List<Phone> WorkHome_TempPhoneList = new List<Phone>();
            for (int ii = 0; ii < toWorkHome_TempPhoneList.Count; ii++)
            {
                WorkHome_TempPhoneList.Add(toWorkHome_TempPhoneList[ii]);
            }
            if (WorkHome_TempPhoneList.Count == 0) { return; }
            // Pruning happens before the thread starts, so SendFile copies a list that already
            // lacks the unticked devices.
            foreach (CheckBox ck_2 in ToWorkHomeform.flowLayoutPanel1.Controls)
            {
                if (ck_2.Checked == false)
                {
                    toWorkHome_TempPhoneList.RemoveAll(p => p.StudentName.ToString() == ck_2.Name.ToString());
                }
            }
  
            // A send still running from an earlier click is aborted before a new one starts.
            if (SendFile_oThread != null)
                SendFile_oThread.Abort();

            // Send_file_name must be set before SendFile starts, because the worker reads it. On
            // Windows the separator is the same backslash the init splits on.
            Send_file_name = toWorkHomeOpenFileDialog.FileName;
            int pos = toWorkHomeOpenFileDialog.FileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            Send_file_name = Send_file_name.Substring(pos+1);

            SendFile_oThread = new System.Threading.Thread(SendFile);   //文件发送线程
            SendFile_oThread.IsBackground = true;
            SendFile_oThread.Start();

            // Closing the picker runs its FormClosing handler, which does nothing, so the
            // ToWorkHomeform field keeps its reference.
            if (ToWorkHomeform != null) if (!ToWorkHomeform.IsDisposed) ToWorkHomeform.Close();

            // An old notice is closed, and a new one is created and initialised with the file name
            // while the worker thread is already running.
            if (sendfileMsgform != null) if (!sendfileMsgform.IsDisposed) sendfileMsgform.Close();
            sendfileMsgform = new SendFileMsgForm();

            sendfileMsgformInit(Send_file_name);
            sendfileMsgform.Show(); 
            sendfileMsgform.Refresh();
        }

		public void USB1200CameraWorkModeSetFormInit(string selectItemName)
		{
			// Only stores the given name in the selectItemName field.
			this.selectItemName = selectItemName;
		}

		public void USB1200CameraWorkModeSetFormInit(string notSetWorkName,string worktype)
		{
			// The given name, three spaces and a localized text from the
			// USB120CameraWorkModeSetform section form the label. The parameterless overload then
			// runs.
			this.USB120CameraWorkModeSetform.notSetWorkName.Text = notSetWorkName + "   " +oLang.oReadLangFromIni("USB120CameraWorkModeSetform", "Text_notSetWorkName");
			
			this.USB1200CameraWorkModeSetFormInit();
		}
		public void USB1200CameraWorkModeSetFormInit(bool onlyOneCamp)
		{
			// Disables camera selection before running the parameterless overload.
			USB120CameraWorkModeSetform.camSelectBox.Enabled = false;
			this.USB1200CameraWorkModeSetFormInit();
		}
		#endregion
	}
	#endregion
}
