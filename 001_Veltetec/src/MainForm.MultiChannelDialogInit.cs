/*
 * Prepares the multi-channel dialog held in MultiChannelform before it is shown, using state that
 * belongs to MainForm. MultiChannelformInit copies MainForm's colours and a DPI-adjusted font onto
 * the dialog and its panels, and loads every caption through oLang. It builds the exListView1
 * columns, whose number and widths depend on MultiChannelMode (0 or 1). It also resets the shared
 * fields the dialog's handlers work on: the colour palette, the image lists, the preview mode, the
 * first-load flags and a working folder under frame.PictureSavePath. Last, it adjusts the layout
 * for camera availability and mode, and attaches the dialog's event handlers with remove-then-add,
 * so that repeated calls leave one subscription per handler.
 */
using System.Drawing;
using System.Windows.Forms;
using OpenCvSharp.Extensions;
using System.IO;
using Veltetec;
using test;

namespace Veltetec
{
    partial class MainForm
    {

        /// <summary>
        /// MultiChannelMode_ picks the variant. Mode 0 gives seven list columns and bottom-anchored
        /// controls. Mode 1 gives eight columns, a taller form and the visible lbquAN/cbquAN pair.
        /// Columns[5] and Columns[6] are read unconditionally further down, so any other mode value
        /// leaves only five columns and fails at that point.
        /// </summary>
        public void MultiChannelformInit(int MultiChannelMode_)
        {
            // Stored in the field before anything else, because the list view, the anchor block
            // and the handlers all read MultiChannelMode rather than the parameter.
            MultiChannelMode = MultiChannelMode_;
            // From here on MultiChannelform.BackColor equals this.BackColor, which is why later
            // lines can read colours from either form.
            MultiChannelform.ForeColor = this.ForeColor;
            MultiChannelform.BackColor = this.BackColor;
            // The base font is 15 points in the current frame font's face.
            Font ft = new Font(frame.CurFont.Name, 15);
            // Above 96 DPI the point size is divided by the scale factor and truncated to an int.
            // At 144 DPI, delta is 1.5 and 15 / 1.5 gives 10. At 120 DPI, delta is 1.25 and the
            // result is 12. At 96 DPI or below the size stays 15.
            if (dd_DPI >96 )
            {
                float delta = dd_DPI / 96f;
                float scaledSize = ft.Size / delta;
                int pointSize=(int)scaledSize;
                ft=new Font(frame.CurFont.Name, pointSize);
            }
            MultiChannelform.Font = ft;


            // Controls holds only direct children, so this loop does not reach nested controls.
            // The spEx3 panels and panel1 are each handled by their own loop below.
            foreach (Control ctrl in MultiChannelform.Controls)
            {
                ctrl.Font = ft;
                ctrl.BackColor = this.BackColor;
                ctrl.ForeColor = this.ForeColor;
            }
            // spEx3's own child list, which the form-level loop does not reach.
            foreach (Control ctrl in MultiChannelform.spEx3.Controls)
            {
                ctrl.Font = ft;
                ctrl.BackColor = this.BackColor;
                ctrl.ForeColor = this.ForeColor;
            }
            foreach (Control ctrl in MultiChannelform.spEx3.Panel1.Controls)
            {
                ctrl.Font = ft;
                ctrl.BackColor = this.BackColor;
                ctrl.ForeColor = this.ForeColor;
            }
            foreach (Control ctrl in MultiChannelform.spEx3.Panel2.Controls)
            {
                ctrl.Font = ft;
                ctrl.BackColor = this.BackColor;
                ctrl.ForeColor = this.ForeColor;
            }
            foreach (Control ctrl in MultiChannelform.panel1.Controls)
            {
                ctrl.Font = ft;
                ctrl.BackColor = this.BackColor;
                ctrl.ForeColor = this.ForeColor;
            }

           

            // The PreviewMode items are set separately because they are not in any of the Controls
            // collections walked above.
            MultiChannelform.PreviewMode1.Font = MultiChannelform.PreviewMode2.Font= MultiChannelform.PreviewMode3.Font = ft;
           

            MultiChannelform.pic1.BackColor = MultiChannelform.pic2.BackColor = Color.Gray;
            
               
            
            MultiChannelform.exListView1.BackColor = this.BackColor;
            MultiChannelform.lvDoc.BackColor = this.BackColor;
            MultiChannelform.lvDoc.ForeColor = this.ForeColor;

            // These colours are read from the dialog, which was already given MainForm's
            // BackColor.
            MultiChannelform.pBox1.BackColor= MultiChannelform.pBox2.BackColor = MultiChannelform.BackColor;
            MultiChannelform.nutxt_X.BackColor = MultiChannelform.nutxt_Y.BackColor = MultiChannelform.BackColor;
            MultiChannelform.nutxt_X.ArowBackColor= MultiChannelform.nutxt_Y.ArowBackColor = MultiChannelform.BackColor;

            // A fresh oListView wrapper around lvDoc is created on every call, and its image size
            // is set to 127×75 right after construction.
            MultiChannelform_olv = new oPhotoAlbum2.oListView(MultiChannelform.lvDoc);
            MultiChannelform_olv.il.ImageSize = new Size(127, 75);

            // The handlers are detached before Checked is set, so selecting a radio button in code
            // does not run the change logic. They are reattached afterwards for user clicks. If
            // YongHe_mode is not 1 to 4, none of the four is checked here.
            MultiChannelform.rd1.CheckedChanged -= MultiChannelform_rd1_CheckedChanged;
            MultiChannelform.rd2.CheckedChanged -= MultiChannelform_rd2_CheckedChanged;
            MultiChannelform.rd3.CheckedChanged -= MultiChannelform_rd3_CheckedChanged;
            MultiChannelform.rd4.CheckedChanged -= MultiChannelform_rd4_CheckedChanged;
            if (YongHe_mode == 1) MultiChannelform.rd1.Checked = true;
            else if (YongHe_mode == 2) MultiChannelform.rd2.Checked = true;
            else if (YongHe_mode == 3) MultiChannelform.rd3.Checked = true;
            else if (YongHe_mode == 4) MultiChannelform.rd4.Checked = true;
            MultiChannelform.rd1.CheckedChanged += MultiChannelform_rd1_CheckedChanged;
            MultiChannelform.rd2.CheckedChanged += MultiChannelform_rd2_CheckedChanged;
            MultiChannelform.rd3.CheckedChanged += MultiChannelform_rd3_CheckedChanged;
            MultiChannelform.rd4.CheckedChanged += MultiChannelform_rd4_CheckedChanged;


            MultiChannelform.mnListViewRight.ForeColor = MultiChannelform.ForeColor;
            MultiChannelform.mnListViewRight.BackColor = MultiChannelform.BackColor;

            MultiChannelform.label1.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_lb1");
            MultiChannelform.label3.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_lb3");
            // Two fixed leading columns, 1 and 50 pixels wide, come first in both modes.
            // Columns[0] through [3] are indexed later, so these must be added before the
            // mode-specific ones.
            MultiChannelform.exListView1.Columns.Add(new EXColumnHeader("", 1));
            MultiChannelform.exListView1.Columns.Add(new EXColumnHeader("", 50));
            int itmx = 0;
            if (MultiChannelMode == 0)
            {
                MultiChannelform.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_MultiChannelForm");
                MultiChannelform.exListView1.Columns.Add(new EXColumnHeader(oLang.oReadLangFromIni("MultiChannelForm", "Text_exListView1_row1"), 200));
                MultiChannelform.exListView1.Columns.Add(new EXColumnHeader(oLang.oReadLangFromIni("MultiChannelForm", "Text_exListView1_row2"), 200));
                // itmx is the width left over after the four existing columns (and 2 more pixels),
                // shared equally by the three columns added after the branch. With a 1000-pixel
                // list: 1000 - 1 - 50 - 200 - 200 - 2 = 547, and 547 / 3 = 182 after integer
                // division.
                itmx = MultiChannelform.exListView1.Width - MultiChannelform.exListView1.Columns[0].Width - MultiChannelform.exListView1.Columns[1].Width - MultiChannelform.exListView1.Columns[2].Width - MultiChannelform.exListView1.Columns[3].Width - 2;
                itmx /= 3;

                MultiChannelform.label2.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_lb2");
                MultiChannelform.PreviewMode1.Text= oLang.oReadLangFromIni("MultiChannelForm", "Text_PreviewMode1");
                MultiChannelform.PreviewMode2.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_PreviewMode2");
                MultiChannelform.PreviewMode3.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_PreviewMode3");
            }
            else if (MultiChannelMode == 1)
            {

                MultiChannelform.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_MuliChannel");
                MultiChannelform.exListView1.Columns.Add(new EXColumnHeader(oLang.oReadLangFromIni("MultiChannelForm", "Text_exListView1_row1"), 200));
                // MAX_PULL_ADDR_NUM serves as the pixel width of both the second and third
                // mode-specific columns.
                MultiChannelform.exListView1.Columns.Add(new EXColumnHeader(oLang.oReadLangFromIni("MultiChannelForm", "Text_exListView1_row2"), MAX_PULL_ADDR_NUM));
                MultiChannelform.exListView1.Columns.Add(new EXColumnHeader(oLang.oReadLangFromIni("MultiChannelForm", "Text_exListView1_row6"), MAX_PULL_ADDR_NUM));
                // Five columns exist in this mode, so all five are subtracted, with no extra
                // 2-pixel margin. The remainder is again divided by three.
                itmx = MultiChannelform.exListView1.Width - MultiChannelform.exListView1.Columns[0].Width - MultiChannelform.exListView1.Columns[1].Width - MultiChannelform.exListView1.Columns[2].Width - MultiChannelform.exListView1.Columns[3].Width - MultiChannelform.exListView1.Columns[4].Width;
                itmx /= 3;

                MultiChannelform.label2.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_lb2_1");
                MultiChannelform.PreviewMode1.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_PreviewMode1_1");
                MultiChannelform.PreviewMode2.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_PreviewMode2_1");
                // Mode 1 reuses the mode-0 key for PreviewMode3 and uses suffixed keys for the
                // other captions.
                MultiChannelform.PreviewMode3.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_PreviewMode3");
            }

            // The three shared columns get the leftover width itmx, so the total column width fits
            // the list width measured above.
            MultiChannelform.exListView1.Columns.Add(new EXColumnHeader(oLang.oReadLangFromIni("MultiChannelForm", "Text_exListView1_row3"), itmx));
            MultiChannelform.exListView1.Columns.Add(new EXColumnHeader(oLang.oReadLangFromIni("MultiChannelForm", "Text_exListView1_row4"), itmx));
            MultiChannelform.exListView1.Columns.Add(new EXColumnHeader(oLang.oReadLangFromIni("MultiChannelForm", "Text_exListView1_row5"), itmx));


            MultiChannelform.btCameraSnapshot.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btCameraSnapshot");
            MultiChannelform.btImageFormSet.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btImageFormSet");
            MultiChannelform.btZoomIn.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btZoomIn");            
            MultiChannelform.btZoomOut.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btZoomOut");
            MultiChannelform.btZoomAutoSize.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btZoomAutoSize");
            MultiChannelform.btRedo.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btRedo");
            MultiChannelform.btUndo.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btUndo");
            MultiChannelform.btOpenImage.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btOpenImage");
            MultiChannelform.lbquAN.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_lbquAN");
            // The combo box starts with one localized entry, selected at once so it never shows an
            // empty selection.
            MultiChannelform.cbquAN.Items.Add(oLang.oReadLangFromIni("MultiChannelForm", "Text_lcbquAN0"));
            MultiChannelform.cbquAN.SelectedIndex = 0;

            MultiChannelform.btOK.Text= oLang.oReadLangFromIni("MultiChannelForm", "Text_btOK");
            MultiChannelform.btCancel.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btCancel");
            MultiChannelform.btApply.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btApply");
            MultiChannelform.ckCore.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_ckCore");
            MultiChannelform.btUp.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btUp");
            MultiChannelform.btdown.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btdown");
            MultiChannelform.btleft.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btleft");
            MultiChannelform.btright.Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_btright");


            // Title-bar settings go on the dialog before MultiChannelformUIImage is called.
            MultiChannelform.IsMaxMinBoxMode = 1;
            MultiChannelform.TitleBarHeight = 51;
            MultiChannelformUIImage();


            MultiChannelform.exListView1.ForeColor = Color.White;
            // Columns 3 to 6 exist in both modes. Column 7 exists only in mode 1, hence the Count
            // check.
            MultiChannelform.exListView1.Columns[3].TextAlign = HorizontalAlignment.Center;
            MultiChannelform.exListView1.Columns[4].TextAlign = HorizontalAlignment.Center;
            MultiChannelform.exListView1.Columns[5].TextAlign = HorizontalAlignment.Center;
            MultiChannelform.exListView1.Columns[6].TextAlign = HorizontalAlignment.Center;

            if (MultiChannelform.exListView1.Columns.Count > 7)
                MultiChannelform.exListView1.Columns[7].TextAlign = HorizontalAlignment.Center;

            // A small-image list with 30-pixel-high images sets the row height of a details-view
            // ListView. The 1-pixel width keeps the image column almost invisible.
            ImageList il = new ImageList();
            il.ImageSize = new Size(1, 30);


            MultiChannelform.exListView1.SmallImageList = il;
            MultiChannelform.exListView1.MultiSelect = false;
            MultiChannelform.exListView1.MultiChannelMode = MultiChannelMode;
            // After InitialPicture, each inner pictureBox1 is placed at the origin and sized to
            // fill its container.
            MultiChannelform.pBox1.InitialPicture();
            MultiChannelform.pBox1.pictureBox1.Location = new System.Drawing.Point(0, 0);
            MultiChannelform.pBox1.pictureBox1.Size = MultiChannelform.pBox1.Size;

            MultiChannelform.pBox2.InitialPicture();
            MultiChannelform.pBox2.pictureBox1.Location = new System.Drawing.Point(0, 0);
            MultiChannelform.pBox2.pictureBox1.Size = MultiChannelform.pBox2.Size;
            MultiChannelform.lvDoc.ContextMenuStrip = MultiChannelform.mnListViewRight;
            // Both first-load flags and the preview mode are reset on every call, so a reopened
            // dialog starts like a new one.
            IsFirstLoadImagPic2 = IsFirstLoadImagPic1 = true;
            MultiChannel_PreviewMode = 1;

            MultiChannelform.Is_DrawTitleText = true;


            // The dialog counts as having no camera when nothing is selected and mTeacherIPCam is
            // empty, or when the video player in the selected window is hidden. Because ||
            // short-circuits, the player list is indexed only when a camera exists.
            if ((selectedCam == null && mTeacherIPCam.Count == 0) || wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible == false)
            {
                //未选中相机时隐藏快照按钮
                MultiChannelform.btCameraSnapshot.Enabled = false;
                // VERTRES serves as the horizontal gap between buttons.
                int buttonGap = VERTRES;
                MultiChannelform.btCameraSnapshot.Visible = false;
                // The remaining buttons move left to fill the hidden button's slot. Each one's X
                // is the previous button's X plus its width plus the gap, and each keeps its own
                // Y. If the snapshot button sat at X 10 and btImageFormSet is 80 wide with a gap
                // of 6, btZoomIn lands at 96.
                MultiChannelform.btImageFormSet.Location = MultiChannelform.btCameraSnapshot.Location;
                MultiChannelform.btZoomIn.Location = new Point(MultiChannelform.btImageFormSet.Location.X + MultiChannelform.btImageFormSet.Width + buttonGap, MultiChannelform.btZoomIn.Location.Y);
                MultiChannelform.btZoomOut.Location = new Point(MultiChannelform.btZoomIn.Location.X + MultiChannelform.btZoomIn.Width + buttonGap, MultiChannelform.btZoomOut.Location.Y);
                MultiChannelform.btZoomAutoSize.Location = new Point(MultiChannelform.btZoomOut.Location.X + MultiChannelform.btZoomOut.Width + buttonGap, MultiChannelform.btZoomAutoSize.Location.Y);
                MultiChannelform.btRedo.Location = new Point(MultiChannelform.btZoomAutoSize.Location.X + MultiChannelform.btZoomAutoSize.Width + buttonGap, MultiChannelform.btRedo.Location.Y);
                MultiChannelform.btUndo.Location = new Point(MultiChannelform.btRedo.Location.X + MultiChannelform.btRedo.Width + buttonGap, MultiChannelform.btUndo.Location.Y);
            }
            // The palette is rebuilt from scratch with six full-intensity colours (red, green,
            // blue, yellow, magenta, cyan), and the index into it restarts at 0.
            DefColor.Clear();
            DefColor_index = 0;
            DefColor.Add(Color.FromArgb(255, 0, 0));
            DefColor.Add(Color.FromArgb(0, 255, 0));
            DefColor.Add(Color.FromArgb(0, 0, 255));
            DefColor.Add(Color.FromArgb(255, 255, 0));
            DefColor.Add(Color.FromArgb(255, 0, 255));
            DefColor.Add(Color.FromArgb(0, 255, 255));

            MultiChannelform.ckCore.Checked = true;
            MultiChannelform.mnOpenPreviewMode.Renderer = new WindowsApplication1.MyMenuRender();
            // These collections and the image size are cleared so no channels from an earlier
            // session remain.
            OpenMultiChanneImageList.Clear();
            MultiChanneList.Clear();
            cbquANList.Clear();
            OpenMultiChanneImageSize = new OpenCvSharp.Size(0, 0);

            // The working folder sits under PictureSavePath and is built with a Windows path
            // separator. A missing folder is created. An existing one is passed to DeleteFolder
            // instead.
            OpenMultiChanneImagePath = frame.PictureSavePath + "\\MultiChanne";
            if (!System.IO.Directory.Exists(OpenMultiChanneImagePath))
                System.IO.Directory.CreateDirectory(OpenMultiChanneImagePath);
            else
            {
                DeleteFolder(OpenMultiChanneImagePath);
            }
            SetPic1AndPic2_Location();
            // label3 is centred over panel1: X = panel1.X + panel1.Width / 2 - label3.Width / 2.
            // With panel1 at 500 and 200 wide and label3 60 wide, X is 500 + 100 - 30 = 570.
            MultiChannelform.label3.Location = new Point(MultiChannelform.panel1.Location.X + (MultiChannelform.panel1.Width / 2 - MultiChannelform.label3.Width / 2), MultiChannelform.label3.Location.Y);
            // The list's left edge is lined up with pc1WindwosForm; its Y stays as it is.
            MultiChannelform.exListView1.Location = new Point(MultiChannelform.pc1WindwosForm.Location.X, MultiChannelform.exListView1.Location.Y);



            {
                if(MultiChannelMode==0)
                {
                    // The minimum size is captured from the size at this point, so the user cannot
                    // shrink the dialog below its starting layout. The bottom anchors keep the
                    // list, combo box and buttons at a fixed distance from the bottom edge as the
                    // form grows.
                    MultiChannelform.MinimumSize = new Size(MultiChannelform.Width, MultiChannelform.Height);
                    MultiChannelform.btApply.Anchor = MultiChannelform.btCancel.Anchor = MultiChannelform.btOK.Anchor = MultiChannelform.cbquAN.Anchor = MultiChannelform.lbquAN.Anchor = MultiChannelform.exListView1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
                    MultiChannelform.label3.Anchor = MultiChannelform.panel1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
                }
                else if (MultiChannelMode == 1)
                {

                     // In mode 1 the form grows by 60 pixels before MinimumSize is captured, so
                     // the enlarged size becomes the minimum.
                     int extraHeight = 60;
                    MultiChannelform.Height = MultiChannelform.Height + extraHeight;
                    MultiChannelform.MinimumSize = new Size(MultiChannelform.Width, MultiChannelform.Height);
                    MultiChannelform.btApply.Anchor = MultiChannelform.btCancel.Anchor = MultiChannelform.btOK.Anchor = MultiChannelform.cbquAN.Anchor = MultiChannelform.lbquAN.Anchor = MultiChannelform.exListView1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left));
                    MultiChannelform.label3.Anchor = MultiChannelform.panel1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
                    // spEx3 grows by the same 60 pixels. The Top anchors set just before it are
                    // replaced right afterwards by the same Bottom anchors used in mode 0.
                    MultiChannelform.spEx3.Height = MultiChannelform.spEx3.Height + extraHeight;
                    MultiChannelform.btApply.Anchor = MultiChannelform.btCancel.Anchor = MultiChannelform.btOK.Anchor = MultiChannelform.cbquAN.Anchor = MultiChannelform.lbquAN.Anchor = MultiChannelform.exListView1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
                    MultiChannelform.label3.Anchor = MultiChannelform.panel1.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));

                    // The three buttons are moved down by the added 60 pixels so they sit in the
                    // new space at the bottom.
                    MultiChannelform.btOK.Location = new Point(MultiChannelform.btOK.Location.X, MultiChannelform.btOK.Location.Y + extraHeight);
                    MultiChannelform.btCancel.Location = new Point(MultiChannelform.btCancel.Location.X, MultiChannelform.btCancel.Location.Y + extraHeight);
                    MultiChannelform.btApply.Location = new Point(MultiChannelform.btApply.Location.X, MultiChannelform.btApply.Location.Y + extraHeight);
                    MultiChannelform.lbquAN.Visible = MultiChannelform.cbquAN.Visible = true;

                    // The quantity label goes one VERTRES gap below the list. The combo box goes 2
                    // pixels below the label, and both are aligned with pc1WindwosForm.
                    MultiChannelform.lbquAN.Location = new Point(MultiChannelform.pc1WindwosForm.Location.X, MultiChannelform.exListView1.Location.Y + MultiChannelform.exListView1.Height + VERTRES);
                    MultiChannelform.cbquAN.Location = new Point(MultiChannelform.pc1WindwosForm.Location.X, MultiChannelform.lbquAN.Location.Y + MultiChannelform.lbquAN.Height + 2);
                    // The cbquAN handlers are attached only in mode 1, where the combo box is
                    // visible.
                    MultiChannelform.cbquAN.DropDown -= MultiChannelform_cbquAN_DropDown;
                    MultiChannelform.cbquAN.DropDown += MultiChannelform_cbquAN_DropDown;
                    MultiChannelform.cbquAN.SelectedIndexChanged -= MultiChannelform_cbquAN_SelectedIndexChanged;
                    MultiChannelform.cbquAN.SelectedIndexChanged += MultiChannelform_cbquAN_SelectedIndexChanged;
                }

            }

            // addItemTest runs once every column exists and before the list's selection and editor
            // handlers below are attached.
            addItemTest();
                      


            // Each subscription below is removed before it is added. Removing a handler that is
            // not subscribed does nothing, so calling this method several times keeps exactly one
            // copy of each handler.
            MultiChannelform.exListView1.m_tb.Leave -= ultiChannelform_exListView1_m_tb_Leave;
            MultiChannelform.exListView1.m_tb.Leave += ultiChannelform_exListView1_m_tb_Leave;

            MultiChannelform.exListView1.SelectedIndexChanged -= MultiChannelform_exListView1_SelectedIndexChanged;
            MultiChannelform.exListView1.SelectedIndexChanged += MultiChannelform_exListView1_SelectedIndexChanged;

            MultiChannelform.button1.Click -= MultiChannelform_button1_Click;
            MultiChannelform.button1.Click += MultiChannelform_button1_Click;

            MultiChannelform.btOpenImage.Click -= MultiChannelform_btOpenImage_Click;
            MultiChannelform.btOpenImage.Click += MultiChannelform_btOpenImage_Click;

            MultiChannelform.btOpenImage.MouseLeave -= MultiChannelform_btOpenImage_MouseLeave;
            MultiChannelform.btOpenImage.MouseLeave += MultiChannelform_btOpenImage_MouseLeave;

            MultiChannelform.btUp.Click -= MultiChannelform_btUp_Click;
            MultiChannelform.btUp.Click += MultiChannelform_btUp_Click;

            MultiChannelform.btleft.Click -= MultiChannelform_btleft_Click;
            MultiChannelform.btleft.Click += MultiChannelform_btleft_Click;

            MultiChannelform.btright.Click -= MultiChannelform_btright_Click;
            MultiChannelform.btright.Click += MultiChannelform_btright_Click;

            MultiChannelform.btdown.Click -= MultiChannelform_btdown_Click;
            MultiChannelform.btdown.Click += MultiChannelform_btdown_Click;

            MultiChannelform.nutxt_X.ValueChanged -= MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_X.ValueChanged += MultiChannelform_nutxt_X_ValueChanged;

            MultiChannelform.nutxt_Y.ValueChanged -= MultiChannelform_nutxt_Y_ValueChanged;
            MultiChannelform.nutxt_Y.ValueChanged += MultiChannelform_nutxt_Y_ValueChanged;



            // The mouse handlers are attached to the inner pictureBox1 of each pBox, not to the
            // pBox container, because that is the control that receives the input.
            MultiChannelform.pBox1.pictureBox1.MouseDown -= MultiChannelform_pBox1_pictureBox1_MouseDown;
            MultiChannelform.pBox1.pictureBox1.MouseDown += MultiChannelform_pBox1_pictureBox1_MouseDown;

            MultiChannelform.pBox1.pictureBox1.MouseMove -= MultiChannelform_pBox1_pictureBox1_MouseMove;
            MultiChannelform.pBox1.pictureBox1.MouseMove += MultiChannelform_pBox1_pictureBox1_MouseMove;

            MultiChannelform.pBox1.pictureBox1.MouseWheel -= MultiChannelform_pBox1_pictureBox1_MouseWheel;
            MultiChannelform.pBox1.pictureBox1.MouseWheel += MultiChannelform_pBox1_pictureBox1_MouseWheel;

            MultiChannelform.pBox2.pictureBox1.MouseDown -= MultiChannelform_pBox2_pictureBox1_MouseDown;
            MultiChannelform.pBox2.pictureBox1.MouseDown += MultiChannelform_pBox2_pictureBox1_MouseDown;

            MultiChannelform.pBox2.pictureBox1.MouseMove -= MultiChannelform_pBox2_pictureBox1_MouseMove;
            MultiChannelform.pBox2.pictureBox1.MouseMove += MultiChannelform_pBox2_pictureBox1_MouseMove;

            MultiChannelform.pBox2.pictureBox1.MouseWheel -= MultiChannelform_pBox2_pictureBox1_MouseWheel;
            MultiChannelform.pBox2.pictureBox1.MouseWheel += MultiChannelform_pBox2_pictureBox1_MouseWheel;

            MultiChannelform.btZoomIn.Click -= MultiChannelform_btZoomIn_Click;
            MultiChannelform.btZoomIn.Click += MultiChannelform_btZoomIn_Click;

            MultiChannelform.btZoomOut.Click -= MultiChannelform_btZoomOut_Click;
            MultiChannelform.btZoomOut.Click += MultiChannelform_btZoomOut_Click;

            MultiChannelform.btZoomAutoSize.Click -= MultiChannelform_btZoomAutoSize_Click;
            MultiChannelform.btZoomAutoSize.Click += MultiChannelform_btZoomAutoSize_Click;

            MultiChannelform.btImageFormSet.Click -= MultiChannelform_btImageFormSet_Click;
            MultiChannelform.btImageFormSet.Click += MultiChannelform_btImageFormSet_Click;

            MultiChannelform.PreviewMode1.Click -= MultiChannelform_PreviewMode1_Click;
            MultiChannelform.PreviewMode1.Click += MultiChannelform_PreviewMode1_Click;

            MultiChannelform.PreviewMode2.Click -= MultiChannelform_PreviewMode2_Click;
            MultiChannelform.PreviewMode2.Click += MultiChannelform_PreviewMode2_Click;

            MultiChannelform.PreviewMode3.Click -= MultiChannelform_PreviewMode3_Click;
            MultiChannelform.PreviewMode3.Click += MultiChannelform_PreviewMode3_Click;

            MultiChannelform.btApply.Click -= MultiChannelform_btApply_Click;
            MultiChannelform.btApply.Click += MultiChannelform_btApply_Click;

            MultiChannelform.btOK.Click -= MultiChannelform_btOK_Click;
            MultiChannelform.btOK.Click += MultiChannelform_btOK_Click;

            MultiChannelform.btCancel.Click -= MultiChannelform_btCancel_Click;
            MultiChannelform.btCancel.Click += MultiChannelform_btCancel_Click;

            MultiChannelform.btCameraSnapshot.Click -= MultiChannelform_btCameraSnapshot_Click;
            MultiChannelform.btCameraSnapshot.Click += MultiChannelform_btCameraSnapshot_Click;
            // SizeChanged is attached only after the anchors, minimum size and positions are set.
            MultiChannelform.SizeChanged -= MultiChannelform_SizeChanged;
            MultiChannelform.SizeChanged += MultiChannelform_SizeChanged;

            MultiChannelform.spEx3.OnClickCollapseButtonEnd -= MultiChannelform_spEx3_OnClickCollapseButtonEnd;
            MultiChannelform.spEx3.OnClickCollapseButtonEnd += MultiChannelform_spEx3_OnClickCollapseButtonEnd;

            MultiChannelform.mnListViewRight.Opening -= MultiChannelform_mnListViewRight_Opening;
            MultiChannelform.mnListViewRight.Opening += MultiChannelform_mnListViewRight_Opening;

            MultiChannelform.mnRightDel.Click -= MultiChannelform_mnRightDel_Click;
            MultiChannelform.mnRightDel.Click += MultiChannelform_mnRightDel_Click;

            // Label editing is turned off on the list the oListView wrapper exposes.
            MultiChannelform_olv.lv.LabelEdit = false;


            // Drops are accepted on spEx3.Panel1 rather than on lvDoc itself, but they go through
            // the lvDoc-named DragEnter handler. ItemDrag on lvDoc starts drags from its items.
            MultiChannelform.spEx3.Panel1.AllowDrop = true;
            MultiChannelform.spEx3.Panel1.DragEnter -= MultiChannelform_lvDoc_DragEnter;
            MultiChannelform.spEx3.Panel1.DragEnter += MultiChannelform_lvDoc_DragEnter;

            MultiChannelform.lvDoc.ItemDrag -= MultiChannelform_lvDoc_ItemDrag;
            MultiChannelform.lvDoc.ItemDrag += MultiChannelform_lvDoc_ItemDrag;
            // With HideSelection set, the selected row of exListView1 is not highlighted while the
            // list does not have focus.
            MultiChannelform.exListView1.HideSelection = true;

        }

    }
}
