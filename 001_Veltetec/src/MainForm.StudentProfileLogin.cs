/*
 * Keeps a list of student profiles in memory (AllUserLoginListInfo) and in a file with one
 * '#'-separated line per profile, and lets the user pick, add, edit or delete profiles in a switch
 * dialog, a login form and a shared editor form. The editor's behaviour is set by modififyMode,
 * and the switch dialog and editor exchange the chosen row through
 * AllUserLoginListInfo_Selcetindex. Any change that alters existing entries deletes the file,
 * appends every entry again, and then re-reads the file. Logging in makes a profile the current
 * student in Camera_User_Info and starts a thread that broadcasts a fixed 176-byte identity packet
 * over UDP until verified reads 1. After that, the thread starts the listener and worker threads
 * and sends an online message every few seconds.
 */
using AForge.Controls;
using AppSetZentatoId;
using Microsoft.Win32;
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using UdpTest;

namespace Veltetec
{
    public partial class MainForm : Veltetec.KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 帐设备号
        //帐户对话
        //帐户对话
        public void userChangeForm_btOK_Click(object sender, EventArgs e)
        {
            // Copies the first selected row's profile into Camera_User_Info and the name label,
            // then closes the dialog whether or not a row was selected; the row index is used as
            // the list index because Read_ALLUserLoginListToUI builds rows in list order.
            if (userChangeForm.dataGV.SelectedItems.Count != 0)
            {
                // Stored in the shared index field that User2formInit and the edit handler also
                // read.
                AllUserLoginListInfo_Selcetindex = userChangeForm.dataGV.SelectedItems[0].Index;
                if (AllUserLoginListInfo.Count >= AllUserLoginListInfo_Selcetindex)
                {
                    Camera_User_Info.StudentName = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtUserName;
                    Camera_User_Info.txtUserID = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtUserID;
                    Camera_User_Info.txtSchool = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtSchool;
                    Camera_User_Info.txtClass = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtClass;
                    Camera_User_Info.txtDepartment = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtDepartment;
                    Camera_User_Info.txtCountry = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtCountry;
                    lbStudentName.Text = Camera_User_Info.StudentName;
                }
            }
            userChangeForm.Close();
        }
        public void userChangeForm_btDel_Click(object sender, EventArgs e)
        {
            // Removes the selected profile from memory and rebuilds the profile file from the
            // remaining entries.
            if (userChangeForm.dataGV.SelectedItems.Count == 0) return;
            int index = userChangeForm.dataGV.SelectedItems[0].Index;
            string Val = userChangeForm.dataGV.SelectedItems[0].Text;
            // Removing by row index relies on rows and list entries being in the same order.
            AllUserLoginListInfo.RemoveAt(index);
            // The file must be deleted first because Wirte_UserLoginList only appends; otherwise
            // the remaining entries would be written after the old lines, including the removed
            // one.
            File.Delete(UserLoginList_ini_Path);
            for (int i = 0; i < AllUserLoginListInfo.Count; i++)
            {
                // Each entry becomes one line in the order
                // name#ID#class#department#school#country, which is the order
                // Get_UserLoginList_info parses back; e.g. Ann with ID 7, class C1 and nothing
                // else is written as Ann#7#C1###.
                Wirte_UserLoginList(AllUserLoginListInfo[i].txtUserName + "#" + AllUserLoginListInfo[i].txtUserID + "#" + AllUserLoginListInfo[i].txtClass + "#" + AllUserLoginListInfo[i].txtDepartment + "#" + AllUserLoginListInfo[i].txtSchool + "#" + AllUserLoginListInfo[i].txtCountry);
            }
            // The row is removed last, by the same index, so the list and the rows stay aligned.
            userChangeForm.dataGV.Items[index].Remove();
        }
        public void userChangeForm_btEdit_Click(object sender, EventArgs e)
        {
            // Only one editor at a time: if a previous User2form still exists and is not disposed,
            // the click is ignored.
            if (User2form != null) if (!User2form.IsDisposed) return;
            if (userChangeForm.dataGV.SelectedItems.Count == 0) return;
            User2form = new UserForm2();
            // Mode 2 reads this index to prefill the editor and to know which entry to overwrite
            // on OK.
            AllUserLoginListInfo_Selcetindex = userChangeForm.dataGV.SelectedItems[0].Index;
            User2formInit(2);
            // Shown non-modally with the switch dialog as owner, so the editor's OK handler can
            // rebuild the dialog's rows while both are open.
            User2form.Show(userChangeForm);
        }
        public void userChangeForm_btNew_Click(object sender, EventArgs e)
        {
            if (User2form != null) if (!User2form.IsDisposed) return;
            User2form = new UserForm2();
            // Mode 1 adds a profile to the list without changing the current student.
            User2formInit(1);
            User2form.Show(userChangeForm);
        }

        private void userChangeForm_dataGV_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Keeps at most one row checked, with 索引 holding the index of the row that was last
            // checked alone. Example: row 2 is checked (索引 is 2) and the user checks row 4; the
            // count is 2, so row 2 is unchecked, then the count is 1, so 索引 becomes 4 and the
            // final loop clears every other row.
            if (userChangeForm.dataGV.CheckedItems.Count > 0)
            {
                if (userChangeForm.dataGV.CheckedItems.Count == 2)
                {
                    for (int j = 0; j < userChangeForm.dataGV.CheckedItems.Count; j++)
                    {
                        // Checked again on each pass because unchecking an item inside the loop
                        // shrinks CheckedItems.
                        if (userChangeForm.dataGV.CheckedItems.Count == 2)
                        {
                            if (userChangeForm.dataGV.CheckedItems[j].Index == 索引)
                            {
                                userChangeForm.dataGV.CheckedItems[j].Checked = false;
                            }
                        }
                    }
                }
                if (userChangeForm.dataGV.CheckedItems.Count == 1)
                {
                    索引 = userChangeForm.dataGV.CheckedItems[0].Index;
                }
                for (int i = 0; i < userChangeForm.dataGV.Items.Count; i++)
                {
                    if (i != 索引)
                    {
                        userChangeForm.dataGV.Items[i].Checked = false;
                    }
                }
            }
        }

        public void Read_ALLUserLoginListToUI()
        {
            // Rebuilds the rows from AllUserLoginListInfo in list order; the columns are name,
            // school, department, class and ID, and country is not shown.
            userChangeForm.dataGV.Items.Clear();
            for (int i = 0; i < AllUserLoginListInfo.Count; i++)
            {
                ListViewItem lst = new ListViewItem();
                lst.SubItems[0].Text = AllUserLoginListInfo[i].txtUserName;
                lst.SubItems.Add(AllUserLoginListInfo[i].txtSchool);
                lst.SubItems.Add(AllUserLoginListInfo[i].txtDepartment);
                lst.SubItems.Add(AllUserLoginListInfo[i].txtClass);
                lst.SubItems.Add(AllUserLoginListInfo[i].txtUserID);
                userChangeForm.dataGV.Items.Add(lst);
            }
        }

        public void userChangeFormStartSetHeaderFlag()
        {
            // Marks the row whose first column equals the current student's name with
            // sssHeaderFlag and selects it; every other row gets the dialog's background colour.
            // Called after each rebuild of the rows, because clearing the items drops the old
            // highlight.
            for (int j = 0; j < userChangeForm.dataGV.Items.Count; j++)
            {
                if (userChangeForm.dataGV.Items[j].Text != null)
                {
                    if (Camera_User_Info.StudentName.ToString() == userChangeForm.dataGV.Items[j].Text)
                    {
                        userChangeForm.dataGV.Items[j].BackColor = sssHeaderFlag;
                        userChangeForm.dataGV.Items[j].Selected = true;
                    }
                    else
                    {
                        userChangeForm.dataGV.Items[j].BackColor = userChangeForm.BackColor;
                    }
                }
            }
        }

        private void lbStudentName_Click(object sender, EventArgs e)
        {
            // A fresh switch dialog is created each time and shown modally; once it returns, it is
            // disposed and the field set to null, so the userChangeForm handlers can only run
            // while it is open.
            userChangeForm = new UserChangeForm();
            UserChangeFormInit();
            userChangeForm.ShowDialog();
            userChangeForm.Refresh();
            userChangeForm.Dispose();
            userChangeForm = null;
        }

        #endregion



        #region 登录对话框
        /// 
        /// 登录对话框
        public void User2formInit(int Mode_val)
        {
            // Prepares the editor for one of three modes: 0 adds a profile and logs it in, 1 adds
            // a profile to the list, 2 edits the entry at AllUserLoginListInfo_Selcetindex. Font,
            // colours and captions come from the main form and the language file.
            modififyMode = Mode_val;
            User2form.Font = frame.CurFont;
            User2form.Text = "";
            User2form.BackColor = this.BackColor;
            User2form.ForeColor = this.ForeColor;
            foreach (Control con in User2form.Controls)
            {
                con.Font = frame.CurFont;
            }
            User2form.TopMost = true;
            User2form.BringToFront();
            // Each caption is looked up by key under the MainForm section of the language file.
            User2form.lbMsg.Text = oLang.oReadLangFromIni("MainForm", "Text_User2form_lbMsg");
            User2form.lbUserName.Text = oLang.oReadLangFromIni("MainForm", "Text_User2form_lbUserName");
            User2form.lbUserID.Text = oLang.oReadLangFromIni("MainForm", "Text_User2form_lbUserID");
            User2form.lbClass.Text = oLang.oReadLangFromIni("MainForm", "Text_User2form_lbClass");
            User2form.lbDepartment.Text = oLang.oReadLangFromIni("MainForm", "Text_User2form_lbDepartment");
            User2form.lbSchool.Text = oLang.oReadLangFromIni("MainForm", "Text_User2form_lbSchool");
            User2form.lbCountry.Text = oLang.oReadLangFromIni("MainForm", "Text_User2form_lbCountry");
            User2form.btOK.Text = oLang.oReadLangFromIni("MainForm", "Text_User2form_btOK");
            User2form.btCancal.Text = oLang.oReadLangFromIni("MainForm", "Text_User2form_btCancal");

            if (modififyMode == 0)//添加用户0
            {
                // Removing the handler before adding it keeps a single subscription on the OK
                // button even if this runs twice on the same form instance.
                User2form.btOK.Click -= new System.EventHandler(this.User2form_btOK_Click);
                User2form.btOK.Click += new System.EventHandler(this.User2form_btOK_Click);
            }
            else if (modififyMode == 1)//新建用户1
            {
                User2form.btOK.Click -= new System.EventHandler(this.User2form_ChangUser_btNew__Click);
                User2form.btOK.Click += new System.EventHandler(this.User2form_ChangUser_btNew__Click);
            }
            else if (modififyMode == 2)//修改用户2
            {
                if (AllUserLoginListInfo.Count >= AllUserLoginListInfo_Selcetindex)
                {
                    // Fields are prefilled from the selected entry, so the edit handler can tell
                    // whether anything changed.
                    User2form.txtUserName.Text = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtUserName;
                    User2form.txtUserID.Text = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtUserID;
                    User2form.txtSchool.Text = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtSchool;
                    User2form.txtDepartment.Text = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtDepartment;
                    User2form.txtCountry.Text = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtCountry;
                    User2form.txtClass.Text = AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtClass;
                }
                User2form.btOK.Click -= new System.EventHandler(this.User2form_ChangUser_btEdit__Click);
                User2form.btOK.Click += new System.EventHandler(this.User2form_ChangUser_btEdit__Click);
            }
            User2form.btCancal.Click -= new System.EventHandler(this.User2form_btCancal_Click);
            User2form.btCancal.Click += new System.EventHandler(this.User2form_btCancal_Click);
        }


        private void User2form_ChangUser_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void User2form_ChangUser_btEdit__Click(object sender, EventArgs e)
        {
            // Writes back only when at least one of the six fields differs from the stored entry;
            // otherwise it just closes the editor.
            if (AllUserLoginListInfo.Count >= AllUserLoginListInfo_Selcetindex)
            {
                if ((User2form.txtUserName.Text != AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtUserName) || (User2form.txtUserID.Text != AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtUserID) || (User2form.txtSchool.Text != AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtSchool) ||
                (User2form.txtDepartment.Text != AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtDepartment) || (User2form.txtCountry.Text != AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtCountry) || (User2form.txtClass.Text != AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtClass))
                {
                    AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtUserName = User2form.txtUserName.Text;
                    AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtUserID = User2form.txtUserID.Text;
                    AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtSchool = User2form.txtSchool.Text;
                    AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtDepartment = User2form.txtDepartment.Text;
                    AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtCountry = User2form.txtCountry.Text;
                    AllUserLoginListInfo[AllUserLoginListInfo_Selcetindex].txtClass = User2form.txtClass.Text;
                    // Same rewrite as in delete: remove the file, then append every entry, because
                    // the writer cannot replace a single line.
                    File.Delete(UserLoginList_ini_Path);
                    for (int i = 0; i < AllUserLoginListInfo.Count; i++)
                    {
                        Wirte_UserLoginList(AllUserLoginListInfo[i].txtUserName + "#" + AllUserLoginListInfo[i].txtUserID + "#" + AllUserLoginListInfo[i].txtClass + "#" + AllUserLoginListInfo[i].txtDepartment + "#" + AllUserLoginListInfo[i].txtSchool + "#" + AllUserLoginListInfo[i].txtCountry);
                    }
                    // Reloading from the file and rebuilding the rows shows the list exactly as
                    // saved, then the current student's row is highlighted again.
                    Read_UserLoginList_ini();
                    Read_ALLUserLoginListToUI();
                    userChangeFormStartSetHeaderFlag();
                }
            }

            if (User2form != null) if (!User2form.IsDisposed) User2form.Close();
        }

        private void User2form_ChangUser_btNew__Click(object sender, EventArgs e)
        {
            bool flag = false;
            // Rejects a name already in the list by exact, case-sensitive comparison; on a
            // duplicate, message 130 is shown and the editor stays open for correction.
            for (int i = 0; i < AllUserLoginListInfo.Count; i++)
            {
                if (AllUserLoginListInfo[i].txtUserName == User2form.txtUserName.Text) flag = true;
            }
            if (flag)
            {
                MsgFromIni2(130);//MessageBox.Show("用户已经存在!");
            }
            else
            {
                // The new line is appended without deleting the file; reloading then puts the new
                // entry last in the list and the rows.
                Wirte_UserLoginList(User2form.txtUserName.Text + "#" + User2form.txtUserID.Text + "#" + User2form.txtClass.Text + "#" + User2form.txtDepartment.Text + "#" + User2form.txtSchool.Text + "#" + User2form.txtCountry.Text);
                Read_UserLoginList_ini();
                Read_ALLUserLoginListToUI();
                userChangeFormStartSetHeaderFlag();
                if (User2form != null) if (!User2form.IsDisposed) User2form.Close();
            }


        }

        private void User2form_btCancal_Click(object sender, EventArgs e)
        {
            if (User2form != null) if (!User2form.IsDisposed) User2form.Close();
        }

        private void User2form_btOK_Click(object sender, EventArgs e)
        {
            // Handles mode 0, reached from the login form's new-user button. After the same
            // duplicate check, it saves the profile, makes it the current student and records it
            // as the selected name. It then reopens the login form with that name selected.
            try
            {
                bool flag = false;
                for (int i = 0; i < AllUserLoginListInfo.Count; i++)
                {
                    if (AllUserLoginListInfo[i].txtUserName == User2form.txtUserName.Text) flag = true;
                }
                if (flag)
                {
                    MsgFromIni2(130);//MessageBox.Show("用户已经存在!");
                    return;
                }

                Wirte_UserLoginList(User2form.txtUserName.Text + "#" + User2form.txtUserID.Text + "#" + User2form.txtClass.Text + "#" + User2form.txtDepartment.Text + "#" + User2form.txtSchool.Text + "#" + User2form.txtCountry.Text);

                Camera_User_Info.StudentName = User2form.txtUserName.Text;
                Camera_User_Info.txtUserID = User2form.txtUserID.Text;
                Camera_User_Info.txtClass = User2form.txtClass.Text;
                Camera_User_Info.txtDepartment = User2form.txtDepartment.Text;
                Camera_User_Info.txtSchool = User2form.txtSchool.Text;
                Camera_User_Info.txtCountry = User2form.txtCountry.Text;
                // Storing the name as selcetUser makes UserLoginFormInit select it in the combo
                // box after it reads the file.
                oLang.WritePrivateProfileString("UserLoginForm", "selcetUser", User2form.txtUserName.Text, UserLoginSelect_ini_Path);
                User2form.Close();

                // Any login form still open is closed and replaced, because UserLoginFormInit
                // rebuilds the combo box from the file that now includes the new entry.
                if (UserLoginForm != null) if (!UserLoginForm.IsDisposed) UserLoginForm.Close();
                UserLoginForm = new UserForm();
                UserLoginFormInit();
                UserLoginForm.Show();
                // Made visible after init, because UserLoginFormInit hides the combo box.
                UserLoginForm.CbUserList.Visible = true;
            }
            catch (System.Exception)
            {
            }

        }

        private int StringIsNumber(string ss_str)
        {
            try
            {
                // Keeps only the ASCII digits 0 to 9 (char codes 48 to 57) in their order and
                // parses them as one number: Pad-07x3 gives 073, which is 73. With no digits the
                // string is empty, int.Parse throws, and -1 is returned after logging; more digits
                // than an int can hold also give -1.
                int l_result = -1;
                StringBuilder Sb_locat = new StringBuilder(MAX_PATH);
                Sb_locat.Length = 0;
                foreach (var item in ss_str)
                {
                    if (Convert.ToInt32(item) >= 48 && Convert.ToInt32(item) <= 57)
                    {
                        Sb_locat.Append(item);
                    }
                }

                l_result = int.Parse(Sb_locat.ToString());

                return l_result;

            }
            catch (System.Exception vErr)
            {
                writeLog("Error122");
                writeLog(vErr.ToString());
                return -1;
            }
        }




        public void UserLoginFormInit()
        {
            // Styles the login form and fills its combo box with every profile name from the file,
            // selecting the name stored as selcetUser. Handlers are attached last, with the same
            // remove-then-add pattern as the editor.
            UserLoginForm.Font = frame.CurFont;
            UserLoginForm.Text = "";
            UserLoginForm.BackColor = this.BackColor;
            UserLoginForm.ForeColor = this.ForeColor;
            UserLoginForm.CbUserList.ForeColor = this.ForeColor;
            UserLoginForm.CbUserList.BackColor = this.BackColor;
            foreach (Control con in UserLoginForm.Controls)
            {
                con.Font = frame.CurFont;
            }
            UserLoginForm.TopMost = true;
            UserLoginForm.lbloginMsg.Text = oLang.oReadLangFromIni("MainForm", "Text_UserLoginForm_lbloginMsg");
            UserLoginForm.btLogin.Text = oLang.oReadLangFromIni("MainForm", "Text_UserLoginForm_btLogin");
            UserLoginForm.btNewUser.Text = oLang.oReadLangFromIni("MainForm", "Text_UserLoginForm_btNewUser");

            #region
            try
            {
                // Read_UserLoginList_ini returns without clearing when the file is missing, so the
                // list already in memory is used in that case.
                Read_UserLoginList_ini();
                UserLoginForm.CbUserList.Items.Clear();
                UserLoginForm.CbUserList.Visible = false;
                // With no profiles, a default named Student plus the digits of DisplayUserName is
                // added in memory only, not to the profile file, and saved as the selected name.
                // Example: DisplayUserName Pad-07 gives Student7; a name with no digits gives
                // Student-1.
                if (AllUserLoginListInfo.Count == 0)
                {
                    int DisplayUserIndex = StringIsNumber(Camera_User_Info.DisplayUserName);
                    UserClassInfo User_Info = new UserClassInfo();
                    User_Info.txtUserName = "Student" + DisplayUserIndex.ToString();
                    User_Info.txtUserID = "";
                    User_Info.txtClass = "";
                    User_Info.txtDepartment = "";
                    User_Info.txtSchool = "";
                    User_Info.txtCountry = "";
                    AllUserLoginListInfo.Add(User_Info);
                    oLang.WritePrivateProfileString("UserLoginForm", "selcetUser", "Student" + DisplayUserIndex.ToString(), UserLoginSelect_ini_Path);
                }

                for (int i = 0; i < AllUserLoginListInfo.Count; i++)
                {
                    UserLoginForm.CbUserList.Items.Add(AllUserLoginListInfo[i].txtUserName);
                }

                // The stored name is matched against the combo box items by string equality.
                UserLoginForm.CbUserList.SelectedItem = oLang.oReadStringFromIni("UserLoginForm", "selcetUser", UserLoginSelect_ini_Path);
            }
            catch (System.Exception)
            {
            }
            #endregion


            UserLoginForm.btLogin.Click -= new System.EventHandler(this.UserLoginForm_btLogin_Click);
            UserLoginForm.btLogin.Click += new System.EventHandler(this.UserLoginForm_btLogin_Click);
            UserLoginForm.btNewUser.Click -= new System.EventHandler(this.UserLoginForm_btNewUser_Click);
            UserLoginForm.btNewUser.Click += new System.EventHandler(this.UserLoginForm_btNewUser_Click);
        }

        public void Get_UserLoginList_info(string Xdata)
        {
            // Parses one profile line, split on '#', into a new entry appended to
            // AllUserLoginListInfo. Fields missing at the end stay empty, so Ann#7 gives name Ann,
            // ID 7 and four empty fields; fields after the sixth are ignored.
            StringBuilder UserName = new StringBuilder(MAX_PATH);//1.UserName 用户名
            UserName.Length = 0;
            StringBuilder UserID = new StringBuilder(MAX_PATH);//2.UserID
            UserID.Length = 0;
            StringBuilder Class_Info = new StringBuilder(MAX_PATH);//3.
            Class_Info.Length = 0;
            StringBuilder Department = new StringBuilder(MAX_PATH);//4.
            Department.Length = 0;
            StringBuilder School = new StringBuilder(MAX_PATH);//5.
            School.Length = 0;
            StringBuilder Country = new StringBuilder(MAX_PATH);//6.
            Country.Length = 0;

            string[] vData1;
            // A line with no '#' yields one element, so the whole line becomes the name.
            vData1 = Xdata.Split(new Char[] { '#' });
            if (vData1.Length == 0)
            {
                UserName.Append(Xdata);
            }
            else
            {
                if (vData1.Length >= 1)
                    UserName.Append(vData1[0]);
                if (vData1.Length >= 2)
                    UserID.Append(vData1[1]);
                if (vData1.Length >= 3)
                    Class_Info.Append(vData1[2]);
                if (vData1.Length >= 4)
                    Department.Append(vData1[3]);
                if (vData1.Length >= 5)
                    School.Append(vData1[4]);
                if (vData1.Length >= 6)
                    Country.Append(vData1[5]);
            }
            UserClassInfo User_Info = new UserClassInfo();
            User_Info.txtUserName = UserName.ToString();
            User_Info.txtUserID = UserID.ToString();
            User_Info.txtClass = Class_Info.ToString();
            User_Info.txtDepartment = Department.ToString();
            User_Info.txtSchool = School.ToString();
            User_Info.txtCountry = Country.ToString();
            AllUserLoginListInfo.Add(User_Info);
        }
        public void UserLoginForm_btNewUser_Click(object sender, EventArgs e)
        {
            // Opens the editor modally in mode 0 from the login form and disposes it once it is
            // closed; an editor that is still open blocks a second one.
            if (User2form != null) if (!User2form.IsDisposed) return;
            User2form = new UserForm2();
            User2formInit(0);
            User2form.ShowDialog();
            User2form.Dispose();
        }
        /// <summary>
        /// 将字符串转换为指定长度的字节数组
        /// </summary> 
        /// <param name="str_tu">字符串</param>
        /// <param name="l_length">设置长度</param>   
        public byte[] StringtoByteArray_Length(string str_tu, int l_length)
        {
            // The result has l_length bytes: the UTF-8 bytes of the string, cut off at l_length or
            // followed by zeros. Example: Tom with length 33 gives T, o, m and 30 zero bytes. A
            // null string ends in the catch and yields all zeros.
            byte[] ByteData = new byte[l_length];
            byte[] bytes1 = new byte[l_length];
            try
            {
                bytes1 = Encoding.UTF8.GetBytes(str_tu);
                Array.Copy(bytes1, 0, ByteData, 0, Math.Min(bytes1.Length, l_length));
                return ByteData;
            }
            catch (System.Exception)
            { }
            return ByteData;
        }
        public byte[] toByteArray()
        {
            // Packs Camera_User_Info into the 176-byte identity packet: command (4 bytes from
            // toLH), iPadID (33), StudentName (33), DisplayUserName (33), serverIP (16),
            // DisplayUserName again (33), Phone_IP (16), verified (4) and streaming (4). The
            // offsets are 0, 4, 37, 70, 103, 119, 152, 168 and 172, and the sizes sum to exactly
            // 176, so resizing a field shifts every later offset.
            int il = 0;
            byte[] newBuf = new byte[176];
            byte[] bytes = new byte[4];
            bytes = toLH(Camera_User_Info.ipad_cmd);
            Array.Copy(bytes, 0, newBuf, il, 4);
            il += 4;


            Array.Copy(StringtoByteArray_Length(Camera_User_Info.iPadID, 33), 0, newBuf, il, 33);
            il += 33;

            Array.Copy(StringtoByteArray_Length(Camera_User_Info.StudentName, 33), 0, newBuf, il, 33);
            il += 33;

            Array.Copy(StringtoByteArray_Length(Camera_User_Info.DisplayUserName, 33), 0, newBuf, il, 33);
            il += 33;


            Array.Copy(StringtoByteArray_Length(Camera_User_Info.serverIP, 16), 0, newBuf, il, 16);
            il += 16;


            // DisplayUserName fills this second 33-byte slot as well as the one at offset 70.
            Array.Copy(StringtoByteArray_Length(Camera_User_Info.DisplayUserName, 33), 0, newBuf, il, 33);
            il += 33;

            Array.Copy(StringtoByteArray_Length(Camera_User_Info.Phone_IP, 16), 0, newBuf, il, 16);
            il += 16;

            bytes = toLH(Camera_User_Info.verified);
            Array.Copy(bytes, 0, newBuf, il, 4);
            il += 4;
            bytes = toLH(Camera_User_Info.streaming);
            Array.Copy(bytes, 0, newBuf, il, 4);
            return newBuf;
        }


        /*不管是不是在同一个子网内*/
        public void Logino_Thread()
        {
            // Runs on LoginoThread in two phases. First it broadcasts the identity packet to port
            // 8199 on the address NetAddress returns for Broadcast, waiting DelaySeconds(2)
            // between sends, until Camera_User_Info.verified reads 1; nothing in this loop sets
            // it. It then starts the listener and worker threads once and loops forever, sending
            // an online message to serverIP after each DelaySeconds(5).
            try
            {
                while (true)
                {
                    IPAddress IP = IPAddress.Parse(NetAddress("Broadcast"));
                    IPEndPoint IE = new IPEndPoint(IP, 8199);
                    byte[] sendbytes = new byte[176];
                    // The packet is rebuilt on each round, so changes to Camera_User_Info,
                    // including verified, go out in the next broadcast.
                    sendbytes = toByteArray();
                    Console.WriteLine("向教师端发送验证消息=" + IE.ToString());
                    IPadToPC_udpClient.Send(sendbytes, sendbytes.Length, IE);
                    DelaySeconds(2);
                    Console.WriteLine("等待教师端验证成功消息=" + Camera_User_Info.StudentName.ToString() + "#" + Camera_User_Info.Phone_CameraIP.ToString());
                    if (Camera_User_Info.verified == 1)
                    {
                        Console.WriteLine("999999收到教师端验证成功消息=" + Camera_User_Info.StudentName.ToString() + "#" + Camera_User_Info.Phone_CameraIP.ToString());
                        mUdpListenCallback = UdpListenCB;
                        mRecvBuf.datas = new List<string>();
                        // The unicast listener on listenPort, with UdpListenCB as its callback, is
                        // started only after verification.
                        bool m_cb_bool = m_Upd_Teacher.StartListen(UdpNet.NetComMode.Unicast, listenPort, HostIP.ToString(),
                                                                    new UdpNet.CallbackDelegateListenCB(UdpListenCB));

                        // Any earlier string sender thread is aborted before a new one starts. The
                        // file sender and LockVideoParmStat threads are not kept in fields and
                        // start fresh on each verification.
                        if (StartLisin_str_Send_thread != null) StartLisin_str_Send_thread.Abort();
                        Console.WriteLine("收到教师端验证成功消息=" + Camera_User_Info.serverIP.ToString());
                        StartLisin_str_Send_thread = new Thread(StartLisin_str_Send);      // 创建工作线程
                        StartLisin_str_Send_thread.IsBackground = true;
                        StartLisin_str_Send_thread.Start();

                        Thread StartLisin_File_Send_thread = new Thread(StartLisin_File_Send);
                        StartLisin_File_Send_thread.IsBackground = true;
                        StartLisin_File_Send_thread.Start();

                        Thread LockVideoParmStat_oThread_void_thread = new Thread(LockVideoParmStat_oThread_void);
                        LockVideoParmStat_oThread_void_thread.IsBackground = true;
                        LockVideoParmStat_oThread_void_thread.Start();
                        // break leaves the broadcast loop, so the loop below runs only after
                        // verification.
                        break;
                    }
                }


                while (true)
                {
                    DelaySeconds(5);
                    List<byte> SendBufferbak = new List<byte>();
                    SendBufferbak.Clear();
                    // Online message: four header bytes 1, 101, 0, 0, followed by the UTF-8 text
                    // name#StudentUrl#CameraIP#CameraURL#IP#device ID#app type, with no length
                    // field or terminator.
                    byte bTmp1 = 1;
                    SendBufferbak.Add(bTmp1);
                    byte bTmp2 = 101;
                    SendBufferbak.Add(bTmp2);
                    byte[] tempBuf2 = new byte[2] { 0, 0 };
                    SendBufferbak.AddRange(tempBuf2);

                    string urlstr = Camera_User_Info.StudentName.ToString() + "#" + Camera_User_Info.StudentUrl.ToString() + "#" + Camera_User_Info.Phone_CameraIP.ToString() + "#" + Camera_User_Info.Phone_Camera_Url.ToString()
                                    + "#" + Camera_User_Info.Phone_IP.ToString()
                                    + "#" + Camera_User_Info.Phone_ID.ToString()
                                    + "#" + Camera_User_Info.AppType.ToString();

                    byte[] bytes1 = new byte[1024];
                    bytes1 = System.Text.Encoding.UTF8.GetBytes(urlstr);//姓名#URL#CameraIP#CameraURL#IP#设备id#设备类型

                    SendBufferbak.AddRange(bytes1);
                    // serverIP is parsed on every round; an unparsable value throws and ends the
                    // thread through the catch, which only logs.
                    IPAddress IP = IPAddress.Parse(Camera_User_Info.serverIP.ToString());
                    IPEndPoint IE = new IPEndPoint(IP, listenPort);
                    IPadToPC_Studet_ONLine_msg.Send(SendBufferbak.ToArray(), SendBufferbak.ToArray().Length, IE);
                    Console.WriteLine("发送学生在线消息=" + Camera_User_Info.StudentName.ToString() + "#" + Camera_User_Info.Phone_CameraIP.ToString());
                }
            }
            catch (System.Exception ex)
            {
                writeLog("error-1_1");
                writeLog(ex.ToString());
            }

        }


        void LockVideoParmStat_oThread_void()
        {
            // Sends ten packets to serverIP on listenPort, each made of the header bytes 1, 80, 0,
            // 0 followed by the single UTF-8 character 0, with Delay(500) after each, then
            // returns.
            for (int v = 0; v < 10; v++)
            {
                List<byte> SendBufferbak = new List<byte>();
                SendBufferbak.Clear();
                byte bTmp1 = 1;
                SendBufferbak.Add(bTmp1);
                byte bTmp2 = 80;
                SendBufferbak.Add(bTmp2);
                byte[] tempBuf2 = new byte[2] { 0, 0 };
                SendBufferbak.AddRange(tempBuf2);
                byte[] bytes1 = System.Text.Encoding.UTF8.GetBytes("0");
                SendBufferbak.AddRange(bytes1);
                IPAddress IP = IPAddress.Parse(Camera_User_Info.serverIP.ToString());
                IPEndPoint IE = new IPEndPoint(IP, listenPort);
                IPadToPC_Studet_ONLine_msg.Send(SendBufferbak.ToArray(), SendBufferbak.ToArray().Length, IE);
                Delay(500);
            }
        }

        private void UserLoginForm_btLogin_Click_void()
        {
            // Makes the combo box choice the current student, saves it as selcetUser, and restarts
            // the login thread after aborting any running LoginoThread. Only StudentName is set
            // here; the other profile fields in Camera_User_Info keep their values. With no
            // selection, SelectedItem is null, the ToString call throws, and the error is logged
            // under error_Q1 while the form stays open.
            try
            {
                Camera_User_Info.StudentName = UserLoginForm.CbUserList.SelectedItem.ToString();
                lbStudentName.Text = Camera_User_Info.StudentName;
                oLang.WritePrivateProfileString("UserLoginForm", "selcetUser", Camera_User_Info.StudentName.ToString(), UserLoginSelect_ini_Path);
                if (LoginoThread != null) LoginoThread.Abort();
                LoginoThread = new Thread(Logino_Thread);      // 创建工作线程
                LoginoThread.IsBackground = true;
                LoginoThread.Start();
                if (UserLoginForm != null) if (!UserLoginForm.IsDisposed) UserLoginForm.Close();
            }
            catch (System.Exception error)
            {
                writeLog("error_Q1");
                writeLog(error.ToString());
            }
        }
        public void UserLoginForm_btLogin_Click(object sender, EventArgs e)
        {
            UserLoginForm_btLogin_Click_void();
        }

        private void Wirte_UserLoginList(string str)
        {
            // Appends one line to the profile file, creating the file if absent; every rewrite of
            // the list depends on this append after a delete. Errors are caught and ignored.
            try
            {
                string vfilename = UserLoginList_ini_Path;
                FileStream fs2 = new FileStream(vfilename, FileMode.Append);
                StreamWriter w2 = new StreamWriter(fs2);
                w2.WriteLine(str);
                w2.Close();
                fs2.Close();
            }
            catch (System.Exception)
            { }
        }
        private void Wirte_CameraSetting(string str)
        {
            // Overwrites the camera setting file with one line, since FileMode.Create truncates an
            // existing file.
            try
            {
                string vfilename = AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + @"\USBCameraSetting" + ".ini";
                FileStream fs2 = new FileStream(vfilename, FileMode.Create);
                StreamWriter w2 = new StreamWriter(fs2);
                w2.WriteLine(str);
                w2.Close();
                fs2.Close();
            }
            catch (System.Exception)
            { }
        }
        private void Read_CameraSetting()
        {
            // Reads the camera setting file line by line; a line with at least seven '#' fields
            // sets six Camera_User_Info values from its first six fields, and a later qualifying
            // line overwrites an earlier one. Shorter lines are skipped.
            try
            {

                string vfilename = AppSetZentatoId.Variables.SettingIniFilePath + "\\setting\\app\\" + @"\USBCameraSetting" + ".ini";
                if (!File.Exists(vfilename.Trim())) return;
                StreamReader fs = new StreamReader(vfilename);
                string vdata = "";
                while (!fs.EndOfStream)
                {
                    vdata = fs.ReadLine().ToString().Trim();
                    string[] vdata1;
                    vdata1 = vdata.Split(new Char[] { '#' });
                    if (vdata1.Length >= 7)
                    {
                        Camera_User_Info.DisplayUserName = vdata1[0]; //用户名
                        Camera_User_Info.RouterSSID = vdata1[1]; //路由名称
                        Camera_User_Info.RouterPassWord = vdata1[2]; //路由密码
                        Camera_User_Info.Phone_RouterSSID = vdata1[3]; //手机路由名称
                        Camera_User_Info.Phone_RouterPassWord = vdata1[4];//手机路由密码
                        Camera_User_Info.sGateWay =vdata1[5];//网关
                    }
                }
                fs.Close();
            }
            catch (System.Exception)
            { }
        }

        private void Read_UserLoginList_ini()
        {
            // Replaces AllUserLoginListInfo with the file's contents, one entry per trimmed line
            // via Get_UserLoginList_info. A missing file returns before the clear, keeping the
            // current list; a blank line still adds an entry with an empty name.
            try
            {
                string vfilename = UserLoginList_ini_Path;
                if (!File.Exists(vfilename.Trim())) return;
                AllUserLoginListInfo.Clear();
                StreamReader fs = new StreamReader(vfilename);
                string vdata = "";//userinfo
                while (!fs.EndOfStream)
                {
                    vdata = fs.ReadLine().ToString().Trim();
                    Get_UserLoginList_info(vdata);
                }
                fs.Close();
            }
            catch (System.Exception)
            { }
        }

        #endregion
    }
}
