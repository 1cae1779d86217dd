/*
 * Lets the user nudge one image of a multi-channel set left or right, change its brightness, pick
 * rows and import new images, and redraws a combined preview after each change. Each editing
 * handler gets the row's values through exListView1_SelectedIndices or
 * exListView1_GetItems_index_Value and parses isnextbutton or the row index as a position in
 * MultiChanneList. It then rebuilds that entry's bmp from its source (a file under
 * OpenMultiChanneImagePath when MultiChannelMode is 0, ScrColorImage when it is 1) and writes the
 * new offsets back to the list view and the numeric boxes. Finally it gathers the visible layers
 * and shows either the single one or what MultiChannelWorking returns. Importing copies the files
 * into OpenMultiChanneImagePath and uses OpenMultiChanneImageSize to keep every imported image the
 * same size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Management;
using Veltetec.oComponent;
using Veltetec.oTool;
using System.Drawing.Imaging;
using KoDrawLib;
using Veltetec.Properties;
using OpenCvSharp;
using log4net;
using System.Web.Security;


namespace Veltetec
{
    public partial class MainForm
    {

        /// <summary>
        /// Left-shift handler: moves the selected entry one pixel left and redraws the preview. The
        /// pre-decrement inside the argument list changes the stored x_offset before ImageMove
        /// reads it, so an offset of 3 becomes 2 and the image is drawn at x = 2.
        /// </summary>
        private void MultiChannelform_btleft_Click(object sender, EventArgs e)
        {
            // With no selection there is no row to act on, and SelectedItems[0] further down would
            // have nothing to index.
            if (MultiChannelform.exListView1.SelectedIndices.Count == 0) return;
            string isnextbutton = "";
            string scsj = "";
            string enable = "";
            string xuhao = "";
            string x = "";
            string y = "";
            string imageName =  "";
            Color imageColor = Color.Red;
            // All eight values are filled from the selected row; only isnextbutton is used here,
            // parsed as the entry's position in MultiChanneList.
            exListView1_SelectedIndices(ref isnextbutton, ref scsj, ref enable, ref xuhao, ref x, ref y, ref imageName, ref imageColor);
            int index = int.Parse(isnextbutton);
            // An entry whose bmp is null is left alone, and its offset is not changed.
            if (MultiChanneList[index].bmp == null) return;
            // The two modes differ in image source and in column layout: mode 0 reloads the file
            // named by ImageName and keeps x/y in sub-items 4 and 5, while mode 1 redraws from
            // ScrColorImage and keeps them one column to the right, in 5 and 6.
            if (MultiChannelMode == 0)
            {
                MultiChanneList[index].bmp = BitmapToMat(ImageMove(MultiChanneList[index].ImageName, --MultiChanneList[index].x_offset, MultiChanneList[index].y_offset, MultiChanneList[index].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[4].Text = MultiChanneList[index].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[index].y_offset.ToString();
            }
            else if (MultiChannelMode == 1)
            {

                MultiChanneList[index].bmp = BitmapToMat(ImageMove(MatToBitmap(MultiChanneList[index].ScrColorImage), --MultiChanneList[index].x_offset, MultiChanneList[index].y_offset, MultiChanneList[index].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[index].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[6].Text = MultiChanneList[index].y_offset.ToString();
            }
            // The ValueChanged handlers are detached while the boxes are set from code, so writing
            // the value does not re-enter them; they are reattached right after.
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
            // which the import step sets to plus or minus the image size.
            MultiChannelform.nutxt_X.ValueChanged -= MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_X.Value = MultiChanneList[index].x_offset;
            MultiChannelform.nutxt_X.ValueChanged += MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_Y.ValueChanged -= MultiChannelform_nutxt_Y_ValueChanged;
            MultiChannelform.nutxt_Y.Value = MultiChanneList[index].y_offset;
            MultiChannelform.nutxt_Y.ValueChanged += MultiChannelform_nutxt_Y_ValueChanged;
            // Layers to blend, in list order: every entry that has a bmp and a nonzero
            // Is_DisplayImage. In mode 1 all cbquANList entries are then appended without that
            // filter.
            List<MultiChanneListView> QDTMCList = new List<MultiChanneListView>();
            for (int i = 0; i < MultiChanneList.Count; i++)
            {
                if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0)
                { }
                else
                    QDTMCList.Add(MultiChanneList[i]);
            }
            if (MultiChannelMode == 1 && cbquANList.Count > 0)
            {
                for (int i = 0; i < cbquANList.Count; i++)
                {
                    QDTMCList.Add(cbquANList[i]);
                }
            }


            // MultiChannelWorking is only called with two or more layers. A single layer is shown
            // as it is, and with none the preview is left unchanged.
            if (QDTMCList.Count < 2)
            {
                if (QDTMCList.Count == 1) ToPic2DispalyImage(QDTMCList[0].bmp);
                return;
            }



            Mat mmt = MultiChannelWorking(QDTMCList);
            ToPic2DispalyImage(mmt);
        }

        /// <summary>
        /// Right-shift handler: the same steps as the left shift, but the pre-increment raises
        /// x_offset by one, so 3 becomes 4.
        /// </summary>
        private void MultiChannelform_btright_Click(object sender, EventArgs e)
        {
            if (MultiChannelform.exListView1.SelectedIndices.Count == 0) return;
            string isnextbutton = "";
            string scsj = "";
            string enable = "";
            string xuhao = "";
            string x = "";
            string y = "";
            string imageName = "";
            Color imageColor = Color.Red;
            exListView1_SelectedIndices(ref isnextbutton, ref scsj, ref enable, ref xuhao, ref x, ref y, ref imageName, ref imageColor);
            int index = int.Parse(isnextbutton);
            if (MultiChanneList[index].bmp == null) return;
            if (MultiChannelMode == 0)
            {
                MultiChanneList[index].bmp = BitmapToMat(ImageMove(MultiChanneList[index].ImageName, ++MultiChanneList[index].x_offset, MultiChanneList[index].y_offset, MultiChanneList[index].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[4].Text = MultiChanneList[index].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[index].y_offset.ToString();
            }
            else if (MultiChannelMode == 1)
            {
                MultiChanneList[index].bmp = BitmapToMat(ImageMove(MatToBitmap(MultiChanneList[index].ScrColorImage), ++MultiChanneList[index].x_offset, MultiChanneList[index].y_offset, MultiChanneList[index].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[index].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[6].Text = MultiChanneList[index].y_offset.ToString();
            }
            MultiChannelform.nutxt_X.ValueChanged -= MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_X.Value = MultiChanneList[index].x_offset;
            MultiChannelform.nutxt_X.ValueChanged += MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_Y.ValueChanged -= MultiChannelform_nutxt_Y_ValueChanged;
            MultiChannelform.nutxt_Y.Value = MultiChanneList[index].y_offset;
            MultiChannelform.nutxt_Y.ValueChanged += MultiChannelform_nutxt_Y_ValueChanged;
            List<MultiChanneListView> QDTMCList = new List<MultiChanneListView>();
            for (int i = 0; i < MultiChanneList.Count; i++)
            {
                if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0)
                { }
                else
                    QDTMCList.Add(MultiChanneList[i]);
            }
            if (MultiChannelMode == 1 && cbquANList.Count > 0)
            {
                for (int i = 0; i < cbquANList.Count; i++)
                {
                    QDTMCList.Add(cbquANList[i]);
                }
            }
            if (QDTMCList.Count < 2)
            {
                if (QDTMCList.Count == 1) ToPic2DispalyImage(QDTMCList[0].bmp);
                return;
            }
          
            Mat mmt = MultiChannelWorking(QDTMCList);
            ToPic2DispalyImage(mmt);
        }

     
        /// <summary>
        /// On a new selection the row's x and y text is parsed into the numeric boxes and the row
        /// is highlighted. The handlers are not detached here, so their ValueChanged events can
        /// fire. int.Parse throws if either cell is not an integer.
        /// </summary>
        private void MultiChannelform_exListView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (MultiChannelform.exListView1.SelectedIndices.Count == 0) return;
            string isnextbutton = "";
            string scsj = "";
            string enable = "";
            string xuhao = "";
            string x = "";
            string y = "";
            string imageName = "";
            Color imageColor = Color.Red;
            exListView1_SelectedIndices(ref isnextbutton, ref scsj, ref enable, ref xuhao, ref x, ref y, ref imageName, ref imageColor);

            // The value must lie within the box's Minimum..Maximum range, or NumericUpDown throws.
            MultiChannelform.nutxt_X.Value = int.Parse(x);
            MultiChannelform.nutxt_Y.Value = int.Parse(y);
            SetFlgHightColor(MultiChannelform.exListView1, int.Parse(isnextbutton));

        }

        /// <summary>
        /// Highlights exactly one row. The first pass resets every sub-item's background to the
        /// list's own BackColor, and the second paints the row at index in RGB (0,120,250). index
        /// must be a valid item position or Items[index] throws.
        /// </summary>
        private void SetFlgHightColor(test.EXListView _exlistview,int index)
        {

            Color hightColor = Color.FromArgb(0, 120, 250);

            for (int index_itmes = 0; index_itmes < _exlistview.Items.Count; index_itmes++)
           
            {
                for (int index_item_subItems = 0; index_item_subItems < _exlistview.Items[index_itmes].SubItems.Count; index_item_subItems++)
                {

                    // Sub-item colours stay set until changed, so without this reset every row
                    // selected before would stay highlighted.
                    _exlistview.Items[index_itmes].SubItems[index_item_subItems].BackColor = _exlistview.BackColor;
                }


            }
            for (int index_item_subItems = 0; index_item_subItems < _exlistview.Items[index].SubItems.Count; index_item_subItems++)
            {

                _exlistview.Items[index].SubItems[index_item_subItems].BackColor = hightColor;
            }
        }


        /// <summary>
        /// Leave handler for an inline MyNumericUpDown editor. The editor's TabIndex is read as the
        /// row index and its Name, parsed as an integer, as the column index, so both must be set
        /// that way when the editor is created.
        /// </summary>
        private void ultiChannelform_exListView1_m_tb_Leave(object sender, EventArgs e)
        {
            MyNumericUpDown muu = sender as MyNumericUpDown;
            
            int rowIndex = muu.TabIndex;
            int rowItemIndex = int.Parse(muu.Name);
            string isnextbutton = "";
            string scsj = "";
            string enable = "";
            string xuhao = "";
            string x = "";
            string y = "";
            string imageName = "";
            Color imageColor = Color.Red;
            // Reads the row by its index rather than by the current selection, so it still works
            // after focus has moved elsewhere.
            exListView1_GetItems_index_Value(rowIndex, ref isnextbutton, ref scsj, ref enable, ref xuhao, ref x, ref y, ref imageName, ref imageColor);

            
            // The brightness column is 6 in mode 0 and 7 in mode 1, the same one-column shift seen
            // in the offset columns. Edits in other columns, or on rows without a bmp, change
            // nothing.
            if ((rowItemIndex == 6 && MultiChanneList[rowIndex].bmp != null && MultiChannelMode == 0) ||
                (rowItemIndex == 7 && MultiChanneList[rowIndex].bmp != null && MultiChannelMode == 1) 
              )
            {
                // The new brightness is parsed from the string exListView1_GetItems_index_Value
                // returns through its imageName parameter.
                MultiChanneList[rowIndex].Brightness = int.Parse(imageName);
                if (MultiChannelMode == 0)
                {
                    // The image is rebuilt from its source with the current offsets, so a
                    // brightness change keeps the position set by the move buttons.
                    MultiChanneList[rowIndex].bmp = BitmapToMat(BrightnessP(MultiChanneList[rowIndex].ImageName, MultiChanneList[rowIndex].Brightness, MultiChanneList[rowIndex].x_offset, MultiChanneList[rowIndex].y_offset));
                }
                else if (MultiChannelMode == 1)
                {
                    MultiChanneList[rowIndex].bmp = BitmapToMat(BrightnessP(MatToBitmap(MultiChanneList[rowIndex].ScrColorImage), MultiChanneList[rowIndex].Brightness, MultiChanneList[rowIndex].x_offset, MultiChanneList[rowIndex].y_offset));
                }
                // The same layer gathering and fewer-than-two rule as in the shift handlers.
                List<MultiChanneListView> QDTMCList = new List<MultiChanneListView>();
                for (int i = 0; i < MultiChanneList.Count; i++)
                {
                    if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0)
                    { }
                    else
                        QDTMCList.Add(MultiChanneList[i]);
                }
                if (MultiChannelMode == 1 && cbquANList.Count > 0)
                {
                    for (int i = 0; i < cbquANList.Count; i++)
                    {
                        QDTMCList.Add(cbquANList[i]);
                    }
                }


                if (QDTMCList.Count < 2)
                {
                    if (QDTMCList.Count == 1) ToPic2DispalyImage(QDTMCList[0].bmp);
                    return;
                }
                Mat mmt = MultiChannelWorking(QDTMCList);
                ToPic2DispalyImage(mmt);
            }


        }

        /// <summary>
        /// Loads s_ImageName from OpenMultiChanneImagePath and returns null if the file is missing.
        /// A brightness of exactly 50 takes the plain path: the image is drawn at the offset onto a
        /// white 24-bit canvas of the same size, so pixels shifted past an edge are cropped and the
        /// uncovered strip stays white. For example, a 100×80 image with x_offset -3 loses source
        /// columns 0–2, and result columns 97–99 are white. Any other brightness is handed to
        /// BrightnessP with the offsets.
        /// </summary>
        private Bitmap ImageMove(string s_ImageName,int x_offset,int y_offset,int Brightness_)
        {

            string path = OpenMultiChanneImagePath + "\\" + s_ImageName;
            if(!System.IO.File.Exists(path)) return null;
            Bitmap bmp = new Bitmap(path);
            Bitmap resultbmp;
            if (Brightness_ == 50)
            {
                resultbmp = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb);

                //这里创建图片 画笔
                Graphics g = Graphics.FromImage(resultbmp);
                //为图片设置底色为白色
                g.FillRectangle(System.Drawing.Brushes.White, new Rectangle(0, 0, bmp.Width, bmp.Height));

                // The destination rectangle keeps the source size and only moves its corner, so
                // the image is shifted, not scaled.
                g.DrawImage(bmp, new Rectangle(x_offset, y_offset, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);


            }
            else
            {
                resultbmp = BrightnessP(bmp, Brightness_, x_offset, y_offset);
            }

            // The bitmap loaded from the file is disposed unless BrightnessP returned that same
            // object. A Bitmap built from a path keeps the file locked until it is disposed.
            if (!ReferenceEquals(resultbmp, bmp)) bmp.Dispose();
            bmp = null;
            return resultbmp;
        }
        /// <summary>
        /// Shifts the file's image by the offset, then tints it by scaling each channel by
        /// color_/255. For example, a red value of 200 with color_.R = 128 gives (int)(200 ×
        /// 0.50196) = 100. Alpha in color_ is ignored, and each result pixel is written fully
        /// opaque.
        /// </summary>
        private Bitmap ImageMove(string s_ImageName, int x_offset, int y_offset, Color color_)
        {

            string path = OpenMultiChanneImagePath + "\\" + s_ImageName;
            if (!System.IO.File.Exists(path)) return null;
            Bitmap bmp = new Bitmap(path);
            Bitmap resultbmp;
            resultbmp = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb);

            //这里创建图片 画笔
            Graphics g = Graphics.FromImage(resultbmp);
            g.DrawImage(bmp, new Rectangle(x_offset, y_offset, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);

            // Visits every pixel of the shifted result with GetPixel/SetPixel, so the time grows
            // with width × height.
            for (int i = 0; i < resultbmp.Width; i++)
            {
                for (int j = 0; j < resultbmp.Height; j++)
                {
                    Color rp = resultbmp.GetPixel(i, j);
                    int r = (int)(rp.R * (color_.R / 255.0f));
                    int g1 = (int)(rp.G * (color_.G / 255.0f));
                    int b = (int)(rp.B *(color_.B / 255.0f));
                    Color colorret = Color.FromArgb(r, g1, b);
                    resultbmp.SetPixel(i, j, colorret);

                }
            }

            return resultbmp;
        }

        /// <summary>
        /// Same as the file overload, but it works on a bitmap the caller passes in. That bitmap
        /// stays owned by the caller and is not disposed here; in mode 1 the callers pass
        /// MatToBitmap(ScrColorImage).
        /// </summary>
        private Bitmap ImageMove(Bitmap scr1, int x_offset, int y_offset, int Brightness_)
        {

            Bitmap bmp = scr1;
            Bitmap resultbmp;
            if (Brightness_ == 50)
            {
                resultbmp = new Bitmap(bmp.Width, bmp.Height, PixelFormat.Format24bppRgb);

                //这里创建图片 画笔
                Graphics g = Graphics.FromImage(resultbmp);
                //为图片设置底色为白色
                g.FillRectangle(System.Drawing.Brushes.White, new Rectangle(0, 0, bmp.Width, bmp.Height));

                g.DrawImage(bmp, new Rectangle(x_offset, y_offset, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel);


            }
            else
            {
                resultbmp = BrightnessP(bmp, Brightness_, x_offset, y_offset);
            }

            // Only the local reference is cleared; scr1 itself stays alive for the caller.
            bmp = null;
            return resultbmp;
        }

        /// <summary>
        /// On Enter (carriage return) the selected row's values are read. Any exception raised
        /// inside is caught and ignored.
        /// </summary>
        private void ultiChannelform_exListView1_m_tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {

                if (e.KeyChar == '\r')
                {
                    string isnextbutton = "";
                    string scsj = "";
                    string enable = "";
                    string xuhao = "";
                    string x = "";
                    string y = "";
                    string imageName = "";
                    Color imageColor = Color.Red;
                    exListView1_SelectedIndices(ref isnextbutton, ref scsj, ref enable, ref xuhao, ref x, ref y, ref imageName, ref imageColor);


                }


            }
            catch (Exception)
            { }
        }

        private void MultiChannelform_exListView1_m_tb_TextChanged(object sender, EventArgs e)
        {
            string isnextbutton = "";
            string scsj = "";
            string enable = "";
            string xuhao = "";
            string x = "";
            string y = "";
            string imageName = "";
            Color imageColor = Color.Red;
            exListView1_SelectedIndices(ref isnextbutton, ref scsj, ref enable, ref xuhao, ref x, ref y, ref imageName, ref imageColor);

        }


        /// <summary>
        /// Gives each toolbar button four state images from the same file name. SetIcoPath's first
        /// argument selects the set: 3 for ImageDefault, 0 for ImageOver, 2 for ImageSelect, 1 for
        /// ImageDisable. Each button is then sized to its default image, so every button takes its
        /// size from that image.
        /// </summary>
        private void MultiChannelformUIImage()
        {

            string Path;
            //导入图片
            Path = SetIcoPath(3, 1);
            MultiChannelform.btOpenImage.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "导入图片.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btOpenImage.ImageOver = Rs.GetEmbeddedResourceImage(Path + "导入图片.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btOpenImage.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "导入图片.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btOpenImage.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "导入图片.png");
            MultiChannelform.btOpenImage.Size = MultiChannelform.btOpenImage.ImageDefault.Size;
            //拍照
            Path = SetIcoPath(3, 1);
            MultiChannelform.btCameraSnapshot.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "拍照.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btCameraSnapshot.ImageOver = Rs.GetEmbeddedResourceImage(Path + "拍照.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btCameraSnapshot.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "拍照.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btCameraSnapshot.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "拍照.png");
            MultiChannelform.btCameraSnapshot.Size = MultiChannelform.btCameraSnapshot.ImageDefault.Size;
            //预览窗口设置
            Path = SetIcoPath(3, 1);
            MultiChannelform.btImageFormSet.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "预览窗口设置.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btImageFormSet.ImageOver = Rs.GetEmbeddedResourceImage(Path + "预览窗口设置.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btImageFormSet.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "预览窗口设置.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btImageFormSet.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "预览窗口设置.png");
            MultiChannelform.btImageFormSet.Size = MultiChannelform.btImageFormSet.ImageDefault.Size;
            //放大
            Path = SetIcoPath(3, 1);
            MultiChannelform.btZoomIn.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "放大.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btZoomIn.ImageOver = Rs.GetEmbeddedResourceImage(Path + "放大.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btZoomIn.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "放大.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btZoomIn.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "放大.png");
            MultiChannelform.btZoomIn.Size = MultiChannelform.btZoomIn.ImageDefault.Size;
            //缩小
            Path = SetIcoPath(3, 1);
            MultiChannelform.btZoomOut.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "缩小.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btZoomOut.ImageOver = Rs.GetEmbeddedResourceImage(Path + "缩小.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btZoomOut.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "缩小.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btZoomOut.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "缩小.png");
            MultiChannelform.btZoomOut.Size = MultiChannelform.btZoomOut.ImageDefault.Size;
            //适应屏幕
            Path = SetIcoPath(3, 1);
            MultiChannelform.btZoomAutoSize.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "适应屏幕.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btZoomAutoSize.ImageOver = Rs.GetEmbeddedResourceImage(Path + "适应屏幕.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btZoomAutoSize.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "适应屏幕.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btZoomAutoSize.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "适应屏幕.png");
            MultiChannelform.btZoomAutoSize.Size = MultiChannelform.btZoomAutoSize.ImageDefault.Size;
            //返回
            
            Path = SetIcoPath(3, 1);
            MultiChannelform.btRedo.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "返回.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btRedo.ImageOver = Rs.GetEmbeddedResourceImage(Path + "返回.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btRedo.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "返回.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btRedo.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "返回.png");
            MultiChannelform.btRedo.Size = MultiChannelform.btRedo.ImageDefault.Size;
            //撤销
            
            Path = SetIcoPath(3, 1);
            MultiChannelform.btUndo.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "撤销.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btUndo.ImageOver = Rs.GetEmbeddedResourceImage(Path + "撤销.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btUndo.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "撤销.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btUndo.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "撤销.png");
            MultiChannelform.btUndo.Size = MultiChannelform.btUndo.ImageDefault.Size;

            //上移
            Path = SetIcoPath(3, 1);
            MultiChannelform.btUp.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "上移.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btUp.ImageOver = Rs.GetEmbeddedResourceImage(Path + "上移.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btUp.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "上移.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btUp.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "上移.png");
            MultiChannelform.btUp.Size = MultiChannelform.btUp.ImageDefault.Size;
            //下移
            Path = SetIcoPath(3, 1);
            MultiChannelform.btdown.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "下移.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btdown.ImageOver = Rs.GetEmbeddedResourceImage(Path + "下移.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btdown.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "下移.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btdown.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "下移.png");
            MultiChannelform.btdown.Size = MultiChannelform.btdown.ImageDefault.Size;
            //左移
            Path = SetIcoPath(3, 1);
            MultiChannelform.btleft.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "左移.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btleft.ImageOver = Rs.GetEmbeddedResourceImage(Path + "左移.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btleft.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "左移.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btleft.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "左移.png");
            MultiChannelform.btleft.Size = MultiChannelform.btleft.ImageDefault.Size;
            //右移
            Path = SetIcoPath(3, 1);
            MultiChannelform.btright.ImageDefault = Rs.GetEmbeddedResourceImage(Path + "右移.png");
            Path = SetIcoPath(0, 1);
            MultiChannelform.btright.ImageOver = Rs.GetEmbeddedResourceImage(Path + "右移.png");
            Path = SetIcoPath(2, 1);
            MultiChannelform.btright.ImageSelect = Rs.GetEmbeddedResourceImage(Path + "右移.png");
            Path = SetIcoPath(1, 1);
            MultiChannelform.btright.ImageDisable = Rs.GetEmbeddedResourceImage(Path + "右移.png");
            MultiChannelform.btright.Size = MultiChannelform.btright.ImageDefault.Size;


        }

        /// <summary>
        /// Import handler: lets the user pick several images and copies the ones whose size matches
        /// into OpenMultiChanneImagePath. Each copied file is added to the document list through
        /// LoadDoc2ListView.
        /// </summary>
        private void MultiChannelform_btOpenImage_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog s = new System.Windows.Forms.OpenFileDialog();
            s.RestoreDirectory = true;
            s.InitialDirectory = frame.PictureSavePath;
            s.Filter = "(*.png,*.jpg,*.bmp,*.tiff)|*.png;*.jpg;*.bmp;*.tiff";

            string hsdfj = "";
            s.Multiselect = true;
            if (s.ShowDialog() == DialogResult.OK)
            {
                hsdfj = s.FileName;

            }
            Console.WriteLine("文件名为" + hsdfj);

            // When the dialog is cancelled FileNames is empty, so nothing is created or copied.
            if (s.FileNames.Length < 1) return;
            if (!Directory.Exists(OpenMultiChanneImagePath))
                Directory.CreateDirectory(OpenMultiChanneImagePath);
            // An empty document list resets the reference size to 0×0, so the next image read sets
            // a new size for the set.
            if (MultiChannelform.lvDoc.Items.Count == 0)
            {
                OpenMultiChanneImageSize.Width = 0;
                OpenMultiChanneImageSize.Height = 0;
            }
            for (int i = 0; i < s.FileNames.Length; i++)
            {
                string s_file = Path.GetFileName(s.FileNames[i]);

                // The decoded Mat is used only to read its width and height, and the reference is
                // dropped right after the size check.
                Mat OPIamge = Cv2.ImRead(s.FileNames[i], ImreadModes.Unchanged);
                // The first image sets the reference size and the nudge ranges. For a 640×480
                // image, nutxt_X runs from -640 to 640 and nutxt_Y from -480 to 480.
                if (OpenMultiChanneImageSize.Width == 0 && OpenMultiChanneImageSize.Height == 0)
                {
                     OpenMultiChanneImageSize.Width = OPIamge.Width;

                     OpenMultiChanneImageSize.Height = OPIamge.Height;
                    MultiChannelform.nutxt_X.Maximum = (decimal)OpenMultiChanneImageSize.Width;
                    MultiChannelform.nutxt_X.Minimum = -(decimal)OpenMultiChanneImageSize.Width;
                    MultiChannelform.nutxt_Y.Maximum = (decimal)OpenMultiChanneImageSize.Height;
                    MultiChannelform.nutxt_Y.Minimum = -(decimal)OpenMultiChanneImageSize.Height;
                
                }
              

                // An image whose size differs from the reference is skipped with message 136, so
                // every image in the set shares one size.
                if (OPIamge.Width != OpenMultiChanneImageSize.Width || OPIamge.Height != OpenMultiChanneImageSize.Height)
                {
                    OPIamge = null;
                    MsgFromIni2(136);
                    continue;
                }
                OPIamge = null;
                bool s_b = false;
                // Duplicates are found by file name alone, so two source files with the same name
                // end up as one copy.
                for (int j = 0; j < OpenMultiChanneImageList.Count; j++)
                {
                    if (OpenMultiChanneImageList[j].ToString() == s_file)
                    {       
                        s_b= true;
                    }
                }
                // Both branches copy with overwrite; a file name is added to
                // OpenMultiChanneImageList only the first time it appears.
                if (s_b)
                {
                    System.IO.File.Copy(s.FileNames[i], OpenMultiChanneImagePath + "\\" + s_file,true);
                }
                else
                {
                    OpenMultiChanneImageList.Add(s_file);
                    System.IO.File.Copy(s.FileNames[i], OpenMultiChanneImagePath + "\\" + s_file,true);
                }


                // Only loads the file into the list view if the copy is actually present on disk.
                if (System.IO.File.Exists(OpenMultiChanneImagePath + "\\" + s_file)) {
                    MultiChannelform_olv.LoadDoc2ListView(OpenMultiChanneImagePath + "\\" + s_file, IntPtr.Zero);
                }
               

            }
        }

    }
}
