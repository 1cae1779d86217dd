/*
 * Adjusts the brightness of multi-channel images, merges several shots into one picture, and keeps
 * a table of ping results for camera, phone and typed addresses. Brightness is changed in several
 * ways: an unsafe GDI+ byte loop that can also shift the picture, per-pixel OpenCV loops, and an
 * ImageMagick modulate that returns an OpenCV Mat. Merging is a chain: Deal turns each image into
 * a blurred edge-strength map, id_Mat records which image is strongest at each pixel, and ImMerge
 * copies each pixel from that image. Channel rows are added to exListView1 and to MultiChanneList
 * in the same order, so a row index matches a list index. For pinging, pingformInit wires the
 * handlers; Shown and the button register each new address in website, collection and tmTable with
 * its own one-second timer; OnTimer updates the matching row on the UI thread; FormClosing
 * disposes the timers and empties that shared state.
 */
namespace Veltetec {
    using System;
    using Veltetec.oComponent;
    using Veltetec;
    using System.Drawing;
    using Newtonsoft.Json;
    using OpenCvSharp;
    using OpenCvSharp.Extensions;
    using ImageMagick;
    using System.IO;
    using System.Windows.Forms;
    using test;
    using System.Drawing.Imaging;
    using System.Collections;
    using System.Data.Sql;
    using System.Linq;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Timers;
    using System.Web;
    using System.Xml.Serialization;
    using AForge;
    using AForge.Video;
    using Math = System.Math;
    using PixelFormat = System.Drawing.Imaging.PixelFormat;
    using Thread = System.Threading.Thread;
    
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        //增加亮度算法1
        private unsafe System.Drawing.Bitmap BrightnessP(string s_ImageName, int v, int x_offset_, int y_offset_)
        {
            // A missing file gives null rather than an exception, so callers must check the result
            // before using it.
            string imageName1 = OpenMultiChanneImagePath + "\\" + s_ImageName;
            if (!File.Exists(imageName1))
                return null;

            // Maps a 0..100 slider value to a signed step added to every byte: 50 gives 0, 60
            // gives +50, 0 gives -250 and 100 gives +250.
            v = (v - 50) * 5;
            System.Drawing.Bitmap image1 = new System.Drawing.Bitmap(imageName1);
            // A fresh 24-bit canvas fixes the layout at 3 bytes per pixel, whatever format the
            // file uses, which the pointer loop below depends on.
            System.Drawing.Bitmap image = new System.Drawing.Bitmap(image1.Width, image1.Height, PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(image);
            // White shows wherever the shifted picture does not reach: with x_offset_ = 10 the
            // left 10 columns stay white and the rightmost 10 source columns fall off the canvas.
            g.FillRectangle(System.Drawing.Brushes.White, new System.Drawing.Rectangle(0, 0, image1.Width, image1.Height));
            g.DrawImage(
                image1,
                new System.Drawing.Rectangle(x_offset_, y_offset_, image1.Width, image1.Height),
                0,
                0,
                image1.Width,
                image1.Height,
            System.Drawing.GraphicsUnit.Pixel);
            // The source bitmap is disposed once it has been copied; from here on only the canvas
            // is used and returned.
            g.Dispose();
            image1.Dispose();
            image1 = image;
            image = null;

            System.Drawing.Imaging.BitmapData data = image1.LockBits(
                new System.Drawing.Rectangle(0, 0, image1.Width, image1.Height),
                System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            int length = image1.Width * image1.Height * 3;
            System.IntPtr iptr = data.Scan0;
            int offset = data.Stride;
            byte* ptr = (byte*)(void*)iptr;
            int val;
            // Each row walks Width*3 bytes and treats blue, green and red alike, clamping each sum
            // to 0..255; for example 240 + 50 gives 255 and 30 - 250 gives 0.
            for (int j = 0; j < image1.Height; j++)
            {
                for (int i = 0; i < image1.Width * 3; i++, ptr++)
                {
                    val = (int)(*ptr) + v;
                    val = val > 255 ? 255 : (val < 0 ? 0 : val);
                    *ptr = (byte)val;
                }
                // Jumps over the padding at the end of each row: a 5-pixel row holds 15 bytes but
                // its stride is 16, so 1 byte is skipped.
                ptr += offset - image1.Width * 3;
            }
            // The bits must be unlocked before the bitmap is returned, or later drawing calls on
            // it would fail.
            image1.UnlockBits(data);
            return image1;
        }
        //增加亮度算法2
        private unsafe System.Drawing.Bitmap BrightnessP(System.Drawing.Bitmap Scr1, int v, int x_offset_, int y_offset_)
        {
            // Uses the same slider mapping as the overload that loads from a file: (v - 50) * 5.
            v = (v - 50) * 5;
            // With no offset, the caller's own bitmap is locked and brightened in place and then
            // returned, so Scr1 is changed.
            System.Drawing.Bitmap image = Scr1;
                // Only a non-zero shift builds a new white-filled 24-bit canvas; in that case Scr1
                // is left untouched and is not disposed here.
                if (x_offset_ != 0 || y_offset_ != 0)
                {
                    System.Drawing.Bitmap image1 = new System.Drawing.Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
                    Graphics g = Graphics.FromImage(image1);
                    g.FillRectangle(System.Drawing.Brushes.White, new System.Drawing.Rectangle(0, 0, image.Width, image.Height));
                    g.DrawImage(
                        Scr1,
                        new System.Drawing.Rectangle(x_offset_, y_offset_, image.Width, image.Height),
                        0,
                        0,
                        image.Width,
                        image.Height,
                    System.Drawing.GraphicsUnit.Pixel);
                    g.Dispose();
                    image = image1;
                    image1 = null;
                }
            // Locked as 24-bit so that the loop below can step through 3 bytes per pixel and use
            // the stride to skip row padding.
            BitmapData data = image.LockBits(
                new Rectangle(0, 0, image.Width, image.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            int length = image.Width * image.Height * 3;
            IntPtr iptr = data.Scan0;
            int offset = data.Stride;
            byte* ptr = (byte*)(void*)iptr;
            int val;
            for (int j = 0; j < image.Height; j++)
            {
                for (int i = 0; i < image.Width * 3; i++, ptr++)
                {
                    val = (int)(*ptr) + v;
                    val = val > 255 ? 255 : (val < 0 ? 0 : val);
                    *ptr = (byte)val;
                }
                ptr += offset - image.Width * 3;
            }
            image.UnlockBits(data);
            return image;
        }

        /// <summary>
        /// Fills every element of Temp_Mat with pos, for either one or three channels, and adds it
        /// to src so every pixel gets brighter by pos. The result is shown in an OpenCV window; src
        /// is left as it was.
        /// </summary>
        static void Trackbar(int pos, Mat src, Mat Temp_Mat, Mat output_Mat)
        {
            // 添加亮度值
            for (int row = 0; row < Temp_Mat.Height; row++)
            {
                for (int col = 0; col < Temp_Mat.Width; col++)
                {
                    if (Temp_Mat.Channels() == 1)
                    {
                        Temp_Mat.Set<byte>(row, col, (byte)pos);
                    }
                    else
                    {
                        Vec3b p3 = Temp_Mat.Get<Vec3b>(row, col);
                        p3.Item0 = (byte)pos;
                        p3.Item1 = (byte)pos;
                        p3.Item2 = (byte)pos;
                        Temp_Mat.Set<Vec3b>(row, col, p3);
                    }
                }
            }
            // Cv2.Add saturates for 8-bit data, so 200 + 100 gives 255 rather than wrapping
            // around.
            Cv2.Add(src, Temp_Mat, output_Mat);
            // 显示图片
            Cv2.ImShow("亮度调整", output_Mat);
        }
        //增加亮度
        public void Funtion1(string path, Mat src, float beta1)
        {
            // Builds a copy of src where each colour value becomes value*1 + beta1; for example
            // 200 with beta1 = 80 gives 280, which is clamped to 255.
            Mat tmp = new Mat(src.Size(), src.Type());
            int rows = src.Rows;
            int cols = src.Cols;
            int chanel = src.Channels();
            float aplha = 1.0f;
            float beta = beta1;

            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    if (chanel == 1)
                    {
                        float v = src.At<float>(i, j);
                        tmp.Set(i, j, v);
                    }
                    else if (chanel == 3)
                    {
                        // Each value is clamped to 0..255 before the byte cast.
                        Vec3b p1 = new Vec3b
                        {
                            Item0 = (byte)Math.Max(0f, Math.Min(255f, src.At<Vec3b>(i, j).Item0 * aplha + beta)),
                            Item1 = (byte)Math.Max(0f, Math.Min(255f, src.At<Vec3b>(i, j).Item1 * aplha + beta)),
                            Item2 = (byte)Math.Max(0f, Math.Min(255f, src.At<Vec3b>(i, j).Item2 * aplha + beta))
                        };
                        tmp.Set(i, j, p1);
                    }
                }
            }
            // The adjusted image goes to pic2 and the unchanged source to pic1, both stretched, so
            // the two can be compared side by side.
            MultiChannelform.pic2.BackgroundImageLayout = ImageLayout.Stretch;
            MultiChannelform.pic2.BackgroundImage = MatToBitmap(tmp);
            MultiChannelform.pic1.BackgroundImageLayout = ImageLayout.Stretch;
            MultiChannelform.pic1.BackgroundImage = MatToBitmap(src);
        }
        //增加亮度、饱和度、对比度（这种效果好）
        private Mat Mat_Brightness(string s_ImageName, float beta1)
        {
            // Doubling makes 50 the neutral point: 50 becomes 100% brightness, which leaves the
            // image unchanged, and 75 becomes 150%. Saturation and hue stay at 100%.
            beta1 *= 2;
            string imageName1 = OpenMultiChanneImagePath + "\\" + s_ImageName;
            MagickImage image = new MagickImage(imageName1);
            image.Modulate(new Percentage(beta1), new Percentage(100), new Percentage(100));
            // The modulated image goes through BMP bytes into a GDI+ Bitmap and then into an
            // OpenCV Mat, so callers get a Mat rather than a MagickImage.
            return BitmapToMat(new Bitmap(new MemoryStream(image.ToByteArray(MagickFormat.Bmp))));
        }
        //图片类型转换
        public static Mat BitmapToMat(System.Drawing.Bitmap dstbitmap)
        {
            // Thin wrappers over OpenCvSharp's BitmapConverter, shared by the brightness and
            // display code in this form.
            Mat srcMat = BitmapConverter.ToMat(dstbitmap);
            return srcMat;
        }
        //图片类型转换
        public static System.Drawing.Bitmap MatToBitmap(Mat dst)
        {
            return BitmapConverter.ToBitmap(dst);
        }

        //多通道
        private void MultiChannelform_exListView1_cb1_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds one channel row to exListView1 along with a matching MultiChanneListView entry.
        /// cbVisible_Enabled controls whether the row's combo box can be used. The number of rows
        /// before the call becomes the new row's index and its default name suffix.
        /// </summary>
        private void MultiChannelform_exListView1_addItem(bool cbVisible_Enabled)
        {
            int Count = MultiChannelform.exListView1.Items.Count;
            MultiChannelform.exListView1.BeginUpdate();
            // The first column shows the row index, and tab order is keyed to the same index.
            EXListViewItem EXitem = new EXListViewItem(Count.ToString());
            EXControlListViewSubItem subitemButton = new EXControlListViewSubItem();
            TipButton bt = new TipButton();
            bt.BackColor = MultiChannelform.exListView1.BackColor;
            bt.Text = "";
            bt.TabIndex = Count;//控制Tab排序，给值必须和Form的Tab排序同时配套，否则异常
            bt.MouseClick += new MouseEventHandler(MultiChannelform_exListView1_bt_MouseClick);
            EXControlListViewSubItem subitemcomboBox = new EXControlListViewSubItem();
            ComboBoxEx COMOcom = new ComboBoxEx();
            COMOcom.ImageList = MultiChannelImageList;
            COMOcom.Font = new Font(frame.CurFont.Name, 8F);
            COMOcom.Enabled = cbVisible_Enabled;
            // Removing the handler before adding it means each event fires the handler only once
            // per combo box.
            COMOcom.DropDown -= new EventHandler(MultiChannelform_exListView1_cb1_DropDown);
            COMOcom.DropDown += new EventHandler(MultiChannelform_exListView1_cb1_DropDown);
            COMOcom.SelectedIndexChanged -= new EventHandler(MultiChannelform_exListView1_cb1_SelectedIndexChanged);
            COMOcom.SelectedIndexChanged += new EventHandler(MultiChannelform_exListView1_cb1_SelectedIndexChanged);
            COMOcom.TabIndex = Count;//控制Tab排序，给值必须和Form的Tab排序同时配套，否则异常
            COMOcom.ForeColor = MultiChannelform.exListView1.ForeColor;
            COMOcom.BackColor = MultiChannelform.exListView1.BackColor;
            MultiChannelform.exListView1.AddControlToSubItem(bt, subitemButton);
            MultiChannelform.exListView1.AddControlToSubItem(COMOcom, subitemcomboBox);
            MultiChanneListView mlv = new MultiChanneListView();
            EXitem.SubItems.Add(subitemButton);
            EXitem.SubItems.Add(subitemcomboBox);
            // Mode 0 shows the columns name, x offset, y offset and brightness. The text comes
            // from the new entry's defaults, and the name is also stored in the entry.
            if (MultiChannelMode == 0)
            {
                ListViewItem.ListViewSubItem subitem1 = new ListViewItem.ListViewSubItem();
                subitem1.Text = mlv.ChanneName = oLang.oReadLangFromIni("MultiChannelForm", "Text_ChanneName") + Count.ToString();
                EXitem.SubItems.Add(subitem1);
                ListViewItem.ListViewSubItem subitem2 = new ListViewItem.ListViewSubItem();
                subitem2.Text = mlv.x_offset.ToString();
                EXitem.SubItems.Add(subitem2);
                ListViewItem.ListViewSubItem subitem3 = new ListViewItem.ListViewSubItem();
                subitem3.Text = mlv.y_offset.ToString();
                EXitem.SubItems.Add(subitem3);
                ListViewItem.ListViewSubItem subitem4 = new ListViewItem.ListViewSubItem();
                subitem4.Text = mlv.Brightness.ToString();
                EXitem.SubItems.Add(subitem4);
            }
            else if (MultiChannelMode == 1)
            {
                ListViewItem.ListViewSubItem subitem1 = new ListViewItem.ListViewSubItem();
                subitem1.Text = mlv.ChanneName = oLang.oReadLangFromIni("MultiChannelForm", "Text_ChanneName") + Count.ToString();
                EXitem.SubItems.Add(subitem1);
                // Mode 1 adds a colour label between the name and the offsets. Clicking the label
                // goes to the colour handler, so its columns sit one place later than in mode 0.
                EXControlListViewSubItem subitem5 = new EXControlListViewSubItem();
                Label label1 = new Label();
                label1.BackColor = MultiChannelform.exListView1.BackColor;
                label1.Text = "";
                label1.Refresh();
                label1.TabIndex = Count;//控制Tab排序，给值必须和Form的Tab排序同时配套，否则异常
                label1.MouseClick += new MouseEventHandler(MultiChannelform_exListView1_btColor1_MouseClick);
                MultiChannelform.exListView1.AddControlToSubItem(label1, subitem5);
                EXitem.SubItems.Add(subitem5);
                ListViewItem.ListViewSubItem subitem2 = new ListViewItem.ListViewSubItem();
                subitem2.Text = mlv.x_offset.ToString();
                EXitem.SubItems.Add(subitem2);
                ListViewItem.ListViewSubItem subitem3 = new ListViewItem.ListViewSubItem();
                subitem3.Text = mlv.y_offset.ToString();
                EXitem.SubItems.Add(subitem3);
                ListViewItem.ListViewSubItem subitem4 = new ListViewItem.ListViewSubItem();
                subitem4.Text = mlv.Brightness.ToString();
                EXitem.SubItems.Add(subitem4);
            }
            // The list view row and the data entry are appended together, which keeps row i paired
            // with MultiChanneList[i]; any other mode still appends both, with only the button and
            // combo box columns.
            MultiChannelform.exListView1.Items.Add(EXitem);
            MultiChanneList.Add(mlv);
            MultiChannelform.exListView1.EndUpdate();
        }

        public void addItemTest()
        {
            // Adds six enabled channel rows, indexed from the current row count.
            for (int i = 0; i < 6; ++i)
            {
                MultiChannelform_exListView1_addItem(true);
            }
        }

        /// <summary>
        /// Turns one BGR image into an edge-strength map: it converts to gray, takes 3x3 Sobel
        /// derivatives in x and y, computes their magnitude and blurs it. The result is a 64-bit
        /// float Mat of the same size, where larger values mean more sharp detail nearby.
        /// </summary>
        public static Mat Deal(Mat ImIn)
        //色彩模型的转化
        {
            //图片灰度化
            Mat ImGray = new Mat();
            Cv2.CvtColor(ImIn, ImGray, ColorConversionCodes.BGR2GRAY);
            //focus
            Mat Temp_x = new Mat();//创建x方向导数图像
            Mat Temp_y = new Mat();//创建y方向导数图像
            // The derivatives are 16-bit signed so negative slopes are kept, and edges are
            // replicated so border pixels still get a value.
            Cv2.Sobel(ImGray, Temp_x, MatType.CV_16S, 1, 0, 3, 1, 0, BorderTypes.Replicate);//x方向
            Cv2.Sobel(ImGray, Temp_y, MatType.CV_16S, 0, 1, 3, 1, 0, BorderTypes.Replicate);//y方向
            int cols = Temp_x.Cols;
            int rows = Temp_y.Rows;
            Mat sobel_mat = new Mat(Temp_x.Size(), MatType.CV_64F);
            var indexer1 = Temp_x.GetGenericIndexer<short>();
            var indexer2 = Temp_y.GetGenericIndexer<short>();
            var indexer3 = sobel_mat.GetGenericIndexer<double>();
            for (int i = 0; i < rows; ++i)
            {
                for (int j = 0; j < cols; ++j)
                {
                    short val1 = indexer1[i, j];
                    short val2 = indexer2[i, j];
                    // Gradient magnitude per pixel is sqrt(gx² + gy²); for example gx = 3 and gy =
                    // 4 give 5.
                    double tmp1 = Math.Pow(val1, 2);
                    double tmp2 = Math.Pow(val2, 2);
                    double value = Math.Sqrt(tmp1 + tmp2);
                    indexer3[i, j] = value;
                }
            }
            // Blurring with sigma 11 and a kernel size taken from CR_INVALID_DATA spreads each
            // pixel's score over its neighbourhood, so the later choice of image changes in
            // patches rather than pixel by pixel.
            Cv2.GaussianBlur(sobel_mat, sobel_mat, new OpenCvSharp.Size(CR_INVALID_DATA, CR_INVALID_DATA), 11, 0, BorderTypes.Default);
            return sobel_mat;
        }

        //判断哪张图片focus为最大，并生成一张focus矩阵
        public static Mat id_Mat(Mat[] coll)
        {
            // All maps are read at the size of coll[0], so each one must match it and be a 64-bit
            // float Mat, such as Deal returns.
            int rows = coll[0].Rows;
            int cols = coll[0].Cols;
            // Starts every pixel at index 0, so pixels where coll[0] scores highest keep 0.
            Mat ID_Mat = new Mat(coll[0].Size(), MatType.CV_8U, Scalar.All(0));
            var indexer = ID_Mat.GetGenericIndexer<byte>();
            // temp is coll[0] itself, so the running maximum is written into the caller's first
            // map; after the call coll[0] holds the per-pixel maximum over all maps.
            Mat temp = coll[0];
            var indexer1 = temp.GetGenericIndexer<double>();
            for (int i = 1; i < coll.Length; ++i)
            {
                Mat tmp = coll[i];
                var indexer2 = tmp.GetGenericIndexer<double>();
                for (int j = 0; j < rows; ++j)
                {
                    for (int k = 0; k < cols; ++k)
                    {
                        double value1 = indexer1[j, k];
                        double value2 = indexer2[j, k];
                        // Ties go to the later image: if maps 0 and 2 both score 5.0 at a pixel
                        // and map 1 scores lower, that pixel gets index 2.
                        if (value1 <= value2)
                        {
                            indexer1[j, k] = value2;
                            indexer[j, k] = (byte)i;
                        }
                    }
                }
            }
            return ID_Mat;
        }
        //图片合成
        public static Mat ImMerge(Mat IDIm, Mat[] Coll_Ori)
        {
            // Builds the merged image by copying each pixel from the source image named by IDIm at
            // that position. All sources must be 3-channel 8-bit images the same size as IDIm.
            Mat NewIm = new Mat(Coll_Ori[0].Size(), Coll_Ori[0].Type());
            var indexer = NewIm.GetGenericIndexer<Vec3b>();
            var indexer1 = IDIm.GetGenericIndexer<byte>();
            int rows = IDIm.Rows;
            int cols = IDIm.Cols;
            // Each pixel matches exactly one index, so every pixel is written in exactly one pass
            // over the images.
            for (int i = 0; i < Coll_Ori.Length; ++i)
            {
                for (int j = 0; j < rows; ++j)
                {
                    for (int k = 0; k < cols; ++k)
                    {
                        int ch = indexer1[j, k];
                        if (ch == i)
                        {
                            var indexer2 = Coll_Ori[i].GetGenericIndexer<Vec3b>();
                            indexer[j, k] = indexer2[j, k];
                        }
                    }
                }
            }

            return NewIm;
        }

        /// <summary>
        /// Gives the ping window this form's colours and font, binds its grid to collection, and
        /// sets the seven column headers and the button text from the language file.
        /// </summary>
        public void pingformInit()
        {
            pingform.BackColor = this.BackColor;
            pingform.ForeColor = this.ForeColor;
            foreach (Control Control in pingform.Controls)
            {
                Control.Font = frame.CurFont;
                Control.ForeColor = this.ForeColor;
                Control.BackColor = this.BackColor;
            }

            pingform.gcPing.ForeColor = System.Drawing.Color.Black;

            // The grid shows the collection, so adding or resetting an item there is what makes a
            // row appear or refresh.
            pingform.gcPing.DataSource = this.collection;
            pingform.gcPing.AutoGenerateColumns = false;

            pingform.gcPing.Columns[0].HeaderText = oLang.oReadLangFromIni("pingform", "Text_Columns0");
            pingform.gcPing.Columns[1].HeaderText = oLang.oReadLangFromIni("pingform", "Text_Columns1");
            pingform.gcPing.Columns[2].HeaderText = oLang.oReadLangFromIni("pingform", "Text_Columns2");
            pingform.gcPing.Columns[3].HeaderText = oLang.oReadLangFromIni("pingform", "Text_Columns3");
            pingform.gcPing.Columns[4].HeaderText = oLang.oReadLangFromIni("pingform", "Text_Columns4");
            pingform.gcPing.Columns[5].HeaderText = oLang.oReadLangFromIni("pingform", "Text_Columns5");
            pingform.gcPing.Columns[6].HeaderText = oLang.oReadLangFromIni("pingform", "Text_Columns6");

            // Set on the PingData type, so the failure text is the same for every row.
            PingData.RequestFailure = oLang.oReadLangFromIni("pingform", "Text_RequestFailure");

            pingform.but_Ping.Text = oLang.oReadLangFromIni("pingform", "Text_but_Ping");
            // Each handler is removed before being added, so calling this method again does not
            // attach it twice.
            pingform.Shown -= PingForm_Shown;
            pingform.Shown += PingForm_Shown;
            pingform.but_Ping.Click -= but_Ping_Click;
            pingform.but_Ping.Click += but_Ping_Click;
            pingform.FormClosing -= pingform_FormClosing;
            pingform.FormClosing += pingform_FormClosing;
        }

        /// <summary>
        /// Shuts down pinging when the window closes. It disposes every timer, empties the address
        /// list, the timer table and the row collection, and disposes the Ping held in stateValue.
        /// Any exception is swallowed so the window can still close.
        /// </summary>
        private void pingform_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Timers are disposed before the collection is cleared. Callbacks already running
                // can still arrive afterwards, and OnTimer's inner catch handles those.
                foreach (DictionaryEntry item in this.tmTable)
                {
                    (item.Value as System.Threading.Timer).Dispose();
                }

                if (this.website != null && this.website.Count > 0)
                {
                    this.website.Clear();
                }
                if (this.tmTable != null && this.tmTable.Count > 0)
                {
                    this.tmTable.Clear();
                }
                if (this.collection != null && this.collection.Count > 0)
                {
                    this.collection.Clear();
                }
                if (this.stateValue.ping != null)
                {
                    this.stateValue.ping.Dispose();
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Registers every teacher camera, other IP camera and phone address that is not already
        /// being pinged. Each gets a grid row labelled with its display or student name, and a
        /// timer with its own Ping that fires at once and then every second.
        /// </summary>
        private void PingForm_Shown(object sender, EventArgs e)
        {
            var i = 0;
            while (i < mTeacherIPCam.Count)
            {
                // website is the list that prevents duplicates. An address that appears twice
                // across the three sources gets only one row and one timer, labelled with the
                // first name found.
                if (this.website.Contains(mTeacherIPCam[i].szIp.ToString()))
                {
                }
                else
                {
                    this.website.Add(mTeacherIPCam[i].szIp.ToString());
                    // SetPing appends the row, which is why the cameraname cell of the grid's last
                    // row is the one just added.
                    this.SetPing(mTeacherIPCam[i].szIp.ToString());
                    this.stateValue = new StateValue();
                    this.stateValue.pingtext = mTeacherIPCam[i].szIp.ToString();
                    this.stateValue.ping = new System.Net.NetworkInformation.Ping();
                    // Due time 0 starts the first ping immediately and period 1000 repeats it
                    // every second. The timer is kept under its address in tmTable so closing the
                    // window can dispose it.
                    var tm = new System.Threading.Timer(OnTimer, this.stateValue, 0, 1000);
                    this.tmTable.Add(mTeacherIPCam[i].szIp.ToString(), tm);
                    pingform.gcPing.Rows[pingform.gcPing.Rows.Count - 1].Cells["cameraname"].Value = mTeacherIPCam[i].DisplayUserName.ToString();
                    pingform.tePing.Text = "";
                    pingform.tePing.Focus();
                }
                i++;
            }
            var j = 0;
            while (j < mIPCamApc.Count)
            {
                if (this.website.Contains(mIPCamApc[j].szIp.ToString()))
                {
                }
                else
                {
                    this.website.Add(mIPCamApc[j].szIp.ToString());
                    this.SetPing(mIPCamApc[j].szIp.ToString());
                    this.stateValue = new StateValue();
                    this.stateValue.pingtext = mIPCamApc[j].szIp.ToString();
                    this.stateValue.ping = new System.Net.NetworkInformation.Ping();
                    var tm = new System.Threading.Timer(OnTimer, this.stateValue, 0, 1000);
                    this.tmTable.Add(mIPCamApc[j].szIp.ToString(), tm);
                    pingform.gcPing.Rows[pingform.gcPing.Rows.Count - 1].Cells["cameraname"].Value = mIPCamApc[j].DisplayUserName.ToString();
                    pingform.tePing.Text = "";
                    pingform.tePing.Focus();
                    pingform.Refresh();
                }
                j++;
            }
            // Phones are optional: the list can be null and individual entries can be null, and
            // both cases are skipped.
            if (PhoneList != null)
            {
                var p = 0;
                while (p < PhoneList.Count)
                {
                    if (PhoneList[p] != null)
                    {
                        if (this.website.Contains(PhoneList[p].Phone_IP.ToString()))
                        {
                        }
                        else
                        {
                            this.website.Add(PhoneList[p].Phone_IP.ToString());
                            this.SetPing(PhoneList[p].Phone_IP.ToString());
                            this.stateValue = new StateValue();
                            this.stateValue.pingtext = PhoneList[p].Phone_IP.ToString();
                            this.stateValue.ping = new System.Net.NetworkInformation.Ping();
                            var tm = new System.Threading.Timer(OnTimer, this.stateValue, 0, 1000);
                            this.tmTable.Add(PhoneList[p].Phone_IP.ToString(), tm);
                            pingform.gcPing.Rows[pingform.gcPing.Rows.Count - 1].Cells["cameraname"].Value = PhoneList[p].StudentName.ToString();
                            pingform.tePing.Text = "";
                            pingform.tePing.Focus();
                            pingform.Refresh();
                        }
                    }

                    p++;
                }
            }
        }
        /// <summary>
        /// Adds an address typed by the user, after trimming and lowercasing it. Empty input only
        /// puts the focus back in the box, and an address already listed is cleared without
        /// starting a second timer.
        /// </summary>
        private void but_Ping_Click(object sender, EventArgs e)
        {
            pingform.tePing.Text = pingform.tePing.Text.Trim().ToLower();
            if (pingform.tePing.Text == "")
            {
                pingform.tePing.Focus();
            }
            else if (this.website.Contains(pingform.tePing.Text))
            {
                pingform.tePing.Text = "";
                pingform.tePing.Focus();
            }
            else
            {
                this.website.Add(pingform.tePing.Text);
                this.SetPing(pingform.tePing.Text);
                this.stateValue = new StateValue();
                this.stateValue.pingtext = pingform.tePing.Text;
                this.stateValue.ping = new System.Net.NetworkInformation.Ping();
                var tm = new System.Threading.Timer(OnTimer, this.stateValue, 0, 1000);
                this.tmTable.Add(pingform.tePing.Text, tm);
                pingform.tePing.Text = "";
                pingform.tePing.Focus();
            }
        }

        /// <summary>
        /// Appends a new result row for the address; the grid's binding to collection shows it.
        /// </summary>
        public void SetPing(string website)
        {
            collection.Add(new PingData(website));
        }

        /// <summary>
        /// Runs on a thread-pool thread for each timer tick. It sends one ping with a 10-second
        /// timeout and, on the UI thread, updates every row whose address matches: a reply for
        /// success, an error for any other status.
        /// </summary>
        private void OnTimer(Object obj)
        {
            StateValue state = obj as StateValue;
            string website = state.pingtext;
            try
            {
                // Send blocks this pool thread until a reply arrives or the 10000 ms timeout
                // passes; ticks keep arriving every second meanwhile.
                PingReply reply = state.ping.Send(website, 10000);
                if (reply.Status == IPStatus.Success)
                {
                    // The rows are bound to the grid, so they must be changed on the UI thread;
                    // ResetItem then makes the grid redraw that one row.
                    this.Invoke((MethodInvoker)delegate
                    {
                        for (int i = 0; i < this.collection.Count; i++)
                        {
                            if (this.collection[i].website.Equals(website))
                            {
                                this.collection[i].Update(reply);
                                this.collection.ResetItem(i);
                            }
                        }
                    });
                }
                else
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        for (int i = 0; i < this.collection.Count; i++)
                        {
                            if (this.collection[i].website.Equals(website))
                            {
                                this.collection[i].UpdateErr();
                                this.collection.ResetItem(i);
                            }
                        }
                    });
                }
            }
            catch
            {
                // An exception from Send, for example when a name cannot be resolved, is shown in
                // the row the same way as a failed reply.
                try
                {
                    this.Invoke((MethodInvoker)delegate
                    {
                        for (int i = 0; i < this.collection.Count; i++)
                        {
                            if (this.collection[i].website.Equals(website))
                            {
                                this.collection[i].UpdateErr();
                                this.collection.ResetItem(i);
                            }
                        }
                    });
                }
                catch (Exception)
                {
                    // The main window is already closed while a ping was still out: no row is
                    // left to mark, and a throw here would end the program from the pool thread.
                }
            }
        }


    }

}
