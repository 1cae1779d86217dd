/*
 * Handles the multi-channel dialog that MainForm drives: radio and combo choices, deleting and
 * snapshotting channel images, dragging a file name onto a row, laying out the dialog on resize,
 * and saving the composite preview. The handlers share several pieces of state: MultiChanneList,
 * with one record per list row; cbquANList, which holds the extra image picked in cbquAN;
 * OpenMultiChanneImageList, the bare file names offered in the combos; and
 * OpenMultiChanneImageSize, the size fixed by the first snapshot. Whenever the set of images
 * changes, the preview is rebuilt the same way. Every record with a bitmap and a nonzero
 * Is_DisplayImage is collected, and in mode 1 the cbquANList entries are appended. Two or more
 * records go through MultiChannelWorking, while a single one is shown directly through
 * ToPic2DispalyImage. OK and Apply write the pBox2 image to frame.PictureSavePath, optionally
 * cropped to the area that every shifted channel covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using test;

using System.IO;
using Veltetec.tools;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Veltetec
{
    public partial class MainForm: KoPaLayoutForm,IMessageFilter,IMyParentForm
    {
        private void MultiChannelform_rd1_CheckedChanged(object sender, EventArgs e)
        {
            // Each of the four radio handlers only stores a fixed number in YongHe_mode and
            // redraws nothing. CheckedChanged is raised both when a button becomes checked and
            // when it becomes unchecked, and these handlers do not test Checked.
            YongHe_mode = 1;
        }
        private void MultiChannelform_rd2_CheckedChanged(object sender, EventArgs e)
        {
            YongHe_mode = 2;
        }

        private void MultiChannelform_rd3_CheckedChanged(object sender, EventArgs e)
        {
            YongHe_mode = 3;
        }
        private void MultiChannelform_rd4_CheckedChanged(object sender, EventArgs e)
        {
            YongHe_mode = 4;
        }

        //操作ListView里的Item
        private void MultiChannelform_olv_lv_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {

        }

        /// <summary>
        /// Resets row index of exListView1 to an empty channel. It blanks the button images, clears
        /// the combo selection and rewrites the name, x, y and brightness texts to the defaults.
        /// The delete handler calls it with the MultiChanneList index k, so list rows and
        /// MultiChanneList entries must share the same indexes.
        /// </summary>
        private void del_one_date(int index)
        {
            // The row must be an EXListViewItem whose subitems 1 and 2 are control subitems;
            // otherwise the casts below yield null and the next member access throws.
            EXListViewItem exLVIitem = MultiChannelform.exListView1.Items[index] as EXListViewItem;
            EXControlListViewSubItem subitem_btn = exLVIitem.SubItems[1] as EXControlListViewSubItem;
            EXControlListViewSubItem subitem_cb = exLVIitem.SubItems[2] as EXControlListViewSubItem;
            ListViewItem.ListViewSubItem subitem_text1 = exLVIitem.SubItems[3];
            ListViewItem.ListViewSubItem subitem_text2 = exLVIitem.SubItems[4];
            ListViewItem.ListViewSubItem subitem_text3 = exLVIitem.SubItems[5];
            ListViewItem.ListViewSubItem subitem_text4 = exLVIitem.SubItems[6];

            // Nulling all four state images leaves the button blank whatever state it is in, and
            // Refresh repaints it at once.
            Veltetec.oComponent.TipButton btnControl = subitem_btn.MyControl as Veltetec.oComponent.TipButton;
            btnControl.ImageDefault = null;
            btnControl.ImageOver = null;
            btnControl.ImageSelect = null;
            btnControl.ImageDisable = null;
            btnControl.Refresh();

            Veltetec.oComponent.ComboBoxEx cbControl = subitem_cb.MyControl as Veltetec.oComponent.ComboBoxEx;
            // Setting SelectedItem to null only clears the shown choice; the combo's items stay as
            // they are.
            cbControl.SelectedItem = null;
            cbControl.Refresh();

            Color set = Color.Red;

            // In mode 0, columns 3 to 6 hold name, x offset, y offset and brightness. For index 2
            // the name becomes the ini text followed by "2", and the defaults 0, 0 and 50 match
            // those the delete handler writes into MultiChanneList.
            if (MultiChannelMode == 0)
            {
                exLVIitem.SubItems[3].Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_ChanneName") + index; 
                exLVIitem.SubItems[4].Text = "0"; 
                exLVIitem.SubItems[5].Text = "0"; 
                exLVIitem.SubItems[6].Text = "50";
                
            }
            else if(MultiChannelMode == 1)
            {
               
                // In mode 1 the row has an extra colour-label column at subitem 4, which moves the
                // text columns one place to the right. This check uses the row at index.
                if( exLVIitem.SubItems.Count > 7 )
                { 
                    exLVIitem.SubItems[3].Text = oLang.oReadLangFromIni("MultiChannelForm", "Text_ChanneName")+index; 
                    EXControlListViewSubItem subitem_btn2 = exLVIitem.SubItems[4] as EXControlListViewSubItem;
                    Label lbx2 = subitem_btn2.MyControl as Label;
                    // Painting the colour label with the list's own background makes the swatch
                    // look empty.
                    lbx2.BackColor = MultiChannelform.exListView1.BackColor; 
                    exLVIitem.SubItems[5].Text = "0"; 
                    exLVIitem.SubItems[6].Text = "0"; 
                    exLVIitem.SubItems[7].Text = "50"; 
                }

            }

        }

        //多通道 删除图片
        private void MultiChannelform_mnRightDel_Click(object sender, EventArgs e)
        {
            // The whole delete runs inside a catch-all with an empty body, so any exception ends
            // it silently, possibly after some lists were already changed.
            try
            {
                StringCollection list = null;
                // Nothing happens when GetSlectedFilePaths returns null.
                list = MultiChannelform_olv.GetSlectedFilePaths();
                if (list != null)
                {
                 
                    // Only a return of 1 lets the deletion go on, while 0, 2 and 3 leave
                    // everything untouched. A value outside 0 to 3 matches no case, so it falls
                    // through and also continues.
                    switch (MsgFromIni2(132)) 
                    {
                        case 0:
                        case 2:
                        case 3:
                            return;
                        case 1:
                            break;
                    }

                    bool hasdel = false;
                    foreach (string each in list)
                    {
                        // Matching uses the bare file name because the lists store names only, as
                        // the snapshot handler does with Path.GetFileName before adding to
                        // OpenMultiChanneImageList.
                        string FileName=Path.GetFileName(each);

                     
                        // Drops the name from the list that fills the cbquAN drop-down, so the
                        // deleted file is no longer offered there.
                        for (int k = 0; k < OpenMultiChanneImageList.Count; k++)
                        {
                            if (OpenMultiChanneImageList[k] == FileName)
                                OpenMultiChanneImageList.RemoveAt(k);
                        }
                        // Every channel that shows this file is reset and its row cleared through
                        // del_one_date(k), so a file assigned to several rows resets all of them.
                        for (int k = 0; k < MultiChanneList.Count; k++)
                        {
                            if (MultiChanneList[k].ImageName == FileName)
                            {
                                hasdel = true;
                                MultiChanneList[k].Is_DisplayImage = 0; 
                                MultiChanneList[k].ImageName = ""; 
                                MultiChanneList[k].ChanneName = oLang.oReadLangFromIni("MultiChannelForm", "Text_ChanneName") + k;
                                MultiChanneList[k].x_offset = 0; 
                                MultiChanneList[k].y_offset = 0;
                                MultiChanneList[k].Brightness = 50;
                                MultiChanneList[k].bmp = null;
                                MultiChanneList[k].ScrColorImage = null;
                                del_one_date(k);
                            }
                        }
                        // The extra image is reset in place, not removed, so cbquANList keeps its
                        // one entry, now with a null bitmap.
                        for (int k = 0; k < cbquANList.Count; k++)
                        {
                            if (cbquANList[k].ImageName == FileName)
                            {
                                hasdel = true;
                                cbquANList[k].Is_DisplayImage = 0;
                                cbquANList[k].ImageName = "";
                                cbquANList[k].ChanneName = oLang.oReadLangFromIni("MultiChannelForm", "Text_ChanneName") + k;
                                cbquANList[k].x_offset = 0;
                                cbquANList[k].y_offset = 0;
                                cbquANList[k].Brightness = 50;
                                cbquANList[k].bmp = null;
                                cbquANList[k].ScrColorImage = null;
                                // The handler is detached while selectIndex is set to 0, so the
                                // reset does not re-enter
                                // MultiChannelform_cbquAN_SelectedIndexChanged and rebuild the
                                // preview midway; it is attached again right after.
                                MultiChannelform.cbquAN.SelectedIndexChanged -= new System.EventHandler(this.MultiChannelform_cbquAN_SelectedIndexChanged);
                                MultiChannelform.cbquAN.selectIndex = 0;
                                MultiChannelform.cbquAN.SelectedIndexChanged += new System.EventHandler(this.MultiChannelform_cbquAN_SelectedIndexChanged);
                            }
                        }
                        MultiChannelform_olv.DeleteFiles();
                    }
                     
                    // The preview is rebuilt only if some channel or the extra image referred to a
                    // deleted file.
                    if (hasdel)
                    {
                        List<MultiChanneListView> imagelist = new List<MultiChanneListView>();

                        // The same filter as in the cbquAN handler: a record takes part only if it
                        // has a bitmap and a nonzero Is_DisplayImage.
                        for (int i = 0; i < MultiChanneList.Count; i++)
                        {
                            if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0)
                            {
                                continue;
                            }

                            imagelist.Add(MultiChanneList[i]);
                        }

                        // The extra cbquAN image is appended only in mode 1, and it always goes
                        // last.
                        if (MultiChannelMode == 1 && cbquANList.Count > 0)
                        { 
                            for (int i = 0; i < cbquANList.Count; i++)
                            { 
                                imagelist.Add(cbquANList[i]); 
                            }
                        }

                            // Because && binds tighter than ||, both boxes are cleared when
                            // nothing is left, or when the single remaining entry comes with a
                            // one-item cbquANList. For example, in mode 1 with all channels
                            // deleted, imagelist holds only the cbquAN record, whose count is 1,
                            // so the boxes are cleared rather than showing it.
                            if (imagelist.Count == 0 || imagelist.Count == 1 && (cbquANList.Count == 1))
                            {
                                MultiChannelform.pBox1.Image = null;
                                MultiChannelform.pBox2.Image = null;
                            }
                            else if (imagelist.Count < 2)
                            {
                                //直接选择整个移动到第一张图
                                ToPic2DispalyImage(imagelist[0].bmp);
                            }
                            else
                            {
                                // With two or more images, MultiChannelWorking combines the list
                                // into one Mat, which is handed to ToPic2DispalyImage.
                                Mat mat = MultiChannelWorking(imagelist);
                                ToPic2DispalyImage(mat);
                            }
                        
                    }



                }
            }
            catch (Exception)
            {
            }

        }



        //多通道
        private void MultiChannelform_mnListViewRight_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The Delete entry of the context menu is enabled only while a file is selected in
            // MultiChannelform_olv.
            bool IsSelected = MultiChannelform_olv.IsSelectedItem();
            MultiChannelform.mnRightDel.Enabled = IsSelected;
        }

        //多通道导入图片按钮鼠标进入退出
        private void MultiChannelform_btOpenImage_MouseEnter(object sender, EventArgs e)
        {
            // Mouse enter and leave load the same file name and differ only in the folder that
            // SetIcoPath returns, (0,1) here and (3,1) on leave.
            string strPath = SetIcoPath(0,1);         
            MultiChannelform.btOpenImage.ImageOver = oTool.Rs.GetEmbeddedResourceImage(strPath + "导入图片.png");
        }
        private void MultiChannelform_btOpenImage_MouseLeave(object sender, EventArgs e)
        {
            string strPath = SetIcoPath(3,1);
            MultiChannelform.btOpenImage.ImageOver = oTool.Rs.GetEmbeddedResourceImage(strPath + "导入图片.png");            
        }


        /// <summary>
        /// Lays out the whole dialog; SizeChanged and the splitter's collapse button both call it.
        /// The preview boxes are placed first, because the list then copies pc1WindwosForm's X.
        /// After that it centres label3 over panel1, stretches the list up to VERTRES short of
        /// panel1, centres the three buttons and shares the leftover list width between columns 2
        /// and 3.
        /// </summary>
        private void MultiChannelformSizeChanged_exing()
        {
            // spEx3 fills the client area below the title bar, with a 2 px left margin and 1 px on
            // the right and bottom.
            MultiChannelform.spEx3.Location = new System.Drawing.Point(2, MultiChannelform.TitleBarHeight + 1);
            MultiChannelform.spEx3.Width = MultiChannelform.Width - MultiChannelform.spEx3.Location.X - 1;
            MultiChannelform.spEx3.Height = MultiChannelform.Height - MultiChannelform.spEx3.Location.Y - 1;
            MultiChannelform.spEx3.Refresh();

            if (MultiChannel_PreviewMode == 1)
            {
                //两张图
                SetPic1AndPic2_Location();
            }
            else if (MultiChannel_PreviewMode == 2)
            {
                //一张图
                SetOnlyPic2_Location();
            }
            else if (MultiChannel_PreviewMode == 3)
            {
                // Mode 3 hides both previews and their labels, so a resize keeps them hidden.
                MultiChannelform.label1.Visible = MultiChannelform.pc1WindwosForm.Visible = false;
                MultiChannelform.label2.Visible = MultiChannelform.pc2WindwosForm.Visible = false;
            }



            MultiChannelform.label3.Location = new System.Drawing.Point(MultiChannelform.panel1.Location.X + (MultiChannelform.panel1.Width / 2 - MultiChannelform.label3.Width / 2), MultiChannelform.label3.Location.Y);
            MultiChannelform.exListView1.Location = new System.Drawing.Point(MultiChannelform.pc1WindwosForm.Location.X, MultiChannelform.exListView1.Location.Y);
            MultiChannelform.exListView1.Width = MultiChannelform.panel1.Location.X - MultiChannelform.exListView1.Location.X - VERTRES;

            // Column 0 is narrowed to 1 px so it stays out of sight, and column 1 is fixed at 50
            // px.
            MultiChannelform.exListView1.Columns[0].Width = 1;
            MultiChannelform.exListView1.Columns[1].Width = 50;

            // The row of buttons is centred in Panel1. For example, three 90 px buttons with gaps
            // of 80 give add = 430; a 1000 px panel then gives sum = 285, so Cancel lands at 455
            // and Apply at 625.
            int buttonGap = 80;
            int add = MultiChannelform.btOK.Width + buttonGap + MultiChannelform.btCancel.Width + buttonGap + MultiChannelform.btApply.Width;
            int sum = MultiChannelform.spEx3.Panel1.Width / 2 - add / 2;

            MultiChannelform.btOK.Location = new System.Drawing.Point(sum, MultiChannelform.btOK.Location.Y);

            MultiChannelform.btCancel.Location = new System.Drawing.Point(MultiChannelform.btOK.Location.X + MultiChannelform.btOK.Width + buttonGap, MultiChannelform.btCancel.Location.Y);

            MultiChannelform.btApply.Location = new System.Drawing.Point(MultiChannelform.btCancel.Location.X + MultiChannelform.btCancel.Width + buttonGap, MultiChannelform.btApply.Location.Y);

            int sy = 0;
            //调整宽度
            if (MultiChannelMode == 0)
            { 
                // Mode 0 fixes columns 4 to 6 at 106 px each, and whatever width remains goes to
                // columns 2 and 3.
                sy = 106;
                MultiChannelform.exListView1.Columns[4].Width = sy;
                MultiChannelform.exListView1.Columns[5].Width = sy;
                MultiChannelform.exListView1.Columns[6].Width = sy;
                sy = MultiChannelform.exListView1.Width - MultiChannelform.exListView1.Columns[4].Width - MultiChannelform.exListView1.Columns[5].Width - MultiChannelform.exListView1.Columns[6].Width - MultiChannelform.exListView1.Columns[0].Width - MultiChannelform.exListView1.Columns[1].Width;

   
                // An odd remainder goes to the right column. For example, a 700 px list leaves 700
                // − 318 − 1 − 50 = 331, which splits into 165 for column 2 and 166 for column 3.
                int left = sy % 2;
                int sgite_left = 0;
                int sgite_right = 0;

                if (left != 0)
                {
                    sgite_left = sy / 2;
                    sgite_right =  sy / 2; 
                    sgite_right++;
                }
                else
                {
                    sgite_left = sgite_right = sy / 2;
                }

                MultiChannelform.exListView1.Columns[2].Width = sgite_left;
                MultiChannelform.exListView1.Columns[3].Width = sgite_right;



            }
            else if( MultiChannelMode == 1 )
            { 
                // Mode 1 has one more fixed column, so columns 4 to 7 take 106 px each before the
                // remaining width is split in the same way.
                sy = 106; 
                MultiChannelform.exListView1.Columns[5].Width = sy;
                MultiChannelform.exListView1.Columns[6].Width = sy;
                MultiChannelform.exListView1.Columns[7].Width = sy;
                MultiChannelform.exListView1.Columns[4].Width = sy;
                sy = MultiChannelform.exListView1.Width - MultiChannelform.exListView1.Columns[5].Width - MultiChannelform.exListView1.Columns[6].Width - MultiChannelform.exListView1.Columns[7].Width - MultiChannelform.exListView1.Columns[4].Width - MultiChannelform.exListView1.Columns[1].Width - MultiChannelform.exListView1.Columns[0].Width;

                int left = sy % 2;
                int sgite_left = 0;
                int sgite_right = 0;

                if (left != 0)
                {
                    sgite_left = sy / 2;
                    sgite_right = sy / 2;
                    sgite_right++;
                }
                else
                {
                    sgite_left = sgite_right = sy / 2;
                }

                MultiChannelform.exListView1.Columns[2].Width = sgite_left;
                MultiChannelform.exListView1.Columns[3].Width = sgite_right;
             
            }
        }

        /// <summary>
        /// Collapsing or expanding the splitter changes Panel1's width, so the same layout routine
        /// runs as on a resize.
        /// </summary>
        private void MultiChannelform_spEx3_OnClickCollapseButtonEnd(object sender, EventArgs e)
        {
            MultiChannelformSizeChanged_exing();
        }
        public void MultiChannelform_SizeChanged(object sender, EventArgs e)
        {
            MultiChannelformSizeChanged_exing();
        }
 
        private void MultiChannelform_DragEnter(object sender, DragEventArgs e)

        {
            // Only sets the cursor effect. Any file drop over the dialog is accepted, and
            // everything else is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else e.Effect = DragDropEffects.None;

        }

        private void MultiChannelform_lvDoc_DragEnter(object sender, DragEventArgs e)

        {
            // The list accepts only a dragged ListViewItem, and only as a move.
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
                e.Effect = DragDropEffects.Move;
            else e.Effect = DragDropEffects.None;
        }
        /// <summary>
        /// DoDragDrop does not return until the drag ends, so the code below runs after the drop
        /// and reads the mouse position at that moment.
        /// </summary>
        private void MultiChannelform_lvDoc_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Start the drag-and-drop operation with the dragged item as the data.
                DoDragDrop(e.Item, DragDropEffects.Move);
                // ListViewItem.ToString yields "ListViewItem: {text}", so the part after the
                // colon, with braces and spaces stripped, is the item text. For example,
                // "ListViewItem: {a.bmp}" becomes "a.bmp".
                string[] arrTemp = e.Item.ToString().Split(':');
                string source = arrTemp[1].Replace("{", "");
                source = source.Replace("}", "");
                source = source.Trim();

                // The screen position is converted to list coordinates and hit-tested to find the
                // target row. A drop outside any row returns with nothing changed.
                Point cp = new Point(Control.MousePosition.X, Control.MousePosition.Y);

                Point p = MultiChannelform.exListView1.PointToClient(cp);

                ListViewItem.ListViewSubItem target = MultiChannelform.exListView1.HitTest(p).SubItem;

                ListViewItem Items = MultiChannelform.exListView1.HitTest(p).Item;

                if (Items == null)
                {
                    return;
                }
              
                int index = Items.Index;

                EXListViewItem exLVIitem = MultiChannelform.exListView1.Items[index] as EXListViewItem;

                EXControlListViewSubItem subitem_btn = exLVIitem.SubItems[1] as EXControlListViewSubItem;
                EXControlListViewSubItem subitem_cb = exLVIitem.SubItems[2] as EXControlListViewSubItem;
                ListViewItem.ListViewSubItem subitem_text1 = exLVIitem.SubItems[3];
                ListViewItem.ListViewSubItem subitem_text2 = exLVIitem.SubItems[4];
                ListViewItem.ListViewSubItem subitem_text3 = exLVIitem.SubItems[5];
                ListViewItem.ListViewSubItem subitem_text4 = exLVIitem.SubItems[6];

                Veltetec.oComponent.ComboBoxEx cbControl = subitem_cb.MyControl as Veltetec.oComponent.ComboBoxEx; 

                // The row combo's DropDown handler is called first, as if the user had opened it,
                // so the search below runs over the items that handler leaves.
                MultiChannelform_exListView1_cb1_DropDown(cbControl, null);

                // This is a linear search by text in which the first match wins. If no item
                // matches, the combo's selection stays as it was.
                int MultiChanneIndex=-1;
                for (int i = 0; i < cbControl.Items.Count; i++)
                {
                    if (cbControl.Items[i].ToString() ==  source.ToString())
                    {
                        MultiChanneIndex = i; 
                        break;
                    } 
                }
                if (MultiChanneIndex != -1)
                {
                    cbControl.SelectedIndex = MultiChanneIndex;
                }
                  
        }


        //多通道 拼接2
        private void MultiChannelform_cbquAN_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Veltetec.oComponent.ComboBoxEx chk = sender as Veltetec.oComponent.ComboBoxEx;
                // A negative SelectedIndex, meaning no selection, is ignored.
                if (chk.SelectedIndex < 0)
                {
                    return;
                }

                if (chk != null)
                {
                    // Index 0 is the prompt entry that the DropDown handler puts first, so
                    // choosing it just empties cbquANList.
                    if (chk.selectIndex == 0)
                    {
                        cbquANList.Clear();
                        //请选择
                    }
                    else
                    {
                       
                        // A fresh record is built for the picked file with offsets 0 and
                        // brightness 50. If the file is missing from OpenMultiChanneImagePath, the
                        // handler returns with cbquANList already cleared, and the preview is left
                        // as it was.
                        cbquANList.Clear();
                        MultiChanneListView wb = new MultiChanneListView();
                        wb.ImageName = chk.SelectedItem.ToString();
                        wb.Is_DisplayImage = 1;
                        wb.x_offset = 0;
                        wb.y_offset = 0;
                        wb.Brightness = 50; 

                        if (File.Exists(OpenMultiChanneImagePath + "\\" + wb.ImageName) == false) return;
                        cbquANList.Add(wb);
                        // One colour Mat is stored as both bmp and ScrColorImage, so both fields
                        // refer to the same object.
                        cbquANList[0].bmp = cbquANList[0].ScrColorImage = new Mat(OpenMultiChanneImagePath + "\\" + cbquANList[0].ImageName, ImreadModes.Color);
                    }

                    List<MultiChanneListView> imagelist = new List<MultiChanneListView>();
                    for (int i = 0; i < MultiChanneList.Count; i++)
                    {
                        if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0)
                        { 
                            continue;
                        }
                        
                        imagelist.Add(MultiChanneList[i]);
                    }
                    if (MultiChannelMode == 1 && cbquANList.Count > 0)
                    { 
                        for (int i = 0; i < cbquANList.Count; i++)
                        {
                            imagelist.Add(cbquANList[i]); 
                        }
                    }
                     
                    // With fewer than two images, the focused row's own channel bitmap is shown
                    // instead of a combination.
                    if (imagelist.Count >= 2)
                    {
                        Mat mat = MultiChannelWorking(imagelist);
                        ToPic2DispalyImage(mat);
                    }
                    else
                    {
                        string FocusIndex = "";
                        string FocusChanlName = "";
                        string cbCookey = "";
                        string cbSet = "";
                        string chx_value = "";
                        string chy_value = "";
                        string Light_value = "";
                        Color set_value = Color.Red;
                        exListView1_SelectedIndices(ref FocusIndex, ref FocusChanlName, ref cbCookey, ref cbSet, ref chx_value, ref chy_value, ref Light_value, ref set_value);
                        // FocusIndex comes back as a string through ref. If it does not parse, the
                        // exception ends in the empty catch, and a negative index shows nothing.
                        int focus_index = int.Parse(FocusIndex);
                        if (focus_index >= 0)
                        {
                            ToPic2DispalyImage(MultiChanneList[focus_index].bmp);
                        }

                    }

                    imagelist = null;

                }
            }
            catch (Exception)
            {
            }
        }

        private void MultiChannelform_cbquAN_DropDown(object sender, EventArgs e)
        {
            try
            {
                Veltetec.oComponent.ComboBoxEx chk = sender as Veltetec.oComponent.ComboBoxEx;
                if (chk != null)
                {
                    // The handler is detached while the items are cleared and refilled, so
                    // rebuilding the list does not trigger the preview rebuild in
                    // SelectedIndexChanged.
                    chk.SelectedIndexChanged -= new System.EventHandler(this.MultiChannelform_cbquAN_SelectedIndexChanged);
                    string temp = "";
                    // The selected text is remembered so it can be selected again once the item
                    // list is rebuilt.
                    if(chk.SelectedItem != null) temp = chk.SelectedItem.ToString();

                    chk.Items.Clear();

                    // The ini prompt text goes in first, so it always sits at index 0, which the
                    // SelectedIndexChanged handler treats as no extra image.
                    MultiChannelform.cbquAN.Items.Add(oLang.oReadLangFromIni("MultiChannelForm", "Text_lcbquAN0"));
                    for (int i = 0; i < OpenMultiChanneImageList.Count; i++)
                    {
                        chk.Items.Add(OpenMultiChanneImageList[i]);
                    }
                    if (temp != "")
                        chk.SelectedItem = temp;

                    chk.SelectedIndexChanged += new System.EventHandler(this.MultiChannelform_cbquAN_SelectedIndexChanged);
                }
            }
            catch (Exception)
            {
            } 
            
        }

        //拍照
        private void MultiChannelform_btCameraSnapshot_Click(object sender, EventArgs e)
        {
            // frame.PictureSavePath and olv.lv.Name are swapped for the duration of SnapShotExth,
            // so the snapshot is written into the multi-channel folder. Both values are put back
            // on the normal path and in the catch.
            string str = frame.PictureSavePath;

            frame.PictureSavePath = OpenMultiChanneImagePath;
            string temp = olv.lv.Name;
            olv.lv.Name = "MultiChanneOLV";

            Mat src;
            try
            { 
                string savefullpath = SnapShotExth();
                src = new Mat(savefullpath, ImreadModes.AnyColor);

                // A size of 0×0 means no image has been taken yet, so the first snapshot fixes the
                // size and the offset ranges. For example, 1920×1080 allows X from −1920 to 1920
                // and Y from −1080 to 1080.
                if (OpenMultiChanneImageSize.Width == 0 && OpenMultiChanneImageSize.Height == 0)
                {
                    OpenMultiChanneImageSize.Width = src.Width;
                    OpenMultiChanneImageSize.Height = src.Height;

                    MultiChannelform.nutxt_X.Maximum = OpenMultiChanneImageSize.Width;
                    MultiChannelform.nutxt_X.Minimum = -OpenMultiChanneImageSize.Width;
                    MultiChannelform.nutxt_Y.Maximum = OpenMultiChanneImageSize.Height;
                    MultiChannelform.nutxt_Y.Minimum = -OpenMultiChanneImageSize.Height;

                }

                // Every later snapshot must match that size exactly. A mismatch shows message 136
                // and deletes the file just saved, which keeps all channel images the same size.
                if (OpenMultiChanneImageSize.Width != src.Width || OpenMultiChanneImageSize.Height != src.Height)
                {
                    MsgFromIni2(136);
                    File.Delete(savefullpath);
                }
                else
                {
                    // Only the bare file name is kept, in line with the name matching used by the
                    // delete and drop handlers.
                    string ff = Path.GetFileName(savefullpath);
                    OpenMultiChanneImageList.Add(ff);  
                    if(File.Exists(savefullpath.ToString()))  MultiChannelform_olv.LoadDoc2ListView(savefullpath.ToString(), IntPtr.Zero);
                }


                src = null;
                frame.PictureSavePath = str;
                olv.lv.Name = temp;
            }
            catch
            {
                src = null;
                frame.PictureSavePath = str;
                olv.lv.Name = temp;
            }
            
        }

        private void MultiChannelform_btCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes the dialog without saving.
            if (MultiChannelform != null) if (!MultiChannelform.IsDisposed) MultiChannelform.Close();
        }

        /// <summary>
        /// Saves the preview under a name built from the current time to the second plus the
        /// configured extension, adds it to olv, then closes the dialog.
        /// </summary>
        private void MultiChannelform_btOK_Click(object sender, EventArgs e)
        {
      

            StringBuilder SnapExt_name = new StringBuilder();
            SnapExt_name.Length = 0;
            SnapExt_name.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));

            StringBuilder SnapExt_Filename = new StringBuilder();
            SnapExt_Filename.Length = 0;
            SnapExt_Filename.Append(frame.PictureSavePath + "\\" + SnapExt_name.ToString() + AppSetZentatoId.Variables.SanpShotFormat);
            if (MultiChannelform.pBox2.pictureBox1.Image != null)
            {
                // With EnableRaisingEvents off, the file written here raises no watcher events;
                // the file is instead added to olv directly, and events are switched back on
                // afterwards.
                watcher.EnableRaisingEvents = false;
                // With ckCore checked, the image is cropped to the area that every shown channel
                // covers. Left and top are the largest positive offsets, and right and bottom are
                // the smallest offset plus the image size. For example, on a 1000×800 image with
                // offsets (20,−10) and (−15,5), the rectangle is X 20, Y 5, width 985 − 20 = 965
                // and height 790 − 5 = 785.
                if(MultiChannelform.ckCore.Checked == true)
                {
           
     
                    //下面要把图片中的黑边去掉
                    int maxoffset_x = 0;
                    int maxoffset_y = 0;

                    // Only records with Is_DisplayImage exactly 1 are counted. The maxima start at
                    // 0, so negative offsets never move the left or top edge.
                    for (int i = 0; i < MultiChanneList.Count; i++)
                    {
                        if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage != 1)
                        {
                            continue;
                        } 

                        if (MultiChanneList[i].x_offset > maxoffset_x)
                            maxoffset_x = MultiChanneList[i].x_offset;

                        if (MultiChanneList[i].y_offset > maxoffset_y)
                            maxoffset_y = MultiChanneList[i].y_offset;
                    }

                    
                    int Rectangle_X = MultiChannelform.pBox2.pictureBox1.Image.Width; //多通道的图
                    int Rectangle_Y = MultiChannelform.pBox2.pictureBox1.Image.Height;//多通道的图

                    // The minima start at the full image size, so only negative offsets pull the
                    // right or bottom edge inward.
                    for (int i = 0; i < MultiChanneList.Count; i++)
                    {
                        if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage != 1)
                        {
                            continue;
                        }
                        int channelRight = MultiChanneList[i].x_offset + MultiChannelform.pBox2.pictureBox1.Image.Width;
                        int channelBottom = MultiChanneList[i].y_offset + MultiChannelform.pBox2.pictureBox1.Image.Height;
                        if (channelRight < Rectangle_X)
                            Rectangle_X = channelRight;
                        if (channelBottom < Rectangle_Y)
                            Rectangle_Y = channelBottom;
                    }

                    Rectangle TargetRectangle = new Rectangle();
                    TargetRectangle.X = maxoffset_x;
                    TargetRectangle.Y= maxoffset_y;
                    TargetRectangle.Width = Rectangle_X - maxoffset_x;
                    TargetRectangle.Height = Rectangle_Y - maxoffset_y;
                    
                    // OpenCVToCut returns a new bitmap, which is saved, added to olv and then
                    // disposed; the preview image itself is left untouched.
                    Bitmap g = OpenCVToCut((Bitmap)MultiChannelform.pBox2.pictureBox1.Image, TargetRectangle);

                    g.SaveFormatAsFileExt(SnapExt_Filename.ToString());   //存盘 
                    if (File.Exists(SnapExt_Filename.ToString())) olv.LoadDoc2ListView(SnapExt_Filename.ToString(), IntPtr.Zero);
                    g.Dispose();
                    g = null;
             


                }
                else
                {
                    // Without cropping, the preview image is saved exactly as shown.
                    MultiChannelform.pBox2.pictureBox1.Image.SaveFormatAsFileExt( SnapExt_Filename.ToString());   //存盘 
                    if (File.Exists(SnapExt_Filename.ToString())) olv.LoadDoc2ListView(SnapExt_Filename.ToString(), IntPtr.Zero);
                }
                watcher.EnableRaisingEvents = true;
            }

            // The dialog closes whether or not there was an image to save.
            if (MultiChannelform != null) if (!MultiChannelform.IsDisposed) MultiChannelform.Close();
        }
        public Bitmap OpenCVToCut(System.Drawing.Bitmap ImageOriginal, Rectangle TargetRectangle)//裁剪
        {    
               // The input is first copied into a new Bitmap and then a Mat, so the caller's
               // bitmap is never changed.
               var imgBitmap = new Bitmap(ImageOriginal);

                var img = BitmapConverter.ToMat(imgBitmap);

                // The rectangle must lie inside the image with a positive width and height, or
                // OpenCV throws when the sub-Mat is created.
                var roi = new OpenCvSharp.Rect(TargetRectangle.X, TargetRectangle.Y,TargetRectangle.Width, TargetRectangle.Height);

                // The sub-Mat shares pixels with img, so ToBitmap must copy them out before img
                // and trimmeddImg are disposed; the order of these lines matters.
                var trimmeddImg = new Mat(img, roi);
                imgBitmap = BitmapConverter.ToBitmap(trimmeddImg);
                img.Dispose();
                trimmeddImg.Dispose();

                return imgBitmap ;      
        }



        private void MultiChannelform_btApply_Click(object sender, EventArgs e)
        {


            // Does the same as OK, with the same crop rule, but leaves the dialog open so the user
            // can keep adjusting and saving.
            StringBuilder SnapExt_name = new StringBuilder();
            SnapExt_name.Length = 0;
            SnapExt_name.Append(DateTime.Now.ToString("yyyyMMddHHmmss"));

            StringBuilder SnapExt_Filename = new StringBuilder();
            SnapExt_Filename.Length = 0;
            SnapExt_Filename.Append(frame.PictureSavePath + "\\" + SnapExt_name.ToString() + AppSetZentatoId.Variables.SanpShotFormat);
            if (MultiChannelform.pBox2.pictureBox1.Image != null)
            {
                watcher.EnableRaisingEvents = false;
                if (MultiChannelform.ckCore.Checked == true)
                {


                    //下面要把图片中的黑边去掉
                    int maxoffset_x = 0;
                    int maxoffset_y = 0;

                    for (int i = 0; i < MultiChanneList.Count; i++)
                    {
                        if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage != 1)
                        {
                            continue;
                        }

                        if (MultiChanneList[i].x_offset > maxoffset_x)
                            maxoffset_x = MultiChanneList[i].x_offset;

                        if (MultiChanneList[i].y_offset > maxoffset_y)
                            maxoffset_y = MultiChanneList[i].y_offset;
                    }


                    int Rectangle_X = MultiChannelform.pBox2.pictureBox1.Image.Width; //多通道的图
                    int Rectangle_Y = MultiChannelform.pBox2.pictureBox1.Image.Height;//多通道的图

                    for (int i = 0; i < MultiChanneList.Count; i++)
                    {
                        if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage != 1)
                        {
                            continue;
                        }
                        int channelRight = MultiChanneList[i].x_offset + MultiChannelform.pBox2.pictureBox1.Image.Width;
                        int channelBottom = MultiChanneList[i].y_offset + MultiChannelform.pBox2.pictureBox1.Image.Height;
                        if (channelRight < Rectangle_X)
                            Rectangle_X = channelRight;
                        if (channelBottom < Rectangle_Y)
                            Rectangle_Y = channelBottom;
                    }

                    Rectangle TargetRectangle = new Rectangle();
                    TargetRectangle.X = maxoffset_x;
                    TargetRectangle.Y = maxoffset_y;
                    TargetRectangle.Width = Rectangle_X - maxoffset_x;
                    TargetRectangle.Height = Rectangle_Y - maxoffset_y;

                    Bitmap g = OpenCVToCut((Bitmap)MultiChannelform.pBox2.pictureBox1.Image, TargetRectangle);

                    g.SaveFormatAsFileExt(SnapExt_Filename.ToString());   //存盘 
                    if (File.Exists(SnapExt_Filename.ToString())) olv.LoadDoc2ListView(SnapExt_Filename.ToString(), IntPtr.Zero);
                    g.Dispose();
                    g = null;
                }
                else
                {
                    MultiChannelform.pBox2.pictureBox1.Image.SaveFormatAsFileExt(SnapExt_Filename.ToString());   //存盘 
                    if (File.Exists(SnapExt_Filename.ToString())) olv.LoadDoc2ListView(SnapExt_Filename.ToString(), IntPtr.Zero);
                }
                watcher.EnableRaisingEvents = true;
            }
        }
        private void MultiChannelform_PreviewMode3_Click(object sender, EventArgs e)
        {
            // Records mode 3 so that later resizes also keep both previews and their labels
            // hidden.
            MultiChannel_PreviewMode = 3;
            MultiChannelform.label1.Visible = MultiChannelform.pc1WindwosForm.Visible = false;
            MultiChannelform.label2.Visible = MultiChannelform.pc2WindwosForm.Visible = false;
        }


        
        /// <summary>
        /// Stretches pc2 across Panel1 with VERTRES on each side, puts label2 5 px above it and
        /// lets it reach down to VERTRES above the list. For example, with a Panel1 1200 wide and
        /// VERTRES 10, it is 1180 wide at x 10. With the list at y 600 and pc2 at y 80, it is 510
        /// tall.
        /// </summary>
        private void SetOnlyPic2_Location()
        {
            int w1 = MultiChannelform.spEx3.Panel1.Width;
            int space = VERTRES;
            w1 = w1 - space * 2;

            MultiChannelform.label1.Visible = MultiChannelform.pc1WindwosForm.Visible = false;
            MultiChannelform.label2.Visible = MultiChannelform.pc2WindwosForm.Visible = true;
            MultiChannelform.pc2WindwosForm.Width = w1;
            MultiChannelform.pc2WindwosForm.Location = new System.Drawing.Point(space, MultiChannelform.pc2WindwosForm.Location.Y);
            MultiChannelform.label2.Location = new System.Drawing.Point(MultiChannelform.pc2WindwosForm.Location.X, MultiChannelform.pc2WindwosForm.Location.Y - 5 - MultiChannelform.label2.Height);
            int big = MultiChannelform.exListView1.Location.Y - MultiChannelform.pc2WindwosForm.Location.Y;
            space = VERTRES;

            MultiChannelform.pc2WindwosForm.Height = big - space;
        }

        private void MultiChannelform_PreviewMode2_Click(object sender, EventArgs e)
        {
            // The mode is stored before the layout call, so later resizes keep the single-preview
            // layout.
            MultiChannel_PreviewMode = 2;
            SetOnlyPic2_Location();
            Point lo_pc2 = new Point(0, 0);
            Size lo = new Size(0, 0);
            // The current image is fitted to the resized box. lo_pc2 and lo start at zero and are
            // passed by ref to receive the results, which this handler does not use.
            if(MultiChannelform.pBox2!=null && MultiChannelform.pBox2.image!=null)  MultiChanneWindowMode(IPCamZoomMode.FitSize, MultiChannelform.pBox2.image.Width, MultiChannelform.pBox2.image.Height, MultiChannelform.pBox2, ref lo_pc2, ref lo);
        }





    }
}
