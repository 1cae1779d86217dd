/*
 * A Label that paints its own shape. OnPaint first offers the Drawwherepaint callback the chance
 * to draw. Only when no callback is set, or the callback returns false, does it call DWhelper.draw
 * with the colour, fill colour, radius, line width and shape flags over the whole client
 * rectangle. The shape and colour properties in the General category store their value and call
 * Invalidate, so a change shows on the next paint. The constructor turns on user painting and
 * double buffering and makes the background transparent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Veltetec
{
    public class RLabel : Label, IisLine, ImColor, Isfill, Fillcolor
    {
        #region 代理事件

        /// <summary>
        /// Returning true tells OnPaint the handler has done the drawing, so DWhelper.draw is
        /// skipped; returning false lets the default drawing run as well.
        /// </summary>
        public delegate bool Drawhandle(RLabel label, PaintEventArgs e);

        private Drawhandle drawwherepaint;

        public Drawhandle Drawwherepaint
        {
            get { return drawwherepaint; }
            set { drawwherepaint = value; }
        }
        #endregion
        public Guid CustomInfo { get; set; }
        #region Declare Variable/Properties
        /// <summary>
        /// Get and set touch only _AutoSize and never reach the base Label's property, so the base
        /// automatic sizing is not driven from here.
        /// </summary>
        public override bool AutoSize
        {
            get
            {
                return _AutoSize;
            }
            set
            {
                _AutoSize = value;
            }
        }
        public Int64 PackageTypeId
        {
            get;
            set;
        }
        /// <summary>
        /// Starts false, so a new RLabel keeps the size it is given rather than fitting its text.
        /// </summary>
        private bool _AutoSize = false;
        private int _radius = 5;

        private Color _color = Color.Gray;

        private bool ishalf = true;
        private bool isline = false;

        private float linewidth = 1f;

        private bool isdrawhalf = false;
        private bool isfill = false;
        private Color fillcolor = Color.White;

        public RLabel()
        {
            TextAlign = ContentAlignment.MiddleCenter;
            AutoSize = _AutoSize;
            Fillcolor = Color.White;
            // A transparent BackColor lets the parent show around the shape that DWhelper.draw
            // paints.
            BackColor = Color.Transparent;
            DoubleBuffered = true;
            // UserPaint with AllPaintingInWmPaint sends all drawing through OnPaint, and double
            // buffering paints the custom shape off-screen before it is shown, which avoids
            // flicker on each Invalidate.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
        }

        
        /// <summary>
        /// The value is stored without clamping and handed unchanged to DWhelper.draw on the next
        /// paint.
        /// </summary>
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Browsable(true)]
        public int Radius
        {
            get { return _radius; }
            set
            {
                _radius = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Browsable(true)]
        public bool Isdrawhalf
        {
            get { return isdrawhalf; }
            set
            {
                isdrawhalf = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Description("Control's line")]
        [System.ComponentModel.Browsable(true)]

        public float Linewidth
        {
            get { return linewidth; }
            set
            {
                linewidth = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Description("Control's color")]
        [System.ComponentModel.Browsable(true)]
        public Color mColor
        {
            get { return _color; }
            set
            {
                _color = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Description("是否为半圆")]
        [System.ComponentModel.Browsable(true)]
        public bool IsHalf
        {
            get { return ishalf; }
            set
            {
                ishalf = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Description("是否为边框")]
        [System.ComponentModel.Browsable(true)]
        public bool IsLine
        {
            get { return isline; }
            set
            {
                isline = value;
                Invalidate();
            }
        }

        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Browsable(true)]
        public bool Isfill
        {
            get { return isfill; }
            set
            {
                isfill = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Used only when Isfill is true or by whatever DWhelper.draw does with it; the constructor
        /// sets it through this setter, which also invalidates.
        /// </summary>
        [System.ComponentModel.Category("General")]
        [System.ComponentModel.Browsable(true)]
        public Color Fillcolor
        {
            get { return fillcolor; }
            set
            {
                fillcolor = value;
                Invalidate();
            }
        }
        #endregion

        #region overridden methods
        protected override void OnPaint(PaintEventArgs e)
        {
            // The handler runs before the default drawing. base.OnPaint runs afterwards, so the
            // label text is drawn on top of the shape.
            if (drawwherepaint == null || !drawwherepaint(this, e)) DWhelper.draw(e, _color, fillcolor, _radius, ishalf, isline, new Rectangle(0, 0, Width, Height), linewidth, isdrawhalf, isfill);

            base.OnPaint(e);
        }
        #endregion
    }
}
