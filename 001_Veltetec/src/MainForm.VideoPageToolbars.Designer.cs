namespace Veltetec {
    public partial class MainForm : KoPaLayoutForm, System.Windows.Forms.IMessageFilter, IMyParentForm {
        private void InitializeComponentPart3() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.btfitFilp.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btfitFilp.ImageSelect")));
            this.btfitFilp.Location = new System.Drawing.Point(290, 2);
            this.btfitFilp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btfitFilp.Name = "btfitFilp";
            this.btfitFilp.Size = new System.Drawing.Size(26, 26);
            this.btfitFilp.TabIndex = 115;
            this.btFitMirrow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btFitMirrow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btFitMirrow.ExclusionContainer = this.fpltoptools;
            this.btFitMirrow.ImageCur = ((System.Drawing.Image)(resources.GetObject("btFitMirrow.ImageCur")));
            this.btFitMirrow.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btFitMirrow.ImageDefault")));
            this.btFitMirrow.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btFitMirrow.ImageDisable")));
            this.btFitMirrow.ImageOver = ((System.Drawing.Image)(resources.GetObject("btFitMirrow.ImageOver")));
            this.btFitMirrow.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btFitMirrow.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btFitMirrow.ImageSelect")));
            this.btFitMirrow.Location = new System.Drawing.Point(322, 2);
            this.btFitMirrow.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btFitMirrow.Name = "btFitMirrow";
            this.btFitMirrow.Size = new System.Drawing.Size(26, 26);
            this.btFitMirrow.TabIndex = 115;
            this.btSnapshot.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btSnapshot.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btSnapshot.ExclusionContainer = this.fpltoptools;
            this.btSnapshot.ImageCur = ((System.Drawing.Image)(resources.GetObject("btSnapshot.ImageCur")));
            this.btSnapshot.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btSnapshot.ImageDefault")));
            this.btSnapshot.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btSnapshot.ImageDisable")));
            this.btSnapshot.ImageOver = ((System.Drawing.Image)(resources.GetObject("btSnapshot.ImageOver")));
            this.btSnapshot.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btSnapshot.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btSnapshot.ImageSelect")));
            this.btSnapshot.Location = new System.Drawing.Point(354, 2);
            this.btSnapshot.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btSnapshot.Name = "btSnapshot";
            this.btSnapshot.Size = new System.Drawing.Size(26, 26);
            this.btSnapshot.TabIndex = 115;
            this.btSnapshot.Text = "tooltip";
            this.btSnapshot.Enabled = false;

            this.btContinueSnap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btContinueSnap.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btContinueSnap.ExclusionContainer = this.fpltoptools;
            this.btContinueSnap.ImageCur = ((System.Drawing.Image)(resources.GetObject("btSnapshot.ImageCur")));
            this.btContinueSnap.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btSnapshot.ImageDefault")));
            this.btContinueSnap.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btSnapshot.ImageDisable")));
            this.btContinueSnap.ImageOver = ((System.Drawing.Image)(resources.GetObject("btSnapshot.ImageOver")));
            this.btContinueSnap.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btContinueSnap.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btSnapshot.ImageSelect")));
            this.btContinueSnap.Location = new System.Drawing.Point(386, 2);
            this.btContinueSnap.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btContinueSnap.Name = "btContinueSnap";
            this.btContinueSnap.Size = new System.Drawing.Size(26, 26);
            this.btContinueSnap.TabIndex = 115;
            this.btContinueSnap.Text = "tooltip";
            this.btContinueSnap.Enabled = false;

            this.btPrintScreen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btPrintScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btPrintScreen.ExclusionContainer = this.fpltoptools;
            this.btPrintScreen.ImageCur = ((System.Drawing.Image)(resources.GetObject("btPrintScreen.ImageCur")));
            this.btPrintScreen.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btPrintScreen.ImageDefault")));
            this.btPrintScreen.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btPrintScreen.ImageDisable")));
            this.btPrintScreen.ImageOver = ((System.Drawing.Image)(resources.GetObject("btPrintScreen.ImageOver")));
            this.btPrintScreen.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btPrintScreen.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btPrintScreen.ImageSelect")));
            this.btPrintScreen.Location = new System.Drawing.Point(418, 2);
            this.btPrintScreen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btPrintScreen.Name = "btPrintScreen";
            this.btPrintScreen.Size = new System.Drawing.Size(26, 26);
            this.btPrintScreen.TabIndex = 115;
            this.btPrintScreen.Text = "tooltip";
            this.btPrintScreen.Enabled = false;

            this.btRecord.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int) (((byte) (192)))));
            this.btRecord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btRecord.ExclusionContainer = this.fpltoptools;
            this.btRecord.ImageCur = ((System.Drawing.Image) (resources.GetObject("btRecord.ImageCur")));
            this.btRecord.ImageDefault = ((System.Drawing.Image) (resources.GetObject("btRecord.ImageDefault")));
            this.btRecord.ImageDisable = ((System.Drawing.Image) (resources.GetObject("btRecord.ImageDisable")));
            this.btRecord.ImageOver = ((System.Drawing.Image) (resources.GetObject("btRecord.ImageOver")));
            this.btRecord.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btRecord.ImageSelect = ((System.Drawing.Image) (resources.GetObject("btRecord.ImageSelect")));
            this.btRecord.Location = new System.Drawing.Point(450, 2);
            this.btRecord.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btRecord.Name = "btRecord";
            this.btRecord.Size = new System.Drawing.Size(26, 26);
            this.btRecord.TabIndex = 115;
            this.btRecord.Text = "tooltip";
            this.btRecord.Enabled = false;

            this.btRecordScreen.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (192)))), ((int) (((byte) (192)))));
            this.btRecordScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btRecordScreen.ExclusionContainer = this.fpltoptools;
            this.btRecordScreen.ImageCur = ((System.Drawing.Image) (resources.GetObject("btRecordScreen.ImageCur")));
            this.btRecordScreen.ImageDefault = ((System.Drawing.Image) (resources.GetObject("btRecordScreen.ImageDefault")));
            this.btRecordScreen.ImageDisable = ((System.Drawing.Image) (resources.GetObject("btRecordScreen.ImageDisable")));
            this.btRecordScreen.ImageOver = ((System.Drawing.Image) (resources.GetObject("btRecordScreen.ImageOver")));
            this.btRecordScreen.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btRecordScreen.ImageSelect = ((System.Drawing.Image) (resources.GetObject("btRecordScreen.ImageSelect")));
            this.btRecordScreen.Location = new System.Drawing.Point(482, 2);
            this.btRecordScreen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btRecordScreen.Name = "btRecordScreen";
            this.btRecordScreen.Size = new System.Drawing.Size(26, 26);
            this.btRecordScreen.TabIndex = 115;
            this.btRecordScreen.Text = "tooltip";
            this.btRecordScreen.Enabled = false;

            this.btautoqiaozhinsheng.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btautoqiaozhinsheng.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btautoqiaozhinsheng.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btautoqiaozhinsheng.ExclusionContainer = this.fpltoptools;
            this.btautoqiaozhinsheng.ImageCur = ((System.Drawing.Image)(resources.GetObject("btautoqiaozhinsheng.ImageCur")));
            this.btautoqiaozhinsheng.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btautoqiaozhinsheng.ImageDefault")));
            this.btautoqiaozhinsheng.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btautoqiaozhinsheng.ImageDisable")));
            this.btautoqiaozhinsheng.ImageOver = ((System.Drawing.Image)(resources.GetObject("btautoqiaozhinsheng.ImageOver")));
            this.btautoqiaozhinsheng.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btautoqiaozhinsheng.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btautoqiaozhinsheng.ImageSelect")));
            this.btautoqiaozhinsheng.Location = new System.Drawing.Point(546, 2); ;
            this.btautoqiaozhinsheng.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btautoqiaozhinsheng.Name = "btautoqiaozhinsheng";
            this.btautoqiaozhinsheng.Size = new System.Drawing.Size(26, 26);
            this.btautoqiaozhinsheng.TabIndex = 120;
            this.btautoqiaozhinsheng.Text = "高内涵";

            this.btpinjin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btpinjin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btpinjin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btpinjin.ExclusionContainer = this.fpltoptools;
            this.btpinjin.ImageCur = ((System.Drawing.Image)(resources.GetObject("btpinjin.ImageCur")));
            this.btpinjin.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btpinjin.ImageDefault")));
            this.btpinjin.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btpinjin.ImageDisable")));
            this.btpinjin.ImageOver = ((System.Drawing.Image)(resources.GetObject("btpinjin.ImageOver")));
            this.btpinjin.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btpinjin.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btpinjin.ImageSelect")));
            this.btpinjin.Location = new System.Drawing.Point(578, 2);
            this.btpinjin.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btpinjin.Name = "btpinjin";
            this.btpinjin.Size = new System.Drawing.Size(26, 26);
            this.btpinjin.TabIndex = 120;
            this.btpinjin.Text = "手动拼接";
            this.btpinjin.Visible = false;


            this.btpinjinAuto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btpinjinAuto.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btpinjinAuto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btpinjinAuto.ExclusionContainer = this.fpltoptools;
            this.btpinjinAuto.ImageCur = ((System.Drawing.Image)(resources.GetObject("btpinjinAuto.ImageCur")));
            this.btpinjinAuto.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btpinjinAuto.ImageDefault")));
            this.btpinjinAuto.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btpinjinAuto.ImageDisable")));
            this.btpinjinAuto.ImageOver = ((System.Drawing.Image)(resources.GetObject("btpinjinAuto.ImageOver")));
            this.btpinjinAuto.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btpinjinAuto.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btpinjinAuto.ImageSelect")));
            this.btpinjinAuto.Location = new System.Drawing.Point(610, 2);
            this.btpinjinAuto.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btpinjinAuto.Name = "btpinjinAuto";
            this.btpinjinAuto.Size = new System.Drawing.Size(26, 26);
            this.btpinjinAuto.TabIndex = 120;
            this.btpinjinAuto.Text = "自动拼接";

            this.btAutoFocus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btAutoFocus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btAutoFocus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btAutoFocus.ExclusionContainer = this.fpltoptools;
            this.btAutoFocus.ImageCur = ((System.Drawing.Image)(resources.GetObject("btAutoFocus.ImageCur")));
            this.btAutoFocus.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btAutoFocus.ImageDefault")));
            this.btAutoFocus.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btAutoFocus.ImageDisable")));
            this.btAutoFocus.ImageOver = ((System.Drawing.Image)(resources.GetObject("btAutoFocus.ImageOver")));
            this.btAutoFocus.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btAutoFocus.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btAutoFocus.ImageSelect")));
            this.btAutoFocus.Location = new System.Drawing.Point(546, 2);
            this.btAutoFocus.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btAutoFocus.Name = "btAutoFocus";
            this.btAutoFocus.Size = new System.Drawing.Size(26, 26);
            this.btAutoFocus.TabIndex = 120;
            this.btAutoFocus.Text = "自动对焦";
            this.btAutoFocus.Visible = false;



            this.btLighting.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            this.btLighting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btLighting.ExclusionContainer = this.fpltoptools;
            this.btLighting.ImageCur = ((System.Drawing.Image)(resources.GetObject("btRecordScreen.ImageCur")));
            this.btLighting.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btRecordScreen.ImageDefault")));
            this.btLighting.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btRecordScreen.ImageDisable")));
            this.btLighting.ImageOver = ((System.Drawing.Image)(resources.GetObject("btRecordScreen.ImageOver")));
            this.btLighting.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btLighting.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btRecordScreen.ImageSelect")));
            this.btLighting.Location = new System.Drawing.Point(572, 2);
            this.btLighting.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btLighting.Name = "btLightControl";
            this.btLighting.Size = new System.Drawing.Size(26, 26);
            this.btLighting.TabIndex = 121;
            this.btLighting.Text = "灯源控制";
            this.btLighting.Visible = false;



            this.btqeiqi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btqeiqi.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btqeiqi.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btqeiqi.ExclusionContainer = this.fpltoptools;
            this.btqeiqi.ImageCur = ((System.Drawing.Image)(resources.GetObject("btqeiqi.ImageCur")));
            this.btqeiqi.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btqeiqi.ImageDefault")));
            this.btqeiqi.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btqeiqi.ImageDisable")));
            this.btqeiqi.ImageOver = ((System.Drawing.Image)(resources.GetObject("btqeiqi.ImageOver")));
            this.btqeiqi.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btqeiqi.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btqeiqi.ImageSelect")));
            this.btqeiqi.Location = new System.Drawing.Point(642, 2); ;
            this.btqeiqi.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btqeiqi.Name = "btqeiqi";
            this.btqeiqi.Size = new System.Drawing.Size(26, 26);
            this.btqeiqi.TabIndex = 120;
            this.btqeiqi.Text = "设置";

            this.btMuliChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btMuliChannel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btMuliChannel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btMuliChannel.ExclusionContainer = this.fpltoptools;
            this.btMuliChannel.ImageCur = ((System.Drawing.Image)(resources.GetObject("btMuliChannel.ImageCur")));
            this.btMuliChannel.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btMuliChannel.ImageDefault")));
            this.btMuliChannel.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btMuliChannel.ImageDisable")));
            this.btMuliChannel.ImageOver = ((System.Drawing.Image)(resources.GetObject("btMuliChannel.ImageOver")));
            this.btMuliChannel.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btMuliChannel.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btMuliChannel.ImageSelect")));
            this.btMuliChannel.Location = new System.Drawing.Point(3, 33); ;
            this.btMuliChannel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btMuliChannel.Name = "btMuliChannel";
            this.btMuliChannel.Size = new System.Drawing.Size(26, 26);
            this.btMuliChannel.TabIndex = 120;
            this.btMuliChannel.Text = "设置";
            this.btMuliChannel.Visible = !Program.IsAssembly("Kiwi pro");



            this.btColorMuliChannel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btColorMuliChannel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btColorMuliChannel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btColorMuliChannel.ExclusionContainer = this.fpltoptools;
            this.btColorMuliChannel.ImageCur = ((System.Drawing.Image)(resources.GetObject("btColorMuliChannel.ImageCur")));
            this.btColorMuliChannel.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btColorMuliChannel.ImageDefault")));
            this.btColorMuliChannel.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btColorMuliChannel.ImageDisable")));
            this.btColorMuliChannel.ImageOver = ((System.Drawing.Image)(resources.GetObject("btColorMuliChannel.ImageOver")));
            this.btColorMuliChannel.ImageRect = new System.Drawing.Rectangle(0, 0, 26, 26);
            this.btColorMuliChannel.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btColorMuliChannel.ImageSelect")));
            this.btColorMuliChannel.Location = new System.Drawing.Point(35, 33); ;
            this.btColorMuliChannel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btColorMuliChannel.Name = "btColorMuliChannel";
            this.btColorMuliChannel.Size = new System.Drawing.Size(26, 26);
            this.btColorMuliChannel.TabIndex = 120;
            this.btColorMuliChannel.Text = "设置";
            this.btColorMuliChannel.Visible = !Program.IsAssembly("Kiwi pro");
            // 
            // lbRecordTime
            // 
            this.lbRecordTime.AutoSize = true;
            this.lbRecordTime.Font = new System.Drawing.Font("宋体", 11f);
            this.lbRecordTime.ForeColor = System.Drawing.Color.Red;
            this.lbRecordTime.Location = new System.Drawing.Point(936, 35);
            this.lbRecordTime.Name = "lbRecordTime";
            this.lbRecordTime.Size = new System.Drawing.Size(98, 22);
            this.lbRecordTime.TabIndex = 169;
            this.lbRecordTime.Text = "● 00:00";
            this.lbRecordTime.Visible = false;
            // 
            // lbStudentName
            // 
            this.lbStudentName.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lbStudentName.Location = new System.Drawing.Point(387, VK_SPACE);
            this.lbStudentName.Name = "lbStudentName";
            this.lbStudentName.Size = new System.Drawing.Size(89, VK_ESCAPE);
            this.lbStudentName.TabIndex = 169;
            this.lbStudentName.Text = " ";
            this.lbStudentName.Visible = false;
            this.lbStudentName.Click += new System.EventHandler(this.lbStudentName_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(639, 2);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(MAX_PULL_ADDR_NUM, 23);
            this.button4.TabIndex = 104;
            this.button4.Text = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Visible = false;
            this.button4.VisibleChanged += new System.EventHandler(this.button4_VisibleChanged);
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // btMsg_Ask
            // 
            this.btMsg_Ask.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btMsg_Ask.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btMsg_Ask.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btMsg_Ask.ExclusionContainer = this.spEx1.Panel1;
            this.btMsg_Ask.ImageCur = ((System.Drawing.Image)(resources.GetObject("btMsg_Ask.ImageCur")));
            this.btMsg_Ask.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btMsg_Ask.ImageDefault")));
            this.btMsg_Ask.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btMsg_Ask.ImageDisable")));
            this.btMsg_Ask.ImageOver = ((System.Drawing.Image)(resources.GetObject("btMsg_Ask.ImageOver")));
            this.btMsg_Ask.ImageRect = new System.Drawing.Rectangle(0, 0, MAX_PUSH_NUM, CSIDL_COMMON_DESKTOPDIRECTORY);
            this.btMsg_Ask.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btMsg_Ask.ImageSelect")));
            this.btMsg_Ask.Location = new System.Drawing.Point(1136, VK_SPACE);
            this.btMsg_Ask.Margin = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.btMsg_Ask.Name = "btMsg_Ask";
            this.btMsg_Ask.Size = new System.Drawing.Size(MAX_PUSH_NUM, CSIDL_COMMON_DESKTOPDIRECTORY);
            this.btMsg_Ask.TabIndex = 115;
            this.btMsg_Ask.Text = "文字提问";
            // 
            // imageList1
            // 
            this.imageList1.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Ellipse.bmp");
            this.imageList1.Images.SetKeyName(1, "Exit.bmp");
            this.imageList1.Images.SetKeyName(2, "Rectangle.bmp");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // fontDialog1
            // 
            this.fontDialog1.Color = System.Drawing.SystemColors.ControlText;
            // 
            // mnRightSlideshow
            // 
            this.mnRightSlideshow.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.mnRightSlideshow.Items.AddRange(new System.Windows.Forms.ToolStripItem[]{
            this.mnRightPlay,this.mnRightPause,this.mnRightStop});
            this.mnRightSlideshow.Name = "mnRightExAdaptSize";
            this.mnRightSlideshow.ShowImageMargin = false;
            this.mnRightSlideshow.Size = new System.Drawing.Size(92, 94);
            // 
            // mnRightPlay
            // 
            this.mnRightPlay.Enabled = false;
            this.mnRightPlay.Name = "mnRightPlay";
            this.mnRightPlay.Size = new System.Drawing.Size(91, 30);
            this.mnRightPlay.Text = "播放";
            // 
            // mnRightPause
            // 
            this.mnRightPause.Name = "mnRightPause";
            this.mnRightPause.Size = new System.Drawing.Size(91, 30);
            this.mnRightPause.Text = "暂停";
            // 
            // mnRightStop
            // 
            this.mnRightStop.Name = "mnRightStop";
            this.mnRightStop.Size = new System.Drawing.Size(91, 30);
            this.mnRightStop.Text = "停止";
            // 
            // tmrZoom
            // 
            this.tmrZoom.Interval = 300;
            // 
            // printDt1
            // 
            this.printDt1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDt1_BeginPrint);
            // 
            // lbVideoToolsText
            // 
            this.lbVideoToolsText.AutoSize = true;
            this.lbVideoToolsText.Font = new System.Drawing.Font("宋体", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,((byte)(134)));
            this.lbVideoToolsText.ForeColor = System.Drawing.Color.White;
            this.lbVideoToolsText.Location = new System.Drawing.Point(21, 6);
            this.lbVideoToolsText.Name = "lbVideoToolsText";
            this.lbVideoToolsText.Size = new System.Drawing.Size(62, 18);
            this.lbVideoToolsText.TabIndex = 0;
            this.lbVideoToolsText.Text = "label1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(3, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(VK_ESCAPE, 24);
            this.pictureBox1.TabIndex = 93;
            this.pictureBox1.TabStop = false;
            // 
            // panelEx1
            // 
            this.panelEx1.BackColor = System.Drawing.Color.Black;
            this.panelEx1.BoarderStyle = System.Windows.Forms.AnchorStyles.None;
            this.panelEx1.Controls.Add(this.cbFileTypeFilter);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Index = 0;
            this.panelEx1.LabelLocation = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEx1.LableText = "";
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(296, 30);
            this.panelEx1.TabIndex = 2;
            this.panelEx1.Paint += new System.Windows.Forms.PaintEventHandler(this.panelEx1_Paint);
            // 
            // cbFileTypeFilter
            // 
            this.cbFileTypeFilter.BackColor = System.Drawing.SystemColors.MenuText;
            this.cbFileTypeFilter.BellSizeF = new System.Drawing.SizeF(0F, 0F);
            this.cbFileTypeFilter.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.cbFileTypeFilter.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbFileTypeFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFileTypeFilter.Font = new System.Drawing.Font("宋体", 9F);
            this.cbFileTypeFilter.FormattingEnabled = true;
            this.cbFileTypeFilter.ImageList = null;
            this.cbFileTypeFilter.Items.AddRange(new object[] {
            "0",
            "0",
            "0",
            "0",
            "0"});
            this.cbFileTypeFilter.Location = new System.Drawing.Point(4, 4);
            this.cbFileTypeFilter.Name = "cbFileTypeFilter";
            this.cbFileTypeFilter.Size = new System.Drawing.Size(177, 29);
            this.cbFileTypeFilter.TabIndex = 1;
            // 
            // panelEx2
            // 
            this.panelEx2.BackColor = System.Drawing.Color.Black;
            this.panelEx2.BoarderStyle = System.Windows.Forms.AnchorStyles.None;
            this.panelEx2.Controls.Add(this.TabPicMes);
            this.panelEx2.Controls.Add(this.btTabPicMes_2);
            this.panelEx2.Controls.Add(this.btTabPicMes_1);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Index = 0;
            this.panelEx2.LabelLocation = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panelEx2.LableText = "";
            this.panelEx2.Location = new System.Drawing.Point(0, 30);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(296, 551);
            this.panelEx2.TabIndex = 3;
            this.panelEx2.DragEnter += new System.Windows.Forms.DragEventHandler(this.panelEx2_DragEnter);
            this.panelEx2.Resize += new System.EventHandler(this.panelEx2_Resize);
            // 
            // TabPicMes
            // 
            this.TabPicMes.BackColor = System.Drawing.Color.Silver;
            this.TabPicMes.Controls.Add(this.lvDoc);
            this.TabPicMes.Controls.Add(this.tbResult);
            this.TabPicMes.Location = new System.Drawing.Point(26, 93);
            this.TabPicMes.Name = "TabPicMes";
            this.TabPicMes.Size = new System.Drawing.Size(189, 379);
            this.TabPicMes.TabIndex = 164;
            this.lvDoc.AllowDrop = true;
            this.lvDoc.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvDoc.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]{
            this.Header1,this.Header2,this.Header3,this.Header4,this.Header5});
            this.lvDoc.ContextMenuStrip = this.mnListViewRight;
            this.lvDoc.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.lvDoc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvDoc.Filter = ".folder.stc.jpg.bmp.png.tiff.gif.avi.mkv.mp4.wmv.asf.doc.docx.xlsrtf";
            this.lvDoc.HideSelection = false;
            this.lvDoc.LabelEdit = true;
            this.lvDoc.Location = new System.Drawing.Point(0, 0);
            this.lvDoc.Name = "lvDoc";
            this.lvDoc.Size = new System.Drawing.Size(189, 379);
            this.lvDoc.TabIndex = 1;
            this.lvDoc.UseCompatibleStateImageBehavior = false;
            this.lvDoc.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lvDoc_ItemDrag);
            this.lvDoc.EnabledChanged += new System.EventHandler(this.lvDoc_EnabledChanged);
            this.lvDoc.DragEnter += new System.Windows.Forms.DragEventHandler(this.lvDoc_DragEnter);
            this.lvDoc.DragOver += new System.Windows.Forms.DragEventHandler(this.lvDoc_DragOver);
            // 
            // Header1
            // 
            this.Header1.Width = 200;
            // 
            // Header2
            // 
            this.Header2.Width = MAX_PULL_ADDR_NUM;
            // 
            // Header3
            // 
            this.Header3.Width = 150;
            // 
            // Header4
            // 
            this.Header4.Width = MAX_PULL_ADDR_NUM;
            // 
            // Header5
            // 
            this.Header5.Width = MAX_PULL_ADDR_NUM;

            this.tbResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbResult.ForeColor = System.Drawing.SystemColors.Window;
            this.tbResult.Location = new System.Drawing.Point(0, 0);
            this.tbResult.Multiline = true;
            this.tbResult.Name = "tbResult";
            this.tbResult.ReadOnly = true;
            this.tbResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbResult.Size = new System.Drawing.Size(189, 379);
            this.tbResult.TabIndex = VERTRES;
            this.tbResult.Visible = false;
            this.tbResult.TextChanged += new System.EventHandler(this.tbResult_TextChanged);
            // 
            // btTabPicMes_2
            // 
            this.btTabPicMes_2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btTabPicMes_2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btTabPicMes_2.Exclusion = true;
            this.btTabPicMes_2.ExclusionContainer = this.panelEx2;
            this.btTabPicMes_2.ImageCur = ((System.Drawing.Image)(resources.GetObject("btTabPicMes_2.ImageCur")));
            this.btTabPicMes_2.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btTabPicMes_2.ImageDefault")));
            this.btTabPicMes_2.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btTabPicMes_2.ImageDisable")));
            this.btTabPicMes_2.ImageOver = ((System.Drawing.Image)(resources.GetObject("btTabPicMes_2.ImageOver")));
            this.btTabPicMes_2.ImageRect = new System.Drawing.Rectangle(0, 0, 65, 30);
            this.btTabPicMes_2.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btTabPicMes_2.ImageSelect")));
            this.btTabPicMes_2.Location = new System.Drawing.Point(75, 731);
            this.btTabPicMes_2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btTabPicMes_2.Name = "btTabPicMes_2";
            this.btTabPicMes_2.SelfLocking = true;
            this.btTabPicMes_2.Size = new System.Drawing.Size(65, 30);
            this.btTabPicMes_2.TabIndex = 163;
            // 
            // btTabPicMes_1
            // 
            this.btTabPicMes_1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btTabPicMes_1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btTabPicMes_1.Exclusion = true;
            this.btTabPicMes_1.ExclusionContainer = this.panelEx2;
            this.btTabPicMes_1.ImageCur = ((System.Drawing.Image)(resources.GetObject("btTabPicMes_1.ImageCur")));
            this.btTabPicMes_1.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btTabPicMes_1.ImageDefault")));
            this.btTabPicMes_1.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btTabPicMes_1.ImageDisable")));
            this.btTabPicMes_1.ImageOver = ((System.Drawing.Image)(resources.GetObject("btTabPicMes_1.ImageOver")));
            this.btTabPicMes_1.ImageRect = new System.Drawing.Rectangle(0, 0, 65, 30);
            this.btTabPicMes_1.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btTabPicMes_1.ImageSelect")));
            this.btTabPicMes_1.Location = new System.Drawing.Point(4, 731);
            this.btTabPicMes_1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btTabPicMes_1.Name = "btTabPicMes_1";
            this.btTabPicMes_1.SelfLocking = true;
            this.btTabPicMes_1.Size = new System.Drawing.Size(65, 30);
            this.btTabPicMes_1.TabIndex = 163;
            // 
            // tabVideoPage
            // 
            this.tabVideoPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabVideoPage.IsSplitterFixed = true;
            this.tabVideoPage.Location = new System.Drawing.Point(0, 0);
            this.tabVideoPage.Name = "tabVideoPage";
            this.tabVideoPage.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // tabVideoPage.Panel1
            // 
            this.tabVideoPage.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.tabVideoPage.Panel1.Controls.Add(this.btTeacherCamera);
            this.tabVideoPage.Panel1.Controls.Add(this.tabVideoScreen);
            this.tabVideoPage.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tabVideoPage_Panel1_Paint);
            this.tabVideoPage.Panel1MinSize = 1;
            // 
            // tabVideoPage.Panel2
            // 
            this.tabVideoPage.Panel2.BackColor = System.Drawing.Color.Gray;
            this.tabVideoPage.Panel2.Controls.Add(this.progressBar1);
            this.tabVideoPage.Panel2.Controls.Add(this.Corror2);
            this.tabVideoPage.Panel2.Controls.Add(this.Corror1);
            this.tabVideoPage.Panel2.Controls.Add(this.H264Picbox);
            this.tabVideoPage.Panel2.Controls.Add(this.lbToAvi);
            this.tabVideoPage.Panel2.Controls.Add(this.UI_1_bonttom);
            this.tabVideoPage.Panel2.Controls.Add(this.UI_1_Top);
            this.tabVideoPage.Panel2.Controls.Add(this.videoSourcePlayer1);
            this.tabVideoPage.Panel2.Controls.Add(this.MultipleScreen);
            this.tabVideoPage.Panel2.Controls.Add(this.VideoDraw);
            this.tabVideoPage.Panel2.Controls.Add(this.pnDoc9);
            this.tabVideoPage.Panel2.Controls.Add(this.pnDoc8);
            this.tabVideoPage.Panel2.Controls.Add(this.pnDoc7);
            this.tabVideoPage.Panel2.Controls.Add(this.pnDoc4);
            this.tabVideoPage.Panel2.Controls.Add(this.pnDoc6);
            this.tabVideoPage.Panel2.Controls.Add(this.pnDoc3);
            this.tabVideoPage.Panel2.Controls.Add(this.pnDoc5);
            this.tabVideoPage.Panel2.Controls.Add(this.pnDoc2);
            this.tabVideoPage.Panel2.Controls.Add(this.pnDoc1);
            this.tabVideoPage.Panel2.Controls.Add(this.pb_SSKDK0);
            this.tabVideoPage.Panel2.Controls.Add(this.lbZoom_Display);
            this.tabVideoPage.Panel2.Controls.Add(this.tabMacpic);
            this.tabVideoPage.Panel2.Controls.Add(this.isBlack_peanl);
            this.tabVideoPage.Panel2.Controls.Add(this.button5);
            this.tabVideoPage.Panel2.Controls.Add(this.btlayoutForm);
            this.tabVideoPage.Panel2.Controls.Add(this.textBox1);
            this.tabVideoPage.Panel2.Controls.Add(this.textBox2);
            this.tabVideoPage.Panel2.Controls.Add(this.button3);
            this.tabVideoPage.Panel2.Controls.Add(this.cbVideoDevice);
            this.tabVideoPage.Panel2.Controls.Add(this.TopMsgText);
            this.tabVideoPage.Panel2.Controls.Add(this.audiopanel);
            this.tabVideoPage.Panel2.Controls.Add(this.combox_auido_input_devices_);
            this.tabVideoPage.Panel2.Controls.Add(this.listStudentURL);
            this.tabVideoPage.Panel2.Controls.Add(this.ckSetupMode);
            this.tabVideoPage.Panel2.Controls.Add(this.listStudentName);
            this.tabVideoPage.Panel2.Controls.Add(this.txtInsertText);
            this.tabVideoPage.Panel2.Controls.Add(this.btShow);
            this.tabVideoPage.Size = new System.Drawing.Size(826, 581);
            this.tabVideoPage.SplitterDistance = CSIDL_COMMON_DESKTOPDIRECTORY;
            this.tabVideoPage.SplitterWidth = 1;
            this.tabVideoPage.TabIndex = 103;
            // 
            // btTeacherCamera
            // 
            this.btTeacherCamera.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btTeacherCamera.BackColor = System.Drawing.Color.Gray;
            this.btTeacherCamera.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btTeacherCamera.Exclusion = true;
            this.btTeacherCamera.ExclusionContainer = this.tabVideoPage.Panel1;
            this.btTeacherCamera.ImageCur = ((System.Drawing.Image)(resources.GetObject("btTeacherCamera.ImageCur")));
            this.btTeacherCamera.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btTeacherCamera.ImageDefault")));
            this.btTeacherCamera.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btTeacherCamera.ImageDisable")));
            this.btTeacherCamera.ImageOver = ((System.Drawing.Image)(resources.GetObject("btTeacherCamera.ImageOver")));
            this.btTeacherCamera.ImageRect = new System.Drawing.Rectangle(0, 0, LOGPIXELSX, 21);
            this.btTeacherCamera.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btTeacherCamera.ImageSelect")));
            this.btTeacherCamera.Location = new System.Drawing.Point(0, 2);
            this.btTeacherCamera.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btTeacherCamera.Name = "btTeacherCamera";
            this.btTeacherCamera.SelfLocking = true;
            this.btTeacherCamera.Size = new System.Drawing.Size(LOGPIXELSX, 21);
            this.btTeacherCamera.TabIndex = 116;
            this.btTeacherCamera.Text = "推送";
            this.btTeacherCamera.Visible = false;

            //
            // tabVideoScreen
            //
            this.tabVideoScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tabVideoScreen.Font = new System.Drawing.Font("宋体", 9F);
            this.tabVideoScreen.Location = new System.Drawing.Point(LOGPIXELSX, -24);
            this.tabVideoScreen.Name = "tabVideoScreen";
            this.tabVideoScreen.Size = new System.Drawing.Size(250, 30);
            this.tabVideoScreen.TabCount = 3;
            this.tabVideoScreen.TabIndex = 91;
            this.tabVideoScreen.Text = "P1|P2|P3";
            this.tabVideoScreen.Visible = false;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(435, 308);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(375, VK_ESCAPE);
            this.progressBar1.TabIndex = 174;
            this.progressBar1.Visible = false;
            // 
            // Corror2
            // 
            this.Corror2.Location = new System.Drawing.Point(539, 212);
            this.Corror2.Name = "Corror2";
            this.Corror2.Size = new System.Drawing.Size(107, VERTRES);
            this.Corror2.TabIndex = 172;
            this.Corror2.Visible = false;
            // 
            // Corror1
            // 
            this.Corror1.Location = new System.Drawing.Point(538, 239);
            this.Corror1.Name = "Corror1";
            this.Corror1.Size = new System.Drawing.Size(107, VERTRES);
            this.Corror1.TabIndex = 173;
            this.Corror1.Visible = false;
            // 
            // H264Picbox
            // 
            this.H264Picbox.Location = new System.Drawing.Point(494, 505);
            this.H264Picbox.Name = "H264Picbox";
            this.H264Picbox.Size = new System.Drawing.Size(53, CR_NO_SUCH_VALUE);
            this.H264Picbox.TabIndex = 171;
            this.H264Picbox.TabStop = false;
            this.H264Picbox.Visible = false;
            // 
            // lbToAvi
            // 
            this.lbToAvi.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbToAvi.AutoSize = true;
            this.lbToAvi.BackColor = System.Drawing.Color.Transparent;
            this.lbToAvi.Location = new System.Drawing.Point(615, 769);
            this.lbToAvi.Name = "lbToAvi";
            this.lbToAvi.Size = new System.Drawing.Size(35, 18);
            this.lbToAvi.TabIndex = 169;
            this.lbToAvi.Text = "avi";
            this.lbToAvi.Visible = false;
            // 
            // UI_1_bonttom
            // 
            this.UI_1_bonttom.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.UI_1_bonttom.Controls.Add(this.trackZoom);
            this.UI_1_bonttom.Controls.Add(this.btnActualSize);
            this.UI_1_bonttom.Controls.Add(this.btnAdaptSize);
            this.UI_1_bonttom.Controls.Add(this.btnOneScreen);
            this.UI_1_bonttom.Controls.Add(this.btnTwoScreen);
            this.UI_1_bonttom.Controls.Add(this.btnFourScreen);
            this.UI_1_bonttom.Location = new System.Drawing.Point(107, 574);
            this.UI_1_bonttom.Name = "UI_1_bonttom";
            this.UI_1_bonttom.Size = new System.Drawing.Size(750, 53);
            this.UI_1_bonttom.TabIndex = 168;
            this.UI_1_bonttom.Visible = false;
            // 
            // trackZoom
            // 
            this.trackZoom.BackColor = System.Drawing.Color.Black;
            this.trackZoom.DislayMODE = 1;
            this.trackZoom.ExpTimeStr = "";
            this.trackZoom.Exptype = 82;
            this.trackZoom.ForeColor = System.Drawing.Color.White;
            this.trackZoom.Location = new System.Drawing.Point(3, 11);
            this.trackZoom.Margin = new System.Windows.Forms.Padding(3, 11, 3, 3);
            this.trackZoom.MinimumSize = new System.Drawing.Size(MAX_PULL_ADDR_NUM, 20);
            this.trackZoom.Name = "trackZoom";
            this.trackZoom.Percent = 0F;
            this.trackZoom.ShowIs_numBox_DislayTableValue = false;
            this.trackZoom.ShowIs_numBox_OnlyRead = false;
            this.trackZoom.ShowToolTip = false;
            this.trackZoom.Size = new System.Drawing.Size(237, VK_SPACE);
            this.trackZoom.TabIndex = 172;
            this.trackZoom.ValueText = "0";
            this.trackZoom.ValueTextDic = null;
            // 
            // btnActualSize
            // 
            this.btnActualSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnActualSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btnActualSize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnActualSize.ExclusionContainer = this.UI_1_bonttom;
            this.btnActualSize.ImageCur = ((System.Drawing.Image)(resources.GetObject("btnActualSize.ImageCur")));
            this.btnActualSize.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnActualSize.ImageDefault")));
            this.btnActualSize.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btnActualSize.ImageDisable")));
            this.btnActualSize.ImageOver = ((System.Drawing.Image)(resources.GetObject("btnActualSize.ImageOver")));
            this.btnActualSize.ImageRect = new System.Drawing.Rectangle(0, 0, 50, 50);
            this.btnActualSize.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btnActualSize.ImageSelect")));
            this.btnActualSize.Location = new System.Drawing.Point(246, 2);
            this.btnActualSize.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btnActualSize.Name = "btnActualSize";
            this.btnActualSize.Size = new System.Drawing.Size(50, 50);
            this.btnActualSize.TabIndex = 120;
            this.btnActualSize.Text = "设置";
            // 
            // btnAdaptSize
            // 
            this.btnAdaptSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdaptSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btnAdaptSize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnAdaptSize.ExclusionContainer = this.UI_1_bonttom;
            this.btnAdaptSize.ImageCur = ((System.Drawing.Image)(resources.GetObject("btnAdaptSize.ImageCur")));
            this.btnAdaptSize.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnAdaptSize.ImageDefault")));
            this.btnAdaptSize.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btnAdaptSize.ImageDisable")));
            this.btnAdaptSize.ImageOver = ((System.Drawing.Image)(resources.GetObject("btnAdaptSize.ImageOver")));
            this.btnAdaptSize.ImageRect = new System.Drawing.Rectangle(0, 0, 50, 50);
            this.btnAdaptSize.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btnAdaptSize.ImageSelect")));
            this.btnAdaptSize.Location = new System.Drawing.Point(302, 2);
            this.btnAdaptSize.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btnAdaptSize.Name = "btnAdaptSize";
            this.btnAdaptSize.Size = new System.Drawing.Size(50, 50);
            this.btnAdaptSize.TabIndex = 121;
            this.btnAdaptSize.Text = "设置";
            // 
            // btnOneScreen
            // 
            this.btnOneScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOneScreen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btnOneScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnOneScreen.ExclusionContainer = this.UI_1_bonttom;
            this.btnOneScreen.ImageCur = ((System.Drawing.Image)(resources.GetObject("btnOneScreen.ImageCur")));
            this.btnOneScreen.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnOneScreen.ImageDefault")));
            this.btnOneScreen.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btnOneScreen.ImageDisable")));
            this.btnOneScreen.ImageOver = ((System.Drawing.Image)(resources.GetObject("btnOneScreen.ImageOver")));
            this.btnOneScreen.ImageRect = new System.Drawing.Rectangle(0, 0, 50, 50);
            this.btnOneScreen.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btnOneScreen.ImageSelect")));
            this.btnOneScreen.Location = new System.Drawing.Point(358, 2);
            this.btnOneScreen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btnOneScreen.Name = "btnOneScreen";
            this.btnOneScreen.Size = new System.Drawing.Size(50, 50);
            this.btnOneScreen.TabIndex = 122;
            this.btnOneScreen.Text = "设置";
            // 
            // btnTwoScreen
            // 
            this.btnTwoScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTwoScreen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.btnTwoScreen.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnTwoScreen.ExclusionContainer = this.UI_1_bonttom;
            this.btnTwoScreen.ImageCur = ((System.Drawing.Image)(resources.GetObject("btnTwoScreen.ImageCur")));
            this.btnTwoScreen.ImageDefault = ((System.Drawing.Image)(resources.GetObject("btnTwoScreen.ImageDefault")));
            this.btnTwoScreen.ImageDisable = ((System.Drawing.Image)(resources.GetObject("btnTwoScreen.ImageDisable")));
            this.btnTwoScreen.ImageOver = ((System.Drawing.Image)(resources.GetObject("btnTwoScreen.ImageOver")));
            this.btnTwoScreen.ImageRect = new System.Drawing.Rectangle(0, 0, 50, 50);
            this.btnTwoScreen.ImageSelect = ((System.Drawing.Image)(resources.GetObject("btnTwoScreen.ImageSelect")));
            this.btnTwoScreen.Location = new System.Drawing.Point(414, 2);
            this.btnTwoScreen.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.btnTwoScreen.Name = "btnTwoScreen";
            this.btnTwoScreen.Size = new System.Drawing.Size(50, 50);
            this.btnTwoScreen.TabIndex = 123;
            this.btnTwoScreen.Text = "设置";
            // 
            // btnFourScreen
            // 
            this.btnFourScreen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFourScreen.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
        }
    }
}
