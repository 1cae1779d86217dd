namespace Veltetec
{
    partial class MainForm
    {
        #region 窗体设计器生成的代码

        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.btNextPicture.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btNextPicture.BackColor = System.Drawing.Color.Transparent;
            this.btNextPicture.Location = new System.Drawing.Point(323, 422);
            this.btNextPicture.Margin = new System.Windows.Forms.Padding(2, 4, 2, 4);
            this.btNextPicture.Name = "btNextPicture";
            this.btNextPicture.Size = new System.Drawing.Size(34, 55);
            this.btNextPicture.TabIndex = 96;
            this.btNextPicture.Visible = false;
            //
            // DoclistThumbnail
            //
            this.DoclistThumbnail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DoclistThumbnail.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.DoclistThumbnail.Location = new System.Drawing.Point(1264, 4);
            this.DoclistThumbnail.Margin = new System.Windows.Forms.Padding(4);
            this.DoclistThumbnail.Name = "DoclistThumbnail";
            this.DoclistThumbnail.Size = new System.Drawing.Size(122, 26);
            this.DoclistThumbnail.TabIndex = 1;
            //
            // btFileManageForm
            //
            this.btFileManageForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btFileManageForm.BackColor = System.Drawing.Color.Gray;
            this.btFileManageForm.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btFileManageForm.ExclusionContainer = this;
            this.btFileManageForm.ImageCur = ((System.Drawing.Image)(resources.GetObject("btFileManageForm.ImageCur")));
            this.btFileManageForm.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btFileManageForm.ImageDefault")));
            this.btFileManageForm.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btFileManageForm.ImageDisable")));
            this.btFileManageForm.ImageOver = ((System.Drawing.Image)(resources.GetObject("btFileManageForm.ImageOver")));
            this.btFileManageForm.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btFileManageForm.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btFileManageForm.ImageSelect")));
            this.btFileManageForm.Location = new System.Drawing.Point(1182, 35);
            this.btFileManageForm.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btFileManageForm.Name = "btFileManageForm";
            this.btFileManageForm.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btFileManageForm.TabIndex = 116;
            this.btFileManageForm.Text = "设置";
            //
            // notifyIcon1
            //
            this.notifyIcon1.BalloonTipText = "oooooo";
            this.notifyIcon1.BalloonTipTitle = "uuuu";
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            //
            // mnSelcetCalibration
            //
            this.mnSelcetCalibration.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnSelcetCalibration.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.mnSelcetCalibration.Name = "mnRightExAdaptSize";
            this.mnSelcetCalibration.ShowImageMargin = false;
            this.mnSelcetCalibration.Size = new System.Drawing.Size(92, 94);
            //
            // toolStripMenuItem1
            //
            this.toolStripMenuItem1.Enabled = false;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(91, 30);
            this.toolStripMenuItem1.Text = "播放";
            //
            // toolStripMenuItem2
            //
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(91, 30);
            this.toolStripMenuItem2.Text = "暂停";
            //
            // toolStripMenuItem3
            //
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(91, 30);
            this.toolStripMenuItem3.Text = "停止";
            //
            // spExleft
            //
            this.spExleft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spExleft.IsSplitterFixed = true;
            this.spExleft.Location = new System.Drawing.Point(0, 0);
            this.spExleft.Name = "spExleft";
            this.spExleft.Orientation = System.Windows.Forms.Orientation.Horizontal;
            //
            // spExleft.Panel1
            //
            this.spExleft.Panel1.Controls.Add(this.btDianPingDraw);
            this.spExleft.Panel1.Controls.Add(this.btVideoSetting);
            this.spExleft.Panel1.Controls.Add(this.btMeause_t);
            this.spExleft.Panel1.Controls.Add(this.btsystemsetting);
            this.spExleft.Panel1.Controls.Add(this.btCameraList);
            this.spExleft.Panel1MinSize = 30;
            //
            // spExleft.Panel2
            //
            this.spExleft.Panel2.Controls.Add(this.plPage13);
            this.spExleft.Panel2.Controls.Add(this.plPage16);
            this.spExleft.Panel2.Controls.Add(this.lb_ffff);
            this.spExleft.Panel2.Controls.Add(this.videoParam);
            this.spExleft.Panel2.Controls.Add(this.plPage17);
            this.spExleft.Panel2.Controls.Add(this.plPage11);
            this.spExleft.Size = new System.Drawing.Size(MAX_PATH, 581);
            this.spExleft.SplitterDistance = 34;
            this.spExleft.SplitterWidth = 1;
            this.spExleft.TabIndex = WM_CLOSE;
            //
            // btDianPingDraw
            //
            this.btDianPingDraw.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btDianPingDraw.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btDianPingDraw.Exclusion = true;
            this.btDianPingDraw.ExclusionContainer = this.spExleft.Panel1;
            this.btDianPingDraw.ImageCur = ((System.Drawing.Image)(resources.GetObject("btDianPingDraw.ImageCur")));
            this.btDianPingDraw.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btDianPingDraw.ImageDefault")));
            this.btDianPingDraw.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btDianPingDraw.ImageDisable")));
            this.btDianPingDraw.ImageOver = ((System.Drawing.Image)(resources.GetObject("btDianPingDraw.ImageOver")));
            this.btDianPingDraw.ImageRect = new System.Drawing.Rectangle(0, 0, 49, VK_ESCAPE);
            this.btDianPingDraw.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btDianPingDraw.ImageSelect")));
            this.btDianPingDraw.Location = new System.Drawing.Point(179, 7);
            this.btDianPingDraw.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btDianPingDraw.Name = "btDianPingDraw";
            this.btDianPingDraw.SelfLocking = true;
            this.btDianPingDraw.Size = new System.Drawing.Size(49, VK_ESCAPE);
            this.btDianPingDraw.TabIndex = 116;
            this.btDianPingDraw.Text = "监控摄像头";
            //
            // btVideoSetting
            //
            this.btVideoSetting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btVideoSetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btVideoSetting.Exclusion = true;
            this.btVideoSetting.ExclusionContainer = this.spExleft.Panel1;
            this.btVideoSetting.ImageCur = ((System.Drawing.Image)(resources.GetObject("btVideoSetting.ImageCur")));
            this.btVideoSetting.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btVideoSetting.ImageDefault")));
            this.btVideoSetting.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btVideoSetting.ImageDisable")));
            this.btVideoSetting.ImageOver = ((System.Drawing.Image)(resources.GetObject("btVideoSetting.ImageOver")));
            this.btVideoSetting.ImageRect = new System.Drawing.Rectangle(0, 0, 49, VK_ESCAPE);
            this.btVideoSetting.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btVideoSetting.ImageSelect")));
            this.btVideoSetting.Location = new System.Drawing.Point(72, 7);
            this.btVideoSetting.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btVideoSetting.Name = "btVideoSetting";
            this.btVideoSetting.SelfLocking = true;
            this.btVideoSetting.Size = new System.Drawing.Size(49, VK_ESCAPE);
            this.btVideoSetting.TabIndex = 116;
            this.btVideoSetting.Text = "监控摄像头";
            //
            // btMeause_t
            //
            this.btMeause_t.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.btMeause_t.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btMeause_t.Exclusion = true;
            this.btMeause_t.ExclusionContainer = this.spExleft.Panel1;
            this.btMeause_t.ImageCur = ((System.Drawing.Image)(resources.GetObject("btMeause_t.ImageCur")));
            this.btMeause_t.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btMeause_t.ImageDefault")));
            this.btMeause_t.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btMeause_t.ImageDisable")));
            this.btMeause_t.ImageOver = ((System.Drawing.Image)(resources.GetObject("btMeause_t.ImageOver")));
            this.btMeause_t.ImageRect = new System.Drawing.Rectangle(0, 0, 49, VK_ESCAPE);
            this.btMeause_t.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btMeause_t.ImageSelect")));
            this.btMeause_t.Location = new System.Drawing.Point(124, 7);
            this.btMeause_t.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btMeause_t.Name = "btMeause_t";
            this.btMeause_t.SelfLocking = true;
            this.btMeause_t.Size = new System.Drawing.Size(49, VK_ESCAPE);
            this.btMeause_t.TabIndex = 116;
            //
            // btsystemsetting
            //
            this.btsystemsetting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btsystemsetting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btsystemsetting.Exclusion = true;
            this.btsystemsetting.ExclusionContainer = this.spExleft.Panel1;
            this.btsystemsetting.ImageCur = ((System.Drawing.Image)(resources.GetObject("btsystemsetting.ImageCur")));
            this.btsystemsetting.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btsystemsetting.ImageDefault")));
            this.btsystemsetting.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btsystemsetting.ImageDisable")));
            this.btsystemsetting.ImageOver = ((System.Drawing.Image)(resources.GetObject("btsystemsetting.ImageOver")));
            this.btsystemsetting.ImageRect = new System.Drawing.Rectangle(0, 0, 49, VK_ESCAPE);
            this.btsystemsetting.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btsystemsetting.ImageSelect")));
            this.btsystemsetting.Location = new System.Drawing.Point(124, 7);
            this.btsystemsetting.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btsystemsetting.Name = "btsystemsetting";
            this.btsystemsetting.SelfLocking = true;
            this.btsystemsetting.Size = new System.Drawing.Size(49, VK_ESCAPE);
            this.btsystemsetting.TabIndex = 116;
            this.btsystemsetting.Text = "监控摄像头";
            this.btsystemsetting.Visible = false;
            //
            // btCameraList
            //
            this.btCameraList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btCameraList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btCameraList.Exclusion = true;
            this.btCameraList.ExclusionContainer = this.spExleft.Panel1;
            this.btCameraList.ImageCur = ((System.Drawing.Image)(resources.GetObject("btCameraList.ImageCur")));
            this.btCameraList.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btCameraList.ImageDefault")));
            this.btCameraList.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btCameraList.ImageDisable")));
            this.btCameraList.ImageOver = ((System.Drawing.Image)(resources.GetObject("btCameraList.ImageOver")));
            this.btCameraList.ImageRect = new System.Drawing.Rectangle(0, 0, 49, VK_ESCAPE);
            this.btCameraList.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btCameraList.ImageSelect")));
            this.btCameraList.Location = new System.Drawing.Point(20, 7);
            this.btCameraList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btCameraList.Name = "btCameraList";
            this.btCameraList.SelfLocking = true;
            this.btCameraList.Size = new System.Drawing.Size(49, VK_ESCAPE);
            this.btCameraList.TabIndex = 116;
            this.btCameraList.Text = "监控摄像头";
            //
            // plPage13
            //
            this.plPage13.Controls.Add(this.Docmeasure);
            this.plPage13.Controls.Add(this.Docmeasureset);
            this.plPage13.Location = new System.Drawing.Point(14, 238);
            this.plPage13.Name = "plPage13";
            this.plPage13.Size = new System.Drawing.Size(227, 129);
            this.plPage13.TabIndex = 166;
            this.plPage13.Visible = false;
            //
            // lb_ffff
            //
            this.lb_ffff.AutoSize = true;
            this.lb_ffff.Location = new System.Drawing.Point(222, 496);
            this.lb_ffff.Name = "lb_ffff";
            this.lb_ffff.Size = new System.Drawing.Size(71, 18);
            this.lb_ffff.TabIndex = 169;
            this.lb_ffff.Text = "1111111";
            this.lb_ffff.Visible = false;
            //
            // plPage17
            //
            this.plPage17.Controls.Add(this.fudongLp);
            this.plPage17.Location = new System.Drawing.Point(38, 9);
            this.plPage17.Name = "plPage17";
            this.plPage17.Size = new System.Drawing.Size(198, MAX_PULL_ADDR_NUM);
            this.plPage17.TabIndex = 168;
            this.plPage17.Visible = false;
            //
            // plPage11
            //
            this.plPage11.Controls.Add(this.Docdrawset);
            this.plPage11.Controls.Add(this.drawtoolPl);
            this.plPage11.Location = new System.Drawing.Point(34, 102);
            this.plPage11.Name = "plPage11";
            this.plPage11.Size = new System.Drawing.Size(215, 120);
            this.plPage11.TabIndex = 165;
            this.plPage11.Visible = false;
            //
            // Docdrawset
            //
            this.Docdrawset.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.Docdrawset.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.Docdrawset.Location = new System.Drawing.Point(19, 136);
            this.Docdrawset.Margin = new System.Windows.Forms.Padding(1);
            this.Docdrawset.Name = "Docdrawset";
            this.Docdrawset.Size = new System.Drawing.Size(229, 277);
            this.Docdrawset.TabIndex = 165;
            //
            // btRighTop_tList
            //
            this.btRighTop_tList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btRighTop_tList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btRighTop_tList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btRighTop_tList.ExclusionContainer = this;
            this.btRighTop_tList.ImageCur = ((System.Drawing.Image)(resources.GetObject("btRighTop_tList.ImageCur")));
            this.btRighTop_tList.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btRighTop_tList.ImageDefault")));
            this.btRighTop_tList.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btRighTop_tList.ImageDisable")));
            this.btRighTop_tList.ImageOver = ((System.Drawing.Image)(resources.GetObject("btRighTop_tList.ImageOver")));
            this.btRighTop_tList.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btRighTop_tList.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btRighTop_tList.ImageSelect")));
            this.btRighTop_tList.Location = new System.Drawing.Point(1233, 35);
            this.btRighTop_tList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btRighTop_tList.Name = "btRighTop_tList";
            this.btRighTop_tList.Size = new System.Drawing.Size(26, 26);
            this.btRighTop_tList.TabIndex = 115;
            //
            // mnbtRighTop_tList
            //
            this.mnbtRighTop_tList.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnbtRighTop_tList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PDF_save,
            this.ReportWord,
            this.ReportExecl,
            this.PrintImage,
            this.ReportEmail});
            this.mnbtRighTop_tList.Name = "contextMenuStrip4";
            this.mnbtRighTop_tList.Size = new System.Drawing.Size(165, 154);
            //
            // PDF_save
            //
            this.PDF_save.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PDF_save.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PDF_save.Name = "PDF_save";
            this.PDF_save.Size = new System.Drawing.Size(164, 30);
            this.PDF_save.Text = "导出PDF";
            //
            // ReportWord
            //
            this.ReportWord.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ReportWord.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ReportWord.Name = "ReportWord";
            this.ReportWord.Size = new System.Drawing.Size(164, 30);
            this.ReportWord.Text = "导出Word";
            //
            // ReportExecl
            //
            this.ReportExecl.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ReportExecl.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ReportExecl.Name = "ReportExecl";
            this.ReportExecl.Size = new System.Drawing.Size(164, 30);
            this.ReportExecl.Text = "导出Excel";
            //
            // PrintImage
            //
            this.PrintImage.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.PrintImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.PrintImage.Name = "PrintImage";
            this.PrintImage.Size = new System.Drawing.Size(164, 30);
            this.PrintImage.Text = "打印";
            //
            // ReportEmail
            //
            this.ReportEmail.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ReportEmail.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.ReportEmail.Name = "ReportEmail";
            this.ReportEmail.Size = new System.Drawing.Size(164, 30);
            this.ReportEmail.Text = "邮件";
            //
            // mneraser
            //
            this.mneraser.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mneraser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Delobj,
            this.eraser});
            this.mneraser.Name = "contextMenuStrip4";
            this.mneraser.Size = new System.Drawing.Size(229, 64);
            //
            // Delobj
            //
            this.Delobj.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Delobj.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.Delobj.Name = "Delobj";
            this.Delobj.Size = new System.Drawing.Size(228, 30);
            this.Delobj.Text = "删除工具(Ctrl D)";
            //
            // eraser
            //
            this.eraser.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.eraser.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.eraser.Name = "eraser";
            this.eraser.Size = new System.Drawing.Size(228, 30);
            this.eraser.Text = "橡皮擦工具(Ctrl E)";
            //
            // mn9split
            //
            this.mn9split.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mn9split.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnfullScreen,
            this.mn1Screen,
            this.mn2Screen,
            this.mn4Screen,
            this.mn9Screen});
            this.mn9split.Name = "contextMenuStrip4";
            this.mn9split.Size = new System.Drawing.Size(135, 154);
            this.mn9split.Opening += new System.ComponentModel.CancelEventHandler(this.mn9split_Opening);
            //
            // mnfullScreen
            //
            this.mnfullScreen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mnfullScreen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnfullScreen.Name = "mnfullScreen";
            this.mnfullScreen.Size = new System.Drawing.Size(134, 30);
            this.mnfullScreen.Text = "全屏";
            //
            // mn1Screen
            //
            this.mn1Screen.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.mn1Screen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mn1Screen.Name = "mn1Screen";
            this.mn1Screen.Size = new System.Drawing.Size(134, 30);
            this.mn1Screen.Text = "一分屏";
            this.mn1Screen.Click += new System.EventHandler(this.mn1Screen_Click);
            //
            // mn2Screen
            //
            this.mn2Screen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mn2Screen.Name = "mn2Screen";
            this.mn2Screen.Size = new System.Drawing.Size(134, 30);
            this.mn2Screen.Text = "二分屏";
            this.mn2Screen.Click += new System.EventHandler(this.mn2Screen_Click);
            //
            // mn4Screen
            //
            this.mn4Screen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mn4Screen.Name = "mn4Screen";
            this.mn4Screen.Size = new System.Drawing.Size(134, 30);
            this.mn4Screen.Text = "四分屏";
            this.mn4Screen.Click += new System.EventHandler(this.mn4Screen_Click);
            //
            // mn9Screen
            //
            this.mn9Screen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mn9Screen.Name = "mn9Screen";
            this.mn9Screen.Size = new System.Drawing.Size(134, 30);
            this.mn9Screen.Text = "九分屏";
            this.mn9Screen.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.mn9Screen.Visible = false;
            this.mn9Screen.Click += new System.EventHandler(this.mn9Screen_Click);
            //
            // OpoenPeanlSSS
            //
            this.OpoenPeanlSSS.BackColor = System.Drawing.Color.Black;
            this.OpoenPeanlSSS.Location = new System.Drawing.Point(593, 12);
            this.OpoenPeanlSSS.Name = "OpoenPeanlSSS";
            this.OpoenPeanlSSS.Size = new System.Drawing.Size(54, 26);
            this.OpoenPeanlSSS.TabIndex = 162;
            this.OpoenPeanlSSS.Visible = false;
            //
            // btDianPingNew
            //
            this.btDianPingNew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btDianPingNew.BackColor = System.Drawing.Color.Gray;
            this.btDianPingNew.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btDianPingNew.ExclusionContainer = this;
            this.btDianPingNew.ImageCur = ((System.Drawing.Image)(resources.GetObject("btDianPingNew.ImageCur")));
            this.btDianPingNew.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btDianPingNew.ImageDefault")));
            this.btDianPingNew.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btDianPingNew.ImageDisable")));
            this.btDianPingNew.ImageOver = ((System.Drawing.Image)(resources.GetObject("btDianPingNew.ImageOver")));
            this.btDianPingNew.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btDianPingNew.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btDianPingNew.ImageSelect")));
            this.btDianPingNew.Location = new System.Drawing.Point(1265, 35);
            this.btDianPingNew.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btDianPingNew.Name = "btDianPingNew";
            this.btDianPingNew.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btDianPingNew.TabIndex = 116;
            this.btDianPingNew.Text = "设置";
            //
            // notifyIconMainForm
            //
            this.notifyIconMainForm.Text = "notifyIcon2";
            this.notifyIconMainForm.Visible = true;
            this.notifyIconMainForm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconMainForm_MouseClick);
            //
            // mn1ScreenRight
            //
            this.mn1ScreenRight.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mn1ScreenRight.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnRight1ScreenFitWidthScale,
            this.mnRight1ScreenScreenActual,
            this.mnRight1ScreenFitSizeScale});
            this.mn1ScreenRight.Name = "mnRightExAdaptSize";
            this.mn1ScreenRight.ShowImageMargin = false;
            this.mn1ScreenRight.Size = new System.Drawing.Size(128, 94);
            //
            // mnRight1ScreenFitWidthScale
            //
            this.mnRight1ScreenFitWidthScale.Name = "mnRight1ScreenFitWidthScale";
            this.mnRight1ScreenFitWidthScale.Size = new System.Drawing.Size(127, 30);
            this.mnRight1ScreenFitWidthScale.Text = "适应宽度";
            //
            // mnRight1ScreenScreenActual
            //
            this.mnRight1ScreenScreenActual.Name = "mnRight1ScreenScreenActual";
            this.mnRight1ScreenScreenActual.Size = new System.Drawing.Size(127, 30);
            this.mnRight1ScreenScreenActual.Text = "适合大小";
            //
            // mnRight1ScreenFitSizeScale
            //
            this.mnRight1ScreenFitSizeScale.Name = "mnRight1ScreenFitSizeScale";
            this.mnRight1ScreenFitSizeScale.Size = new System.Drawing.Size(127, 30);
            this.mnRight1ScreenFitSizeScale.Text = "实际大小";
            //
            // lstbxFtpStats
            //
            this.lstbxFtpStats.FormattingEnabled = true;
            this.lstbxFtpStats.ItemHeight = 18;
            this.lstbxFtpStats.Location = new System.Drawing.Point(729, 11);
            this.lstbxFtpStats.Name = "lstbxFtpStats";
            this.lstbxFtpStats.Size = new System.Drawing.Size(246, 58);
            this.lstbxFtpStats.TabIndex = 167;
            this.lstbxFtpStats.Visible = false;
            this.lstbxFtpStats.SelectedIndexChanged += new System.EventHandler(this.lstbxFtpStats_SelectedIndexChanged);
            //
            // mnbtmnMenu1
            //
            this.mnbtmnMenu1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnbtmnMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btSavePathSetup,
            this.btSavePictureFromat,
            this.btDrawToolSetUp,
            this.btDiaoDinSetUp,
            this.btTestReault});
            this.mnbtmnMenu1.Name = "contextMenuStrip4";
            this.mnbtmnMenu1.Size = new System.Drawing.Size(225, 154);
            this.mnbtmnMenu1.Opening += new System.ComponentModel.CancelEventHandler(this.mnbtmnMenu1_Opening);
            //
            // btSavePathSetup
            //
            this.btSavePathSetup.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btSavePathSetup.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btSavePathSetup.Name = "btSavePathSetup";
            this.btSavePathSetup.Size = new System.Drawing.Size(224, 30);
            this.btSavePathSetup.Text = "保存路径设置";
            //
            // btSavePictureFromat
            //
            this.btSavePictureFromat.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btSavePictureFromat.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btSavePictureFromat.Name = "btSavePictureFromat";
            this.btSavePictureFromat.Size = new System.Drawing.Size(224, 30);
            this.btSavePictureFromat.Text = "保存图片格式设置";
            //
            // btDrawToolSetUp
            //
            this.btDrawToolSetUp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btDrawToolSetUp.Name = "btDrawToolSetUp";
            this.btDrawToolSetUp.Size = new System.Drawing.Size(224, 30);
            this.btDrawToolSetUp.Text = "工具设置";
            //
            // btDiaoDinSetUp
            //
            this.btDiaoDinSetUp.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btDiaoDinSetUp.Name = "btDiaoDinSetUp";
            this.btDiaoDinSetUp.Size = new System.Drawing.Size(224, 30);
            this.btDiaoDinSetUp.Text = "标定";
            //
            // btTestReault
            //
            this.btTestReault.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btTestReault.Name = "btTestReault";
            this.btTestReault.Size = new System.Drawing.Size(224, 30);
            this.btTestReault.Text = "测量结果";
            //
            // UI_1_bonttom_line
            //
            this.UI_1_bonttom_line.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.UI_1_bonttom_line.Location = new System.Drawing.Point(1172, 11);
            this.UI_1_bonttom_line.Name = "UI_1_bonttom_line";
            this.UI_1_bonttom_line.Size = new System.Drawing.Size(19, 13);
            this.UI_1_bonttom_line.TabIndex = 170;
            this.UI_1_bonttom_line.Visible = false;
            //
            // btSelectIPcam
            //
            this.btSelectIPcam.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSelectIPcam.BackColor = System.Drawing.Color.Gray;
            this.btSelectIPcam.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btSelectIPcam.ExclusionContainer = this;
            this.btSelectIPcam.ImageCur = ((System.Drawing.Image)(resources.GetObject("btSelectIPcam.ImageCur")));
            this.btSelectIPcam.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btSelectIPcam.ImageDefault")));
            this.btSelectIPcam.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btSelectIPcam.ImageDisable")));
            this.btSelectIPcam.ImageOver = ((System.Drawing.Image)(resources.GetObject("btSelectIPcam.ImageOver")));
            this.btSelectIPcam.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, 22);
            this.btSelectIPcam.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btSelectIPcam.ImageSelect")));
            this.btSelectIPcam.Location = new System.Drawing.Point(1116, 35);
            this.btSelectIPcam.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btSelectIPcam.Name = "btSelectIPcam";
            this.btSelectIPcam.Size = new System.Drawing.Size(MAX_PUSH_NUM, 22);
            this.btSelectIPcam.TabIndex = 116;
            this.btSelectIPcam.Text = "设置";
            this.btSelectIPcam.Visible = false;
            //
            // MultiChannelImageList
            //
            this.MultiChannelImageList.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.MultiChannelImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.MultiChannelImageList.Images.SetKeyName(0, "Ellipse.bmp");
            //
            // Exptimer1
            //
            this.Exptimer1.Interval = 10000;
            //
            // picLoading
            //
            this.picLoading.Location = new System.Drawing.Point(995, 6);
            this.picLoading.Name = "picLoading";
            this.picLoading.Size = new System.Drawing.Size(53, 18);
            this.picLoading.TabIndex = 171;
            this.picLoading.TabStop = false;
            this.picLoading.Visible = false;
            //
            // MainForm
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.ClientSize = new System.Drawing.Size(1400, 680);
            this.Controls.Add(this.picLoading);
            this.Controls.Add(this.UI_1_bonttom_line);
            this.Controls.Add(this.lbRecordTime);
            this.Controls.Add(this.lbStudentName);
            this.Controls.Add(this.lstbxFtpStats);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.OpoenPeanlSSS);
            this.Controls.Add(this.btMsg_Ask);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.btRighTop_tList);
            this.Controls.Add(this.pl4gonggu);
            this.Controls.Add(this.fpltoptools);
            this.Controls.Add(this.btSelectIPcam);
            this.Controls.Add(this.btFileManageForm);
            this.Controls.Add(this.btDianPingNew);
            this.Controls.Add(this.btSetting);
            this.Controls.Add(this.btHelp);
            this.Controls.Add(this.AllVideolistCombox);
            this.Controls.Add(this.tabUpperToolbar1);
            this.Controls.Add(this.btDownloadHelp);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(7680, 3200);
            this.MinimumSize = new System.Drawing.Size(1400, 680);
            this.Name = "MainForm";
            this.ShowSkinBox = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TabBarButtonText = "1|2|3";
            this.TabBarLocation = new System.Drawing.Point(15, CR_INVALID_DATA);
            this.TabBarSelectedIndex = 0;
            this.Text = "";
            this.MaximumSizeChanged += new System.EventHandler(this.MainForm_MaximumSizeChanged);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.ResizeBegin += new System.EventHandler(this.MainForm_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.MainForm_ResizeEnd);
            this.EnabledChanged += new System.EventHandler(this.MainForm_EnabledChanged);
            this.LocationChanged += new System.EventHandler(this.MainForm_LocationChanged);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainForm_Paint);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            this.Controls.SetChildIndex(this.btDownloadHelp, 0);
            this.Controls.SetChildIndex(this.tabUpperToolbar1, 0);
            this.Controls.SetChildIndex(this.AllVideolistCombox, 0);
            this.Controls.SetChildIndex(this.btHelp, 0);
            this.Controls.SetChildIndex(this.btSetting, 0);
            this.Controls.SetChildIndex(this.btDianPingNew, 0);
            this.Controls.SetChildIndex(this.btFileManageForm, 0);
            this.Controls.SetChildIndex(this.btSelectIPcam, 0);
            this.Controls.SetChildIndex(this.fpltoptools, 0);
            this.Controls.SetChildIndex(this.pl4gonggu, 0);
            this.Controls.SetChildIndex(this.tabBar, 0);
            this.Controls.SetChildIndex(this.spEx1, 0);
            this.Controls.SetChildIndex(this.SkinFormLangSetting, 0);
            this.Controls.SetChildIndex(this.pnTop, 0);
            this.Controls.SetChildIndex(this.btRighTop_tList, 0);
            this.Controls.SetChildIndex(this.button4, 0);
            this.Controls.SetChildIndex(this.btMsg_Ask, 0);
            this.Controls.SetChildIndex(this.OpoenPeanlSSS, 0);
            this.Controls.SetChildIndex(this.button1, 0);
            this.Controls.SetChildIndex(this.lstbxFtpStats, 0);
            this.Controls.SetChildIndex(this.lbStudentName, 0);
            this.Controls.SetChildIndex(this.lbRecordTime, 0);
            this.Controls.SetChildIndex(this.UI_1_bonttom_line, 0);
            this.Controls.SetChildIndex(this.picLoading, 0);
            this.spEx1.Panel1.ResumeLayout(false);
            this.spEx1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spEx1)).EndInit();
            this.spEx1.ResumeLayout(false);
            this.spEx3.Panel1.ResumeLayout(false);
            this.spEx3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spEx3)).EndInit();
            this.spEx3.ResumeLayout(false);
            this.spEx2.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spEx2)).EndInit();
            this.spEx2.ResumeLayout(false);
            this.pnTop.ResumeLayout(false);
            this.pnTop.PerformLayout();
            this.pnMainFlag.ResumeLayout(false);
            this.pnMainFlag.PerformLayout();
            this.mnListViewRight.ResumeLayout(false);
            this.tabUpperToolbar.ResumeLayout(false);
            this.tabPage20.ResumeLayout(false);
            this.tabPage22.ResumeLayout(false);
            this.tabTool.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.drawtoolPl.ResumeLayout(false);
            this.fudongLp.ResumeLayout(false);
            this.plPage16.ResumeLayout(false);
            this.plPage16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PhoneAppQDcode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PicQdCode)).EndInit();
            this.videoPageAdj.ResumeLayout(false);
            this.videoPageAdj.PerformLayout();
            this.fpltoptools.ResumeLayout(false);
            this.mnRightSlideshow.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.panelEx2.ResumeLayout(false);
            this.panelEx2.PerformLayout();
            this.TabPicMes.ResumeLayout(false);
            this.TabPicMes.PerformLayout();
            this.tabVideoPage.Panel1.ResumeLayout(false);
            this.tabVideoPage.Panel2.ResumeLayout(false);
            this.tabVideoPage.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabVideoPage)).EndInit();
            this.tabVideoPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.H264Picbox)).EndInit();
            this.UI_1_bonttom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MultipleScreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.VideoDraw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnDoc1)).EndInit();
            this.pb_SSKDK0.ResumeLayout(false);
            this.isBlack_peanl.ResumeLayout(false);
            this.isBlack_peanl.PerformLayout();
            this.tabUpperToolbar1.ResumeLayout(false);
            this.tabPage26.ResumeLayout(false);
            this.tabPage27.ResumeLayout(false);
            this.mnGlobaSet.ResumeLayout(false);
            this.mnGlobaSet.PerformLayout();
            this.mnlinewidth.ResumeLayout(false);
            this.tabPage21.ResumeLayout(false);
            this.tabPage12.ResumeLayout(false);
            this.tabLowerToolbar.ResumeLayout(false);
            this.mnFullScreenRight.ResumeLayout(false);
            this.pl4gonggu.ResumeLayout(false);
            this.mnSelcetCalibration.ResumeLayout(false);
            this.spExleft.Panel1.ResumeLayout(false);
            this.spExleft.Panel2.ResumeLayout(false);
            this.spExleft.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spExleft)).EndInit();
            this.spExleft.ResumeLayout(false);
            this.plPage13.ResumeLayout(false);
            this.plPage17.ResumeLayout(false);
            this.plPage11.ResumeLayout(false);
            this.mnbtRighTop_tList.ResumeLayout(false);
            this.mneraser.ResumeLayout(false);
            this.mn9split.ResumeLayout(false);
            this.mn1ScreenRight.ResumeLayout(false);
            this.mnbtmnMenu1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLoading)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
