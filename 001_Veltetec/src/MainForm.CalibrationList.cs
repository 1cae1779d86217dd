/*
 * Manages the calibration records held by the KoDraw windows and by MultipleScreen, including the
 * cf dialog's list, its add, edit and apply buttons, and import and export of the demarcate.dat
 * file in the folder of the loaded KoDraw.ocx module. KoGetDemarcate returns all records as one
 * block: a first line, then newline-separated records of nine comma-separated fields (ID, pixel
 * count, length, the cbXiaoShuDian value, unit index, name, width, height, remark). New records
 * take their ID from GetMaxId and are pushed to every window and to MultipleScreen so the copies
 * stay in step, while strDemarcate caches the last block read. Records are matched to the current
 * picture by the width and height that GetCurrentScreenResolution finds. A record can also come
 * from a comment stored in an image's properties, tracked through ImageDemarcate.
 */
namespace Veltetec
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using System.IO;
    using System.Linq;
    using System.Text;

    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        /// <summary>
        /// Hovering over this cf button moves keyboard focus to the export button.
        /// </summary>
        private void cf_btTo_Sdut_DiaoDin_MouseEnter(object sender, EventArgs e)
        {
            cf.btOutPutDiaoDin.Focus();
        }

        /// <summary>
        /// Appends the 9-field records of a chosen file to MultipleScreen under fresh IDs, skipping
        /// any record already present, and then restarts the application once the dialog is
        /// confirmed. A record counts as present when everything after its ID matches, so the same
        /// calibration under another ID is not added twice. For example,
        /// "3,120,10.5,2,1,Ruler,1920,1080,x" gives the key "120,10.5,2,1,Ruler,1920,1080,x".
        /// </summary>
        private void InPutDiaoDing_dat()
        {

            try
            {
                StringBuilder appdir = new StringBuilder(MAX_PATH);
                IntPtr sizeDLLBase = GetModuleHandle("KoDraw.ocx");
                GetModuleFileName(sizeDLLBase, appdir, appdir.Capacity);
                StringBuilder fileAddr = new StringBuilder(MAX_PATH);
                fileAddr.Length = 0;
                fileAddr.Append(Path.GetDirectoryName(appdir.ToString()).ToString());
                fileAddr.Append("\\demarcate.dat");
                openFileDialog1.Filter = "*.dat|*.dat";
                openFileDialog1.FileName = "";
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    if (File.Exists(openFileDialog1.FileName.ToString()))
                    {

                        // Falls back to the first window's block when no cached block exists, so
                        // the duplicate check compares against what the controls hold.
                        if (strDemarcate == null || strDemarcate.Length == 0)
                        {
                            strDemarcate = wnds.KoWindows[0].KoGetDemarcate();
                        }

                        if (strDemarcate != null && strDemarcate.Length > 0)
                        {
                            string[] str1 = strDemarcate.Split('\n');
                            // 初始化isEmpty数组
                            string[] isEmpty = new string[str1.Length];

                            // The numbering starts from the next free ID and goes up by one per
                            // added record, so the IDs stored in the file are not reused.
                            int index = GetMaxId();
                            // 填充isEmpty数组
                            for (int k = 1; k < str1.Length; k++)
                            {
                                // Starting at 1 keeps the first line of the block out of the keys,
                                // and slot 0 stays null.
                                isEmpty[k] = RemoveBeforeFirstComma(str1[k]);
                            }


                            // The file is read as UTF-16 little-endian text (Encoding.Unicode),
                            // one record per line.
                            using (StreamReader sr = new StreamReader(openFileDialog1.FileName.ToString(), Encoding.Unicode))
                            {
                                string str;
                                while ((str = sr.ReadLine()) != null)
                                {
                                    string[] strarray = str.Split(',');
                                    string k = RemoveBeforeFirstComma(str);
                                    bool contains = isEmpty.Contains(k);
                                    // Only lines with exactly nine fields are used; any other line
                                    // is passed over without a message.
                                    if (strarray.Length == 9)
                                    {
                                        if (!contains)
                                        {
                                            // The field order matches the KoAddDemarcate call in
                                            // BtDoccfAdd_Click: ID, pixel count, length, the
                                            // cbXiaoShuDian value, unit index, name, width, height
                                            // and remark. Parse errors jump to the catch below and
                                            // stop the import partway.
                                            MultipleScreen.KoAddDemarcate(index, Convert.ToInt32(strarray[1]), StringToFloat(strarray[2]), Convert.ToInt32(strarray[3]), Convert.ToInt32(strarray[4]), strarray[5], Convert.ToInt32(strarray[6]), Convert.ToInt32(strarray[7]), strarray[8]);
                                            index++;
                                        }
                                    }
                                }

                            }
                        }



                    }

                    // This restart sequence runs after every confirmed dialog, even if the file
                    // was missing or nothing was added: show message 66, end the message loop,
                    // abort the capture thread if there is one, wait five seconds, then start the
                    // same executable by process name.
                    MsgFromIni2(66);
                    System.Windows.Forms.Application.ExitThread();
                    System.Windows.Forms.Application.Exit();

                    if (capThreadArray != null)
                        capThreadArray.Abort();


                    DelaySeconds(5);
                    System.Diagnostics.Process.Start(System.Diagnostics.Process.GetCurrentProcess().ProcessName + ".exe");

                }

            }
            catch (Exception ex)
            {
                // Any failure, including a bad number in a record, is only logged and the restart
                // is skipped.
                writeLog("Error4186");
                writeLog(ex.ToString());
            }
        }
        /// <summary>
        /// Returns the text after the first comma, or the whole input when there is none. For
        /// example, "7,abc,d" gives "abc,d". The import uses this as a duplicate key that ignores
        /// the ID.
        /// </summary>
        private string RemoveBeforeFirstComma(string input)
        {
            int commaIndex = input.IndexOf(',');  // 查找第一个逗号的索引

            if (commaIndex != -1)  // 确保找到逗号
            {
                return input.Substring(commaIndex + 1);  // 返回逗号之后的子字符串
            }
            return input;  // 如果没有找到逗号，返回原始字符串
        }

        /// <summary>
        /// Copies demarcate.dat from the folder of the loaded KoDraw.ocx module to a path the user
        /// chooses, overwriting any existing file there. The source path is built from the module
        /// handle, so it follows wherever the control was loaded from.
        /// </summary>
        private void OutPutDiaoDing_dat()
        {

            try
            {
                StringBuilder appdir = new StringBuilder(MAX_PATH);
                IntPtr sizeDLLBase = GetModuleHandle("KoDraw.ocx");
                GetModuleFileName(sizeDLLBase, appdir, appdir.Capacity);
                StringBuilder fileAddr = new StringBuilder(MAX_PATH);
                fileAddr.Length = 0;
                fileAddr.Append(Path.GetDirectoryName(appdir.ToString()).ToString());
                fileAddr.Append("\\demarcate.dat");

                SaveFileDialog savefile = new SaveFileDialog();
                savefile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                savefile.Filter = "*.dat|*.dat";
                savefile.FileName = "";
                if (savefile.ShowDialog() == DialogResult.OK)
                {

                    StringBuilder fileAddr2 = new StringBuilder(MAX_PATH);
                    fileAddr2.Length = 0;
                    fileAddr2.Append(savefile.FileName);

                    // Overwrite is true, so choosing an existing file replaces it without an
                    // error. A missing source file throws and is logged below.
                    File.Copy(fileAddr.ToString(), fileAddr2.ToString(), true);

                    Delay(200);
                }

            }
            catch (Exception ex)
            {
                writeLog("Error3186");
                writeLog(ex.ToString());
            }

        }

        private void btOutPutDiaoDin_Click(object sender, EventArgs e)
        {
            OutPutDiaoDing_dat();
        }

        private void btInPutDiaoDin_Click(object sender, EventArgs e)
        {
            InPutDiaoDing_dat();
        }

        /// <summary>
        /// Owner-draws the list headers as white text on a dark fill, keeping each column's own
        /// alignment and always centring vertically.
        /// </summary>
        private void listView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(50, 50, 50)), e.Bounds);
            TextFormatFlags flags = e.Header.TextAlign == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter :
                    e.Header.TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right :
                TextFormatFlags.Left;
            flags |= TextFormatFlags.VerticalCenter;

            string text = e.Header.Text;
            // 当前字体空格的宽度
            int spaceWidth = TextRenderer.MeasureText(" ", e.Font).Width;
            // 缩小列头范围，以达到缩小字符串距边框的距离
            Rectangle rect = Rectangle.Inflate(e.Bounds, -spaceWidth / 2, 0);
            // 绘制自定义列头     
            TextRenderer.DrawText(e.Graphics, text, e.Font, rect, Color.White, flags);

        }

        private void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Rows keep the default drawing; only the headers are custom drawn.
            e.DrawDefault = true;
        }

        /// <summary>
        /// Loads the selected calibration into the editor fields (cells 1 to 5: name, length,
        /// pixels, unit, remark), repaints the row highlights and marks the row as the default.
        /// Nothing happens when the selection is cleared, which also fires this event.
        /// </summary>
        private void dataGV_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cf.dataGV.SelectedItems.Count > 0)
            {
                cf.cfname.Text = cf.dataGV.SelectedItems[0].SubItems[1].Text;
                cf.cfleangth.Text = cf.dataGV.SelectedItems[0].SubItems[2].Text;
                cf.cfPix.Text = cf.dataGV.SelectedItems[0].SubItems[3].Text;
                cf.cfunit.Text = cf.dataGV.SelectedItems[0].SubItems[4].Text;
                cf.cftxt.Text = cf.dataGV.SelectedItems[0].SubItems[5].Text;

                // Rows coloured sssHeaderFlag keep their colour as a marker; every other row is
                // reset before the new selection is painted DodgerBlue.
                for (int i = 0; i < cf.dataGV.Items.Count; i++)
                {
                    if (cf.dataGV.Items[i].BackColor != sssHeaderFlag)
                    {
                        cf.dataGV.Items[i].BackColor = cf.dataGV.BackColor;
                    }
                }


                if (cf.dataGV.SelectedItems[0].BackColor != sssHeaderFlag)
                {
                    cf.dataGV.SelectedItems[0].BackColor = Color.DodgerBlue;
                }
                bool isDefault = SetDefaultDiaoDin_NoDel(cf.dataGV.SelectedItems[0]);
            }
        }

        /// <summary>
        /// Closing the cf dialog runs the same handler as a click on btDrag.
        /// </summary>
        private void cf_FormClosed(object sender, FormClosedEventArgs e)
        {
            DocfulldrawTool2BtDrag_Click(btDrag, null);
        }

        //限制自定义标定长度
        private void cfleangth_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control keys such as Backspace pass through unfiltered.
            if (Char.IsControl(e.KeyChar)) return;
            // The mask keeps only digits with codes up to 255, so the ASCII digits pass while
            // other Unicode digits that Char.IsDigit accepts are blocked.
            if (Char.IsDigit(e.KeyChar) && (e.KeyChar & 255) == e.KeyChar) return;
            TextBox tb = sender as TextBox;
            string Ntxt = tb.Text;
            // One decimal separator is allowed, '.' or ',', and only while the box has neither.
            // Typed keys are checked, but pasted text is not.
            if (e.KeyChar == '.' || e.KeyChar == ',')
            {
                if (!Ntxt.Contains('.') && !Ntxt.Contains(',')) return;
            }
            e.Handled = true;
        }

        //限制自定义标定像素
        private void cfPix_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only numeric characters and Backspace (code 8) are let through. Char.IsNumber also
            // accepts other Unicode numeric characters, so this check is looser than the one on
            // the length box.
            if (!Char.IsNumber(e.KeyChar) && e.KeyChar != (char)8)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Fills width and height with the pixel size of the image behind filepath, but only when
        /// the caller passes a zero in either one. The extension is compared in lower case, so
        /// ".PNG" counts as ".png".
        /// </summary>
        public void SetKoaxMesure(string filepath, ref int width, ref int height)
        {
            string tempFilePath = null;
            bool isEmpty = false;

            switch (Path.GetExtension(filepath.ToLower()))
            {
                // A PDF cannot be measured directly, so the selected window's current view is
                // saved as a JPEG in the temp folder and that file is measured.
                case ".pdf":
                    tempFilePath = Path.GetTempPath() + Path.GetFileNameWithoutExtension(filepath) + ".jpg";
                    wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(tempFilePath, 0);
                    break;
                case ".jpg":
                case ".bmp":
                case ".png":
                case ".tiff":
                    // Case for other image types that don't need conversion
                    tempFilePath = filepath;
                    break;
                // With no extension at all, both sizes are forced to zero whatever was passed in.
                case "":
                    isEmpty = true;
                    break;
            }

            // Extensions not listed, such as ".jpeg" or ".tif", leave the path null. Loading it
            // then fails into the catch, which logs the error and leaves width and height as
            // passed.
            if (isEmpty)
            {
                width = height = 0;
            }
            else
            {
                try
                {
                    // Loading with false skips embedded colour management, and the using block
                    // releases the file once it has been measured.
                    using (Image imgTemp = Image.FromFile(tempFilePath, false))
                    {
                        if (imgTemp != null)
                        {
                            if (width == 0 || height == 0)
                            {
                                width = imgTemp.Width;
                                height = imgTemp.Height;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    writeLog("Error103");
                    writeLog(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Turns a calibration stored in an image's comment properties into a live record on every
        /// window and on MultipleScreen. Any record from a previous image is removed first, so at
        /// most one image-sourced record exists at a time.
        /// </summary>
        private void AddDemarcateFromImage(string filepath)
        {
            RemoveDemarcateFromImage();
            using (Image img = Image.FromFile(filepath, false)){
                foreach (int id in img?.PropertyIdList)
                {
                    // Only these two property IDs are read. The bytes are decoded as ASCII with
                    // NULs stripped, and the text must split into more than eight comma fields,
                    // laid out like a demarcate record.
                    if (id == 0x9286 || id==0x9C9C)
                    {
                        PropertyItem propItem = img.GetPropertyItem(id);
                        string userComment = Encoding.ASCII.GetString(propItem.Value).Replace("\0", "").Trim();
                        if (!string.IsNullOrEmpty(userComment))
                        {
                            try
                            {
                                string[] comments = userComment.Split(',');
                                if(comments.Length> 8)
                                {
                                    // The stored ID is replaced by the next free one, and the
                                    // width and height come from the image itself, not from fields
                                    // 6 and 7, so the record matches this picture.
                                    int index = GetMaxId();
                                    foreach (AxKoDrawLib.AxKoDraw kd in wnds.KoWindows)
                                    {
                                        kd.KoAddDemarcate(index, Convert.ToInt32(comments[1]), StringToFloat(comments[2]), Convert.ToInt32(comments[3]), Convert.ToInt32(comments[4]), comments[5], img.Width, img.Height, comments[8]);
                                    }
                                    MultipleScreen.KoAddDemarcate(index, Convert.ToInt32(comments[1]), StringToFloat(comments[2]), Convert.ToInt32(comments[3]), Convert.ToInt32(comments[4]), comments[5], img.Width, img.Height, comments[8]);

                                    strDemarcate = MultipleScreen.KoGetDemarcate();
                                    // Remembering the ID lets RemoveDemarcateFromImage undo this
                                    // record. The break stops after the first property that yields
                                    // a record.
                                    ImageDemarcate = index;
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A bad number in the comment is logged, and the loop moves on to
                                // the next property.
                                writeLog(ex.ToString());
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Removes the record added by AddDemarcateFromImage from every window and from
        /// MultipleScreen, then refreshes the cached block. -1 means no such record, so repeated
        /// calls are harmless.
        /// </summary>
        private void RemoveDemarcateFromImage()
        {
            if (ImageDemarcate >= 0)
            {
                foreach (AxKoDrawLib.AxKoDraw kd in wnds.KoWindows)
                {
                    kd.KoRemoveDemarcate(ImageDemarcate);
                }
                MultipleScreen.KoRemoveDemarcate(ImageDemarcate);
                strDemarcate = MultipleScreen.KoGetDemarcate();
                ImageDemarcate = -1;
            }
        }

        /// <summary>
        /// Saves the selected window to targetPath and carries over the comment property of
        /// originalPath. The comment is read before the save because both paths can name the same
        /// file, as KoSaveExistingFile passes, and the save overwrites it.
        /// </summary>
        private void KoSaveFileWithComment(string targetPath, string originalPath)
        {
            string originalComment = null;


            if (File.Exists(originalPath))
            {
                try
                {
                    using (Image sourceImage = Image.FromFile(originalPath))
                    {
                        // Only the first non-empty value of this one property is kept; errors
                        // while reading just skip the carry-over.
                        foreach (int id in sourceImage.PropertyIdList)
                        {
                            if (id == 0x9286)
                            {
                                PropertyItem propItem = sourceImage.GetPropertyItem(id);
                                originalComment = System.Text.Encoding.ASCII.GetString(propItem.Value).Replace("\0", "").Trim();
                                if (!string.IsNullOrEmpty(originalComment))
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine("Failed to read original comment: " + ex.Message);
                }
            }

            wnds.KoWindows[wnds.SelectedWindowIndex].KoSaveFile(targetPath, 0);

            if (!string.IsNullOrEmpty(originalComment) && File.Exists(targetPath))
            {
                try
                {
                    using (Image targetImage = Image.FromFile(targetPath))
                    {
                        // PropertyItem has no public constructor, so it is created through
                        // reflection with nonPublic set to true.
                        PropertyItem propItem = (PropertyItem)Activator.CreateInstance(typeof(PropertyItem), true);
                        propItem.Id = 0x9286;
                        propItem.Type = 2;
                        // A trailing NUL is appended and Len is set to the full byte count,
                        // including that NUL.
                        byte[] byteString = System.Text.Encoding.ASCII.GetBytes(originalComment + "\0");
                        propItem.Value = byteString;
                        propItem.Len = byteString.Length;

                        targetImage.SetPropertyItem(propItem);
                        // Image.FromFile keeps the file locked while the image is open, so the
                        // result goes to a ".tmp" file that replaces the target only after the
                        // image is disposed.
                        targetImage.Save(targetPath + ".tmp", targetImage.RawFormat);
                    }

                    File.Delete(targetPath);
                    File.Move(targetPath + ".tmp", targetPath);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine("Failed to restore comment: " + ex.Message);
                    // On failure the saved file is left without the comment, and any leftover
                    // ".tmp" file is removed.
                    if (File.Exists(targetPath + ".tmp"))
                    {
                        File.Delete(targetPath + ".tmp");
                    }
                }
            }
        }

        /// <summary>
        /// Re-saves a file in place, keeping its comment property.
        /// </summary>
        private void KoSaveExistingFile(string path)
        {
            KoSaveFileWithComment(path, path);
        }

        /// <summary>
        /// Adds a new calibration from the editor fields to the list, every window and
        /// MultipleScreen, and makes it the active one. A placeholder row named "Sample" is deleted
        /// first.
        /// </summary>
        private void BtDoccfAdd_Click(object sender, EventArgs e)
        {
            int deleteFlag = 0;
            for (int i = 0; i < cf.dataGV.Items.Count; i++) //判定是否是Sample文本，是则删除
            {
                ListViewItem lvi = cf.dataGV.Items[i];
                if (lvi.SubItems[1].Text == "Sample")
                {
                    // Clearing the list sets Items.Count to zero, so the loop ends after the first
                    // "Sample" row. The combo is then reset to a single "1_" entry for the name
                    // being added.
                    deleteSample(Int32.Parse(lvi.SubItems[0].Text));
                    cf.dataGV.Items.Clear();
                    Docmeasure.cbSelsetDiaoDin.Items.Clear();
                    Docmeasure.cbSelsetDiaoDin.Items.Add("1_" + cf.cfname.Text);
                    deleteFlag++;
                }
            }
            // Checks run in this order, and only the first failing one shows its message: unit
            // (56), name (57), empty length (59), length "0" (63), pixels (58). Nothing is added
            // unless all pass.
            if (cf.cfunit.SelectedItem == null)
            {
                MsgFromIni2(56);
            }
            else if (cf.cfname.Text == "" || cf.cfname.Text == null)
            {
                MsgFromIni2(57);
            }
            else if (cf.cfleangth.Text == "" || cf.cfleangth.Text == null)
            {
                MsgFromIni2(59);
            }
            else if (cf.cfleangth.Text == "0" || cf.cfleangth.Text == "")
            {
                MsgFromIni2(63);
            }
            else if (cf.cfPix.Text == "" || cf.cfPix.Text == null)
            {
                MsgFromIni2(58);
            }
            else
            {

                // A length typed as ".5" becomes "0.5" so it starts with a digit before it is
                // parsed.
                if (!char.IsDigit(cf.cfleangth.Text[0])) { cf.cfleangth.Text = "0" + cf.cfleangth.Text; }
                object[] objects = new object[7];
                int ID = GetMaxId();
                objects[0] = ID.ToString();
                objects[1] = cf.cfname.Text;
                objects[2] = cf.cfleangth.Text;
                objects[3] = cf.cfPix.Text;
                objects[4] = cf.cfunit.SelectedItem.ToString();
                objects[5] = cf.cftxt.Text;
                objects[6] = cf.cbXiaoShuDian.SelectedItem.ToString();
                ListViewItem data = new ListViewItem();
                data.SubItems[0].Text = objects[0].ToString();
                data.SubItems.Add(objects[1].ToString());
                data.SubItems.Add(objects[2].ToString());
                data.SubItems.Add(objects[3].ToString());
                data.SubItems.Add(objects[4].ToString());
                data.SubItems.Add(objects[5].ToString());
                data.SubItems.Add(objects[6].ToString());
                cf.dataGV.Items.Add(data);
                // Both sizes are zeroed first because SetKoaxMesure, called from
                // GetCurrentScreenResolution, fills them only when one of them is zero.
                igeWidth = igeHeigh = 0;
                GetCurrentScreenResolution(ref igeWidth, ref igeHeigh);
                foreach (AxKoDrawLib.AxKoDraw kd in wnds.KoWindows)
                {
                    kd.KoAddDemarcate(Convert.ToInt32(objects[0]), Convert.ToInt32(objects[3]), StringToFloat(objects[2].ToString()), Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), cf.cfunit.SelectedIndex, objects[1].ToString(), igeWidth, igeHeigh, objects[5].ToString());
                }
                MultipleScreen.KoAddDemarcate(Convert.ToInt32(objects[0]), Convert.ToInt32(objects[3]), StringToFloat(objects[2].ToString()), Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), cf.cfunit.SelectedIndex, objects[1].ToString(), igeWidth, igeHeigh, objects[5].ToString());
                // The new ID is made current on MultipleScreen, and refleshDemarcate then rebuilds
                // the lists from the controls.
                MultipleScreen.KoSetDemarcate(ID);
                refleshDemarcate();

            }
        }

        /// <summary>
        /// Works out the pixel size that records are matched against. The open file of the selected
        /// window comes first, but live video in single-screen mode replaces it with ddMainWidth
        /// and ddMainHeight. A zero left after that is filled from the selected camera's preview,
        /// or else from that window's player. Callers must pass zeros, or the file size is not
        /// read.
        /// </summary>
        private void GetCurrentScreenResolution(ref int width,ref int height)
        {
            // The label text of the selected window is the index into frame.CurFilePath, which can
            // differ from the window's own position.
            int SelectedIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);

            if (frame.CurFilePath[SelectedIndex] != null)
            {
                SetKoaxMesure(frame.CurFilePath[SelectedIndex], ref width, ref height);
            }
            if (wnds.ScreenNumber == 1 && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
            {
                width = ddMainWidth;
                height = ddMainHeight;
            }

            if (width == 0 || height == 0)
            {
                if (selectedCam != null)
                {
                    width = selectedCam.PreviewResolution.Width;
                    height = selectedCam.PreviewResolution.Height;
                }
                else
                {
                    if (hw_Players != null && wnds != null && hw_Players[wnds.SelectedWindowIndex] != null)
                    {
                        width = hw_Players[wnds.SelectedWindowIndex].nwidth;
                        height = hw_Players[wnds.SelectedWindowIndex].nheight;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one more than the largest record ID in the first window's block, or 1 when the
        /// block is empty. For example, IDs 3 and 7 give 8. An ID that does not parse counts as 0.
        /// </summary>
        private int GetMaxId()
        {
            try
            {
                int rt = 0;
                string str = wnds.KoWindows[0].KoGetDemarcate();
                if (str != "")
                {
                    string[] str1 = str.Split('\n');
                    // The first line and the last segment after the final newline are skipped, so
                    // only the record lines are read.
                    for (int i = 1; i < str1.Length - 1; i++)
                    {
                        string[] str2 = str1[i].Split(',');
                        string idText = str2[0];
                        int id;
                        int.TryParse(idText, out id);
                        if (id > rt)
                        {
                            rt = id;
                        }
                    }
                }
                return rt + 1;
            }
            catch (Exception)
            {
                // If reading the block fails, a random ID in [MAX_SIZE_DEVICE_DESCRIPTION, 99999)
                // is returned instead.
                Random random = new Random();
                return random.Next(MAX_SIZE_DEVICE_DESCRIPTION, 99999);
            }
        }

        /// <summary>
        /// Rewrites the selected calibration from the editor fields under its existing ID and sends
        /// it again to every window and to MultipleScreen. It uses the same validation order and
        /// messages as the add handler, and does nothing when no row is selected.
        /// </summary>
        private void BtDoccfEdit_Click(object sender, EventArgs e)
        {
            if (cf.dataGV.SelectedItems.Count <= 0)
            {
                return;
            }

            if (cf.cfunit.SelectedItem == null)
            {
                MsgFromIni2(56);
            }
            else if (cf.cfname.Text == "" || cf.cfname.Text == null)
            {
                MsgFromIni2(57);
            }
            else if (cf.cfleangth.Text == "" || cf.cfleangth.Text == null)
            {
                MsgFromIni2(59);
            }
            else if (cf.cfleangth.Text == "0" || cf.cfleangth.Text == "")
            {
                MsgFromIni2(63);
            }
            else if (cf.cfPix.Text == "" || cf.cfPix.Text == null)
            {
               MsgFromIni2(58);
            }
            else
            {


                if (!char.IsDigit(cf.cfleangth.Text[0])) { cf.cfleangth.Text = "0" + cf.cfleangth.Text; }
                object[] objects = new object[7];
                int ID = 1;
                ID = Int32.Parse(cf.dataGV.SelectedItems[0].SubItems[0].Text);
                objects[0] = ID.ToString();
                objects[1] = cf.cfname.Text;
                objects[2] = cf.cfleangth.Text;
                objects[3] = cf.cfPix.Text;
                objects[4] = cf.cfunit.SelectedItem.ToString();
                objects[5] = cf.cftxt.Text;
                objects[6] = cf.cbXiaoShuDian.SelectedItem.ToString();
                cf.dataGV.SelectedItems[0].SubItems[0].Text = ID.ToString();
                cf.dataGV.SelectedItems[0].SubItems[1].Text = objects[1].ToString();
                cf.dataGV.SelectedItems[0].SubItems[2].Text = objects[2].ToString();
                cf.dataGV.SelectedItems[0].SubItems[3].Text = objects[3].ToString();
                cf.dataGV.SelectedItems[0].SubItems[4].Text = objects[4].ToString();
                cf.dataGV.SelectedItems[0].SubItems[5].Text = objects[5].ToString();
                cf.dataGV.SelectedItems[0].SubItems[6].Text = objects[6].ToString();

                int SelectedIndex = int.Parse(wnds.listLabel[wnds.SelectedWindowIndex].Text);

                // The size comes from the open file when there is one, and otherwise defaults to
                // 1550 by 1280. Live video in single-screen mode overrides both.
                if (frame.CurFilePath[SelectedIndex] != null)
                {
                    igeWidth = igeHeigh = 0;
                    SetKoaxMesure(frame.CurFilePath[SelectedIndex], ref igeWidth, ref igeHeigh);
                }
                else
                {
                    igeWidth = 1550;
                    igeHeigh = 1280;
                }

                if (wnds.ScreenNumber == 1 && wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                {
                    igeWidth = ddMainWidth;
                    igeHeigh = ddMainHeight;
                }

                foreach (AxKoDrawLib.AxKoDraw kd in wnds.KoWindows)
                {
                    // If either size is still zero, the pair is replaced by WM_USER and 768 before
                    // the record is sent.
                    if (igeHeigh == 0 || igeWidth == 0)
                    {
                        igeWidth = WM_USER;
                        igeHeigh = 768;
                    }
                    kd.KoAddDemarcate(Convert.ToInt32(objects[0]), Convert.ToInt32(objects[3]), StringToFloat(objects[2].ToString()), Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), cf.cfunit.SelectedIndex, objects[1].ToString(), igeWidth, igeHeigh, objects[5].ToString());

                }

                MultipleScreen.KoAddDemarcate(Convert.ToInt32(objects[0]), Convert.ToInt32(objects[3]), StringToFloat(objects[2].ToString()), Convert.ToInt32(cf.cbXiaoShuDian.SelectedItem.ToString()), cf.cfunit.SelectedIndex, objects[1].ToString(), igeWidth, igeHeigh, objects[5].ToString());

                // The cache is refreshed so later imports and checks see the edited record.
                strDemarcate = MultipleScreen.KoGetDemarcate();
            }
        }

        /// <summary>
        /// Applies the selected calibration to all windows and rebuilds the measure combo with the
        /// records whose width and height match the current picture. With no selection, only the
        /// combo is rebuilt.
        /// </summary>
        private void btDocOK_Click(object sender, EventArgs e)
        {
            int curWidth = 0, curHeight = 0;
            GetCurrentScreenResolution(ref curWidth, ref curHeight);

            if (cf.dataGV.SelectedItems.Count != 0)
            {
                if (cf.dataGV.SelectedItems[0].Text != null)
                {
                    int objectId, pixelLength;
                    float actualLength;
                    string calibrationName;
                    bool SaveScaleFlag = false;

                    // In single-screen mode a visible scale is hidden while the calibration
                    // changes, and it is shown again at the end through Set_SetScale.
                    if (wnds.ScreenNumber == 1)//画图状态取消
                    {
                        if (wnds.VideoSourPlayerlist[wnds.SelectedWindowIndex].Visible)
                        {
                            int flag = MultipleScreen.KoIsShowScale();
                            if (flag == 1)
                            {
                                SaveScaleFlag = true;
                                MultipleScreen.KoShowScale(0);
                            }
                        }
                        else
                        {
                            int flag = wnds.KoWindows[wnds.SelectedWindowIndex].KoIsShowScale();
                            if (flag == 1)
                            {
                                SaveScaleFlag = true;
                                wnds.KoWindows[wnds.SelectedWindowIndex].KoShowScale(0);
                            }
                        }
                    }

                    // A length that fails to parse shows message 36, and nothing is applied.
                    if (float.TryParse(cf.dataGV.SelectedItems[0].SubItems[2].Text, out actualLength))
                    {
                        DocIdflag = objectId = Int32.Parse(cf.dataGV.SelectedItems[0].Text);
                        pixelLength = Int32.Parse(cf.dataGV.SelectedItems[0].SubItems[3].Text);
                        calibrationName = cf.dataGV.SelectedItems[0].SubItems[1].Text;
                        // Maps the row's unit text to SetMesureSize: mm 0, cm 1, inch 2, μm 3. Any
                        // other unit shows message 60 and returns before anything is applied. This
                        // mapping differs from the unit index list used below.
                        switch (cf.dataGV.SelectedItems[0].SubItems[4].Text.ToLower())
                        {
                            case "mm":
                                SetMesureSize = 0;
                                break;
                            case "cm":
                                SetMesureSize = 1;
                                break;
                            case "inch":
                                SetMesureSize = 2;
                                break;
                            case "μm":
                                SetMesureSize = 3;
                                break;
                            default:
                                MsgFromIni2(60);
                                return;
                        }

                        foreach (AxKoDrawLib.AxKoDraw kd in wnds.KoWindows)
                        {
                            if (igeHeigh == 0 || igeWidth == 0)
                            {
                                igeWidth = WM_USER;
                                igeHeigh = 768;
                            }
                            kd.KoSetDemarcate(DocIdflag);
                        }
                        MultipleScreen.KoSetDemarcate(DocIdflag);
                        SetMesureFlag();
                        strDemarcate = wnds.KoWindows[0].KoGetDemarcate();
                        if (strDemarcate != "")
                        {
                            string[] str1, str2, str3;
                            str1 = strDemarcate.Split('\n');
                            // The first field of the block's first line is compared with each
                            // record ID to decide which combo entry to select.
                            str2 = str1[0].Split(',');
                            int ID = Int32.Parse(str2[0]);
                            Docmeasure.cbSelsetDiaoDin.Items.Clear();
                            for (int i = 1; i < str1.Length - 1; i++)
                            {
                                str3 = str1[i].Split(',');
                                string strID = str3[0];
                                string III = i.ToString();
                                string strPixel = str3[1];
                                string anewStep = StringToFloat(str3[2]).ToString();
                                string strName = str3[5];

                                string unit = str3[4];
                                // Maps the stored unit index to its label: 0 μm, 1 mm, 2 cm, 3
                                // inch, 4 mil, 5 thou. Other values keep the raw number.
                                switch (Int32.Parse(str3[4]))
                                {
                                    case 0:
                                        unit = "μm";
                                        break;
                                    case 1:
                                        unit = "mm";
                                        break;
                                    case 2:
                                        unit = "cm";
                                        break;
                                    case 3:
                                        unit = "inch";
                                        break;
                                    case 4:
                                        unit = "mil";
                                        break;
                                    case 5:
                                        unit = "thou";
                                        break;
                                }

                                string scale = str3[3];
                                string  remark = str3[8];
                                string[] stractTop = { strID, strName, anewStep, strPixel, unit, scale, str3[6], str3[7], remark };

                                // Only records made at the current width and height are listed,
                                // numbered 1_, 2_ and so on in list order. For example, at
                                // 1920×1080 a record saved for 1280×720 is left out.
                                if (Int32.Parse(str3[6]) == curWidth && Int32.Parse(str3[7]) == curHeight)
                                {
                                    Docmeasure.cbSelsetDiaoDin.Items.Add((Docmeasure.cbSelsetDiaoDin.Items.Count + 1).ToString() + "_" + str3[5]);
                                    if (str2[0] == str3[0])
                                    {
                                        Docmeasure.cbSelsetDiaoDin.SelectedIndex = Docmeasure.cbSelsetDiaoDin.Items.Count - 1;
                                    }
                                }
                            }
                        }
                        if (wnds.ScreenNumber == 1)
                        if (SaveScaleFlag)
                            Set_SetScale(Save_Scale_lenght);
                    }
                    else
                        MsgFromIni2(36);
                }
                else
                    MsgFromIni2(26);
            }
            else
            {
                // With no row selected, the combo is rebuilt with the same resolution filter, but
                // no calibration is applied.
                strDemarcate = wnds.KoWindows[0].KoGetDemarcate();
                if (strDemarcate != "")
                {
                    string[] str1, str2, str3;
                    str1 = strDemarcate.Split('\n');
                    Docmeasure.cbSelsetDiaoDin.Items.Clear();
                    str2 = str1[0].Split(',');
                    for (int i = 1; i < str1.Length - 1; i++)
                    {
                        str3 = str1[i].Split(',');
                        string strID = str3[0];
                        string III = i.ToString();
                        string strPixel = str3[1];
                        string anewStep = StringToFloat(str3[2]).ToString();
                        string strName = str3[5];

                        string unit = str3[4];
                        switch (Int32.Parse(str3[4]))
                        {
                            case 0:
                                unit = "μm";
                                break;
                            case 1:
                                unit = "mm";
                                break;
                            case 2:
                                unit = "cm";
                                break;
                            case 3:
                                unit = "inch";
                                break;
                            case 4:
                                unit = "mil";
                                break;
                            case 5:
                                unit = "thou";
                                break;
                        }

                        string scale = str3[3];

                        string remark = str3[8];

                        string[] stractTop = { strID, strName, anewStep, strPixel, unit, scale, str3[6], str3[7], remark };

                        if (Int32.Parse(str3[6]) == curWidth && Int32.Parse(str3[7]) == curHeight)
                        {
                            Docmeasure.cbSelsetDiaoDin.Items.Add((Docmeasure.cbSelsetDiaoDin.Items.Count + 1).ToString() + "_" + str3[5]);
                            if (str2[0] == str3[0])
                            {
                                Docmeasure.cbSelsetDiaoDin.SelectedIndex = Docmeasure.cbSelsetDiaoDin.Items.Count - 1;
                            }
                        }
                    }
                }
            }

        }
    }
}
