/*
 * Builds GraphicsPath outlines for custom-drawn controls. CreatePath traces a rectangle with a
 * chosen set of corners rounded, and CreateTrackBarThumbPath traces a slider thumb with a
 * triangular tip on one side, or a circle when no direction is given. Each call returns a new path
 * that the caller must dispose; nothing is shared between calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace RalreRio {
    public static class GraphicsPathHelper {
     
        /// <summary> RoundStyle
        /// </summary> 
        public static GraphicsPath CreatePath(Rectangle rect, int radius, RoundStyle style, bool correction) {

            GraphicsPath gp = new GraphicsPath();

            // With correction the right and bottom edges move in one pixel, since Rectangle.Right
            // and Bottom lie one past the last pixel inside; for rect (0,0,20,10) and radius 6 the
            // top-right arc starts at x = 13 instead of 14.
            int inset = correction ? 1 : 0;
            switch (style) {
                case RoundStyle.None:
                    gp.AddRectangle(rect);
                    break;

               
                // Arcs added one after another in the same figure are joined by straight lines, so
                // the four arcs alone give three sides and CloseFigure adds the left one.
                case RoundStyle.All:
                    // radius is the width and height of each arc's bounding box, so the drawn
                    // corner curve has a radius of half that value.
                    gp.AddArc(rect.X, rect.Y, radius, radius, 180F, 90F);
                    gp.AddArc(rect.Right - radius - inset, rect.Y, radius, radius, 270F, 90F);
                    gp.AddArc(rect.Right - radius - inset, rect.Bottom - radius - inset, radius, radius, 0F, 90F);
                    gp.AddArc(rect.X, rect.Bottom - radius - inset, radius, radius, 90F, 90F);
                    break;

              
                case RoundStyle.Left:
                    gp.AddArc(rect.X, rect.Y, radius, radius, 180F, 90F);
                    // After the top-left arc this line runs down the square right edge; the top
                    // and bottom edges come from the automatic joins and the left edge from
                    // CloseFigure.
                    gp.AddLine(rect.Right - inset, rect.Y, rect.Right - inset, rect.Bottom - inset);
                    gp.AddArc(rect.X, rect.Bottom - radius - inset, radius, radius, 90F, 90F);
                    break;

            
                case RoundStyle.Right:
                    gp.AddArc(rect.Right - radius - inset, rect.Y, radius, radius, 270F, 90F);
                    gp.AddArc(rect.Right - radius - inset, rect.Bottom - radius - inset, radius, radius, 0F, 90F);
                    // Only the left side is added here; the bottom edge comes from the join after
                    // the last arc and the top edge from CloseFigure.
                    gp.AddLine(rect.X, rect.Bottom - inset, rect.X, rect.Y);
                    break;


               
                case RoundStyle.Top:
                    gp.AddArc(rect.X, rect.Y, radius, radius, 180F, 90F);
                    gp.AddArc(rect.Right - radius - inset, rect.Y, radius, radius, 270F, 90F);
                    gp.AddLine(rect.Right - inset, rect.Bottom - inset, rect.X, rect.Bottom - inset);
                    break;

               
                case RoundStyle.Bottom:
                    gp.AddArc(rect.Right - radius - inset, rect.Bottom - radius - inset, radius, radius, 0F, 90F);
                    gp.AddArc(rect.X, rect.Bottom - radius - inset, radius, radius, 90F, 90F);
                    gp.AddLine(rect.X, rect.Y, rect.Right - inset, rect.Y);
                    break;

                // The arc sits at the bottom left, the lines trace the left, top and right edges
                // through their joins, and CloseFigure draws the bottom edge back to the arc.
                case RoundStyle.BottomLeft:
                    gp.AddArc(rect.X, rect.Bottom - radius - inset, radius, radius, 90F, 90F);
                    gp.AddLine(rect.X, rect.Y, rect.Right - inset, rect.Y);
                    gp.AddLine(rect.Right - inset, rect.Y, rect.Right - inset, rect.Bottom - inset);
                    break;

                case RoundStyle.BottomRight:
                    gp.AddArc(rect.Right - radius - inset, rect.Bottom - radius - inset, radius, radius, 0F, 90F);
                    gp.AddLine(rect.X, rect.Bottom - inset, rect.X, rect.Y);
                    gp.AddLine(rect.X, rect.Y, rect.Right - inset, rect.Y);
                    break;

                    
            }
            // A style matched by no case leaves the path without any figure.
            gp.CloseFigure();
            return gp;
        }

        /// <summary> TrackBarのThumbを指定した方向に矢印がついているようなパスを作成します。 
        /// 引数1：Thumbの範囲 
        /// 引数2：矢印の方向 
        /// </summary> 
        public static GraphicsPath CreateTrackBarThumbPath(
            Rectangle rect, ThumbArrowDirection arrowDirection) {
            
            GraphicsPath gp = new GraphicsPath();

            PointF pointCenter =
                 new PointF(rect.X + rect.Width / 2f, rect.Y + rect.Height / 2f);

            // len is how far the slanted sides reach in from the tip: half the width or height
            // less 4, so a 20-pixel-wide thumb pointing left gets len 6.
            float len = 0f;
            switch (arrowDirection) {
                case ThumbArrowDirection.Left:
                    len = rect.Width / 2f - 4f;
                    break;

                case ThumbArrowDirection.Right:
                    len = rect.Width / 2f - 4f;
                    break;

                case ThumbArrowDirection.Up:
                    len = rect.Height / 2f - 4f;
                    break;

                case ThumbArrowDirection.Down:
                    len = rect.Height / 2f - 4f;
                    break;
            }

            switch (arrowDirection) {
                case ThumbArrowDirection.Left:
                    // Tip at the left middle, slant up to X + len, square right edge, slant back
                    // to the tip; the top and bottom edges come from the joins between these
                    // lines.
                    gp.AddLine(rect.X, pointCenter.Y, rect.X + len, rect.Y);
                    gp.AddLine(rect.Right, rect.Y, rect.Right, rect.Bottom);
                    gp.AddLine(rect.X + len, rect.Bottom, rect.X, pointCenter.Y);
                    break;

                case ThumbArrowDirection.Right:
                    gp.AddLine(rect.Right, pointCenter.Y, rect.Right - len, rect.Bottom);
                    gp.AddLine(rect.X, rect.Bottom, rect.X, rect.Y);
                    gp.AddLine(rect.Right - len, rect.Y, rect.Right, pointCenter.Y);
                    break;

                case ThumbArrowDirection.Up:
                    gp.AddLine(pointCenter.X, rect.Y, rect.X, rect.Y + len);
                    gp.AddLine(rect.X, rect.Bottom, rect.Right, rect.Bottom);
                    gp.AddLine(rect.Right, rect.Y + len, pointCenter.X, rect.Y);
                    break;

                case ThumbArrowDirection.Down:
                    gp.AddLine(pointCenter.X, rect.Bottom, rect.X, rect.Bottom - len);
                    gp.AddLine(rect.X, rect.Y, rect.Right, rect.Y);
                    gp.AddLine(rect.Right, rect.Bottom - len, pointCenter.X, rect.Bottom);
                    break;

                case ThumbArrowDirection.LeftRight:
                    break;

                case ThumbArrowDirection.UpDown:
                    break;

                case ThumbArrowDirection.None:
                    // The circle uses the shorter side and is centred: a 20 by 10 rect gives a
                    // 10-pixel circle at X + 5; len plays no part here.
                    int width = Math.Min(rect.Width, rect.Height);
                    Rectangle r = new Rectangle(rect.X + (rect.Width - width) / 2,
                                                rect.Y + (rect.Height - width) / 2, width, width);
                    gp.AddEllipse(r);
                    break;
            }

            gp.CloseFigure();
            return gp;

        }//CreateTrackBarThumbPath

    }
}
