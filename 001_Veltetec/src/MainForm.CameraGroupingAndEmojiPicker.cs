/*
 * Handlers and setup routines for several secondary windows owned by the main form. They cover a
 * two-entry password check, a click timer that runs while clicks keep arriving, placement of the
 * grabber window beside the splitter, and a grouping dialog that labels device tree nodes with the
 * selected group number. An emoji picker either inserts a glyph into the student ask window's text
 * box or sends a picture file on a background thread. The rest starts the device library against
 * the SDK window, enumerates devices and lists local IPv4 addresses. The init methods detach each
 * handler before attaching it, so calling them again does not double-fire events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using System.Web;
using Veltetec.oComponent;
using System.Management;
using System.Timers;
using Timer = System.Windows.Forms.Timer;
using NPOI.HSSF.UserModel;
using AppSetZentatoId;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using System.Runtime;
using System.Web.Management;


namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {                        
        /// <summary>
        /// Accepts the typed text if it equals either of the first two comma-separated entries of
        /// GlassQMPassWordVaule, then sets IsGlassQmPassWord and closes the prompt. Any other text
        /// shows ini message 131 and leaves the prompt open. If the stored value has only one
        /// entry, reading spa1[1] throws and the empty catch ends the handler without showing a
        /// message.
        /// </summary>
        private void glassQmPassWordformbtOK_Click(object sender, EventArgs e)
        {
            try
            {
                string[] spa1 = GlassQMPassWordVaule.Split(new char[] { ',' });
                if (glassQmPassWordform.txtPassWord.Text == spa1[0] || glassQmPassWordform.txtPassWord.Text == spa1[1])
                {
                    IsGlassQmPassWord = true;
                    glassQmPassWordform.Close();
                }
                else
                {
                    MsgFromIni2(131);
                }
            }
            catch (Exception ex)
            {
            }

        }

        private void glassQmPassWordformbtCancel_Click(object sender, EventArgs e)
        {
            glassQmPassWordform.Close();
        }

        /// <summary>
        /// Groups rapid clicks by keeping a sliding two-second window of click times in ClickCount.
        /// The 200 ms timer is rebuilt only when a click arrives after the window has emptied. For
        /// example, clicks at 0 s and 1.5 s share one timer, but a click at 4 s drops both older
        /// entries and starts a fresh timer with the handler passed in on that call.
        /// </summary>
        private void InitClickTimer(EventHandler handler)
        {
            var now = DateTime.Now;

            // Prunes first, so the emptiness test below only counts clicks from the last two
            // seconds.
            ClickCount = ClickCount.Where(t => (now - t).TotalSeconds <= 2).ToList();

            if (ClickCount.Count == 0)
            {
                // The old timer is stopped and disposed before it is replaced, so the previous
                // handler stops ticking and two timers never run at once.
                ClickTimer?.Stop();
                ClickTimer?.Dispose();
                ClickTimer = null;
                ClickTimer = new System.Windows.Forms.Timer();
                ClickTimer.Interval = 200;//毫秒
                ClickTimer.Tick += handler;
                ClickTimer.Start();
            }

            // The time is recorded after the check, so the click that starts a new timer is the
            // first entry of the new window.
            ClickCount.Add(now);
        }

        /// <summary>
        /// Gives every direct child the current frame font and this form's back color, then fixes
        /// the grabber window at 800 by 800 and keeps it on top.
        /// </summary>
        public void grabberformInit()
        {
            foreach (Control c in grabberform.Controls)
            {
                c.Font = frame.CurFont;
                c.BackColor = this.BackColor;
            }
            grabberform.BackColor = this.BackColor;
            grabberform.panel1.BackColor = grabberform.BackColor;
            grabberform.Text = "";


            // The screen point starts at spEx1's location as converted by this form and is moved
            // right by SplitterDistance. The grabber therefore opens level with the splitter bar
            // instead of at the control's left edge.
            Point Pointlocation = this.PointToScreen(spEx1.Location);
            Pointlocation.X = Pointlocation.X + spEx1.SplitterDistance;

            grabberform.StartPosition = FormStartPosition.Manual;
            grabberform.Location = new Point(Pointlocation.X, Pointlocation.Y);
            grabberform.Width = 800;
            grabberform.Height = 800;
            grabberform.TopMost = true;
        }

        /// <summary>
        /// Colours the grouping dialog, wires its buttons and trees, then fills the "nodeNVS"
        /// branch of treeDevices with one checkable node per entry in mIPCamApc.
        /// </summary>
        public void GroupingModeFormInit()
        {
            groupingModeForm.BackColor = this.BackColor;
            groupingModeForm.ForeColor = this.ForeColor;

            // Each handler is removed before it is added, so repeated calls to this method leave
            // exactly one subscription per event.
            groupingModeForm.btNewNode.Click -= new System.EventHandler(groupingModeForm_btNewNode_Click);
            groupingModeForm.btNewNode.Click += new System.EventHandler(groupingModeForm_btNewNode_Click);

            // button1 is routed to groupingModeForm_button122_Click, which adds numbered child
            // nodes to the checked groups, not to groupingModeForm_button1_Click.
            groupingModeForm.button1.Click -= new System.EventHandler(groupingModeForm_button122_Click);
            groupingModeForm.button1.Click += new System.EventHandler(groupingModeForm_button122_Click);

            groupingModeForm.Grouptree.CheckBoxes = true;
            groupingModeForm.Grouptree.AfterCheck -= new System.Windows.Forms.TreeViewEventHandler(groupingModeForm_Grouptree_AfterCheck);
            groupingModeForm.Grouptree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(groupingModeForm_Grouptree_AfterCheck);

            groupingModeForm.treeDevices.AfterCheck -= new System.Windows.Forms.TreeViewEventHandler(groupingModeForm_treeDevices_AfterCheck);
            groupingModeForm.treeDevices.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(groupingModeForm_treeDevices_AfterCheck);

            groupingModeForm.button2.Click -= new System.EventHandler(groupingModeForm_button2_Click);
            groupingModeForm.button2.Click += new System.EventHandler(groupingModeForm_button2_Click);

            groupingModeForm.btOK.Click -= new System.EventHandler(groupingModeForm_btOK_Click);
            groupingModeForm.btOK.Click += new System.EventHandler(groupingModeForm_btOK_Click);


            // Selecting index 0 assumes groupNo already holds at least one item. The treeDevices
            // handler later uses SelectedIndex + 1 as the group number.
            groupingModeForm.groupNo.SelectedIndex = 0;

            #region 生成功能列表如：连接的摄像机，组合视频（如两画面、四画面、八画面)            

            // Adds MAX_PULL_ADDR_NUM placeholder cameras with GroupNo 0 and ScreenNo 0..N-1 to
            // whatever mIPCamApc already holds. The tree below is built from the whole list.
            for (int i = 0; i < MAX_PULL_ADDR_NUM; i++)
            {
                IPCam ipcam = new IPCam();                
                ipcam.DisplayUserName = "test" + i;
                ipcam.GroupNo = 0;
                ipcam.ScreenNo = i;
                mIPCamApc.Add(ipcam);
            }

            TreeView treeview = this.groupingModeForm.treeDevices;

            //预览设备树形列表作为输入源
            foreach (TreeNode nodes in treeview.Nodes)
            {
                if (nodes.Name == "nodeNVS")
                {
                    // Clearing the branch first means the loop below rebuilds it from mIPCamApc
                    // instead of appending duplicates of earlier runs.
                    nodes.Nodes.Clear();
                }
            }

            treeview.CheckBoxes = true;
            treeview.ShowLines = true;
            for (int j = 0; j < mIPCamApc.Count; j++)
            {
                NodeProperty nodeproperty = new NodeProperty();
                nodeproperty.DeviceType = mIPCamApc[j].DeviceType;
                nodeproperty.bDecodeDevice = mIPCamApc[j].bDecodeDevice;//解码器
                nodeproperty.bChannel = mIPCamApc[j].bChannel;//连接多个摄像头的解码器
                nodeproperty.szIp = mIPCamApc[j].szIp;
                nodeproperty.port = mIPCamApc[j].port;
                nodeproperty.hOpen = IntPtr.Zero;
                nodeproperty.dwChannelNo = 0;
                nodeproperty.dwPlayWndNo = -1;
                nodeproperty.dwDeviceID = mIPCamApc[j].dwDeviceID;
                // Every node gets the same user name and password from Login, not a per-camera
                // value from mIPCamApc.
                nodeproperty.szUserName = Login("CameraUser");//用户名
                nodeproperty.szUserPsw = Login("CameraPassword");//密码
                nodeproperty.szDeviceName = mIPCamApc[j].szDeviceName;

                nodeproperty.DisplayUserName = mIPCamApc[j].DisplayUserName;
                nodeproperty.ScreenNo = mIPCamApc[j].ScreenNo;
                nodeproperty.GroupNo = mIPCamApc[j].GroupNo;

                foreach (TreeNode nodes in treeview.Nodes)
                {
                    if (nodes.Name == "nodeNVS")
                    {
                        nodes.Expand();
                        TreeNode tn = new TreeNode();
                        tn.Tag = nodeproperty;
                        // The tag and the tree node point at each other, so code holding either
                        // one can reach the other.
                        nodeproperty.hSelf = tn;
                        // The text format "group,screen,name", for example "0,3,test3", is what
                        // groupingModeForm_treeDevices_AfterCheck splits on commas and rewrites.
                        tn.Text = nodeproperty.GroupNo + "," + nodeproperty.ScreenNo + "," + nodeproperty.DisplayUserName;
                        if (nodeproperty.szIp == "")
                            tn.ForeColor = Color.Gray;
                        nodes.Nodes.Add(tn);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Rewrites only the group field of a device node's "group,screen,name" text. Checking sets
        /// it to groupNo's SelectedIndex + 1 and unchecking resets it to 0. For example, with index
        /// 2 selected, "0,3,test3" becomes "3,3,test3" when checked and goes back to "0,3,test3"
        /// when unchecked. Text with fewer than three fields throws, and the catch leaves the node
        /// as it was.
        /// </summary>
        private void groupingModeForm_treeDevices_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node.Checked)
                {
                    string[] nodes = e.Node.Text.Split(new char[] { ',' });
                    nodes[0] = (this.groupingModeForm.groupNo.SelectedIndex + 1).ToString();
                    e.Node.Text = nodes[0] + "," + nodes[1] + "," + nodes[2];
                }
                else
                {
                    string[] nodes = e.Node.Text.Split(new char[] { ',' });
                    nodes[0] = (this.groupingModeForm.groupNo.SelectedIndex + 1).ToString();
                    // Unlike the checked branch, the value just computed in nodes[0] is ignored
                    // and the literal "0" is written.
                    e.Node.Text = "0" + "," + nodes[1] + "," + nodes[2];
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Keeps parent and child check boxes in Grouptree consistent in both directions. Each
        /// Checked assignment made here raises AfterCheck again for the node it changes, so a
        /// change spreads down and then back up through every level by recursion.
        /// </summary>
        private void groupingModeForm_Grouptree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                //判断当前结点是否选中，指示向下所有层级孩子结点都选中，
                if (e.Node.Nodes.Count > 0)
                {
                    bool temp = true;
                    foreach (TreeNode child in e.Node.Nodes)
                    {
                        if (!child.Checked)
                        {
                            temp = false;
                        }
                    }
                    // The check pushes state down when the node was checked, or when every child
                    // was already checked. Unchecking a node whose children are only partly
                    // checked therefore leaves those children as they are. The non-short-circuit |
                    // evaluates both operands, which changes nothing here because both are plain
                    // booleans.
                    if (e.Node.Checked | temp)
                    {
                        foreach (TreeNode child in e.Node.Nodes)
                        {
                            if (child.Checked != e.Node.Checked)
                            {
                                // The children are only assigned when their state differs, which
                                // limits the recursive AfterCheck calls to the nodes that really
                                // change.
                                child.Checked = e.Node.Checked;
                            }
                        }
                    }
                }
                if (e.Node.Parent != null)//当前节点有父节点
                {
                    bool temp = true;

                    foreach (TreeNode child in e.Node.Parent.Nodes)//查看所有子节点
                    {
                        if (!child.Checked)
                        {
                            temp = false;
                        }
                    }
                    // The parent becomes checked only when all of its children are checked and
                    // unchecked otherwise. It is skipped when this node and the parent are both
                    // already checked, so the downward pass started by checking a parent is not
                    // undone halfway.
                    if (e.Node.Parent.Checked != temp)
                    {
                        if (!(e.Node.Checked == true && e.Node.Parent.Checked == true))
                        {
                            e.Node.Parent.Checked = temp;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Names the new root after the current root count plus one, so three roots give "4". Only
        /// top-level nodes are counted, and deleting a root can produce a repeated name.
        /// </summary>
        public void groupingModeForm_btNewNode_Click(object sender, EventArgs e)
        {
            TreeNode node = new TreeNode();
            node.Name = (groupingModeForm.Grouptree.Nodes.Count + 1).ToString();
            node.Text = node.Name;
            groupingModeForm.Grouptree.Nodes.Add(node);
        }

        /// <summary>
        /// Shows one message box for each second-level node of treeDevices, reporting its current
        /// "group,screen,name" text one at a time.
        /// </summary>
        public void groupingModeForm_btOK_Click(object sender, EventArgs e)
        {
            foreach (TreeNode nodes in groupingModeForm.treeDevices.Nodes)
            {
                foreach (TreeNode nodes1 in nodes.Nodes)
                {
                    MessageBox.Show(nodes1.Text.ToString());
                }
            }


        }

        /// <summary>
        /// Setting Checked on each root can trigger the Grouptree AfterCheck handler, which also
        /// clears that root's children when all of them were checked.
        /// </summary>
        public void groupingModeForm_button2_Click(object sender, EventArgs e)
        {
            foreach (TreeNode nodes in groupingModeForm.Grouptree.Nodes)
            {
                nodes.Checked = false;
            }
        }
       
        /// <summary>
        /// Each checked root gets one new child whose text and tag are the root's descendant count
        /// taken before the add.
        /// </summary>
        public void groupingModeForm_button122_Click(object sender, EventArgs e)
        {
            foreach (TreeNode nodes in groupingModeForm.Grouptree.Nodes)
            {
                if (nodes.Checked)
                {
                    TreeNode tn = new TreeNode();
                    // GetNodeCount(true) counts descendants at every depth. For example, a root
                    // with two children and one grandchild yields "3".
                    int num = nodes.GetNodeCount(true);
                    tn.Tag = (nodes.GetNodeCount(true)).ToString();
                    tn.Text = nodes.GetNodeCount(true).ToString();
                    nodes.Nodes.Add(tn);
                    nodes.Expand();
                }
            }
        }

        /// <summary>
        /// Expects the sender to be a CheckBox placed directly inside a FlowLayoutPanel. The parent
        /// panel takes the current group's colour when checked and turns red when unchecked.
        /// </summary>
        private void chBox_Checked(object sender, EventArgs e)
        {
            CheckBox chBox = sender as CheckBox;
            FlowLayoutPanel f1 = (chBox.Parent as FlowLayoutPanel);
            if (chBox.Checked)
            {
                // GroupBackColor is indexed by groupNo's SelectedIndex, so it needs at least as
                // many entries as groupNo has items.
                f1.BackColor = GroupBackColor[groupingModeForm.groupNo.SelectedIndex];
            }
            else
            {
                f1.BackColor = Color.Red;
            }

        }

        /// <summary>
        /// Stopping DrawStringTimer here keeps its Elapsed handler from drawing on panels of a
        /// closing dialog. The Elapsed handler also returns early once the dialog is null or
        /// disposed.
        /// </summary>
        private void groupingModeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DrawStringTimer.Stop();
        }

        /// <summary>
        /// Writes each panel's Tag text in blue bold 12 pt, 20 px in from the right and bottom
        /// edges. Text drawn through CreateGraphics is erased the next time the panel repaints,
        /// which is why the timer keeps drawing it again. Every panel in flPane1 must have a
        /// non-null Tag.
        /// </summary>
        public void DrawStringTimer_Elapsed(Object source, ElapsedEventArgs e)
        {
            if (this.groupingModeForm == null) return;
            if (this.groupingModeForm.IsDisposed == true) return;
            foreach (FlowLayoutPanel f1 in groupingModeForm.flPane1.Controls)
            {
                System.Drawing.Graphics g = f1.CreateGraphics();
                System.Drawing.Brush brush = new SolidBrush(Color.FromArgb(0, 0, 255));
                Font font1 = new Font(frame.CurFont.Name, 12, FontStyle.Bold);
                string stu = f1.Tag.ToString();
                // The origin of the text is fixed 20 px from the corner, so a label wider than 20
                // px runs past the right edge and gets clipped.
                g.DrawString(stu, font1, brush, f1.Width - 20, f1.Height - 20);
                font1.Dispose();
                brush.Dispose();
                g.Dispose();
            }
        }

        /// <summary>
        /// Draws the same Tag labels once, 40 px in from the right and bottom edges instead of the
        /// timer's 20 px.
        /// </summary>
        private void groupingModeForm_button1_Click(object sender, EventArgs e)
        {
            foreach (FlowLayoutPanel f1 in groupingModeForm.flPane1.Controls)
            {
                System.Drawing.Graphics g = f1.CreateGraphics();
                System.Drawing.Brush brush = new SolidBrush(Color.FromArgb(0, 0, 255));
                Font font1 = new Font(frame.CurFont.Name, 12, FontStyle.Bold);
                string stu = f1.Tag.ToString();
                g.DrawString(stu, font1, brush, f1.Width - 40, f1.Height - 40);
            }
        }

        /// <summary>
        /// Builds the picker's two pages. panel1 holds a grid of glyph labels and panel2 holds
        /// picture tiles. Below them sit a row of three image buttons, and the window opens at the
        /// mouse.
        /// </summary>
        public void hhQQfaceformInit()
        {
            Font font = new Font(frame.CurFont.Name, 12);
            // IsImageMode picks the glyph size: 0 gives 20 pt, 1 gives 30 pt, 2 gives 40 pt, and
            // any other value keeps 12 pt.
            if (IsImageMode == 0)
            {
                font = new Font(frame.CurFont.Name, 20);
            }
            else if (IsImageMode == 1)
            {
                font = new Font(frame.CurFont.Name, 30);
            }
            else if (IsImageMode == 2)
            {
                font = new Font(frame.CurFont.Name, 40);
            }

            hhQQFaceform.BackColor = Color.FromArgb(162, 162, 162);

            foreach (Control c in hhQQFaceform.Controls)
            {
                c.BackColor = hhQQFaceform.BackColor;
            }



            SizeF fsize = new SizeF(0f, 0f);
            // Creates MAX_PUSH_NUM labels, each showing the glyph that GetEmoji returns for a
            // tagged code built from the label's zero-based index.
            for (var i = 0; i < MAX_PUSH_NUM; i++)
            {
                Label lb = new Label();
                hhQQFaceform.panel1.Controls.Add(lb);
                lb.Name = "lb" + (i + 1);
                int n = i + 1;

                string strs = "";
                // Pads the index to two digits, so i = 5 gives "05" and i = 12 gives "12". From i
                // = 100 on the code grows to three digits.
                if (i < 10)
                    strs = "0" + i;
                else
                    strs = i + "";
                strs = "[e]1f6" + strs + "[/e]";

                string s = GetEmoji(strs);

                lb.Text = s;
                lb.Font = font;
                lb.AutoSize = true;
                lb.Click -= new System.EventHandler(hhQQface_lb_Click);
                lb.Click += new System.EventHandler(hhQQface_lb_Click);
                lb.MouseEnter -= new System.EventHandler(hhQQface_MouseEnter);
                lb.MouseEnter += new System.EventHandler(hhQQface_MouseEnter);
                lb.MouseLeave -= new System.EventHandler(hhQQface_MouseLeave);
                lb.MouseLeave += new System.EventHandler(hhQQface_MouseLeave);



                lb.Padding = new Padding(0, 0, 0, 0);
                fsize = new SizeF(lb.Width, lb.Height);
                // Lays the labels out ten per row using each label's own auto-sized width. n = 13,
                // for example, goes to column 13 - 10 - 1 = 2 on the second row. Only n up to 40
                // are placed, and any later label stays at the origin.
                if (n <= 10)
                    lb.Location = new Point((n - 1) * lb.Width, 0);
                else if (n > 10 && n <= 20)
                    lb.Location = new Point((n - 10 - 1) * lb.Width, lb.Height);
                else if (n > 20 && n <= 30)
                    lb.Location = new Point((n - 20 - 1) * lb.Width, 2 * lb.Height);
                else if (n > 30 && n <= 40)
                    lb.Location = new Point((n - 30 - 1) * lb.Width, 3 * lb.Height);
                // The panel is sized once, from the first label, to ten columns by four rows.
                if (i == 0)
                {
                    hhQQFaceform.panel1.Size = new Size((int)fsize.Width * 10, (int)fsize.Height * 4);
                }
            }
            hhQQFaceform.TopMost = true;
            hhQQFaceform.panel1.Location = new Point(0, 0);
            hhQQFaceform.panel2.Location = hhQQFaceform.panel1.Location;
            hhQQFaceform.panel2.Size = hhQQFaceform.panel1.Size;

            // Each tile is a fifth of the panel's width and half its height, so ten tiles fill a
            // five-by-two grid.
            Size size1 = new System.Drawing.Size(hhQQFaceform.panel2.Size.Width / 5, hhQQFaceform.panel2.Size.Height / 2);

            int id = 0;
            // id counts every control in panel2, not just PictureBoxes. A tile's image and name
            // therefore depend on its position in the Controls collection. Names "01" to "10"
            // later become the picture file name sent on click.
            foreach (Control bt in hhQQFaceform.panel2.Controls)
            {
                id++;
                if (bt is PictureBox)
                {
                    if (id == 1)
                    {
                        hhQQFaceform.pictureBox1.BackgroundImage = Veltetec.Properties.Resources._01;
                        bt.BackgroundImage = Veltetec.Properties.Resources._01;
                        bt.Name = "01";
                    }
                    else if (id == 2)
                    {
                        bt.BackgroundImage = Veltetec.Properties.Resources._02;
                        bt.Name = "02";
                    }
                    else if (id == 3)
                    {
                        bt.BackgroundImage = Veltetec.Properties.Resources._03;
                        bt.Name = "03";
                    }
                    else if (id == 4)
                    {
                        bt.BackgroundImage = Veltetec.Properties.Resources._04;
                        bt.Name = "04";
                    }
                    else if (id == 5)
                    {
                        bt.BackgroundImage = Veltetec.Properties.Resources._05;
                        bt.Name = "05";
                    }
                    else if (id == 6)
                    {
                        bt.BackgroundImage = Veltetec.Properties.Resources._06;
                        bt.Name = "06";
                    }
                    else if (id == 7)
                    {
                        bt.BackgroundImage = Veltetec.Properties.Resources._07;
                        bt.Name = "07";
                    }
                    else if (id == 8)
                    {
                        bt.BackgroundImage = Veltetec.Properties.Resources._08;
                        bt.Name = "08";
                    }
                    else if (id == 9)
                    {
                        bt.BackgroundImage = Veltetec.Properties.Resources._09;
                        bt.Name = "09";
                    }
                    if (id == 10)
                    {
                        bt.BackgroundImage = Veltetec.Properties.Resources._10;
                        bt.Name = "10";
                    }

                    bt.AutoSize = false;
                    bt.Size = size1;
                    bt.BackgroundImageLayout = ImageLayout.Stretch;
                    bt.Visible = true;
                    bt.Click -= new System.EventHandler(hhQQface_image_Click);
                    bt.Click += new System.EventHandler(hhQQface_image_Click);
                    bt.MouseEnter -= new System.EventHandler(hhQQface_image_MouseEnter);
                    bt.MouseEnter += new System.EventHandler(hhQQface_image_MouseEnter);
                    bt.MouseLeave -= new System.EventHandler(hhQQface_image_MouseLeave);
                    bt.MouseLeave += new System.EventHandler(hhQQface_image_MouseLeave);
                    bt.Padding = new Padding(0, 0, 0, 0);

                    bt.BackColor = Color.Red;

                    // Tiles 1 to 5 go on the top row and 6 to 10 on the second. For example, id 7
                    // lands at x = (7 - 5 - 1) × width = one tile width, y = one tile height.
                    if (id <= 5)
                        bt.Location = new Point((id - 1) * bt.Width, 0);
                    else if (id > 5 && id <= 10)
                        bt.Location = new Point((id - 5 - 1) * bt.Width, bt.Height);
                    else if (id > 15 && id <= 20)
                        bt.Location = new Point((id - 10 - 1) * bt.Width, 2 * bt.Height);
                    else if (id > 20 && id <= 25)
                        bt.Location = new Point((id - 15 - 1) * bt.Width, 3 * bt.Height);
                }
            }

            hhQQFaceform.bt1.IsToolTipEx_ = hhQQFaceform.bt2.IsToolTipEx_ = hhQQFaceform.btClose.IsToolTipEx_ = false;

            hhQQFaceform.bt1.Click -= new System.EventHandler(hhQQFaceform_bt1_Click);
            hhQQFaceform.bt1.Click += new System.EventHandler(hhQQFaceform_bt1_Click);

            hhQQFaceform.bt2.Click -= new System.EventHandler(hhQQFaceform_bt2_Click);
            hhQQFaceform.bt2.Click += new System.EventHandler(hhQQFaceform_bt2_Click);

            hhQQFaceform.btClose.Click -= new System.EventHandler(hhQQFaceform_btClose_Click);
            hhQQFaceform.btClose.Click += new System.EventHandler(hhQQFaceform_btClose_Click);


            // Each button gets four images from four SetIcoPath variants, one for each state:
            // default, hover, pressed and disabled.
            string XIco_path = SetIcoPath(3);
            hhQQFaceform.bt1.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(XIco_path + "表情.png");

            XIco_path = SetIcoPath(0);
            hhQQFaceform.bt1.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(XIco_path + "表情.png");

            XIco_path = SetIcoPath(2);
            hhQQFaceform.bt1.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage(XIco_path + "表情.png");

            XIco_path = SetIcoPath(1);
            hhQQFaceform.bt1.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage(XIco_path + "表情.png");

            // All three buttons take the size of bt1's default image, so they line up as equal
            // cells in the bottom row.
            hhQQFaceform.bt1.Size = hhQQFaceform.bt2.Size = hhQQFaceform.btClose.Size = new Size(hhQQFaceform.bt1.ImageDefault.Width, hhQQFaceform.bt1.ImageDefault.Height);

            hhQQFaceform.btClose.BackColor = hhQQFaceform.BackColor = this.BackColor;
            hhQQFaceform.bt2.BackColor = hhQQFaceform.bt1.BackColor = hhQQFaceform.btClose.BackColor;

            XIco_path = SetIcoPath(3);
            hhQQFaceform.bt2.ImageDefault = Veltetec.oTool.Rs.GetEmbeddedResourceImage(XIco_path + "自定义图标.png");

            XIco_path = SetIcoPath(0);
            hhQQFaceform.bt2.ImageOver = Veltetec.oTool.Rs.GetEmbeddedResourceImage(XIco_path + "自定义图标.png");

            XIco_path = SetIcoPath(2);
            hhQQFaceform.bt2.ImageSelect = Veltetec.oTool.Rs.GetEmbeddedResourceImage(XIco_path + "自定义图标.png");

            XIco_path = SetIcoPath(1);
            hhQQFaceform.bt2.ImageDisable = Veltetec.oTool.Rs.GetEmbeddedResourceImage(XIco_path + "自定义图标.png");

            hhQQFaceform.btClose.ImageDefault = Veltetec.Properties.Resources.userform_close;
            hhQQFaceform.btClose.ImageOver = Veltetec.Properties.Resources.userform_close;
            hhQQFaceform.btClose.ImageSelect = Veltetec.Properties.Resources.userform_close;
            hhQQFaceform.btClose.ImageDisable = Veltetec.Properties.Resources.userform_close;

            // The buttons sit side by side just under panel1, and the window below is sized to
            // hold panel1 plus that one row.
            hhQQFaceform.bt1.Location = new Point(0, hhQQFaceform.panel1.Height);
            hhQQFaceform.bt2.Location = new Point(hhQQFaceform.bt1.Location.X + hhQQFaceform.bt1.Width, hhQQFaceform.panel1.Height);
            hhQQFaceform.btClose.Location = new Point(hhQQFaceform.bt2.Location.X + hhQQFaceform.bt2.Width, hhQQFaceform.panel1.Height);

            hhQQFaceform.Width = hhQQFaceform.panel1.Width;
            hhQQFaceform.Height = hhQQFaceform.panel1.Height + hhQQFaceform.bt1.Height;


            hhQQFaceform.StartPosition = FormStartPosition.Manual;
            // Opening 20 px up and left of the pointer puts the cursor inside the picker straight
            // away.
            hhQQFaceform.Location = new Point(Control.MousePosition.X - 20, Control.MousePosition.Y - 20);
        }

        /// <summary>
        /// Closes the picker and clears the field, so the null checks in the other picker handlers
        /// treat it as gone.
        /// </summary>
        private void hhQQFaceform_btClose_Click(object sender, EventArgs e)
        {
            if (hhQQFaceform != null)
                if (!hhQQFaceform.IsDisposed)
                {
                    hhQQFaceform.Close();
                    hhQQFaceform = null;
                }
        }

        private void hhQQface_image_MouseEnter(object sender, EventArgs e)
        {
        }

        private void hhQQface_image_MouseLeave(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Tile click. The picker is hidden first, and the file is sent only while the student ask
        /// window is open and not disposed.
        /// </summary>
        private void hhQQface_image_Click(object sender, EventArgs e)
        {
            try
            {
                PictureBox p1 = (sender as PictureBox);
                if (this.hhQQFaceform != null)
                    if (!this.hhQQFaceform.IsDisposed)
                        this.hhQQFaceform.Visible = false;

                if (Str_StudentAskform != null)
                {
                    if (Str_StudentAskform.IsDisposed == false)
                    {
                        // Builds the path from the application base folder, a Face subfolder and
                        // the tile name. For example, the tile named "03" maps to Face\03.png.
                        toWorkHomeOpenFileDialog.FileName = AppDomain.CurrentDomain.BaseDirectory + "\\Face\\" + p1.Name.ToString() + ".png";
                        Send_file_name = toWorkHomeOpenFileDialog.FileName;
                        if (Send_file_name == "")
                            return;
                        int lastbl = toWorkHomeOpenFileDialog.FileName.LastIndexOf("\\");
                        // Only the text after the last backslash is kept, so Send_file_name ends
                        // up as the bare file name, for example "03.png".
                        Send_file_name = Send_file_name.Substring(lastbl + 1);

                        // Any earlier send thread held in SendFile_oThread is aborted before the
                        // new one starts, so this field only ever tracks one running send.
                        // Str_SendFile_mode is set before Start so the new thread sees it.
                        if (SendFile_oThread != null) SendFile_oThread.Abort();
                        Str_SendFile_mode = 1;
                        SendFile_oThread = new Thread(new ThreadStart(Str_SendFile));
                        SendFile_oThread.IsBackground = true;
                        SendFile_oThread.Start();


                        // Enables the ask window's redo button and sets the shared Is_Msg_Redo
                        // flag in the same statement.
                        Str_StudentAskform.btRedo.Enabled = Variables.Is_Msg_Redo = true;
                    }
                }
                // The picker is closed and nulled whether or not a file was sent.
                if (hhQQFaceform != null)
                    if (!hhQQFaceform.IsDisposed)
                    {
                        hhQQFaceform.Close();
                        hhQQFaceform = null;
                    }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// bt1 and bt2 switch between the two pages. The panels share one location and size, so
        /// only the visible one shows.
        /// </summary>
        private void hhQQFaceform_bt1_Click(object sender, EventArgs e)
        {
            hhQQFaceform.panel1.Visible = true;
            hhQQFaceform.panel2.Visible = false;
        }

        private void hhQQFaceform_bt2_Click(object sender, EventArgs e)
        {
            hhQQFaceform.panel1.Visible = false;
            hhQQFaceform.panel2.Visible = true;
        }
        /// <summary>
        /// Highlights the label under the pointer. The leave handler restores panel1's back colour,
        /// which is the colour the label picked up from panel1.
        /// </summary>
        private void hhQQface_MouseEnter(object sender, EventArgs e)
        {
            if (hhQQFaceform != null)
            {
                if (!hhQQFaceform.IsDisposed)
                {
                    Label p1 = (sender as Label);
                    p1.BackColor = Color.FromArgb(120, 200, 250);
                }
            }
        }

        private void hhQQface_MouseLeave(object sender, EventArgs e)
        {
            if (hhQQFaceform != null)
            {
                if (!hhQQFaceform.IsDisposed)
                {
                    Label p1 = (sender as Label);
                    p1.BackColor = hhQQFaceform.panel1.BackColor;
                }
            }
        }
        /// <summary>
        /// Inserts text after any selection instead of replacing it. With "abcdef" and "bc"
        /// selected (start 1, length 2), the caret moves to 3, and inserting "X" gives "abcXdef".
        /// </summary>
        private void insertTextbox2(string inserted)
        {
            if (Str_StudentAskform.textBox2.SelectionLength > 0)
            {
                Str_StudentAskform.textBox2.SelectionStart = Str_StudentAskform.textBox2.SelectionStart + Str_StudentAskform.textBox2.SelectionLength;
                Str_StudentAskform.textBox2.SelectionLength = 0;
            }
            Str_StudentAskform.textBox2.SelectedText = inserted;
        }
        /// <summary>
        /// Label click inserts the glyph at the caret of the ask window's textBox2 and keeps focus
        /// there, then closes the picker.
        /// </summary>
        private void hhQQface_lb_Click(object sender, EventArgs e)
        {
            Label p1 = (sender as Label);
            if (this.hhQQFaceform != null)
                if (!this.hhQQFaceform.IsDisposed)
                    this.hhQQFaceform.Visible = false;

            if (Str_StudentAskform != null)
                if (Str_StudentAskform.IsDisposed == false)
                {
                    string teststr = Str_StudentAskform.textBox2.Text;
                    // Only SelectionStart is used, so any selected text stays and the glyph goes
                    // in front of it.
                    int pos = Str_StudentAskform.textBox2.SelectionStart;
                    string inserted = GetEmoji(p1.Text);
                    // The whole Text is replaced, which resets the caret. That is why the caret is
                    // set again right after.
                    teststr = teststr.Insert(pos, inserted);
                    Str_StudentAskform.textBox2.Text = teststr;
                    // The caret moves past every UTF-16 character of the inserted emoji.
                    Str_StudentAskform.textBox2.SelectionStart = pos + inserted.Length;

                    Str_StudentAskform.textBox2.Focus();
                }

            if (this.hhQQFaceform != null)
                if (!this.hhQQFaceform.IsDisposed)
                {
                    this.hhQQFaceform.Close();
                }
        }

        #region HHSDK SDK_Init
        /// <summary>
        /// Wires the SDK window's buttons and tree, then calls mOnvifLib.Startup with that window's
        /// handle and fixed arguments.
        /// </summary>
        public void HHSDKFormInit()
        {
            // The same detach-then-attach pattern keeps a single subscription per event across
            // repeated calls.
            hhsdkform.btEnum.Click -= this.hhsdkformbtEnum_Click;
            hhsdkform.btEnum.Click += new System.EventHandler(this.hhsdkformbtEnum_Click);

            hhsdkform.treeDevices.AfterSelect -= hhsdkformtreeDevices_AfterSelect;
            hhsdkform.treeDevices.AfterSelect += new TreeViewEventHandler(hhsdkformtreeDevices_AfterSelect);

            hhsdkform.btLoginIn.Click -= this.hhsdkformbtLoginIn_Click;
            hhsdkform.btLoginIn.Click += new System.EventHandler(this.hhsdkformbtLoginIn_Click);

            hhsdkform.button1.Click -= this.hhsdkformbutton1_Click;
            hhsdkform.button1.Click += new System.EventHandler(this.hhsdkformbutton1_Click);


            // Reading hhsdkform.Handle forces the window handle to be created if it does not exist
            // yet, so Startup always gets a live handle.
            mOnvifLib.Startup((uint)(int)hhsdkform.Handle, (uint)0x464, 0, 0, 0, "0.0.0.0");
            

        }

        public void hhsdkformbutton1_Click(object sender, EventArgs e)
        {

            int i = 0;
            while (i < mIPCamApc.Count)
            {
                i++;
            }

        }

        public void hhsdkformbtEnum_Click(object sender, EventArgs e)
        {
            OnEnumDevices();
        }

        private void OnEnumDevices() //枚举设备
        {

            // Results are not returned here. They are delivered to mEnumCallback, which is held in
            // a field on the form.
            mOnvifLib.EnumDevices2(3000, mEnumCallback);
        }

        /// <summary>
        /// Returns the IPv4 addresses of Ethernet interfaces that are up, in the order the system
        /// lists them. One interface can contribute several addresses, and the list is empty when
        /// no such interface exists.
        /// </summary>
        public static List<string> GetEthernetIP()
        {
            // 获取本地计算机的网络接口信息
            System.Net.NetworkInformation.NetworkInterface[] networkInterfaces = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

            // 创建一个用于保存以太网IP的列表
            List<string> ethernetIPs = new List<string>();

            // 遍历所有网络接口
            foreach (System.Net.NetworkInformation.NetworkInterface networkInterface in networkInterfaces)
            {
                // The type and status filter leaves out wireless, loopback and disconnected
                // adapters.
                if (networkInterface.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Ethernet && networkInterface.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                {
                    // 获取适配器的IP地址信息
                    System.Net.NetworkInformation.IPInterfaceProperties ipProperties = networkInterface.GetIPProperties();
                    System.Net.NetworkInformation.UnicastIPAddressInformationCollection ipAddresses = ipProperties.UnicastAddresses;

                    // 遍历所有以太网适配器的IP地址
                    foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ipAddress in ipAddresses)
                    {
                        // InterNetwork restricts the result to IPv4. IPv6 addresses on the same
                        // adapter are skipped.
                        if (ipAddress.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            ethernetIPs.Add(ipAddress.Address.ToString());
                        }
                    }
                }
            }

            // 返回保存以太网IP的列表
            return ethernetIPs;
        }
        #endregion

    }
}
