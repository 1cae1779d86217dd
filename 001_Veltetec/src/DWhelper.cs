/*
 * Drawing and input helpers for custom WinForms controls: rounded, capsule and half-rounded
 * outline paths and their painting, switching the selected look between custom labels, key
 * filtering for text boxes, image rotation and center cropping, text measurement, native
 * enable/disable through window style bits, and rounding a form's corners. draw builds its shape
 * through GetRoundedRectPath, which picks one of three private builders. changshowMylabel applies
 * changeshow to both the new and the previous label. The caller keeps the selected label and
 * passes it by ref so it can be replaced. No static state is kept.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Veltetec
{
    public class DWhelper
    {
        #region 当禁用控件时把一些子控件设为可用
        /// <summary>
        /// GWL_STYLE is the Win32 index of a window's style value for GetWindowLong/SetWindowLong,
        /// and WS_DISABLED is the style bit that makes a window ignore input.
        /// </summary>
        public  const int GWL_STYLE = -16;

        public const int WS_DISABLED = 0x8000000;

        /// <summary>
        /// SetControlEnabled uses this pair to read the current style and write it back with only
        /// the WS_DISABLED bit changed.
        /// </summary>
        [DllImport("user32.dll")]

        public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int wndproc);

        [DllImport("user32.dll")]

        public static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        #endregion

        /// <summary>
        /// Passes white as the fill color; that color is used only when both isline and isfill are
        /// set.
        /// </summary>
        public static void draw(PaintEventArgs e, Color _color, int _radius, bool ishalf, bool isline, Rectangle rectangle, float linewidth, bool isdrawhalf = false, bool isfill = false)
        {
            draw(e, _color, Color.White, _radius, ishalf, isline, rectangle, linewidth, isdrawhalf, isfill);
        }
        /// <summary>
        /// 绘制圆角矩形（边框或填充）
        /// </summary>
        /// <param name="e"></param>
        /// <param name="_color"></param>
        /// <param name="fillcolor"></param>
        /// <param name="_radius"></param>
        /// <param name="ishalf"></param>
        /// <param name="isline"></param>
        /// <param name="rectangle"></param>
        /// <param name="linewidth"></param>
        /// <param name="isdrawhalf"></param>
        /// <param name="isfill"></param>
        public static void draw(PaintEventArgs e, Color _color, Color fillcolor, int _radius, bool ishalf, bool isline, Rectangle rectangle, float linewidth, bool isdrawhalf = false, bool isfill = false)
        {
            int linewidthadjust = Convert.ToInt32(linewidth);
            // For outlines the rectangle is inset by the rounded line width measured from (0,0),
            // not from its own X and Y, so the stroke stays inside the control; for example,
            // 100x40 with line width 2 becomes (2,2,96,36).
            if (isline)
                rectangle = new Rectangle(linewidthadjust, linewidthadjust, rectangle.Width - 2 * linewidthadjust, rectangle.Height - 2 * linewidthadjust);
            GraphicsPath path = GetRoundedRectPath(rectangle, _radius, ishalf, isdrawhalf);//第一个参数：圆角矩形的绘图区域；第二个参数：设置圆角矩形大小中的直径大小
            Brush brush = new SolidBrush(_color);
            using (brush)
            {
                // Half-pixel offset and antialiasing smooth the curved edges of the path.
                e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                if (isline)
                {
                    // The border is stroked with _color; any fill below is painted afterwards over
                    // the same path, so it covers the inner half of the stroke.
                    e.Graphics.DrawPath(new Pen(brush, linewidth), path);
                    // The interior is filled only when asked for and when the fill color isn't
                    // Transparent; without isline the whole path is filled with _color instead.
                    if (isfill && fillcolor != Color.Transparent)
                    {
                        Brush brush1 = new SolidBrush(fillcolor);
                        using (brush1)
                        {
                            e.Graphics.FillPath(brush1, path);
                        }
                    }

                }

                else
                    e.Graphics.FillPath(brush, path);
            }
        }
        /// <summary>
        /// 绘制控件边框圆角arc
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="radius"></param>
        /// <param name="ishalf"></param>
        /// <param name="isdrawhalf"></param>
        /// <returns></returns>
        public static GraphicsPath GetRoundedRectPath(Rectangle rect, int radius, bool ishalf = false, bool isdrawhalf = false)
        {
            // A radius of 0 gives a plain rectangle; otherwise isdrawhalf takes priority over
            // ishalf, and radius is used as the corner diameter.
            GraphicsPath path = new GraphicsPath();
            if (radius == 0)
                path.AddRectangle(rect);
            else
                if (!isdrawhalf)
            {
                // The ishalf shape ignores radius and becomes a capsule whose ends are semicircles
                // as tall as the rectangle.
                if (!ishalf)
                    Getfourcircle(rect, radius, path);
                else
                    Gethalfcircle(rect, path);
            }
            else
            {
                GetDrawhalfpath(rect, radius, path);
            }
            // CloseFigure adds the last straight edge from the end of the path back to its start.
            path.CloseFigure();
            return path;
        }
        /// <summary>
        /// Only the right side is rounded: a line runs up the left edge, then the path connects to
        /// the top-right and bottom-right arcs, and closing adds the bottom edge; with rect
        /// (0,0,100,40) and diameter 10 the arc boxes sit at (90,0) and (90,30).
        /// </summary>
        private static void GetDrawhalfpath(Rectangle rect, int diameter, GraphicsPath path)
        {
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));
            path.AddLine(rect.X, rect.Y + rect.Height, rect.X, rect.Y);


            // 右上角

            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);

            // 右下角

            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);
        }
        private static void Gethalfcircle(Rectangle rect, GraphicsPath path)
        {
            // The height is the diameter, so for rect (0,0,120,40) the left box (0,0,40,40) sweeps
            // from the bottom through the left to the top, the right box at (80,0) sweeps from the
            // top through the right to the bottom, and the connecting lines form the straight top
            // and bottom.
            int diameter = rect.Height;
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));

            // 左上角

            path.AddArc(arcRect, 90, 180);

            // 右上角

            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 180);

        }
        /// <summary>
        /// Builds four corners clockwise from the top left, with diameter as the size of each arc
        /// box.
        /// </summary>
        private static void Getfourcircle(Rectangle rect, int diameter, GraphicsPath path)
        {
            Rectangle arcRect = new Rectangle(rect.Location, new Size(diameter, diameter));

            // 左上角

            path.AddArc(arcRect, 180, 90);

            // 右上角

            arcRect.X = rect.Right - diameter;
            path.AddArc(arcRect, 270, 90);

            // 右下角

            arcRect.Y = rect.Bottom - diameter;
            path.AddArc(arcRect, 0, 90);

            // 左下角

            arcRect.X = rect.Left;
            path.AddArc(arcRect, 90, 90);
        }
        /// <summary>
        /// 按键被按下之后显示的情况
        /// </summary>
        /// <param name="mylabel"></param>
        /// <param name="select"></param>
        /// <param name="FillColor"></param>
        /// <param name="Linecolor"></param>
        /// <param name="Textcolor"></param>
        public static void changeshow(Control mylabel, bool select, Color? FillColor = null, Color? Linecolor = null, Color? Textcolor = null, bool isfill = false, Color? Linewithfillcolor = null)
        {
            // The defaults apply when a color isn't passed: a selected control takes the fill
            // color, and an unselected one takes the line color.
            Color fillcolor = FillColor ?? Color.FromArgb(142, 202, 70);
            Color linecolor = Linecolor ?? Color.FromArgb(233, 237, 239);
            Color textcolor = Textcolor ?? Color.FromArgb(97, 99, 104);
            Color linewithfillcolor = Linewithfillcolor ?? Color.White;
            ((ImColor)mylabel).mColor = select ? fillcolor : linecolor;
            ((IisLine)mylabel).IsLine = !select;
            ((Isfill)mylabel).Isfill = isfill;
            ((Fillcolor)mylabel).Fillcolor = linewithfillcolor;
            // The casts above require the control to implement ImColor, IisLine, Isfill and
            // Fillcolor, otherwise they throw InvalidCastException; selected means a filled shape
            // with white text, and unselected means an outline with textcolor.
            mylabel.ForeColor = select ? Color.White : textcolor;
            // A second child that is a Label gets the same text color, so its inner text matches
            // the control's.
            if (mylabel.Controls.Count > 1 && mylabel.Controls[1] is Label)
            {
                (mylabel.Controls[1] as Label).ForeColor = select ? Color.White : textcolor;
            }
        }

        public static bool IsDesingMode
        {
            get
            {
                bool returnFlag = false;

                // Returns true when LicenseManager reports design time or when the current process
                // is named devenv.
                if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) returnFlag = true;
                else if (Process.GetCurrentProcess().ProcessName == "devenv") returnFlag = true;

                return returnFlag;
            }
        }
        /// <summary>
        /// 按键监视 限定键盘输入类型 判断输入序列是否符合要求
        /// </summary>
        /// <param name="type"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public static string NumberKeyPress(object sender, KeyPressEventArgs e, inputType type = inputType.Onlynum)
        {
            // Backspace returns null without setting Handled, so deletions are never blocked.
            if (e.KeyChar == 0x08)
                return null;
            string findstr = "";
            TextBox textbox = ((TextBox)sender);
            string str = textbox.Text;
            // Builds the text as it would look after the key: the selected text is replaced and
            // the character is inserted at the caret; for example, "12.5" with the "2" selected
            // and "3" typed gives "13.5".
            if (textbox.SelectionLength > 0)
            {
                str = str.Remove(textbox.SelectionStart, textbox.SelectionLength);
            }
            str = str.Insert(textbox.SelectionStart, e.KeyChar.ToString());
            // Onlynum and Negnum allow an optional leading minus and digits; OnlynumWithpoint
            // needs at least one digit before an optional point; NegnumWithpoint allows an
            // optional minus and a point only after at least one digit; EnglishNum allows ASCII
            // letters and digits. Any other type leaves findstr empty, which matches every string.
            switch (type)
            {
                case inputType.Onlynum:
                    {
                        findstr = @"^(-)?\d*$";
                        break;
                    }
                case inputType.OnlynumWithpoint:
                    {
                        findstr = @"^\d+\.?\d*$";
                        break;
                    }
                case inputType.Negnum:
                    {
                        findstr = @"^-?\d*$";
                        break;
                    }
                case inputType.NegnumWithpoint:
                    {
                        findstr = @"^(-?(\d+\.|)\d*)$";
                        break;
                    }
                case inputType.EnglishNum:
                    {
                        findstr = @"^[A-Za-z0-9]*$";
                        break;
                    }
            }
            // Setting Handled drops the key; for example, OnlynumWithpoint rejects "12.5." and
            // ".5" but accepts "12.". The prospective text is returned even when the key is
            // rejected.
            e.Handled = !Regex.IsMatch(str, findstr);
            return str;

        }
        /// <summary>
        /// 自定义按钮状态变更 易于controls.contains的弊端（需要显示立即刷新 而不是等待controls.contains重新实现加载）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="current"></param>
        /// <param name="fillColor"></param>
        public static void changshowMylabel(object sender, ref RLabel current, Color? fillColor = null)
        {
            // Nothing happens when the already-selected label is clicked again; sender must be an
            // RLabel.
            if (current == null || !sender.Equals(current))
            {

                RLabel mylabel = (RLabel)sender;
                // The clicked label's current look is saved before it is selected, and the
                // previous selection then receives that saved look, so the two labels swap
                // appearances. Saving after changeshow would copy the selected look instead.
                Color currentcolor = mylabel.mColor;
                Color currentforcolor = mylabel.ForeColor;
                bool currentisfill = mylabel.Isfill;
                Color currentfillcolor = mylabel.Fillcolor;
                changeshow(mylabel, true, fillColor);
                if (current != null)
                    //还原
                    changeshow(current, false, null, currentcolor, currentforcolor, currentisfill, currentfillcolor);
                // Writes through the ref so the caller's variable now holds the newly selected
                // label.
                current = mylabel;
            }
        }
        /// <summary>
        /// 绘制虚线
        /// </summary>
        /// <param name="e"></param>
        /// <param name="rect"></param>
        public static void drawvirtualline(PaintEventArgs e, System.Drawing.Rectangle rect)
        {
            Pen curpen = new Pen(Color.Gray, 1f);
            curpen.DashStyle = DashStyle.Custom;
            // The dash and the gap are each one pen width, which gives a 1-pixel gray dotted line.
            curpen.DashPattern = new float[] { 1f, 1f };
            // The line runs through the middle along the longer side, in coordinates from 0
            // regardless of rect.X and rect.Y; a square gets a vertical line.
            if (rect.Width > rect.Height)
                e.Graphics.DrawLine(curpen, 0, rect.Height / 2, rect.Width, rect.Height / 2);
            else
                e.Graphics.DrawLine(curpen, rect.Width / 2, 0, rect.Width / 2, rect.Height);
        }

        /// <summary>
        /// 旋转图片
        /// </summary>
        /// <param name="b">原图</param>
        /// <param name="angle">旋转角度</param>
        /// <returns>新图</returns>
        public static Bitmap Rotate(Bitmap b, int angle)
        {
            // In C# the remainder keeps the sign, so 450 becomes 90 and -30 stays -30.
            angle = angle % 360;

            //弧度转换
            double radian = angle * Math.PI / 180.0;
            double cos = Math.Cos(radian);
            double sin = Math.Sin(radian);

            //原图的宽和高
            int w = b.Width;
            int h = b.Height;
            // This is the bounding box of the rotated image; for 100x50 at 90 degrees, cos is
            // about 0 and sin is 1, so W is 50 and H is 100, and the int cast truncates.
            int W = (int)(Math.Max(Math.Abs(w * cos - h * sin), Math.Abs(w * cos + h * sin)));
            int H = (int)(Math.Max(Math.Abs(w * sin - h * cos), Math.Abs(w * sin + h * cos)));

            //目标位图
            Bitmap dsImage = new Bitmap(W, H);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(dsImage);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            //计算偏移量
            Point Offset = new Point((W - w) / 2, (H - h) / 2);

            //构造图像显示区域：让图像的中心与窗口的中心点一致
            Rectangle rect = new Rectangle(Offset.X, Offset.Y, w, h);
            // The original-size rectangle is centered in the new canvas, and its center is the
            // pivot for the rotation.
            Point center = new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);

            g.TranslateTransform(center.X, center.Y);
            // Translating to the center, rotating and translating back turns the image about its
            // center; 360 - angle equals -angle, and GDI+ treats positive angles as clockwise, so
            // the image turns counterclockwise by angle.
            g.RotateTransform(360 - angle);

            //恢复图像在水平和垂直方向的平移
            g.TranslateTransform(-center.X, -center.Y);
            g.DrawImage(b, rect);

            //重至绘图的所有变换
            g.ResetTransform();

            g.Save();
            g.Dispose();

            return dsImage;

        }

        /// <summary>
        /// 居中裁剪
        /// </summary>
        /// <param name="b">原图</param>
        /// <param name="width">目标宽</param>
        /// <param name="height">目标高</param>
        /// <returns>新图</returns>
        public static Bitmap showinrect(Bitmap b, int width, int height)
        {
            // Copies the centered width x height region at 1:1 scale; for example, a 400x300
            // source with a 200x100 target reads from (100,100,200,100).
            Bitmap result = new Bitmap(width, height);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Bilinear;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            Rectangle myrect = new Rectangle(0, 0, width, height);
            Rectangle myorirect = new Rectangle((b.Width - width) / 2, (b.Height - height) / 2, width, height);
            //构造图像显示区域：让图像的中心与窗口的中心点一致
            g.DrawImage(b, myrect, myorirect, GraphicsUnit.Pixel);
            g.Save();
            g.Dispose();
            return result;
        }
        public static float getstirngwidth(string str, Font font)
        {
            // The 200x200 bitmap only supplies a Graphics; MeasureString gets no layout limit
            // here, so the width it returns isn't capped at 200.
            Bitmap result = new Bitmap(200, 200);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result);
            return g.MeasureString(str, font).Width;

        }

        public static void SetControlEnabled(Control c, bool enabled)
        {

            // Only the native WS_DISABLED bit is toggled through the window handle;
            // Control.Enabled is left unchanged.
            if (enabled)
            {

                // 去除 WS_DISABLED

                DWhelper.SetWindowLong(c.Handle, GWL_STYLE, ~WS_DISABLED & DWhelper.GetWindowLong(c.Handle, GWL_STYLE));

            }

            else
            {

                // 设置 WS_DISABLED

                DWhelper.SetWindowLong(c.Handle, GWL_STYLE, WS_DISABLED | DWhelper.GetWindowLong(c.Handle, GWL_STYLE));

            }

        }

        public static void SetWindowRegion(Form form) {
            GraphicsPath FormPath = new GraphicsPath();
            // CommonTool.GetRoundedRectPath treats 50 as the diameter, which gives corners of
            // radius 25 pixels; the Region clips the form to that shape.
            FormPath = CommonTool.GetRoundedRectPath(new Rectangle(0, 0, form.Width, form.Height), 50);
            //将窗体区域设置为圆角矩形
            form.Region = new Region(FormPath);
        }
    }
}
