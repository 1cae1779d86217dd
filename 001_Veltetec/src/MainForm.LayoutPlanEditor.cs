/*
 * Drives a layout-plan editor shown in ShowLayoutform, plus the setup of the image-properties
 * dialog ShowRusform1. The editor fills layouPanel with a grid of oTool.Bouttoe_E tiles and one
 * centred teacher tile below the grid. The grid is built either fresh from row and column counts
 * or reloaded from an INI file. Clicking a tile stores its split name and its text in
 * select_dx_name_ and select_dx_txt and opens a context menu, and every menu action (rename,
 * assign a camera, hide, open) acts on those two fields, so dx_Click must run first. Each tile is
 * saved under its name as a "Visible#Text" entry, which is the format the reload parses.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Management;
using System.Net.Sockets;
using System.Windows.Forms;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 显示图层操作

        /// <summary>
        /// Inverts the "don't show" checkbox into IsShowLoyoutForm and writes it to the app INI
        /// under AdsetForm; the IsDisposed check avoids reading a checkbox on a form that is
        /// already torn down.
        /// </summary>
        private void ShowLayoutform_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ShowLayoutform != null)
            {
                if (!ShowLayoutform.IsDisposed)
                {
                    IsShowLoyoutForm = !ShowLayoutform.ck_IsShowLagoutForm.Checked;
                    oLang.WritePrivateProfileString("AdsetForm", "IsShowLoyoutForm", IsShowLoyoutForm.ToString(), AppSetZentatoId.Variables.SettingIniFilePath + @"\setting\app\" + AppSetZentatoId.Variables.frame_AppProductName + ".ini");
                }
            }
        }

        /// <summary>
        /// Each time the camera-pick panel becomes visible, the combo box is refilled from the
        /// display names in mIPCamApc, so the list matches the current cameras; hiding the panel
        /// does nothing here.
        /// </summary>
        public void ShowLayoutform_pl_selcel_IPcam_list_VisibleChanged(object sender, EventArgs e)
        {
            var vc = sender as Panel;
            if (vc.Visible)
            {
                ShowLayoutform.cb_IPcam_list.Items.Clear();
                for (int i = 0; i < mIPCamApc.Count; i++)
                {
                    ShowLayoutform.cb_IPcam_list.Items.Add(mIPCamApc[i].DisplayUserName.ToString());
                }

                // Removing each handler before adding it keeps one subscription even though this
                // runs on every show; without the removal, each show would add another handler and
                // one OK click would run the assignment several times.
                ShowLayoutform.bt_selcel_IPcam_list_OK.Click -= ShowLayoutform_bt_selcel_IPcam_list_OK_Click;
                ShowLayoutform.bt_selcel_IPcam_list_OK.Click += ShowLayoutform_bt_selcel_IPcam_list_OK_Click;
                ShowLayoutform.bt_selcel_IPcam_list_Cancel.Click -= ShowLayoutform_bt_selcel_IPcam_list_Cancel_Click;
                ShowLayoutform.bt_selcel_IPcam_list_Cancel.Click += ShowLayoutform_bt_selcel_IPcam_list_Cancel_Click;
            }
        }
        /// <summary>
        /// Assigns the chosen camera to the tile picked through dx_Click. Tiles are matched on
        /// select_dx_name_[0], ignoring case. Both the tile text and its inner button text are set,
        /// and the button name is rebuilt as "tileName#camera" so a later split still gives the
        /// tile name. An empty list or no selection returns early and leaves the panel open.
        /// </summary>
        private void ShowLayoutform_bt_selcel_IPcam_list_OK_Click(object sender, System.EventArgs e)
        {
            if (ShowLayoutform.cb_IPcam_list.Items.Count == 0) return;
            if (ShowLayoutform.cb_IPcam_list.SelectedItem == null || ShowLayoutform.cb_IPcam_list.SelectedItem.ToString() == "") return;
            // The builders below give each tile a distinct name ("Dx" plus a number, or
            // "dx_teacher"), so this loop normally updates one tile.
            foreach (System.Windows.Forms.Control conter in ShowLayoutform.layouPanel.Controls)
            {
                if (conter is oTool.Bouttoe_E)
                {
                    oTool.Bouttoe_E selected = (oTool.Bouttoe_E)conter;
                    if (selected.Name.ToLower() == select_dx_name_[0].ToLower())
                    {
                        selected.Text = selected.bt0.Text = ShowLayoutform.cb_IPcam_list.SelectedItem.ToString();
                        selected.bt0.Name = select_dx_name_[0] + "#" + ShowLayoutform.cb_IPcam_list.SelectedItem.ToString();
                    }
                }
            }
            ShowLayoutform.pl_selcel_IPcam_list.Visible = false;
        }
        private void ShowLayoutform_bt_selcel_IPcam_list_Cancel_Click(object sender, System.EventArgs e)
        {
            ShowLayoutform.pl_selcel_IPcam_list.Visible = false;
        }

        /// <summary>
        /// The inner button's name has the form "tileName#text", so splitting on '#' puts the
        /// owning tile's name at index 0; for example "Dx3#C04" gives ["Dx3", "C04"]. The text is
        /// kept separately because opening a camera matches on it. The menu opens at the cursor's
        /// screen position.
        /// </summary>
        private void dx_Click(object sender, EventArgs e) //右击菜单
        {
            var _dx = sender as Veltetec.oComponent.TipButton;
            select_dx_name_ = _dx.Name.Split('#');
            select_dx_txt = _dx.Text;
            ShowLayoutform.mnDxRight.Show(MousePosition.X, MousePosition.Y);
        }
        /// <summary>
        /// Finds the camera whose display name equals the clicked tile's text; a text that matches
        /// no camera returns before anything changes. While the view switches, isBlack_peanl is
        /// docked over the whole form and kept in front.
        /// </summary>
        private void ShowLayoutform_mnOpenIPcam_Click(object sender, EventArgs e)    //菜单：打开IPcam
        {
            int index = -1;
            for (int i = 0; i < mIPCamApc.Count; i++)
            {
                if (select_dx_txt.ToString() == mIPCamApc[i].DisplayUserName.ToString())
                {
                    index = i; break;
                }
            }
            if (index == -1) return;
            isBlack_peanl.Visible = true;
            isBlack_peanl.Dock = DockStyle.Fill;
            isBlack_peanl.BringToFront();
            // Camera mode is entered first through the same handler the camera button uses, so the
            // tabs below are the video tabs.
            if (mTeacherStatus != TeacherStatus.Cammera)
            {
                btCamera_Click(this.btCamera, null);

            }
            // Each tab holds MaxScreenCount sources, so integer division gives the tab; with
            // MaxScreenCount 4, camera index 6 falls on tab 1.
            int sou_win = index / MaxScreenCount; //选中的源视频
            isBlack_peanl.BringToFront();
            // If the target tab is already selected, another tab (the next one, or tab 0 after the
            // last) is selected first. This makes the later assignment of sou_win a real change of
            // selection rather than setting the current value again.
            if (tabVideoScreen.SelectedIndex == sou_win)
            {
                isBlack_peanl.BringToFront();
                int tab_next = sou_win + 1;
                if (tab_next > tabVideoScreen.TabCount - 1)
                {
                    isBlack_peanl.BringToFront();
                    tabVideoScreen.SelectedIndex = 0;
                    isBlack_peanl.BringToFront();
                }
                else
                {
                    isBlack_peanl.BringToFront();
                    tabVideoScreen.SelectedIndex = tab_next;
                    isBlack_peanl.BringToFront();
                }
                isBlack_peanl.BringToFront();
            }
            isBlack_peanl.BringToFront();
            tabVideoScreen.SelectedIndex = sou_win;
            isBlack_peanl.BringToFront();
            int isover_i = sou_win + 1; //选中的Tab
            // This equals index minus sou_win times MaxScreenCount, the slot within the tab; with
            // MaxScreenCount 4 and index 6: sou_win 1, isover_i 2, result 4 - (8 - 6) = 2.
            int isover_sou_win = MaxScreenCount - (isover_i * MaxScreenCount - index); //选中的源视频在源视频中的位置
            wnds.SelectedWindowIndex = isover_sou_win;
            isBlack_peanl.BringToFront();
            isBlack_peanl.BringToFront();
            // The view then switches to a single screen showing that slot. After that the cover is
            // undocked and hidden, and the editor closes.
            mn1Screen_Click(DoctheLowerToolbar.Bt1Screen, null);

            isBlack_peanl.BringToFront();
            isBlack_peanl.Dock = DockStyle.None;
            isBlack_peanl.Visible = false;
            ShowLayoutform.Close();
        }

        /// <summary>
        /// Delete asks for confirmation first: the centred yes/no panel is shown and its buttons
        /// are rebound with the same remove-then-add pattern.
        /// </summary>
        private void ShowLayoutform_mnDx_del_Click(object sender, System.EventArgs e)
        {
            ShowLayoutform.pl_isok_cancel.Location = new Point(ShowLayoutform.Width / 2 - ShowLayoutform.pl_isok_cancel.Width / 2, ShowLayoutform.Height / 2 - ShowLayoutform.pl_isok_cancel.Height / 2);
            ShowLayoutform.pl_isok_cancel.BringToFront();
            ShowLayoutform.pl_isok_cancel.Visible = true;
            ShowLayoutform.isok_cancel_Cancel.Click -= ShowLayoutform_isok_cancel_Cancel_Click;
            ShowLayoutform.isok_cancel_Cancel.Click += ShowLayoutform_isok_cancel_Cancel_Click;
            ShowLayoutform.isok_cancel_OK.Click -= ShowLayoutform_isok_cancel_OK_Click;
            ShowLayoutform.isok_cancel_OK.Click += ShowLayoutform_isok_cancel_OK_Click;
        }
        /// <summary>
        /// A confirmed delete only hides the tile. Save then writes it as "False#text", and reload
        /// recreates it hidden, so the numbering of the other Dx tiles does not shift.
        /// </summary>
        private void ShowLayoutform_isok_cancel_OK_Click(object sender, System.EventArgs e)
        {
            foreach (System.Windows.Forms.Control conter in ShowLayoutform.layouPanel.Controls)
            {
                if (conter is oTool.Bouttoe_E)
                {
                    oTool.Bouttoe_E selected = (oTool.Bouttoe_E)conter;
                    if (selected.Name.ToLower() == select_dx_name_[0].ToLower())
                    {
                        selected.Visible = false;
                    }
                }
            }
            ShowLayoutform.pl_isok_cancel.Visible = false;
        }
        private void ShowLayoutform_isok_cancel_Cancel_Click(object sender, System.EventArgs e)
        {
            ShowLayoutform.pl_isok_cancel.Visible = false;
        }

        /// <summary>
        /// Only centres and shows the panel; filling the list and wiring its buttons happen in the
        /// VisibleChanged handler above.
        /// </summary>
        private void ShowLayoutform_mnDx_Selcel_IPcam_list_Click(object sender, System.EventArgs e)
        {
            ShowLayoutform.pl_selcel_IPcam_list.Location = new Point(ShowLayoutform.Width / 2 - ShowLayoutform.pl_selcel_IPcam_list.Width / 2, ShowLayoutform.Height / 2 - ShowLayoutform.pl_selcel_IPcam_list.Height / 2);
            ShowLayoutform.pl_selcel_IPcam_list.BringToFront();
            ShowLayoutform.pl_selcel_IPcam_list.Visible = true;
        }
        /// <summary>
        /// The rename box starts with the tile's current text taken from select_dx_txt.
        /// </summary>
        private void ShowLayoutform_mnDx_ReName_Click(object sender, System.EventArgs e)
        {
            ShowLayoutform.pl_newReName.Location = new Point(ShowLayoutform.Width / 2 - ShowLayoutform.pl_newReName.Width / 2, ShowLayoutform.Height / 2 - ShowLayoutform.pl_newReName.Height / 2);
            ShowLayoutform.pl_newReName.BringToFront();
            ShowLayoutform.pl_newReName.Visible = true;
            ShowLayoutform.txt_New_Name.Text = select_dx_txt;
            ShowLayoutform.btReName_OK.Click -= ShowLayoutform_btReName_OK_Click;
            ShowLayoutform.btReName_OK.Click += ShowLayoutform_btReName_OK_Click;
            ShowLayoutform.btReName_Cancel.Click -= ShowLayoutform_btReName_Cancel_OK_Click;
            ShowLayoutform.btReName_Cancel.Click += ShowLayoutform_btReName_Cancel_OK_Click;
        }
        private void ShowLayoutform_btReName_Cancel_OK_Click(object sender, System.EventArgs e)
        {
            ShowLayoutform.pl_newReName.Visible = false;
        }
        /// <summary>
        /// An empty name returns and leaves the panel open; otherwise the tile is updated the same
        /// way as in a camera assignment, keeping the "tileName#text" button name in step.
        /// </summary>
        private void ShowLayoutform_btReName_OK_Click(object sender, System.EventArgs e)
        {
            if (ShowLayoutform.txt_New_Name.Text == "") return;
            foreach (System.Windows.Forms.Control conter in ShowLayoutform.layouPanel.Controls)
            {
                if (conter is oTool.Bouttoe_E)
                {
                    oTool.Bouttoe_E selected = (oTool.Bouttoe_E)conter;
                    if (selected.Name.ToLower() == select_dx_name_[0].ToLower())
                    {
                        selected.Text = selected.bt0.Text = ShowLayoutform.txt_New_Name.Text;
                        selected.bt0.Name = select_dx_name_[0] + "#" + ShowLayoutform.txt_New_Name.Text;
                    }
                }
            }
            ShowLayoutform.pl_newReName.Visible = false;
        }

        /// <summary>
        /// Rebuilds the saved plan. _row (columns), _how (rows) and dd_setp (gap) are read from the
        /// plan INI; int.Parse throws if one of them is missing or not numeric.
        /// </summary>
        private void ShowLayoutform_buttonEx1_Click(object sender, System.EventArgs e)
        {
            _row = int.Parse(oLang.oReadStringFromIni("Name", "_row", ShowLayoutform_path_Name));
            _how = int.Parse(oLang.oReadStringFromIni("Name", "_how", ShowLayoutform_path_Name));
            _count = _row * _how;
            dd_setp = int.Parse(oLang.oReadStringFromIni("Name", "dd_setp", ShowLayoutform_path_Name));
            // d_i counts down from _count, so tiles are named in row order from Dx(count-1) to
            // Dx0; with 3 columns and 2 rows the first row is Dx5, Dx4, Dx3 and the second Dx2,
            // Dx1, Dx0.
            int d_i = _count, d_left = 0, d_height = 0;
            // The saved plan replaces the tiles on show, as a new plan does.
            ShowLayoutform.layouPanel.Controls.Clear();
            for (int i = 0; i < (_how); i++)
            {
                for (int k = 0; k < _row; k++)
                {
                    oTool.Bouttoe_E tile = new oTool.Bouttoe_E();
                    ShowLayoutform.layouPanel.Controls.Add(tile);
                    tile.BackColor = ShowLayoutform.layouPanel.BackColor;
                    d_i--;
                    tile.Name = "Dx" + d_i.ToString();
                    tile.bt0.Click -= dx_Click;
                    tile.bt0.Click += dx_Click;
                    // The entry is "Visible#Text". The text is restored only when a '#' is
                    // present, and the tile is visible only when part 0 is "true" in any case,
                    // which matches the "True" that bool.ToString writes on save.
                    string name = oLang.oReadStringFromIni("Name", tile.Name, ShowLayoutform_path_Name);
                    var parts = name.Split('#');
                    if (parts.Length >= 2)
                    {
                        tile.bt0.Text = tile.Text = parts[1];
                    }
                    if (parts[0].ToLower() == "true") tile.Visible = true; else tile.Visible = false;
                    // The inner button's name is rebuilt so that dx_Click can split it back into
                    // this tile's name.
                    tile.bt0.Name = tile.Name + "#" + tile.Text;
                    tile.Width = dx_width;
                    tile.Height = dx_height;
                    // x = k × (width + dd_setp) and y = i × height; with width 100 and gap 20,
                    // column 2 starts at 240. Rows are stacked with no vertical gap.
                    d_left = tile.Width * k + (dd_setp) * k;
                    d_height = tile.Height * i;
                    tile.Location = new Point(d_left, d_height);

                    string dx_image = @"oTool.Resources.ZoomControl.";
                    // Every tile starts with the plain icon and switches to the other icon only
                    // when its text equals a known camera name, so tiles bound to a camera stand
                    // out.
                    tile.bt0.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(dx_image + "缩略图图标2.png");
                    for (int kx = 0; kx < mIPCamApc.Count; kx++)
                    {
                        if (mIPCamApc[kx].DisplayUserName.ToString() == tile.Text)
                        {
                            tile.bt0.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(dx_image + "缩略图图标.png");
                            break;
                        }
                    }
                }
            }

            // The teacher tile is read from the dx_teacher entry in the same format, and its icon
            // is checked against mTeacherIPCam rather than mIPCamApc.
            oTool.Bouttoe_E teacherTile = new oTool.Bouttoe_E();
            ShowLayoutform.layouPanel.Controls.Add(teacherTile);
            teacherTile.BackColor = ShowLayoutform.layouPanel.BackColor;
            teacherTile.Name = "dx_teacher";
            string name0 = oLang.oReadStringFromIni("Name", teacherTile.Name, ShowLayoutform_path_Name);
            var teacherParts = name0.Split('#');
            if (teacherParts.Length >= 2)
            {
                teacherTile.bt0.Text = teacherTile.Text = teacherParts[1];
            }
            if (teacherParts[0].ToLower() == "true") teacherTile.Visible = true; else teacherTile.Visible = false;
            teacherTile.bt0.Name = teacherTile.Name + "#" + teacherTile.Text;
            teacherTile.bt0.Click -= dx_Click;
            teacherTile.bt0.Click += dx_Click;
            string dx_image0 = @"oTool.Resources.ZoomControl.";
            teacherTile.bt0.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(dx_image0 + "缩略图图标2.png");
            for (int kx = 0; kx < mTeacherIPCam.Count; kx++)
            {
                if (mTeacherIPCam[kx].DisplayUserName.ToString() == teacherTile.Text)
                {
                    teacherTile.bt0.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(dx_image0 + "缩略图图标.png");
                    break;
                }
            }
            teacherTile.Width = dx_width;
            teacherTile.Height = dx_height;
            // The teacher tile is centred horizontally. Its top is the last row's top plus 1.5
            // tile heights, leaving half a tile of space under the grid; with height 80 and two
            // rows: 80 + 80 + 40 = 200.
            d_left = ShowLayoutform.layouPanel.Width / 2 - (teacherTile.Width) / 2;
            d_height = d_height + dx_height + (dx_height) / 2;
            teacherTile.Location = new Point(d_left, d_height);
            // Refreshes and scrolls toward the bottom five times. AutoScrollPosition reads back
            // negative, so each pass asks for the panel height plus the current offset, moving the
            // view down toward the teacher tile.
            for (int i = 0; i < 5; i++)
            {
                ShowLayoutform.layouPanel.Refresh();
                ShowLayoutform.layouPanel.AutoScrollPosition = new Point(0, ShowLayoutform.layouPanel.Height - ShowLayoutform.layouPanel.AutoScrollPosition.Y);
            }


        }
        /// <summary>
        /// File.Exists is false for a folder, so CreateDirectory runs on every save; it does
        /// nothing when the folder already exists.
        /// </summary>
        private void ShowLayoutform_btSave_Click(object sender, System.EventArgs e)
        {
            if (!File.Exists(ShowLayoutform_path)) Directory.CreateDirectory(ShowLayoutform_path);
            // The old file is deleted first because INI writes only add or replace keys; otherwise
            // entries from a larger earlier plan would remain and be read back.
            if (File.Exists(ShowLayoutform_path_Name)) File.Delete(ShowLayoutform_path_Name);
            oLang.WritePrivateProfileString("Name", "_row", _row.ToString(), ShowLayoutform_path_Name);
            oLang.WritePrivateProfileString("Name", "_how", _how.ToString(), ShowLayoutform_path_Name);
            oLang.WritePrivateProfileString("Name", "dd_setp", dd_setp.ToString(), ShowLayoutform_path_Name);
            // Every control in the panel is written, hidden tiles and the teacher tile included,
            // keyed by its Name, in the "Visible#Text" form the reload parses.
            foreach (System.Windows.Forms.Control cc in ShowLayoutform.layouPanel.Controls)
            {
                oLang.WritePrivateProfileString("Name", cc.Name, cc.Visible.ToString() + "#" + cc.Text, ShowLayoutform_path_Name);
            }

        }

        /// <summary>
        /// Builds a fresh plan from the column and row boxes. An empty entry or a literal "0" in
        /// either box returns with the dialog still open; other values go through int.Parse.
        /// </summary>
        private void btnew_ok_Click(object sender, System.EventArgs e)
        {
            if (ShowLayoutform.txt_row.Text == "" || ShowLayoutform.txt_row.Text == "0") return;
            if (ShowLayoutform.txt_h.Text == "" || ShowLayoutform.txt_h.Text == "0") return;

            ShowLayoutform.layouPanel.Controls.Clear();
            ShowLayoutform.PL_new_row_h.Visible = false;
            _row = int.Parse(ShowLayoutform.txt_row.Text);
            _how = int.Parse(ShowLayoutform.txt_h.Text);
            _count = _row * _how;
            // The gap spreads the unused panel width over the columns: with a panel width of 640,
            // tile width 100 and 5 columns, (640 - 500) / 5 = 28.
            dd_setp = (ShowLayoutform.layouPanel.Width - dx_width * _row) / _row;
            int d_i = _count, d_left = 0, d_height = 0;
            for (int i = 0; i < (_how); i++)
            {
                for (int k = 0; k < _row; k++)
                {
                    oTool.Bouttoe_E tile = new oTool.Bouttoe_E();
                    ShowLayoutform.layouPanel.Controls.Add(tile);
                    tile.BackColor = ShowLayoutform.layouPanel.BackColor;
                    d_i--;
                    tile.Name = "Dx" + d_i.ToString();
                    // Tile Dx{n} takes camera n's name when that camera exists, else "C0" followed
                    // by n + 1; with 3 cameras, Dx2 shows the third camera's name and Dx5 shows
                    // "C06".
                    if (d_i <= mIPCamApc.Count - 1)
                        tile.bt0.Text = tile.Text = mIPCamApc[d_i].DisplayUserName.ToString();
                    else
                        tile.bt0.Text = tile.Text = "C0" + (d_i + 1).ToString();

                    tile.bt0.Click -= dx_Click;
                    tile.bt0.Click += dx_Click;
                    tile.Width = dx_width;
                    tile.Height = dx_height;
                    tile.bt0.Name = tile.Name + "#" + tile.Text;
                    d_left = tile.Width * k + (dd_setp) * k;
                    d_height = tile.Height * i;
                    tile.Location = new Point(d_left, d_height);

                    string dx_image = @"oTool.Resources.ZoomControl.";
                    tile.bt0.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(dx_image + "缩略图图标2.png");
                    for (int kx = 0; kx < mIPCamApc.Count; kx++)
                    {
                        if (mIPCamApc[kx].DisplayUserName.ToString() == tile.Text)
                        {
                            tile.bt0.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(dx_image + "缩略图图标.png");
                            break;
                        }
                    }
                }
            }

            oTool.Bouttoe_E teacherTile = new oTool.Bouttoe_E();
            ShowLayoutform.layouPanel.Controls.Add(teacherTile);
            teacherTile.BackColor = ShowLayoutform.layouPanel.BackColor;
            teacherTile.Name = "dx_teacher";
            // The teacher tile takes the first teacher camera's name, or "C0" when there is none.
            if (mTeacherIPCam.Count > 0)
                teacherTile.bt0.Text = teacherTile.Text = mTeacherIPCam[0].DisplayUserName.ToString();
            else
                teacherTile.bt0.Text = teacherTile.Text = "C0";
            teacherTile.bt0.Name = teacherTile.Name + "#" + teacherTile.Text;
            teacherTile.bt0.Click -= dx_Click;
            teacherTile.bt0.Click += dx_Click;
            teacherTile.Width = dx_width;
            teacherTile.Height = dx_height;
            d_left = ShowLayoutform.layouPanel.Width / 2 - (teacherTile.Width) / 2;
            d_height = d_height + dx_height + (dx_height) / 2;
            teacherTile.Location = new Point(d_left, d_height);

            string dx_image0 = @"oTool.Resources.ZoomControl.";
            teacherTile.bt0.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(dx_image0 + "缩略图图标2.png");
            for (int kx = 0; kx < mTeacherIPCam.Count; kx++)
            {
                if (mTeacherIPCam[kx].DisplayUserName.ToString() == teacherTile.Text)
                {
                    teacherTile.bt0.ImageDefault = oTool.Rs.GetEmbeddedResourceImage(dx_image0 + "缩略图图标.png");
                    break;
                }
            }
            for (int i = 0; i < 5; i++)
            {
                ShowLayoutform.layouPanel.Refresh();
                ShowLayoutform.layouPanel.AutoScrollPosition = new Point(0, ShowLayoutform.layouPanel.Height - ShowLayoutform.layouPanel.AutoScrollPosition.Y);
            }
        }



        /// <summary>
        /// Lets control keys such as Backspace through, and digits whose code fits in one byte. The
        /// 0xFF mask turns away digits above U+00FF that Char.IsDigit still accepts, such as
        /// full-width digits. Every other key is marked handled, so it never reaches the box.
        /// </summary>
        private void DDDD_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Char.IsControl(e.KeyChar)) return;
            if (Char.IsDigit(e.KeyChar) && (e.KeyChar & 0xFF) == e.KeyChar) return;
            e.Handled = true;
        }
        /// <summary>
        /// Only centres and shows the size dialog; the grid is built when its OK button runs
        /// btnew_ok_Click.
        /// </summary>
        private void ShowLayoutform_btNew_Click(object sender, System.EventArgs e)
        {
            ShowLayoutform.PL_new_row_h.Location = new Point(ShowLayoutform.Width / 2 - ShowLayoutform.PL_new_row_h.Width / 2, ShowLayoutform.Height / 2 - ShowLayoutform.PL_new_row_h.Height / 2);
            ShowLayoutform.PL_new_row_h.BringToFront();

            ShowLayoutform.PL_new_row_h.Visible = true;
        }
        #endregion



        #region 图片属性
        /// <summary>
        /// Copies the main form's colours and current font onto the dialog and its direct child
        /// controls, then loads captions from the language INI. For a single-screen view it also
        /// loads the checkbox states from the flag lists for the selected window, and it ends by
        /// running the resize handler.
        /// </summary>
        public void ShowRusformInit()
        {
            ShowRusform1.BackColor = this.BackColor;
            ShowRusform1.ForeColor = this.ForeColor;
            ShowRusform1.Font = frame.CurFont;
            foreach (System.Windows.Forms.Control con in ShowRusform1.Controls)
            {
                con.Font = frame.CurFont;
                con.BackColor = this.BackColor;
                con.ForeColor = this.ForeColor;

            }

            ShowRusform1.Ck_SnapSave.Text = oLang.oReadLangFromIni("ShowRusForm1", "Text_Ck_SnapSave");
            ShowRusform1.CK_ShowRusIsShow.Text = oLang.oReadLangFromIni("ShowRusForm1", "Text_CK_ShowRusIsShow");
            ShowRusform1.btAdSetOK.Text = oLang.oReadLangFromIni("ShowRusForm1", "Text_btAdSetOK");
            ShowRusform1.btCancel.Text = oLang.oReadLangFromIni("ShowRusForm1", "Text_btCancel");
            // Remove-then-add keeps one subscription per button however often this method runs.
            ShowRusform1.btAdSetOK.Click -= ShowRusform1_btAdSetOK_Click;
            ShowRusform1.btAdSetOK.Click += ShowRusform1_btAdSetOK_Click;
            ShowRusform1.btCancel.Click -= ShowRusform1_btCancel_Click;
            ShowRusform1.btCancel.Click += ShowRusform1_btCancel_Click;

            // Image mode 2 uses a fixed larger layout with a taller title bar and bigger buttons.
            if (IsImageMode == 2)
            {
                ShowRusform1.IsMaxMinBoxMode = 2;
                ShowRusform1.TitleBarHeight = 50;
                ShowRusform1.Width = 515;
                ShowRusform1.Height = 250;
                ShowRusform1.btAdSetOK.Location = new Point(51, 177);
                ShowRusform1.btCancel.Location = new Point(299, 177);
                ShowRusform1.btAdSetOK.Size = ShowRusform1.btCancel.Size = new Size(168, 52);
            }
            // The checkboxes are centred after any width change above, so this must stay below
            // that block.
            ShowRusform1.Ck_SnapSave.Location = new Point(ShowRusform1.Width / 2 - ShowRusform1.Ck_SnapSave.Width / 2, ShowRusform1.Ck_SnapSave.Location.Y);
            ShowRusform1.CK_ShowRusIsShow.Location = new Point(ShowRusform1.Width / 2 - ShowRusform1.CK_ShowRusIsShow.Width / 2, ShowRusform1.CK_ShowRusIsShow.Location.Y);

            // Only runs for a single-screen view. A visible video player for the selected window
            // takes the video branch; otherwise the document canvas branch runs.
            if (wnds.ScreenNumber == 1)
            {
                if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                {
                    // When the player is larger than Panel2, the zoom is recomputed through
                    // SetWindowMode with IsOpenImage set around the call. The zoom slider is then
                    // updated with its handler detached, so the assignment cannot re-enter
                    // DocTezoom_ValueChaned.
                    if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Width > this.tabVideoPage.Panel2.Width || wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Height > this.tabVideoPage.Panel2.Height)
                    {
                        //如果视频图像大于VideoMainPanele则以适合窗口形式显示
                        IsOpenImage = true;
                        Point SourPoint = new Point(0, 0);
                        Size SourSize = new Size(0, 0);
                        videoInfo[wnds.SelectedWindowIndex].ZoomValue = SetWindowMode(videoInfo[wnds.SelectedWindowIndex].ZoomMode, videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoWidth, videoInfo[wnds.SelectedWindowIndex].avInfo.nVideoHeight, wnds.SelectedWindowIndex + 1, ref SourPoint, ref SourSize);
                        IsOpenImage = false;
                        DoctheLowerToolbar.Tezoom.TrackValueChaned -= DocTezoom_ValueChaned;
                        DoctheLowerToolbar.Tezoom.Value = videoInfo[wnds.SelectedWindowIndex].ZoomValue;
                        DoctheLowerToolbar.Tezoom.TrackValueChaned += DocTezoom_ValueChaned;
                    }
                    // Video flags use one slot, index 0, shared by every window. On first use both
                    // lists get a false entry and the checkboxes keep their current state.
                    if (VideoShowRusIsShow.Count <= 0 || VideoRusIsSnapSave.Count <= 0)
                    {
                        VideoShowRusIsShow.Add(false); VideoRusIsSnapSave.Add(false);
                    }
                    else
                    {
                        if (VideoRusIsSnapSave.Count > 0)
                        {
                            ShowRusform1.Ck_SnapSave.Checked = VideoRusIsSnapSave[0];
                        }
                        if (VideoShowRusIsShow.Count > 0)
                        {
                            ShowRusform1.CK_ShowRusIsShow.Checked = VideoShowRusIsShow[0];
                        }
                    }
                }
                else
                {
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCanvasZoom(-1.00f, 300);
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoCenterCanvas(0);
                    // Document flags keep nine slots, indexed by SelectedWindowIndex. The first
                    // use fills both lists with false and leaves the checkboxes as they are.
                    if (DocShowRusIsShow.Count <= 0 || DocRusIsSnapSave.Count <= 0)
                    {
                        for (int i = 0; i < 9; i++)
                        {
                            DocShowRusIsShow.Add(false); DocRusIsSnapSave.Add(false);
                        }
                    }
                    else
                    {
                        if (DocRusIsSnapSave.Count >= 9)
                        {
                            ShowRusform1.Ck_SnapSave.Checked = DocRusIsSnapSave[wnds.SelectedWindowIndex];
                        }
                        if (DocShowRusIsShow.Count >= 9)
                        {
                            ShowRusform1.CK_ShowRusIsShow.Checked = DocShowRusIsShow[wnds.SelectedWindowIndex];
                        }
                    }
                }
            }

            DocfulldrawTool2BtefModifyReSize_Click(btefModifyReSize, null);
        }
        #endregion
    }
}
