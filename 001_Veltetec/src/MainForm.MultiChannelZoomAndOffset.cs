/*
 * Lays out two side-by-side image panels in the multi-channel window, zooms them in lockstep, and
 * lets the user shift one channel by a pixel offset before the displayed channels are redrawn or
 * merged again. For zoom and drag, pBox2 is the master: its inner picture box is resized and
 * moved, then pBox1 copies its size and location. A separate pair, pic1 and pic2, is dragged and
 * wheel-zoomed together, using an anchor point taken on mouse-down. Each offset handler follows
 * the same steps: it reads the selected list row and updates that channel's offset in
 * MultiChanneList. It then rebuilds the channel's Mat and writes the offset back to the list view
 * and the numeric boxes. Finally it gathers every displayable channel and shows either the single
 * one or their merged result.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using log4net;
using log4net.Config;
using Newtonsoft.Json;
using log4net;
using System.Windows.Forms;
using OpenCvSharp;
using OpenCvSharp.Extensions;
using System.IO.Ports;
using System.Runtime.Serialization.Json;
using NPOI.SS.Util;
using System.Net.Http;
using Microsoft.Win32;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace Veltetec
{
    public partial class MainForm : KoPaLayoutForm, IMessageFilter, IMyParentForm
    {
        #region 정의
        /// <summary>
        /// Secondary window whose panels, labels, list view and numeric boxes all of these handlers
        /// read and write.
        /// </summary>
        public MultiChannelForm MultiChannelform;
        /// <summary>
        /// Pixel size of the image loaded for the pic1/pic2 pair; a zero width or height disables
        /// wheel zoom on pic1.
        /// </summary>
        private OpenCvSharp.Size OpenMultiChanneImageSize;
        /// <summary>
        /// Cursor position inside pic1 at the last mouse-down, kept as the drag anchor; these two
        /// fields are shared by the mouse-down and mouse-move handlers.
        /// </summary>
        private int MultiChannelform_pic1_ax;
        private int MultiChannelform_pic1_ay;
        /// <summary>
        /// Used as a divisor of the image size to get the wheel step for pic1, e.g. a 2000x1000
        /// image grows or shrinks by 20x10 pixels per notch.
        /// </summary>
        private const int MAX_PULL_ADDR_NUM = 100;  // 최대 위치 조정(픽셀)
        #endregion

        public PictureBox pictureBox1;//merge last image
        /// <summary>
        /// 0 or 1 here; it picks the image source (ImageName or ScrColorImage) and which list view
        /// columns hold the offsets (4/5 or 5/6), and in mode 1 the cbquANList entries join the
        /// composite.
        /// </summary>
        public int MultiChannelMode = 0;
        /// <summary>
        /// Set to 1 by the one-at-a-time preview handler before the layout is redone.
        /// </summary>
        public int MultiChannel_PreviewMode = 0;
        /// <summary>
        /// One entry per channel, indexed by the number parsed from the selected list view row's
        /// index text.
        /// </summary>
        private List<MultiChanneListView> MultiChanneList = new List<MultiChanneListView>();
        /// <summary>
        /// Appended to the composite in mode 1 without the bmp or Is_DisplayImage filter applied to
        /// MultiChanneList.
        /// </summary>
        private List<MultiChanneListView> cbquANList = new List<MultiChanneListView>();

        /// <summary>
        /// Splits Panel1 into two equal columns separated by three VERTRES gaps, e.g. width 1000
        /// and VERTRES 10 give W=970, two panels 485 wide, pc1 at x=10 and pc2 at x=505 (an odd
        /// remainder pixel is dropped). Each label sits one pixel above its panel. The panels run
        /// down to the list view less one gap. Each loaded image is then refitted with FitSize and
        /// both panels and labels are shown.
        /// </summary>
        private void SetPic1AndPic2_Location()
        {
            int W = MultiChannelform.spEx3.Panel1.Width;
            int GAB = VERTRES;
            W -= GAB * 3; ;
            MultiChannelform.pc1WindwosForm.Width = W / 2;
            MultiChannelform.pc2WindwosForm.Width = W / 2;
            MultiChannelform.pc1WindwosForm.Location = new Point(GAB, MultiChannelform.pc1WindwosForm.Location.Y);
            MultiChannelform.label1.Location
                = new Point(MultiChannelform.pc1WindwosForm.Location.X, MultiChannelform.pc1WindwosForm.Location.Y - (MultiChannelform.label1.Height + 1));

            MultiChannelform.pc2WindwosForm.Location = new Point(GAB + MultiChannelform.pc1WindwosForm.Width + GAB, MultiChannelform.pc1WindwosForm.Location.Y);
            MultiChannelform.label2.Location = new Point(MultiChannelform.pc2WindwosForm.Location.X, MultiChannelform.label1.Location.Y);
            // Height available between the top of the panels and the top of exListView1, before
            // the gap is subtracted.
            int H = MultiChannelform.exListView1.Location.Y - MultiChannelform.pc1WindwosForm.Location.Y;
            GAB = VERTRES;
            MultiChannelform.pc1WindwosForm.Height = H - GAB;

            MultiChannelform.pc2WindwosForm.Height = H - GAB;
            Point SetLocation = new Point(0, 0);
            Size SetSize = new Size(0, 0);
            // Only panels that hold an image are refitted; SetLocation and SetSize go in by ref
            // and are not read afterwards here.
            if (MultiChannelform.pBox1.image != null)
            {
                MultiChanneWindowMode(IPCamZoomMode.FitSize, MultiChannelform.pBox1.image.Width, MultiChannelform.pBox1.image.Height
                  , MultiChannelform.pBox1, ref SetLocation, ref SetSize);
            }
            if (MultiChannelform.pBox2.image != null)
            {
                MultiChanneWindowMode(IPCamZoomMode.FitSize, MultiChannelform.pBox2.image.Width, MultiChannelform.pBox2.image.Height
                    , MultiChannelform.pBox2, ref SetLocation, ref SetSize);
            }
            MultiChannelform.label1.Visible = MultiChannelform.pc1WindwosForm.Visible = true;
            MultiChannelform.label2.Visible = MultiChannelform.pc2WindwosForm.Visible = true;
        }
        //1개씩 보기
        private void MultiChannelform_PreviewMode1_Click(object sender, EventArgs e)
        {
            // The mode must be set before the relayout call that follows it.
            MultiChannel_PreviewMode = 1;
            SetPic1AndPic2_Location();
        }

        //화면보기
        private void MultiChannelform_btImageFormSet_Click(object sender, EventArgs e)
        {
            // Adds the button's offset, its width and the title bar height to the form's location,
            // so the preview-mode menu opens just to the right of the button.
            Point Pos = new Point(
                MultiChannelform.Location.X + MultiChannelform.btImageFormSet.Location.X + MultiChannelform.btImageFormSet.Width
                , MultiChannelform.Location.Y + MultiChannelform.btImageFormSet.Location.Y + MultiChannelform.TitleBarHeight);
            MultiChannelform.mnOpenPreviewMode.Show(Pos.X, Pos.Y);
        }
        #region 채늗창 마우스휠 이벤트
        private int MultiChanneWindowMode(IPCamZoomMode mode, int videoWidth, int videoHeight, pBox.pBox Pbox, ref Point VideoSourPlayerLocation, ref Size VideoSourPlayerSize)
        {
            try
            {
                // A zero video height returns 0 before any control is resized.
                if (videoHeight == 0 || videoHeight == 0) return 0;
                SizeF videoSize = new SizeF(videoWidth, videoHeight);
                // Only the inner picture box's size matters here, so its location is reset to the
                // origin.
                Rectangle cellRect = new Rectangle(Pbox.pictureBox1.Location, Pbox.pictureBox1.Size);
                cellRect.Location = new Point(0, 0);
                Point cellLoc = new Point(0, 0);
                cellLoc.X = Pbox.Location.X;
                cellLoc.Y = Pbox.Location.Y;
                // The outer pBox's own location and full size form the cell the image is fitted
                // into.
                Rectangle NewcellRect = new Rectangle(cellLoc, Pbox.Size);
                // Takes the rectangle computed for the given zoom mode and applies its size to the
                // inner picture box; the position is replaced below.
                RectangleF finalRect = mmmm1screenSetRectZoomMode(mode, NewcellRect, cellRect, videoSize);

                Pbox.pictureBox1.Refresh();
                Pbox.pictureBox1.Location = new Point(GetMaxInt(finalRect.Location.X), GetMaxInt(finalRect.Location.Y));
                Pbox.pictureBox1.Width = (int)finalRect.Size.Width;
                Pbox.pictureBox1.Height = (int)finalRect.Size.Height;

                // The fitted X and Y are overwritten: Y is first set two pixels below the cell
                // top, then the next step centres the picture box in pBox.
                Pbox.pictureBox1.Location = new Point(Pbox.pictureBox1.Location.X, cellLoc.Y + 2);
                // Worked example: pBox at Y=40 and 400 high, picture 300 high gives Y = 42 + 200 -
                // 150 = 92, and X = pBox.Width/2 - picture width/2.
                Pbox.pictureBox1.Location = new Point(Pbox.Width / 2 - Pbox.pictureBox1.Width / 2, Pbox.pictureBox1.Location.Y + Pbox.Height / 2 - Pbox.pictureBox1.Height / 2);
                Delay(2);
                // The return value is the zoom rate of the fitted rectangle against the video
                // size; callers in this file discard it.
                return GetCurrentZoomRate(finalRect, videoSize);
            }
            catch (Exception ex)
            {
                // Any exception during fitting is swallowed and reported as a rate of 1, leaving
                // the controls in whatever state they had reached.
                return 1;
            }
        }
        //창크기 맞추어 보기
        private void MultiChannelform_btZoomAutoSize_Click(object sender, EventArgs e)
        {
            // Same refit as at the end of SetPic1AndPic2_Location, but the panel layout is left as
            // it is.
            Point SetLocation = new Point(0, 0);
            Size SetSize = new Size(0, 0);
            if (MultiChannelform.pBox1.image != null)
            {
                MultiChanneWindowMode(IPCamZoomMode.FitSize, MultiChannelform.pBox1.image.Width, MultiChannelform.pBox1.image.Height
                  , MultiChannelform.pBox1, ref SetLocation, ref SetSize);
            }
            if (MultiChannelform.pBox2.image != null)
            {
                MultiChanneWindowMode(IPCamZoomMode.FitSize, MultiChannelform.pBox2.image.Width, MultiChannelform.pBox2.image.Height
                    , MultiChannelform.pBox2, ref SetLocation, ref SetSize);
            }
        }

        /// <summary>
        /// 이미지확대
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MultiChannelform_btZoomIn_Click(object sender, EventArgs e)
        {
            // Grows pBox2's picture box by one zoomStep, snaps it to the image rectangle the
            // PictureBox reports, and shifts it by a share of its centred offset. The share is
            // nXOffSet*(old-new)/old, e.g. pBox2 800 wide with a 400-wide picture gives
            // nXOffSet=200; growing to 480 gives a gap of -40, so the left edge moves 40 to the
            // left. pBox1 then copies the result.
            int nXOffSet = MultiChannelform.pBox2.Width / 2 - MultiChannelform.pBox2.pictureBox1.Width / 2;
            int nYOffSet = MultiChannelform.pBox2.Height / 2 - MultiChannelform.pBox2.pictureBox1.Height / 2;
            int nCurrentWidth = MultiChannelform.pBox2.pictureBox1.Width;
            int nCurrentHeight = MultiChannelform.pBox2.pictureBox1.Height;

            // A fixed positive delta selects the growing branch.
            int delta = 120;
            if (delta > 0)
            {
                MultiChannelform.pBox2.pictureBox1.Width += MultiChannelform.pBox2.zoomStep;
                MultiChannelform.pBox2.pictureBox1.Height += MultiChannelform.pBox2.zoomStep;
                // Reads the PictureBox's non-public ImageRectangle property by reflection; its
                // size replaces the grown size, so the control matches the area where the image is
                // drawn.
                var rectProperty = MultiChannelform.pBox2.pictureBox1.GetType().GetProperty("ImageRectangle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                Rectangle rect = (Rectangle)rectProperty.GetValue(MultiChannelform.pBox2.pictureBox1, null);
                MultiChannelform.pBox2.pictureBox1.Width = rect.Width;
                MultiChannelform.pBox2.pictureBox1.Height = rect.Height;
            }
            if (delta < 0)
            {
                if (MultiChannelform.pBox2.image == null) return;
                if (MultiChannelform.pBox2.pictureBox1.Width < MultiChannelform.pBox2.image.Width / VERTRES) return;//기준을 image에서 Control Picturebox로 바꿈
                MultiChannelform.pBox2.pictureBox1.Width -= MultiChannelform.pBox2.zoomStep;
                MultiChannelform.pBox2.pictureBox1.Height -= MultiChannelform.pBox2.zoomStep;
                var rectProperty = MultiChannelform.pBox2.pictureBox1.GetType().GetProperty("ImageRectangle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                Rectangle rect = (Rectangle)rectProperty.GetValue(MultiChannelform.pBox2.pictureBox1, null);
                MultiChannelform.pBox2.pictureBox1.Width = rect.Width;
                MultiChannelform.pBox2.pictureBox1.Height = rect.Height;
            }
            // Uses the size captured before zooming, so the gap is proportional to how much the
            // box changed.
            int CurrentToBackSizeGapX = (int)((double)nXOffSet * (nCurrentWidth - MultiChannelform.pBox2.pictureBox1.Width) / nCurrentWidth);
            int CurrentToBackSizeGapY = (int)((double)nYOffSet * (nCurrentHeight - MultiChannelform.pBox2.pictureBox1.Height) / nCurrentHeight);
            MultiChannelform.pBox2.pictureBox1.Location = new Point(MultiChannelform.pBox2.pictureBox1.Location.X + CurrentToBackSizeGapX, MultiChannelform.pBox2.pictureBox1.Location.Y + CurrentToBackSizeGapY);
            // pBox1 copies pBox2's size and location, so both panels show the same zoom and
            // position.
            MultiChannelform.pBox1.pictureBox1.Size = MultiChannelform.pBox2.pictureBox1.Size;
            MultiChannelform.pBox1.pictureBox1.Location = MultiChannelform.pBox2.pictureBox1.Location;
        }
        /// <summary>
        /// 이미지 축소
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MultiChannelform_btZoomOut_Click(object sender, EventArgs e)
        {
            // Mirrors the zoom-in handler with a negative delta. Example: an 800-wide pBox2 with a
            // 480 picture gives nXOffSet=160; shrinking to 400 gives a gap of 160*80/480, which
            // truncates to 26, so the picture moves 26 to the right.
            int nXOffSet = MultiChannelform.pBox2.Width / 2 - MultiChannelform.pBox2.pictureBox1.Width / 2;
            int nYOffSet = MultiChannelform.pBox2.Height / 2 - MultiChannelform.pBox2.pictureBox1.Height / 2;
            int nCurrentWidth = MultiChannelform.pBox2.pictureBox1.Width;
            int nCurrentHeight = MultiChannelform.pBox2.pictureBox1.Height;

            int delta = -120;
            if (delta > 0)
            {
                MultiChannelform.pBox2.pictureBox1.Width += MultiChannelform.pBox2.zoomStep;
                MultiChannelform.pBox2.pictureBox1.Height += MultiChannelform.pBox2.zoomStep;
                var rectProperty = MultiChannelform.pBox2.pictureBox1.GetType().GetProperty("ImageRectangle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                Rectangle rect = (Rectangle)rectProperty.GetValue(MultiChannelform.pBox2.pictureBox1, null);
                MultiChannelform.pBox2.pictureBox1.Width = rect.Width;
                MultiChannelform.pBox2.pictureBox1.Height = rect.Height;
            }
            if (delta < 0)
            {
                // Nothing changes when pBox2 has no image.
                if (MultiChannelform.pBox2.image == null) return;
                // Shrinking stops once the picture is narrower than the image width divided by
                // VERTRES, e.g. 4000/10 = 400. The test runs before the subtraction, so the last
                // step can end just below that floor.
                if (MultiChannelform.pBox2.pictureBox1.Width < MultiChannelform.pBox2.image.Width / VERTRES) return;//기준을 image에서 Control Picturebox로 바꿈
                MultiChannelform.pBox2.pictureBox1.Width -= MultiChannelform.pBox2.zoomStep;
                MultiChannelform.pBox2.pictureBox1.Height -= MultiChannelform.pBox2.zoomStep;
                var rectProperty = MultiChannelform.pBox2.pictureBox1.GetType().GetProperty("ImageRectangle", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                Rectangle rect = (Rectangle)rectProperty.GetValue(MultiChannelform.pBox2.pictureBox1, null);
                MultiChannelform.pBox2.pictureBox1.Width = rect.Width;
                MultiChannelform.pBox2.pictureBox1.Height = rect.Height;
            }

            // Shrinking makes the old minus new size positive, so the picture box moves right and
            // down.
            int CurrentToBackSizeGapX = (int)((double)nXOffSet * (nCurrentWidth - MultiChannelform.pBox2.pictureBox1.Width) / nCurrentWidth);
            int CurrentToBackSizeGapY = (int)((double)nYOffSet * (nCurrentHeight - MultiChannelform.pBox2.pictureBox1.Height) / nCurrentHeight);
            MultiChannelform.pBox2.pictureBox1.Location = new Point(MultiChannelform.pBox2.pictureBox1.Location.X + CurrentToBackSizeGapX, MultiChannelform.pBox2.pictureBox1.Location.Y + CurrentToBackSizeGapY);
            MultiChannelform.pBox1.pictureBox1.Size = MultiChannelform.pBox2.pictureBox1.Size;
            MultiChannelform.pBox1.pictureBox1.Location = MultiChannelform.pBox2.pictureBox1.Location;
        }
        private void MultiChannelform_pBox1_pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {

        }
        /// <summary>
        /// While the left button is held, pBox2's picture box copies pBox1's position so the second
        /// panel follows the drag.
        /// </summary>
        private void MultiChannelform_pBox1_pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                MultiChannelform.pBox2.pictureBox1.Location = MultiChannelform.pBox1.pictureBox1.Location;
                MultiChannelform.pBox2.Refresh();
                MultiChannelform.pBox1.Refresh();
            }
        }
        private void MultiChannelform_pBox1_pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // After a wheel on pBox1, pBox2 copies both size and position, and both panels are
            // repainted.
            MultiChannelform.pBox2.pictureBox1.Size = MultiChannelform.pBox1.pictureBox1.Size;
            MultiChannelform.pBox2.pictureBox1.Location = MultiChannelform.pBox1.pictureBox1.Location;
            MultiChannelform.pBox2.Refresh();
            MultiChannelform.pBox1.Refresh();
        }

        private void MultiChannelform_pBox2_pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {

        }
        private void MultiChannelform_pBox2_pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Same sync in the other direction: dragging in pBox2 moves pBox1.
                MultiChannelform.pBox1.pictureBox1.Location = MultiChannelform.pBox2.pictureBox1.Location;
                MultiChannelform.pBox2.Refresh();
                MultiChannelform.pBox1.Refresh();
            }
        }
        private void MultiChannelform_pBox2_pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // A wheel on pBox2 is copied to pBox1.
            MultiChannelform.pBox1.pictureBox1.Size = MultiChannelform.pBox2.pictureBox1.Size;
            MultiChannelform.pBox1.pictureBox1.Location = MultiChannelform.pBox2.pictureBox1.Location;
            MultiChannelform.pBox2.Refresh();
            MultiChannelform.pBox1.Refresh();
        }
        #endregion

        #region Merge Image
        private void MultiChannelform_pic1_MouseDown(object sender, MouseEventArgs e)
        {
            // e.X and e.Y are relative to pic1; mouse-move measures its movement from this anchor.
            MultiChannelform_pic1_ax = e.X;
            MultiChannelform_pic1_ay = e.Y;
        }
        private void MultiChannelform_pic1_MouseMove(object sender, MouseEventArgs e)
        {
            // 마우스 커서 위치 이동
            if (e.Button == MouseButtons.Left)
            {

                // pic1 moves with the cursor, so e.X minus the anchor is the movement since the
                // last event, and pic2 gets the same shift to stay aligned.
                MultiChannelform.pic1.Left = MultiChannelform.pic1.Left + (e.X - MultiChannelform_pic1_ax);
                MultiChannelform.pic2.Left = MultiChannelform.pic2.Left + (e.X - MultiChannelform_pic1_ax);
                MultiChannelform.pic1.Top = MultiChannelform.pic1.Top + (e.Y - MultiChannelform_pic1_ay);
                MultiChannelform.pic2.Top = MultiChannelform.pic2.Top + (e.Y - MultiChannelform_pic1_ay);
            }
        }
        private void MultiChannelform_pic1_MouseWheel(object sender, MouseEventArgs e)
        {
            //화면 확대/축소
            if (OpenMultiChanneImageSize.Width == 0 || OpenMultiChanneImageSize.Height == 0) return;
            // For the step, e.g. a 2000x1000 image gives 20x10 pixels per notch. Any delta other
            // than plus or minus 120 leaves the size as it is, but the location is still
            // recomputed.
            Point curMousePos = new Point(e.X, e.Y);
            // 확대 축소 시 이미지 비율 유지. 
            // 이미지 컨트롤 (pictureBoxDisplay) 안에서 마우스 커서의 상대적 위치를 구하고 비율 계산.
            Point oldLoc = new Point(MultiChannelform.pic1.Location.X, MultiChannelform.pic1.Location.Y);
            Point diffMove = new Point(curMousePos.X - oldLoc.X, curMousePos.Y - oldLoc.Y);
            // Fraction of the picture box covered by the cursor offset, e.g. offset (150,100) on a
            // 300x200 box gives (0.5,0.5).
            PointF rate = new PointF((float)diffMove.X / (float)MultiChannelform.pic1.Width, (float)diffMove.Y / (float)MultiChannelform.pic1.Height);
            Size newSize = MultiChannelform.pic1.Size;
            // 최대 최소크기 고려.
            int absPullCountW = OpenMultiChanneImageSize.Width / MAX_PULL_ADDR_NUM;
            int absPullCountH = OpenMultiChanneImageSize.Height / MAX_PULL_ADDR_NUM;

            // 마우스 휠 올림 (+)
            if (e.Delta == 120)
            {
                newSize.Width += absPullCountW;
                newSize.Height += absPullCountH;
            }
            else if (e.Delta == -120)   // 마우스 휠 내림 (-)
            {
                newSize.Width -= absPullCountW;
                newSize.Height -= absPullCountH;
            }
            // A width or height of zero or less is rejected, and both boxes keep their current
            // size and location.
            if (newSize.Width <= 0 || newSize.Height <= 0)
            {
            }
            else
            {
                // pic1 and pic2 always get the same size and location, so the two layers stay
                // aligned.
                MultiChannelform.pic1.Size = MultiChannelform.pic2.Size = newSize;
                // 사이즈 변경했으면 이동default offset 값도 변경해준다.
                // 이전 크기에서 좌표 시작점
                Point oldPoint = new Point((int)(curMousePos.X - newSize.Width * rate.X), (int)(curMousePos.Y - newSize.Height * rate.Y));
                MultiChannelform.pic1.Location = MultiChannelform.pic2.Location = oldPoint;
            }
        }
        #endregion Merge Image
        #region 영상 이동
        private void MultiChannelform_nutxt_Y_ValueChanged(object sender, EventArgs e)
        {
            // Without a selected row there is no channel to move.
            if (MultiChannelform.exListView1.SelectedIndices.Count == 0) return;
            string index = "";
            string ID = "";
            string Path = "";
            string nextpath = "";
            string ImageInformation = "";
            string X = "";
            string Y = "";
            Color color = Color.Red;
            // Fills index and the other ref strings from the selected row; only index is used
            // below.
            exListView1_SelectedIndices(ref index,
                ref ID,
                ref Path,
                ref nextpath,
                ref ImageInformation,
                ref X,
                ref Y,
                ref color);
            // int.Parse throws if the row's index text is not an integer.
            int Select = int.Parse(index);
            // A channel whose Mat has not been loaded is left alone.
            if (MultiChanneList[Select].bmp == null) return;
            if (MultiChannelMode == 0)//일반촬영
            {
                // The assignment inside the argument stores the new y_offset before ImageMove
                // reads it. The image is rebuilt from ImageName rather than from the current bmp,
                // so each call applies the stored offsets to the source and does not shift an
                // already shifted image.
                MultiChanneList[Select].bmp = BitmapToMat(ImageMove(MultiChanneList[Select].ImageName, MultiChanneList[Select].x_offset, MultiChanneList[Select].y_offset = (int)MultiChannelform.nutxt_Y.Value, MultiChanneList[Select].Brightness));
                // In mode 0 the offsets sit in columns 4 and 5 of the selected row.
                MultiChannelform.exListView1.SelectedItems[0].SubItems[4].Text = MultiChanneList[Select].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[Select].y_offset.ToString();
            }
            else if (MultiChannelMode == 1)//2CH
            {
                // In mode 1 the source is ScrColorImage, converted to a Bitmap and back after the
                // move, and the offsets sit in columns 5 and 6.
                MultiChanneList[Select].bmp = BitmapToMat(ImageMove(MatToBitmap(MultiChanneList[Select].ScrColorImage), MultiChanneList[Select].x_offset, MultiChanneList[Select].y_offset = (int)MultiChannelform.nutxt_Y.Value, MultiChanneList[Select].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[Select].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[6].Text = MultiChanneList[Select].y_offset.ToString();
            }
            // Each handler is detached while its box is set, so setting Value here does not
            // re-enter these handlers. A value outside the box's Minimum..Maximum makes the setter
            // throw.
            MultiChannelform.nutxt_X.ValueChanged -= MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_X.Value = MultiChanneList[Select].x_offset;//ox
            MultiChannelform.nutxt_X.ValueChanged += MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_Y.ValueChanged -= MultiChannelform_nutxt_Y_ValueChanged;
            MultiChannelform.nutxt_Y.Value = MultiChanneList[Select].y_offset;//oy
            MultiChannelform.nutxt_Y.ValueChanged += MultiChannelform_nutxt_Y_ValueChanged;

            // The composite holds every channel with a Mat and Is_DisplayImage other than 0, plus,
            // in mode 1, all cbquANList entries.
            List<MultiChanneListView> SelectMultiChanneList = new List<MultiChanneListView>();
            for (int i = 0; i < MultiChanneList.Count; i++)
            {
                if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0) continue;
                SelectMultiChanneList.Add(MultiChanneList[i]);
            }
            if (MultiChannelMode == 1 && cbquANList.Count > 0)
            {
                for (int i = 0; i < cbquANList.Count; i++)
                {
                    SelectMultiChanneList.Add(cbquANList[i]);
                }
            }
            // With nothing to show, pic2 keeps its previous image.
            if (SelectMultiChanneList.Count == 0) return;
            // A single channel is shown as it is; two or more are merged by MultiChannelWorking
            // first.
            if (SelectMultiChanneList.Count < 2)
            {
                ToPic2DispalyImage(SelectMultiChanneList[0].bmp);
            }
            else
            {
                Mat mat = MultiChannelWorking(SelectMultiChanneList);
                ToPic2DispalyImage(mat);
            }
        }
        private void MultiChannelform_nutxt_X_ValueChanged(object sender, EventArgs e)
        {
            // Same flow as the Y handler, but the X box's value becomes x_offset.
            if (MultiChannelform.exListView1.SelectedIndices.Count == 0) return;
            string index = "";
            string ID = "";
            string Path = "";
            string nextpath = "";
            string ImageInformation = "";
            string X = "";
            string Y = "";
            Color color = Color.Red;
            exListView1_SelectedIndices(ref index,
                ref ID,
                ref Path,
                ref nextpath,
                ref ImageInformation,
                ref X,
                ref Y,
                ref color);
            int Select = int.Parse(index);
            if (MultiChanneList[Select].bmp == null) return;
            if (MultiChannelMode == 0)//일반촬영
            {
                // x_offset is assigned inside the argument list, so ImageMove receives the new
                // value.
                MultiChanneList[Select].bmp = BitmapToMat(ImageMove(MultiChanneList[Select].ImageName, MultiChanneList[Select].x_offset = (int)MultiChannelform.nutxt_X.Value, MultiChanneList[Select].y_offset, MultiChanneList[Select].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[4].Text = MultiChanneList[Select].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[Select].y_offset.ToString();
            }
            else//2CH
            {
                // Any mode other than 0 takes this branch, whereas the Y handler requires mode 1
                // exactly.
                MultiChanneList[Select].bmp = BitmapToMat(ImageMove(MatToBitmap(MultiChanneList[Select].ScrColorImage), MultiChanneList[Select].x_offset = (int)MultiChannelform.nutxt_X.Value, MultiChanneList[Select].y_offset, MultiChanneList[Select].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[Select].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[6].Text = MultiChanneList[Select].y_offset.ToString();

            }
            // The boxes are resynced with their handlers detached, so the update does not recurse.
            MultiChannelform.nutxt_X.ValueChanged -= MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_X.Value = MultiChanneList[Select].x_offset;//ox
            MultiChannelform.nutxt_X.ValueChanged += MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_Y.ValueChanged -= MultiChannelform_nutxt_Y_ValueChanged;
            MultiChannelform.nutxt_Y.Value = MultiChanneList[Select].y_offset;//oy
            MultiChannelform.nutxt_Y.ValueChanged += MultiChannelform_nutxt_Y_ValueChanged;


            // Rebuilt on every change, so toggling Is_DisplayImage elsewhere takes effect at the
            // next offset edit.
            List<MultiChanneListView> SelectMultiChanneList = new List<MultiChanneListView>();
            for (int i = 0; i < MultiChanneList.Count; i++)
            {
                if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0) continue;
                SelectMultiChanneList.Add(MultiChanneList[i]);
            }
            if (MultiChannelMode == 1 && cbquANList.Count > 0)
            {
                for (int i = 0; i < cbquANList.Count; i++)
                {
                    SelectMultiChanneList.Add(cbquANList[i]);
                }
            }
            if (SelectMultiChanneList.Count == 0) return;
            if (SelectMultiChanneList.Count < 2)
            {
                ToPic2DispalyImage(SelectMultiChanneList[0].bmp);
            }
            else
            {
                Mat mat = MultiChannelWorking(SelectMultiChanneList);
                ToPic2DispalyImage(mat);
            }
        }
        private void MultiChannelform_btUp_Click(object sender, EventArgs e)
        {
            // Moves the selected channel by one step, decrementing y_offset, and then runs the
            // same refresh as the numeric boxes.
            if (MultiChannelform.exListView1.SelectedIndices.Count == 0) return;

            string index = "";
            string ID = "";
            string Path = "";
            string nextpath = "";
            string ImageInformation = "";
            string X = "";
            string Y = "";
            Color color = Color.Red;
            exListView1_SelectedIndices(ref index,
                ref ID,
                ref Path,
                ref nextpath,
                ref ImageInformation,
                ref X,
                ref Y,
                ref color);
            // The parsed index is trusted to be within MultiChanneList.
            int Select = int.Parse(index);
            if (MultiChanneList[Select].bmp == null) return;
            if (MultiChannelMode == 0)//일반촬영
            {
                // The decremented offset is stored before ImageMove reads it, so repeated clicks
                // accumulate in y_offset, e.g. 0, -1, -2.
                MultiChanneList[Select].bmp = BitmapToMat(ImageMove(MultiChanneList[Select].ImageName, MultiChanneList[Select].x_offset, MultiChanneList[Select].y_offset = MultiChanneList[Select].y_offset - 1, MultiChanneList[Select].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[4].Text = MultiChanneList[Select].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[Select].y_offset.ToString();
            }
            else if (MultiChannelMode == 1)//2CH
            {
                MultiChanneList[Select].bmp = BitmapToMat(ImageMove(MatToBitmap(MultiChanneList[Select].ScrColorImage), MultiChanneList[Select].x_offset, MultiChanneList[Select].y_offset = MultiChanneList[Select].y_offset - 1, MultiChanneList[Select].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[Select].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[6].Text = MultiChanneList[Select].y_offset.ToString();
            }
            MultiChannelform.nutxt_X.ValueChanged -= MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_X.Value = MultiChanneList[Select].x_offset;//ox
            MultiChannelform.nutxt_X.ValueChanged += MultiChannelform_nutxt_X_ValueChanged;
            // Updating nutxt_Y with its handler detached keeps the box in step without running the
            // Y handler a second time.
            MultiChannelform.nutxt_Y.ValueChanged -= MultiChannelform_nutxt_Y_ValueChanged;
            MultiChannelform.nutxt_Y.Value = MultiChanneList[Select].y_offset;//oy
            MultiChannelform.nutxt_Y.ValueChanged += MultiChannelform_nutxt_Y_ValueChanged;
            List<MultiChanneListView> SelectMultiChanneList = new List<MultiChanneListView>();
            for (int i = 0; i < MultiChanneList.Count; i++)
            {
                if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0) continue;
                SelectMultiChanneList.Add(MultiChanneList[i]);
            }
            if (MultiChannelMode == 1 && cbquANList.Count > 0)
            {
                for (int i = 0; i < cbquANList.Count; i++)
                {
                    SelectMultiChanneList.Add(cbquANList[i]);
                }
            }
            // The same redraw rule applies: nothing is shown for zero channels, one is shown
            // directly, and several are merged.
            if (SelectMultiChanneList.Count == 0) return;
            if (SelectMultiChanneList.Count < 2)
            {
                ToPic2DispalyImage(SelectMultiChanneList[0].bmp);
            }
            else
            {
                Mat mat = MultiChannelWorking(SelectMultiChanneList);
                ToPic2DispalyImage(mat);
            }
        }

        private void MultiChannelform_btdown_Click(object sender, EventArgs e)
        {
            // Mirror of the up button, incrementing y_offset by one per click.
            if (MultiChannelform.exListView1.SelectedIndices.Count == 0) return;
            string index = "";
            string ID = "";
            string Path = "";
            string nextpath = "";
            string ImageInformation = "";
            string X = "";
            string Y = "";
            Color color = Color.Red;
            exListView1_SelectedIndices(ref index,
                ref ID,
                ref Path,
                ref nextpath,
                ref ImageInformation,
                ref X,
                ref Y,
                ref color);
            int Select = int.Parse(index);
            if (MultiChanneList[Select].bmp == null) return;
            if (MultiChannelMode == 0)//일반촬영
            {
                // Example: a y_offset of 3 becomes 4, and the source is re-rendered with that
                // absolute offset.
                MultiChanneList[Select].bmp = BitmapToMat(ImageMove(MultiChanneList[Select].ImageName, MultiChanneList[Select].x_offset, MultiChanneList[Select].y_offset = MultiChanneList[Select].y_offset + 1, MultiChanneList[Select].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[4].Text = MultiChanneList[Select].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[Select].y_offset.ToString();
            }
            else if (MultiChannelMode == 1)//2CH
            {
                // Mode 1 re-renders from ScrColorImage and writes columns 5 and 6, as the other
                // handlers do.
                MultiChanneList[Select].bmp = BitmapToMat(ImageMove(MatToBitmap(MultiChanneList[Select].ScrColorImage), MultiChanneList[Select].x_offset, MultiChanneList[Select].y_offset = MultiChanneList[Select].y_offset + 1, MultiChanneList[Select].Brightness));
                MultiChannelform.exListView1.SelectedItems[0].SubItems[5].Text = MultiChanneList[Select].x_offset.ToString();
                MultiChannelform.exListView1.SelectedItems[0].SubItems[6].Text = MultiChanneList[Select].y_offset.ToString();
            }
            MultiChannelform.nutxt_X.ValueChanged -= MultiChannelform_nutxt_X_ValueChanged;
            MultiChannelform.nutxt_X.Value = MultiChanneList[Select].x_offset;//ox
            MultiChannelform.nutxt_X.ValueChanged += MultiChannelform_nutxt_X_ValueChanged;
            // If y_offset has passed the box's Maximum, setting Value throws at this point.
            MultiChannelform.nutxt_Y.ValueChanged -= MultiChannelform_nutxt_Y_ValueChanged;
            MultiChannelform.nutxt_Y.Value = MultiChanneList[Select].y_offset;//oy
            MultiChannelform.nutxt_Y.ValueChanged += MultiChannelform_nutxt_Y_ValueChanged;
            List<MultiChanneListView> SelectMultiChanneList = new List<MultiChanneListView>();
            for (int i = 0; i < MultiChanneList.Count; i++)
            {
                if (MultiChanneList[i].bmp == null || MultiChanneList[i].Is_DisplayImage == 0) continue;
                SelectMultiChanneList.Add(MultiChanneList[i]);
            }
            if (MultiChannelMode == 1 && cbquANList.Count > 0)
            {
                for (int i = 0; i < cbquANList.Count; i++)
                {
                    SelectMultiChanneList.Add(cbquANList[i]);
                }
            }
            // The composite is rebuilt after the offset change, so the merged preview shows the
            // new position.
            if (SelectMultiChanneList.Count == 0) return;
            if (SelectMultiChanneList.Count < 2)
            {
                ToPic2DispalyImage(SelectMultiChanneList[0].bmp);
            }
            else
            {
                Mat mat = MultiChannelWorking(SelectMultiChanneList);
                ToPic2DispalyImage(mat);
            }
        }
        #endregion
    }
}
