/*
 * Implements a horizontal slider control that paints itself: a bar between optional minus and plus
 * buttons, with a draggable thumb, holding an integer Value kept within [Min, Max]. Every region
 * (button squares, bar, thumb) is recomputed from Height, Width and Percent each time it is read.
 * OnPaint draws the bar, then the two buttons, then the thumb from those rectangles. The mouse
 * handlers hit-test the same rectangles in the order minus, plus, thumb, bar to step the value,
 * start a drag or jump to the cursor, and route each change through the Value setter, which
 * clamps, repaints and raises TrackValueChaned. A second part turns a slider index into display
 * text through lookup tables chosen by DisplayMode and the int ExpType, and ShowToolTipText uses
 * that text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Veltetec.oComponent
{
    /// <summary>
    /// 滚动条
    /// 属性：LockBarColor 颜色锁定 BackColor 滚动条颜色 ShowToolTip 是否显示提示信息 ShowPlusMinusButton 是否显示两头的按钮
    /// Value 当前值 Min 最小值 Max 最大值 Percent 当前值相对于总值比率 ValueText 文本格式
    /// </summary>
    [System.Drawing.ToolboxBitmap(typeof(System.Windows.Forms.TrackBar))]
    [DefaultEvent("TrackValueChaned")]
    public class oTrackBar : Control
    {
        /// <summary>
        /// Backing field of LockBarColor. Only DefaultColor reads it, and only while painting, so
        /// the LockBarColor setter repaints to make a change visible.
        /// </summary>
        private bool lockBarColor;    //是否锁定滚动条颜色；如果锁定，则使用BackColor属性指定的颜色;否则滚动条颜色BackColor的反色。      
        /// <summary>
        /// Besides hiding the two buttons, this flag gates every drawing method. DrawBar,
        /// DrawMinusButton, DrawPlusButton and DrawSliderButton all return at once when it is
        /// false, so the control then shows only what base.OnPaint paints. It also makes MinusRectF
        /// empty, which makes SliderWidth and ButtonGap zero and lets the bar start at x = 1.
        /// </summary>
        private bool showPlusMinusButton;   //是否显示-+按钮
        /// <summary>
        /// Lower bound of the range. The Min setter lifts value up to it when needed but never
        /// compares it with max, so a Min above Max leaves value above max.
        /// </summary>
        private int min; //最小值
        /// <summary>
        /// Upper bound. Percent, StepWidth and MouseValue all scale by max - min, so this span
        /// underlies every conversion between pixels and units. When max equals min, Percent
        /// becomes 0/0, which float arithmetic turns into NaN.
        /// </summary>
        private int max; //最大值
        /// <summary>
        /// Current position. The Value setter keeps it within [min, max]. The Min and Max setters
        /// clamp it by writing this field directly, which raises no TrackValueChaned.
        /// </summary>
        private int value; //滚动条的值
        /// <summary>
        /// Tooltip object created in InitMembers. The ForeColor and Font setters write through to
        /// it and the mouse handlers switch it on and off, so it must exist before any of them run.
        /// </summary>
        private ToolTipEx tp; //用于显示提示信息

        /// <summary>
        /// Backing field of ShowIs_numBox_DislayTableValue. When it is true, ShowToolTipText
        /// converts min, the current value and max through ss_TeExposureToExposureValue instead of
        /// printing the raw integers.
        /// </summary>
        private bool Is_numBox_DislayTableValue = false;   //是否显示整数化的字典表值
        /// <summary>
        /// Backing field of DislayMODE. A value of 1 picks the first set of tables, the division by
        /// 100 and the ms suffix. A value of 2 picks the short second set, with neither division
        /// nor suffix.
        /// </summary>
        private int DisplayMode = 1;//显示模式 曝光1，增益2
        /// <summary>
        /// Backing field of Exptype, stored as an int and compared with DVS_MACHINE_TYPE members
        /// cast to int. The default, USBCamer1200Network, has no branch of its own, so it uses the
        /// generic tables in both display modes.
        /// </summary>
        private int ExpType = (int)DVS_MACHINE_TYPE.USBCamer1200Network;//曝光模式
        /// <summary>
        /// Selects the thumb shape, read by both SliderRectF and DrawSliderButton so the hit area
        /// and the drawing agree: true gives a circle, false a pentagon. It starts as true.
        /// </summary>
        private bool IsCo = true;//圆形样式/方形样式

        /// <summary>
        /// The three style calls run before InitMembers, so the control is already self-painted and
        /// double-buffered when its defaults are written.
        /// </summary>
        public oTrackBar()
        {
            // Allow transparency
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Double buffering improves drawing performance
            this.DoubleBuffered = true;
            // Paint by the control itself with double buffering
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // This runs inside the constructor because it creates tp. The ForeColor and Font
            // overrides dereference tp, so any property set by a designer or caller right after
            // construction needs it in place.
            InitMembers();

        }

        /// <summary>
        /// Writes the backing fields directly instead of going through the property setters. No
        /// Invalidate happens, and TrackValueChaned is not raised for the starting value 0 in the
        /// range 0 to 10.
        /// </summary>
        private void InitMembers()
        {
            showPlusMinusButton = true; //是否显示-+按钮
            min = 0; //最小值
            max = 10; //最大值
            value = 0; //滚动条的值
            tp = new ToolTipEx();
            lockBarColor = false;    //是否锁定滚动条颜色；如果锁定，则使用BackColor属性指定的颜色;否则滚动条颜色BackColor的反色。           
            // ShowToolTip is the one default assigned through its property. Its setter only stores
            // the flag in mShowToolTip, so no repaint or tooltip call follows.
            ShowToolTip = false;


        }

        /// <summary>
        /// Sets MinimumSize to 100 by 20 once the window handle exists, before calling the base, so
        /// HandleCreated subscribers already see the limit. The geometry builds on this height: at
        /// Height 20, MinusRectF is 19 by 19, SliderWidth is about 6.33 and the bar is 3 pixels
        /// thick.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            MinimumSize = new Size(100, 20);

            base.OnHandleCreated(e);
        }

        #region Custom Properties

        /// <summary>
        /// 获取或设置是否锁定颜色 
        /// </summary>
        [Category("Custom"), Description("是否锁定滚动条颜色；如果锁定，则使用BackColor属性指定的颜色;否则滚动条颜色BackColor的反色。"), DefaultValue(false)]
        public bool LockBarColor
        {
            get
            {
                return lockBarColor;
            }
            set
            {
                lockBarColor = value;
                // Repaints because DefaultColor resolves the bar colours from this flag only
                // during painting.
                this.Invalidate();
            }
        }

         /// <summary>
         /// 获取或设置是否显示整数化的字典表字符串  是否显示毫秒
         /// </summary>
        [Category("Custom"), Description("是否显示毫秒"), DefaultValue(false)]
        public  bool ShowIs_numBox_DislayTableValue
        {
            // Plain field access with no repaint. The flag changes only what the next
            // ShowToolTipText call writes: formatted table values or the raw integers.
            get { return Is_numBox_DislayTableValue; }
            set { Is_numBox_DislayTableValue = value; }
        }

         

        /// <summary>
        /// 曝光模式设置
        /// </summary>
        [Category("Custom"), Description("设置获取曝光类型"), DefaultValue(true)]
        public int Exptype
        {
            // No repaint, because this number matters only to the text conversion. A value that
            // matches none of the tested enum members falls to the generic table in DisplayMode 1
            // and to the second list in DisplayMode 2.
            get { return ExpType; }
            set { ExpType = value; }
        }


        /// <summary>
        /// 曝光模式设置
        /// </summary>
        [Category("Custom"), Description("设置显示模式曝光orGainISO"), DefaultValue(true)]
        public int DislayMODE
        {
            // Only 1 and 2 mean anything to TeExposureToExposureValue and
            // ss_TeExposureToExposureValue. Any other number makes the lookup return -1, and the
            // float used for formatting stays 0.
            get { return DisplayMode; }
            set { DisplayMode = value; }
        }


        /// <summary>
        /// 滚动条颜色
        /// </summary> 
        [Category("Custom"), Description("滚动条颜色"), DefaultValue(typeof(Color), "White")]
        public new Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // Declared with new, so this setter and its repaint run only when the control is
                // reached through an oTrackBar reference. Code that assigns BackColor through a
                // Control reference goes to the base property and skips this setter. DefaultColor
                // reads the value again on every paint.
                base.BackColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// tooltip颜色   前景色tool tip前景色
        /// </summary>
        [Category("Custom"), Description(" 前景色tool tip前景色"), DefaultValue(typeof(Color), "White")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                // Keeps the tooltip's foreground in step with the control's. This relies on tp
                // having been created by InitMembers in the constructor.
                base.ForeColor = value;
                this.tp.ForeColor = value;
            }
        }

        /// <summary>
        /// 获取或设置是否显示加号和减号按钮（显示在滚动条两侧）
        /// </summary> 
        [Category("Custom"), Description("是否显示+ - 按钮"), DefaultValue(true)]
        public bool ShowPlusMinusButton
        {
            get
            {
                return showPlusMinusButton;
            }
            set
            {
                // Repaints because the flag resizes every region: MinusRectF, PlusRectF, the bar
                // and the thumb are all derived from it.
                showPlusMinusButton = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// 获取或设置是否显示当前值提示信息
        /// </summary> 
        [Category("Custom"), Description("是否显示提示信息；如果为true，当鼠标停在滚动条时，将显示鼠标当前值，最大最小值"), DefaultValue(true)]
        public bool ShowToolTip
        {
            get
            {
                // The getter returns the constant false, whatever was last passed to the setter.
                return false;
            }
            set
            {
                mShowToolTip = value;
            }
        }
        /// <summary>
        /// Backing flag written by the ShowToolTip setter. It starts as false.
        /// </summary>
        private bool mShowToolTip = false;


        /// <summary>
        /// 获取或设置最小值
        /// </summary> 
        [Category("Custom"), Description("获取或设置最小值"), DefaultValue(0)]
        public int Min
        {
            get
            {
                return min;

            }
            set
            {
                // Acts only when the bound really changes. If the current value lies below the new
                // minimum, it is lifted by writing the field, which bypasses the Value setter and
                // its event. For example, Min going from 0 to 5 with value 2 leaves value at 5 and
                // raises no TrackValueChaned.
                if (min != value)
                {
                    min = value;
                    if (this.value < value)
                        this.value = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// 获取或设置最大值
        /// </summary> 
        [Category("Custom"), Description("获取或设置最大值"), DefaultValue(10)]
        public int Max
        {
            get
            {
                return max;
            }
            set
            {
                // Mirror of Min. With max 10 and value 8, setting Max to 6 writes value 6 directly
                // and repaints, but raises no TrackValueChaned. Nothing checks that the new
                // maximum stays at or above min.
                if (max != value)
                {
                    this.max = value;
                    if (this.value > value)
                        this.value = value;
                    this.Invalidate();
                }
            }
        }

        // 定义委托类型和事件以在滚动条改变值后执行响应动作
        [Category("Custom"), Description("滑动值改变后发生")]
        public event EventHandler TrackValueChaned;



        /// <summary>
        /// 获取或设置当前值:int类型
        /// </summary> 
        [Category("Custom"), Description("获取或设置当前值:int类型"), DefaultValue(0)]
        public int Value
        {
            get
            {
                return value;
            }
            set
            {
                // The equality test uses the incoming number before clamping, so an out-of-range
                // request still counts as a change. With value 10 and max 10, assigning 15 passes
                // the test, clamps back to 10, repaints and raises TrackValueChaned, although the
                // stored value is unchanged.
                if (this.value != value)
                {
                    // Inside this setter, value is the incoming argument and this.value is the
                    // field. The clamp overwrites the argument, so the field write and the event
                    // both see the clamped number.
                    value = Math.Max(min, Math.Min(max, value));
                    this.value = value;
                    this.Invalidate();

                    #region ===== 当通过 .Net 属性设置值的时候，也要触发mEvent  ===

                    // Raised on each set that passes the test above, whether it came from code,
                    // the plus or minus buttons, a bar click or a drag. The sender is this control
                    // and the event argument is null, so handlers receive null for e.
                    if (null != TrackValueChaned)
                    {
                        TrackValueChaned(this, null);
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// 获取或设置当前值:string类型
        /// </summary> 
        [Category("Custom"), Description("获取或设置当前值:string类型"), DefaultValue("1")]
        public string ValueText
        {
            get
            {
                // Formats the field, so the text always reflects the clamped value, never the
                // string last assigned.
                return value.ToString();
            }
            set
            {
                // Compares the new text with the inherited Control.Text rather than with the
                // current value, then parses it. Text that is not a valid int is ignored. A parsed
                // number goes through Value, so "25" with Max 10 stores 10 and raises
                // TrackValueChaned.
                if (this.Text != value)
                {
                    int val = 0;
                    if (int.TryParse(value, out val))
                    {
                        Value = val;
                    }
                }
            }
        }

        /// <summary>
        /// 获取或设置 当前值占总值的比例
        /// </summary> 
        [Category("Custom"), Description(" 获取或设置当前值占总值的比例"), DefaultValue(0)]
        public float Percent
        {
            get
            {
                // Fraction of the range at which the value sits, from 0 at Min to 1 at Max. For
                // example, Min 0, Max 10 and Value 4 give 0.4. When Max equals Min this is 0/0 and
                // yields NaN, which then flows into the thumb offset in SliderRectF.
                float val = (float)(this.Value - min) / (float)(max - min);
                return val;
            }
            set
            {
                if (this.Percent != value)
                {
                    // Inverse of the getter, truncated toward zero by the int cast. For example,
                    // Min 0, Max 10 and Percent 0.55 give (int)(10 * 0.55) + 0 = 5. The result
                    // goes through Value, so a percent outside 0..1 ends up clamped to Min or Max.
                    this.Value = (int)(((float)max - (float)min) * value) + min;
                }

            }
        }

        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                // Keeps the tooltip text in the control's font. Like ForeColor, this depends on tp
                // existing from InitMembers.
                this.tp.Font = value;
            }
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// 滚动条颜色1
        /// </summary>
        private Color ColorLinear1
        {
            get
            {
                // Outer fill of the pentagon thumb when IsCo is false and the control is enabled.
                // ColorLinear2 fills an inner pentagon inset by one pixel, so this darker grey
                // shows only as a one-pixel border.
                return Color.FromArgb(255, 91, 91, 91);
            }
        }

        /// <summary>
        /// 滚动条颜色2
        /// </summary>
        private Color ColorLinear2
        {
            get
            {
                // Lighter grey for the inner pentagon in the enabled state, drawn after and on top
                // of ColorLinear1.
                return Color.FromArgb(255, 185, 185, 185);
            }
        }


        /// <summary>
        /// 滚动条颜色1
        /// </summary>
        private Color ColorLinear1_Enabled
        {
            get
            {
                // DrawSliderButton uses this pair, ColorLinear1_Enabled as the border and
                // ColorLinear2_Enabled as the inner fill, in its branch for a disabled control.
                return Color.FromArgb(255, 141, 141, 141);
            }
        }

        /// <summary>
        /// 滚动条颜色2
        /// </summary>
        private Color ColorLinear2_Enabled
        {
            get
            {
                return Color.FromArgb(255, 235, 235, 235);
            }
        }

        /// <summary>
        /// 滑块按钮宽度
        /// </summary>
        private float SliderWidth
        {
            get
            {
                // One third of the button side, so the width scales with Height: at Height 20 the
                // side is 19 and the width is 19 * 2 / 6, about 6.33 pixels. With the buttons
                // hidden the side is 0, so this width and ButtonGap both become 0.
                return (MinusRectF.Width * 2.0f) / (6.0f);
            }
        }

        /// <summary>
        /// 滑块按钮和左右按钮的间隔
        /// </summary>
        private float ButtonGap
        {
            get
            {
                // Half the slider width, about 3.17 pixels at Height 20. BarRectF subtracts twice
                // this gap from the bar width and adds it once to the bar's left edge.
                return SliderWidth / 2.0f;
            }
        }

        /// <summary>
        /// 左右按钮中间横线的间隔
        /// </summary>
        private float ButtonLineGap
        {
            get
            {
                // Fixed inset that DrawMinusButton and DrawPlusButton add to their own 3-pixel and
                // 2-pixel margins, so the glyph strokes stop short of the button edges.
                return 2.0f;
            }
        }

        /// <summary>
        /// 获取左边减号按钮的区域
        /// </summary>
        public RectangleF MinusRectF
        {
            get
            {
                // A square anchored at the top-left corner when the buttons are shown, otherwise
                // an empty rectangle at the origin. Every other region (PlusRectF, BarRectF,
                // SliderWidth, SliderRectF) is derived from this one, so changing it moves them
                // all.
                RectangleF rectf = new RectangleF(0, 0, 0, 0);
                if (showPlusMinusButton)
                {
                    // Both sides become Height - 1, so 19 by 19 at the minimum height of 20.
                    rectf.Width = rectf.Height = Height - 1;
                }
                return rectf;
            }
        }

        /// <summary>
        /// 获取或设置左边减号按钮的状态
        /// </summary>    
        private ButtonStatus MinusStatus { get; set; }

        /// <summary>
        /// 获取根据按钮状态选择的颜色
        /// </summary>
        private System.Drawing.Color MinusColor
        {
            get
            {
                // Colour for the minus button, derived from its hover or press status. OnPaint
                // passes it to DrawMinusButton.
                return GetColorFromStatus(MinusStatus);
            }
        }

        /// <summary>
        /// 获取滚动条区域
        /// </summary>
        private System.Drawing.RectangleF BarRectF
        {
            get
            {
                // Bar height is 20 % of the control height, less 1 when that exceeds 2: Height 20
                // gives 4, then 3. At Width 200 the bar starts at X = 19 + 3.17 + 1 = 23.17 and Y
                // = 10 - 1.5 = 8.5, with width 200 - 38 - 6.33 - 1 = 154.67. It therefore ends at
                // about 177.83, a little before the plus button at 181.
                float width = this.Width;
                float height = this.Height;
                float barHeight = height * 0.2f;

                if (barHeight > 2)
                    barHeight -= 1;
                RectangleF rectf = new RectangleF(this.MinusRectF.Width + this.ButtonGap + 1, height / 2 - barHeight / 2,
                    width - MinusRectF.Width * 2 - ButtonGap * 2 - 1,
                    barHeight);
                return rectf;
            }
        }

        /// <summary>
        /// 获取滚动条状态
        /// </summary>
        private ButtonStatus BarStatus { get; set; }


        /// <summary>
        /// 获取根据滚动条状态选择的颜色
        /// </summary>
        private System.Drawing.Color BarColor
        {
            get
            {
                // Colour for the bar area, derived from BarStatus. OnPaint passes it to DrawBar.
                return GetColorFromStatus(BarStatus);
            }
        }

        /// <summary>
        /// 获取右边加号按钮的区域
        /// </summary>
        private System.Drawing.RectangleF PlusRectF
        {
            get
            {
                // Same square as MinusRectF moved to the right edge with X = Width - side, for
                // example 181 at Width 200 and Height 20. When the buttons are hidden it stays the
                // empty rectangle at the origin, so Contains fails for it just as for MinusRectF.
                RectangleF rectf = MinusRectF;
                if (showPlusMinusButton)
                {
                    rectf.X = Width - rectf.Width;
                }
                return rectf;
            }
        }

        /// <summary>
        /// 获取或设置右边加号按钮的状态
        /// </summary>  
        private ButtonStatus PlusStatus { get; set; }

        /// <summary>
        /// 获取根据按钮状态选择的颜色
        /// </summary>
        private System.Drawing.Color PlusColor
        {
            get
            {
                return GetColorFromStatus(this.PlusStatus);
            }
        }

        /// <summary>
        /// 获取滑块滑动区域总宽度
        /// </summary> 
        private float EffectiveSliderWidth
        {
            get
            {
                // Travel length for the thumb: the full bar width. Percent times this width gives
                // the thumb offset, and MouseValue and StepWidth divide by it.
                return this.BarRectF.Width;
            }
        }

        /// <summary>
        /// 获取或设置滑块区域（可以通过鼠标拖动的）
        /// </summary>
        private System.Drawing.RectangleF SliderRectF
        {
            get
            {

                // Each read rebuilds the thumb rectangle from MinusRectF, BarRectF and Percent, so
                // it follows Value, Min, Max and the control size without any stored state. The
                // variable gap is a one-pixel vertical nudge used by both shapes.
                float gap = 1;
                RectangleF rectf = MinusRectF;


                // The circle branch sizes the box from the button square; the other branch builds
                // the box for the pentagon that DrawSliderButton fills.
                if (IsCo)
                {
                    rectf.Y = 0;
                    rectf.Width = SliderWidth;
                    rectf.Height = rectf.Height * 0.7f;
                    rectf.Width = rectf.Height;
                    // At Height 20 the box is first 19 * 0.7 = 13.3 high and just as wide. Its
                    // left edge goes half that width before the bar start, 23.17 - 6.65 = 16.52
                    // for a value at Min, which overlaps the minus button ending at 19.
                    rectf.X = BarRectF.X - rectf.Width / 2;

                    // Offset along the bar, clamped to [0, bar width] so that a Percent outside
                    // 0..1 cannot push the thumb past either end. For example, a bar 154.67 wide
                    // and Percent 0.4 give x = 61.87.
                    float x = EffectiveSliderWidth * this.Percent;
                    x = Math.Max(0, Math.Min(BarRectF.Width, x));
                    // Offset adds x horizontally and Top + gap vertically. Top is 0 here, so Y
                    // becomes 1, and a later line sets Y again anyway.
                    rectf.Offset(x, rectf.Top + gap);
                    // The circle then shrinks: 13.3 - 5 = 8.3, times 0.9 gives about 7.47 for both
                    // height and width. The left edge computed from the larger size is kept, so at
                    // Height 20 the circle's centre falls at bar X + x - 2.92.
                    rectf.Height -= gap * 5;
                    rectf.Height = rectf.Height * 0.9f;
                    rectf.Width = rectf.Height;
                    
                    // Centres the circle on the button square's vertical midline: 9.5 - 3.73 =
                    // 5.77 at Height 20.
                    rectf.Y = MinusRectF.Height / 2 - rectf.Height / 2;
                }
                else
                {
                    // The pentagon box starts 10 % down the square (1.9 at Height 20) and is
                    // SliderWidth wide. Its left edge lies half that width before the bar start,
                    // so at Percent 0 its middle lines up with the bar's left end.
                    rectf.Y = rectf.Height * 0.1f;
                    rectf.Width = SliderWidth;
                    rectf.X = BarRectF.X - rectf.Width / 2;

                    float x = EffectiveSliderWidth * this.Percent;
                    x = Math.Max(0, Math.Min(BarRectF.Width, x));
                    // Here Offset adds Top + gap, which is 1.9 + 1 = 2.9, giving Y = 4.8. The
                    // height becomes (19 - 5) * 0.9 = 12.6, and DrawSliderButton puts the
                    // pentagon's tip 2 pixels below that.
                    rectf.Offset(x, rectf.Top + gap);
                    rectf.Height -= gap * 5;
                    rectf.Height = rectf.Height * 0.9f;

                }

                return rectf;
            }
        }

        /// <summary>
        /// 获取每变化一单位长度占用的宽度
        /// </summary>
        private float StepWidth
        {
            get
            {
                // Pixels per unit of value: a bar 154.67 wide over a range of 10 gives about
                // 15.47. The divisor is an int promoted to float, so a zero range yields infinity
                // rather than an exception. OnMouseMove uses half of this as its drag threshold.
                return EffectiveSliderWidth / (max - min);
            }
        }

        /// <summary>
        /// 获取或设置滑动区域的状态
        /// </summary>
        private ButtonStatus SliderStatus { get; set; }

        /// <summary>
        /// 获取根据按钮状态选择的颜色
        /// </summary>
        private System.Drawing.Color SliderColor
        {
            get
            {
                // Colour for the thumb, derived from SliderStatus. OnPaint passes it to
                // DrawSliderButton.
                return GetColorFromStatus(this.SliderStatus);
            }
        }

        /// <summary>
        /// 设置鼠标停放在控件上时各按钮的状态
        /// </summary>
        private ButtonStatus CurrentButtonStatus
        {
            // Write-only. The assigned status goes to whichever region lies under Cursor.Position
            // converted to client coordinates, not under an event's coordinates, and the other
            // regions are reset to Default. The test order is minus, plus, thumb, bar, so where
            // the thumb overlaps a button at either end, the button takes the status.
            set
            {
                //控件不可用时
                if (!this.Enabled)
                {
                    // For a disabled control the assigned status is ignored: all four regions
                    // become Dsiable and the control repaints at once.
                    this.MinusStatus = this.BarStatus = this.PlusStatus = this.SliderStatus = ButtonStatus.Dsiable;
                    this.Invalidate();
                }
                else//控件可用时
                {
                    //当前窗口坐标
                    Point location = PointToClient(Cursor.Position);
                    RectangleF rectf = RectangleF.Empty;

                    if (MinusRectF.Contains(location))
                    {
                        // Minus button under the cursor: it takes the status and the other three
                        // regions go back to Default.
                        this.MinusStatus = value;
                        this.BarStatus = this.PlusStatus = this.SliderStatus = ButtonStatus.Default;
                    }
                    else if (PlusRectF.Contains(location))
                    {
                        this.PlusStatus = value;
                        this.BarStatus = this.MinusStatus = this.SliderStatus = ButtonStatus.Default;
                    }
                    else if (SliderRectF.Contains(location))
                    {
                        // Thumb under the cursor is tested before the bar because the thumb lies
                        // over the bar. A point inside both counts as the thumb.
                        this.SliderStatus = value;
                        this.BarStatus = this.MinusStatus = this.PlusStatus = ButtonStatus.Default;
                    }
                    else if (BarRectF.Contains(location))
                    {
                        this.BarStatus = value;
                        this.MinusStatus = this.BarStatus = this.PlusStatus = this.SliderStatus = ButtonStatus.Default;
                    }
                    else
                    {
                        // The pointer is outside every region, for example in the margin above or
                        // below the bar, so all four return to Default. The enabled path leaves
                        // repainting to its caller.
                        this.MinusStatus = this.BarStatus = this.PlusStatus = this.SliderStatus = ButtonStatus.Default;
                    }
                }
            }
        }

        /// <summary>
        /// 获取默认状态下颜色
        /// </summary>
        private System.Drawing.Color DefaultColor
        {
            get
            {
                // Colour for regions in Default status. With LockBarColor false, it is BackColor
                // passed through Util.InvertColor; otherwise it is BackColor as is.
                Color color = this.BackColor;
                if (!lockBarColor)
                {
                    color = Util.InvertColor(BackColor);
                }
                return color;
            }
        }

        /// <summary>
        /// 获取和设置移动时鼠标在横轴上X坐标
        /// </summary>
        private int MouseX { get; set; }

        /// <summary>
        /// 获取根据当前的鼠标位置计算出的值
        /// </summary>
        private int MouseValue
        {
            get
            {
                // The copy of the field is overwritten below, so the result depends only on the
                // cursor and the range.
                int val = this.value;

                // Reads the live cursor position rather than an event location, which lets both
                // OnMouseDown and OnMouseMove call it.
                Point nowPoint = PointToClient(Cursor.Position);
                // Bar X is truncated to an int before subtracting, 23.17 becoming 23, so the zero
                // point is the truncated bar start.
                int x = nowPoint.X - (int)BarRectF.X;
                int difference = max - min;

                // Integer multiply, then float divide, truncated toward zero. A cursor at client x
                // 100 gives x = 77; with Min 0, Max 10 and a bar 154.67 wide, the result is
                // (int)(770 / 154.67 + 0) = (int)4.98 = 4.
                val = (int)(x * difference / EffectiveSliderWidth + min);
                // Positions left of the bar give a negative number, clamped to Min; positions
                // beyond its right end are clamped to Max.
                val = Math.Min(max, Math.Max(min, val));

                return val;
            }
        }

        /// <summary>
        /// 获取或设置一个值，该值指示当前是否在用鼠标拖动滑块区域
        /// </summary>
        public bool Draging { get; set; }

        /// <summary>
        /// 获取或设置提示的坐标
        /// </summary>
        private System.Drawing.Point ToolTipPoint { get; set; }

        #endregion

        #region Private Methods

        protected override void OnPaint(PaintEventArgs e)
        {
            // base.OnPaint raises the Paint event first, so anything a subscriber draws ends up
            // beneath the control's own drawing.
            base.OnPaint(e);
            // HighQuality smoothing antialiases the ellipse, the gradient bar and the glyph
            // strokes.
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            // Drawing order sets the layering: bar first, then the two buttons, then the thumb on
            // top of the bar. Each colour argument is resolved from that region's current status.
            this.DrawBar(e.Graphics, BarColor);
            this.DrawMinusButton(e.Graphics, MinusColor);
            this.DrawPlusButton(e.Graphics, PlusColor);
            this.DrawSliderButton(e.Graphics, SliderColor);
        }

        /// <summary>
        /// 绘制滚动条区域
        /// </summary>
        /// <param name="g">用于画图的图形</param>
        /// <param name="c">用于绘图的颜色</param>
        private void DrawBar(Graphics g, System.Drawing.Color c)
        {
            // When the buttons are hidden, the bar is not drawn either.
            if (!showPlusMinusButton)
                return;
            // Skips the bar when it is narrower than the thumb, which happens on a very narrow
            // control.
            if (this.BarRectF.Width < this.SliderRectF.Width)
                return;
            //绘制圆角矩形
            RectangleF rectf = this.BarRectF;
            if (!this.Enabled)
            {
              
                // Disabled: both gradient ends are the same grey, so the fill comes out uniform
                // whatever blend shape is set.
                LinearGradientBrush brush = new LinearGradientBrush(rectf,
                  Color.FromArgb(255, 188, 188, 188), Color.FromArgb(255, 188, 188, 188), -90);
                brush.SetBlendTriangularShape(1, 0.1f);
                // Util.FillRectangle receives the bar rectangle, its height as the third argument,
                // and the brush. The brush is disposed right after, since GDI+ brushes hold native
                // resources.
                Util.FillRectangle(g, BarRectF, rectf.Height, brush);
                brush.Dispose();
                brush = null;
            }
            else
            {
              
                // Enabled: a vertical gradient (angle -90) between two greys, shaped by
                // SetBlendTriangularShape(1, 1).
                LinearGradientBrush brush = new LinearGradientBrush(rectf,
                   Color.FromArgb(255, 181, 181, 181), Color.FromArgb(255, 122, 122, 122), -90);
                brush.SetBlendTriangularShape(1, 1);

                Util.FillRectangle(g, BarRectF, rectf.Height, brush);
                brush.Dispose();
                brush = null;
            }
        }

        /// <summary>
        /// 绘制减号按钮
        /// </summary>
        /// <param name="g">画布</param>
        /// <param name="c">颜色</param>
        private void DrawMinusButton(Graphics g, System.Drawing.Color c)
        {
            // When the buttons are hidden, the minus glyph is skipped along with the rest.
            if (!showPlusMinusButton)
                return;
            //绘制横线
            RectangleF rectf = MinusRectF;


            if (!this.Enabled)
            {
                Pen pen = new Pen(Color.FromArgb(255, 188, 188, 188));
                // The stroke is half the bar height thick, 1.5 pixels at Height 20.
                pen.Width = BarRectF.Height / 2;
                // Horizontal stroke from x = 3 + ButtonLineGap to side - 2 - ButtonLineGap at the
                // square's vertical middle: x 5 to 15 at y 9.5 at Height 20.
                g.DrawLine(pen, new PointF(rectf.X + 3 + ButtonLineGap, rectf.Height / 2), new PointF(rectf.Width - 2 - ButtonLineGap, rectf.Height / 2));
                pen.Dispose();
                pen = null;
            }
            else
            {
                // Enabled state draws the same stroke in near-white instead of grey 188.
                Pen pen = new Pen(Color.FromArgb(255, 254, 254, 254));
                pen.Width = BarRectF.Height / 2;
                g.DrawLine(pen, new PointF(rectf.X + 3 + ButtonLineGap, rectf.Height / 2), new PointF(rectf.Width - 2 - ButtonLineGap, rectf.Height / 2));
                pen.Dispose();
                pen = null;
            }
        }

        /// <summary>
        /// 绘制+
        /// </summary>
        /// <param name="g">图形</param>
        /// <param name="c">颜色</param>
        private void DrawPlusButton(Graphics g, System.Drawing.Color c)
        {
            // When the buttons are hidden, the plus glyph is skipped along with the rest.
            if (!showPlusMinusButton)
                return;
            //绘制横线和竖线
            RectangleF rectf = PlusRectF;
           
            if (!this.Enabled)
            {//绘制禁止状态的颜色
                Pen pen = new Pen(Color.FromArgb(255, 188, 188, 188));
                pen.Width = BarRectF.Height / 2;
                // Horizontal stroke of the plus glyph, measured from the right edge of the
                // control: at Width 200 and Height 20 it runs from x 186 to 196 at y 9.5.
                g.DrawLine(pen, new PointF(rectf.X + 3 + ButtonLineGap, rectf.Height / 2), new PointF(this.Width - 2 - ButtonLineGap, rectf.Height / 2));
                // Vertical stroke at the button's horizontal centre, Width - side / 2 (190.5 at
                // Width 200), from y 5 to 15, so the two strokes cross in the middle of the
                // square.
                g.DrawLine(pen, new PointF(this.Width - rectf.Width / 2, rectf.Y + 3 + ButtonLineGap), new PointF(this.Width - rectf.Width / 2, rectf.Height - 2 - ButtonLineGap));
                pen.Dispose();
                pen = null;
            }
            else
            {
                // Enabled state: the same two strokes in near-white with the same width.
                Pen pen = new Pen(Color.FromArgb(255, 254, 254, 254));
                pen.Width = BarRectF.Height / 2;
                g.DrawLine(pen, new PointF(rectf.X + 3 + ButtonLineGap, rectf.Height / 2), new PointF(this.Width - 2 - ButtonLineGap, rectf.Height / 2));
                g.DrawLine(pen, new PointF(this.Width - rectf.Width / 2, rectf.Y + 3 + ButtonLineGap), new PointF(this.Width - rectf.Width / 2, rectf.Height - 2 - ButtonLineGap));
                pen.Dispose();
                pen = null;
            }
        }

        /// <summary>
        /// 绘制滑块
        /// </summary>
        /// <param name="g">图形</param>
        /// <param name="c">颜色</param>
        private void DrawSliderButton(Graphics g, System.Drawing.Color c)
        {
            // When the buttons are hidden, the thumb is not drawn either.
            if (!showPlusMinusButton)
                return; 


            // Circle thumb filled inside the rectangle that SliderRectF computes for IsCo.
            if (IsCo)
            {
                //绘制椭圆
                RectangleF rectf = SliderRectF; 
                if (!this.Enabled)
                {
                    // Disabled: solid mid grey.
                    SolidBrush brush = new SolidBrush(Color.FromArgb(255, 109, 109, 109));
                    g.FillEllipse(brush, rectf);
                    brush.Dispose();
                    brush = null;
                }
                else
                {

                    // Enabled: solid light blue, whatever status colour was passed in.
                    SolidBrush brush = new SolidBrush(Color.FromArgb(255, 100, 200, 250));
                    g.FillEllipse(brush, rectf);
                    brush.Dispose();
                    brush = null;


                }
            }
            else
            {

                if (!this.Enabled)
                {
                    // Pentagon thumb. The points run top-left, top-right, down the right side to 2
                    // pixels above the box bottom, to a tip at the horizontal centre 2 pixels
                    // below the bottom, and back up the left side. Each coordinate is truncated to
                    // int separately, and each read of SliderRectF recomputes the whole rectangle.
                    SolidBrush b1 = new SolidBrush(ColorLinear1_Enabled);
                    Point p1 = new Point((int)SliderRectF.X, (int)SliderRectF.Y);
                    Point p2 = new Point((int)SliderRectF.X + (int)SliderRectF.Width, (int)SliderRectF.Y);
                    Point p3 = new Point((int)SliderRectF.X + (int)SliderRectF.Width, (int)SliderRectF.Y + (int)SliderRectF.Height - 2);
                    Point p4 = new Point((int)SliderRectF.X + (int)SliderRectF.Width / 2, (int)SliderRectF.Y + (int)SliderRectF.Height + 2);
                    Point p5 = new Point((int)SliderRectF.X, (int)SliderRectF.Y + (int)SliderRectF.Height - 2);
                    Point[] p = new Point[5] { p1, p2, p3, p4, p5 };
                    g.FillPolygon(b1, p);
                    b1.Dispose();
                    b1 = null;

                    // Second pentagon inset by one pixel on every side and filled with the lighter
                    // colour, so the first one stays visible only as a one-pixel border.
                    SolidBrush b2 = new SolidBrush(ColorLinear2_Enabled);
                    Point p1_ = new Point((int)SliderRectF.X + 1, (int)SliderRectF.Y + 1);
                    Point p2_ = new Point((int)SliderRectF.X + (int)SliderRectF.Width - 1, (int)SliderRectF.Y + 1);
                    Point p3_ = new Point((int)SliderRectF.X + (int)SliderRectF.Width - 1, (int)SliderRectF.Y + (int)SliderRectF.Height - 2 - 1);
                    Point p4_ = new Point((int)SliderRectF.X + (int)SliderRectF.Width / 2, (int)SliderRectF.Y + (int)SliderRectF.Height + 2 - 1);
                    Point p5_ = new Point((int)SliderRectF.X + 1, (int)SliderRectF.Y + (int)SliderRectF.Height - 2 - 1);
                    Point[] p_ = new Point[5] { p1_, p2_, p3_, p4_, p5_ };
                    g.FillPolygon(b2, p_);
                    b2.Dispose();
                    b2 = null;
                }
                else
                {

                    // Enabled state: the same two-layer pentagon, with ColorLinear1 as the border
                    // and ColorLinear2 as the inner fill.
                    SolidBrush b1 = new SolidBrush(ColorLinear1);
                    Point p1 = new Point((int)SliderRectF.X, (int)SliderRectF.Y);
                    Point p2 = new Point((int)SliderRectF.X + (int)SliderRectF.Width, (int)SliderRectF.Y);
                    Point p3 = new Point((int)SliderRectF.X + (int)SliderRectF.Width, (int)SliderRectF.Y + (int)SliderRectF.Height - 2);
                    Point p4 = new Point((int)SliderRectF.X + (int)SliderRectF.Width / 2, (int)SliderRectF.Y + (int)SliderRectF.Height + 2);
                    Point p5 = new Point((int)SliderRectF.X, (int)SliderRectF.Y + (int)SliderRectF.Height - 2);
                    Point[] p = new Point[5] { p1, p2, p3, p4, p5 };
                    g.FillPolygon(b1, p);
                    b1.Dispose();
                    b1 = null;

                    SolidBrush b2 = new SolidBrush(ColorLinear2);
                    Point p1_ = new Point((int)SliderRectF.X + 1, (int)SliderRectF.Y + 1);
                    Point p2_ = new Point((int)SliderRectF.X + (int)SliderRectF.Width - 1, (int)SliderRectF.Y + 1);
                    Point p3_ = new Point((int)SliderRectF.X + (int)SliderRectF.Width - 1, (int)SliderRectF.Y + (int)SliderRectF.Height - 2 - 1);
                    Point p4_ = new Point((int)SliderRectF.X + (int)SliderRectF.Width / 2, (int)SliderRectF.Y + (int)SliderRectF.Height + 2 - 1);
                    Point p5_ = new Point((int)SliderRectF.X + 1, (int)SliderRectF.Y + (int)SliderRectF.Height - 2 - 1);
                    Point[] p_ = new Point[5] { p1_, p2_, p3_, p4_, p5_ };
                    g.FillPolygon(b2, p_);
                    b2.Dispose();
                    b2 = null;
                }

            }
        }

        /// <summary>
        /// 根据按钮状态获取绘图颜色
        /// </summary>
        /// <param name="status">按钮状态</param>
        /// <returns>颜色</returns>
        private Color GetColorFromStatus(ButtonStatus status)
        {
            // Maps a region status to a colour: Default gives DefaultColor, Dsiable gives
            // Util.DisableColor, Over gives PaleVioletRed, and Selected_Down gives Red. Any other
            // status keeps the DefaultColor assigned first.
            Color c = DefaultColor;
            switch (status)
            {
                case ButtonStatus.Default:
                    c = DefaultColor;
                    break;
                case ButtonStatus.Dsiable:
                    c = Util.DisableColor;

                    break;
                case ButtonStatus.Over:
                    c = Color.PaleVioletRed;
                    break;
                case ButtonStatus.Selected_Down:
                    c = Color.Red;
                    break;
                default:
                    break;
            }
            return c;
        }

        /// <summary>
        /// 鼠标进入控件时
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Marks the region under the pointer as Over, then repaints, since the setter's
            // enabled path does not.
            base.OnMouseEnter(e);

            CurrentButtonStatus = ButtonStatus.Over;
            this.Invalidate();
        }

        /// <summary>
        /// 鼠标在控件上移动时
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Drag branch. It runs only while Draging is set by a press on the thumb and only when
            // x changed since the last event, so purely vertical motion is ignored. The thumb
            // status is set to Selected_Down directly, without hit testing.
            if (this.Draging && MouseX != e.X)
            {
                this.SliderStatus = ButtonStatus.Selected_Down;
                // Distance from the pointer to the thumb's nominal centre, SliderRectF.X +
                // SliderWidth / 2. Value is updated only when this exceeds half a step, about 7.73
                // pixels for a bar 154.67 wide over 0..10, so smaller moves leave the value alone.
                // MouseX is updated either way.
                float dis = e.X - SliderRectF.X - SliderWidth / 2;
                float step = StepWidth;
                if (Math.Abs(dis) > step / 2)
                {
                    // The new value comes from MouseValue, which reads the live cursor. Assigning
                    // it through Value clamps it, repaints and raises TrackValueChaned.
                    Value = MouseValue;
                }
                MouseX = e.X;
            }
            else
            {
                // Not dragging: refresh the hover status from the cursor position.
                this.CurrentButtonStatus = ButtonStatus.Over;

                // Moving off the bar turns the tooltip off. Nothing in this handler turns it on.
                if (!this.BarRectF.Contains(e.Location))
                {
                    tp.Active = false;
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// Converts a slider index into a table number chosen by DisplayMode and ExpType. In
        /// DisplayMode 1, the per-type tables cover indexes 0 to 255 and any other index returns
        /// -1; IMX678 reads IMX678Exp_Dic instead. In DisplayMode 2, indexes 0 to 9 have entries
        /// and higher indexes come back unchanged. Any other DisplayMode returns -1.
        /// </summary>
        private int TeExposureToExposureValue(int val_)
        {

            // This local shadows the field value, so nothing in this method touches the slider
            // position. The -1 remains when no branch assigns a number.
            int value = -1;


            // DisplayMode 1 tables. Except for IMX678, ss_TeExposureToExposureValue divides these
            // numbers by 100 and inputTo4bitString adds the ms suffix.
            if (DisplayMode == 1)

            {
                // ExpType is matched against enum members cast to int. The types tested here are
                // IMX482_1, IMX174_Fps30 and IMX147_2; every other type, including the default
                // USBCamer1200Network, falls to the last else.
                if (ExpType == (int)DVS_MACHINE_TYPE.IMX482_1)
                {
                    // Table for IMX482_1, rising from 1 at index 0 to 950000 at index 255. For
                    // example, index 25 gives 1000, which ss_TeExposureToExposureValue turns into
                    // 10 and then "10ms". Index 255 becomes 9500 and "9500ms".
                    if (val_ == 0)
                        value = 1;
                    else if (val_ == 1)
                        value = 5;
                    else if (val_ == 2)
                        value = 10;
                    else if (val_ == 3)
                        value = 20;
                    else if (val_ == 4)
                        value = 30;
                    else if (val_ == 5)
                        value = 40;
                    else if (val_ == 6)
                        value = 50;
                    else if (val_ == 7)
                        value = 60;
                    else if (val_ == 8)
                        value = 70;
                    else if (val_ == 9)
                        value = 80;
                    else if (val_ == 10)
                        value = 90;
                    else if (val_ == 11)
                        value = 100;
                    else if (val_ == 12)
                        value = 125;
                    else if (val_ == 13)
                        value = 145;
                    else if (val_ == 14)
                        value = 160;
                    else if (val_ == 15)
                        value = 180;
                    else if (val_ == 16)
                        value = 260;
                    else if (val_ == 17)
                        value = 340;
                    else if (val_ == 18)
                        value = 420;
                    else if (val_ == 19)
                        value = 500;
                    else if (val_ == 20)
                        value = 580;
                    else if (val_ == 21)
                        value = 660;
                    else if (val_ == 22)
                        value = 740;
                    else if (val_ == 23)
                        value = 830;
                    else if (val_ == 24)
                        value = 900;
                    else if (val_ == 25)
                        value = 1000;
                    else if (val_ == 26)
                        value = 1100;
                    else if (val_ == 27)
                        value = 1200;
                    else if (val_ == 28)
                        value = 1300;
                    else if (val_ == 29)
                        value = 1400;
                    else if (val_ == 30)
                        value = 1500;
                    else if (val_ == 31)
                        value = 1600;
                    else if (val_ == 32)
                        value = 1700;
                    else if (val_ == 33)
                        value = 1800;
                    else if (val_ == 34)
                        value = 1900;
                    else if (val_ == 35)
                        value = 2000;
                    else if (val_ == 36)
                        value = 2100;
                    else if (val_ == 37)
                        value = 2200;
                    else if (val_ == 38)
                        value = 2300;
                    else if (val_ == 39)
                        value = 2400;
                    else if (val_ == 40)
                        value = 2500;
                    else if (val_ == 41)
                        value = 2600;
                    else if (val_ == 42)
                        value = 2700;
                    else if (val_ == 43)
                        value = 2800;
                    else if (val_ == 44)
                        value = 2900;
                    else if (val_ == 45)
                        value = 3000;
                    else if (val_ == 46)
                        value = 3100;
                    else if (val_ == 47)
                        value = 3200;
                    else if (val_ == 48)
                        value = 3300;
                    else if (val_ == 49)
                        value = 3500;
                    else if (val_ == 50)
                        value = 3700;
                    else if (val_ == 51)
                        value = 3900;
                    else if (val_ == 52)
                        value = 4100;
                    else if (val_ == 53)
                        value = 4300;
                    else if (val_ == 54)
                        value = 4500;
                    else if (val_ == 55)
                        value = 4700;
                    else if (val_ == 56)
                        value = 4900;
                    else if (val_ == 57)
                        value = 5100;
                    else if (val_ == 58)
                        value = 5300;
                    else if (val_ == 59)
                        value = 5500;
                    else if (val_ == 60)
                        value = 5700;
                    else if (val_ == 61)
                        value = 5900;
                    else if (val_ == 62)
                        value = 6100;
                    else if (val_ == 63)
                        value = 6300;
                    else if (val_ == 64)
                        value = 6600;
                    else if (val_ == 65)
                        value = 6800;
                    else if (val_ == 66)
                        value = 7000;
                    else if (val_ == 67)
                        value = 7200;
                    else if (val_ == 68)
                        value = 7400;
                    else if (val_ == 69)
                        value = 7600;
                    else if (val_ == 70)
                        value = 7800;
                    else if (val_ == 71)
                        value = 8000;
                    else if (val_ == 72)
                        value = 8200;
                    else if (val_ == 73)
                        value = 8400;
                    else if (val_ == 74)
                        value = 8600;
                    else if (val_ == 75)
                        value = 8800;
                    else if (val_ == 76)
                        value = 9000;
                    else if (val_ == 77)
                        value = 9200;
                    else if (val_ == 78)
                        value = 9400;
                    else if (val_ == 79)
                        value = 9600;
                    else if (val_ == 80)
                        value = 9800;
                    else if (val_ == 81)
                        value = 10000;
                    else if (val_ == 82)
                        value = 10400;
                    else if (val_ == 83)
                        value = 10800;
                    else if (val_ == 84)
                        value = 11200;
                    else if (val_ == 85)
                        value = 11600;
                    else if (val_ == 86)
                        value = 12000;
                    else if (val_ == 87)
                        value = 12400;
                    else if (val_ == 88)
                        value = 12800;
                    else if (val_ == 89)
                        value = 13200;
                    else if (val_ == 90)
                        value = 13600;
                    else if (val_ == 91)
                        value = 14000;
                    else if (val_ == 92)
                        value = 14400;
                    else if (val_ == 93)
                        value = 14800;
                    else if (val_ == 94)
                        value = 15200;
                    else if (val_ == 95)
                        value = 15600;
                    else if (val_ == 96)
                        value = 16000;
                    else if (val_ == 97)
                        value = 16400;
                    else if (val_ == 98)
                        value = 16800;
                    else if (val_ == 99)
                        value = 17200;
                    else if (val_ == 100)
                        value = 17600;
                    else if (val_ == 101)
                        value = 18000;
                    else if (val_ == 102)
                        value = 18400;
                    else if (val_ == 103)
                        value = 18800;
                    else if (val_ == 104)
                        value = 19200;
                    else if (val_ == 105)
                        value = 19600;
                    else if (val_ == 106)
                        value = 20000;
                    else if (val_ == 107)
                        value = 20400;
                    else if (val_ == 108)
                        value = 20800;
                    else if (val_ == 109)
                        value = 21200;
                    else if (val_ == 110)
                        value = 21600;
                    else if (val_ == 111)
                        value = 22000;
                    else if (val_ == 112)
                        value = 22400;
                    else if (val_ == 113)
                        value = 22800;
                    else if (val_ == 114)
                        value = 23300;
                    else if (val_ == 115)
                        value = 24800;
                    else if (val_ == 116)
                        value = 25400;
                    else if (val_ == 117)
                        value = 26000;
                    else if (val_ == 118)
                        value = 26600;
                    else if (val_ == 119)
                        value = 27200;
                    else if (val_ == 120)
                        value = 27800;
                    else if (val_ == 121)
                        value = 28600;
                    else if (val_ == 122)
                        value = 29400;
                    else if (val_ == 123)
                        value = 30200;
                    else if (val_ == 124)
                        value = 31000;
                    else if (val_ == 125)
                        value = 31700;
                    else if (val_ == 126)
                        value = 32600;
                    else if (val_ == 127)
                        value = 33300;
                    else if (val_ == 128)
                        value = 34500;
                    else if (val_ == 129)
                        value = 35700;
                    else if (val_ == 130)
                        value = 36900;
                    else if (val_ == 131)
                        value = 38100;
                    else if (val_ == 132)
                        value = 39300;
                    else if (val_ == 133)
                        value = 40500;
                    else if (val_ == 134)
                        value = 41700;
                    else if (val_ == 135)
                        value = 42900;
                    else if (val_ == 136)
                        value = 44100;
                    else if (val_ == 137)
                        value = 45300;
                    else if (val_ == 138)
                        value = 46500;
                    else if (val_ == 139)
                        value = 47700;
                    else if (val_ == 140)
                        value = 48900;
                    else if (val_ == 141)
                        value = 50100;
                    else if (val_ == 142)
                        value = 51300;
                    else if (val_ == 143)
                        value = 52500;
                    else if (val_ == 144)
                        value = 53700;
                    else if (val_ == 145)
                        value = 54900;
                    else if (val_ == 146)
                        value = 56100;
                    else if (val_ == 147)
                        value = 57300;
                    else if (val_ == 148)
                        value = 58500;
                    else if (val_ == 149)
                        value = 59700;
                    else if (val_ == 150)
                        value = 60900;
                    else if (val_ == 151)
                        value = 62100;
                    else if (val_ == 152)
                        value = 63300;
                    else if (val_ == 153)
                        value = 64500;
                    else if (val_ == 154)
                        value = 65700;
                    else if (val_ == 155)
                        value = 66900;
                    else if (val_ == 156)
                        value = 68100;
                    else if (val_ == 157)
                        value = 69300;
                    else if (val_ == 158)
                        value = 70500;
                    else if (val_ == 159)
                        value = 71700;
                    else if (val_ == 160)
                        value = 72900;
                    else if (val_ == 161)
                        value = 74100;
                    else if (val_ == 162)
                        value = 75300;
                    else if (val_ == 163)
                        value = 76500;
                    else if (val_ == 164)
                        value = 77700;
                    else if (val_ == 165)
                        value = 78900;
                    else if (val_ == 166)
                        value = 80000;
                    else if (val_ == 167)
                        value = 85000;
                    else if (val_ == 168)
                        value = 90000;
                    else if (val_ == 169)
                        value = 95000;
                    else if (val_ == 170)
                        value = 100000;
                    else if (val_ == 171)
                        value = 110000;
                    else if (val_ == 172)
                        value = 120000;
                    else if (val_ == 173)
                        value = 130000;
                    else if (val_ == 174)
                        value = 140000;
                    else if (val_ == 175)
                        value = 150000;
                    else if (val_ == 176)
                        value = 160000;
                    else if (val_ == 177)
                        value = 170000;
                    else if (val_ == 178)
                        value = 180000;
                    else if (val_ == 179)
                        value = 190000;
                    else if (val_ == 180)
                        value = 200000;
                    else if (val_ == 181)
                        value = 210000;
                    else if (val_ == 182)
                        value = 220000;
                    else if (val_ == 183)
                        value = 230000;
                    else if (val_ == 184)
                        value = 240000;
                    else if (val_ == 185)
                        value = 250000;
                    else if (val_ == 186)
                        value = 260000;
                    else if (val_ == 187)
                        value = 270000;
                    else if (val_ == 188)
                        value = 280000;
                    else if (val_ == 189)
                        value = 290000;
                    else if (val_ == 190)
                        value = 300000;
                    else if (val_ == 191)
                        value = 310000;
                    else if (val_ == 192)
                        value = 320000;
                    else if (val_ == 193)
                        value = 330000;
                    else if (val_ == 194)
                        value = 340000;
                    else if (val_ == 195)
                        value = 350000;
                    else if (val_ == 196)
                        value = 360000;
                    else if (val_ == 197)
                        value = 370000;
                    else if (val_ == 198)
                        value = 380000;
                    else if (val_ == 199)
                        value = 390000;
                    else if (val_ == 200)
                        value = 400000;
                    else if (val_ == 201)
                        value = 410000;
                    else if (val_ == 202)
                        value = 420000;
                    else if (val_ == 203)
                        value = 430000;
                    else if (val_ == 204)
                        value = 440000;
                    else if (val_ == 205)
                        value = 450000;
                    else if (val_ == 206)
                        value = 460000;
                    else if (val_ == 207)
                        value = 470000;
                    else if (val_ == 208)
                        value = 480000;
                    else if (val_ == 209)
                        value = 490000;
                    else if (val_ == 210)
                        value = 500000;
                    else if (val_ == 211)
                        value = 510000;
                    else if (val_ == 212)
                        value = 520000;
                    else if (val_ == 213)
                        value = 530000;
                    else if (val_ == 214)
                        value = 540000;
                    else if (val_ == 215)
                        value = 550000;
                    else if (val_ == 216)
                        value = 560000;
                    else if (val_ == 217)
                        value = 570000;
                    else if (val_ == 218)
                        value = 580000;
                    else if (val_ == 219)
                        value = 590000;
                    else if (val_ == 220)
                        value = 600000;
                    else if (val_ == 221)
                        value = 610000;
                    else if (val_ == 222)
                        value = 620000;
                    else if (val_ == 223)
                        value = 630000;
                    else if (val_ == 224)
                        value = 640000;
                    else if (val_ == 225)
                        value = 650000;
                    else if (val_ == 226)
                        value = 660000;
                    else if (val_ == 227)
                        value = 670000;
                    else if (val_ == 228)
                        value = 680000;
                    else if (val_ == 229)
                        value = 690000;
                    else if (val_ == 230)
                        value = 700000;
                    else if (val_ == 231)
                        value = 710000;
                    else if (val_ == 232)
                        value = 720000;
                    else if (val_ == 233)
                        value = 730000;
                    else if (val_ == 234)
                        value = 740000;
                    else if (val_ == 235)
                        value = 750000;
                    else if (val_ == 236)
                        value = 760000;
                    else if (val_ == 237)
                        value = 770000;
                    else if (val_ == 238)
                        value = 780000;
                    else if (val_ == 239)
                        value = 790000;
                    else if (val_ == 240)
                        value = 800000;
                    else if (val_ == 241)
                        value = 810000;
                    else if (val_ == 242)
                        value = 820000;
                    else if (val_ == 243)
                        value = 830000;
                    else if (val_ == 244)
                        value = 840000;
                    else if (val_ == 245)
                        value = 850000;
                    else if (val_ == 246)
                        value = 860000;
                    else if (val_ == 247)
                        value = 870000;
                    else if (val_ == 248)
                        value = 880000;
                    else if (val_ == 249)
                        value = 890000;
                    else if (val_ == 250)
                        value = 900000;
                    else if (val_ == 251)
                        value = 910000;
                    else if (val_ == 252)
                        value = 920000;
                    else if (val_ == 253)
                        value = 930000;
                    else if (val_ == 254)
                        value = 940000;
                    else if (val_ == 255)
                        value = 950000;
                }
                else if (ExpType == (int)DVS_MACHINE_TYPE.IMX174_Fps30)
                {
                    // Table for IMX174_Fps30, from 1 at index 0 to 700000 at index 255. For
                    // example, index 22 gives 1000, shown as "10ms", and index 255 gives 7000
                    // after the division, shown as "7000ms".
                    if (val_ == 0)
                        value = 1;
                    else if (val_ == 1)
                        value = 5;
                    else if (val_ == 2)
                        value = 10;
                    else if (val_ == 3)
                        value = 20;
                    else if (val_ == 4)
                        value = 30;
                    else if (val_ == 5)
                        value = 40;
                    else if (val_ == 6)
                        value = 50;
                    else if (val_ == 7)
                        value = 60;
                    else if (val_ == 8)
                        value = 70;
                    else if (val_ == 9)
                        value = 80;
                    else if (val_ == 10)
                        value = 90;
                    else if (val_ == 11)
                        value = 100;
                    else if (val_ == 12)
                        value = 180;
                    else if (val_ == 13)
                        value = 260;
                    else if (val_ == 14)
                        value = 340;
                    else if (val_ == 15)
                        value = 420;
                    else if (val_ == 16)
                        value = 500;
                    else if (val_ == 17)
                        value = 580;
                    else if (val_ == 18)
                        value = 660;
                    else if (val_ == 19)
                        value = 740;
                    else if (val_ == 20)
                        value = 830;
                    else if (val_ == 21)
                        value = 900;
                    else if (val_ == 22)
                        value = 1000;
                    else if (val_ == 23)
                        value = 1100;
                    else if (val_ == 24)
                        value = 1200;
                    else if (val_ == 25)
                        value = 1300;
                    else if (val_ == 26)
                        value = 1400;
                    else if (val_ == 27)
                        value = 1500;
                    else if (val_ == 28)
                        value = 1600;
                    else if (val_ == 29)
                        value = 1700;
                    else if (val_ == 30)
                        value = 1800;
                    else if (val_ == 31)
                        value = 1900;
                    else if (val_ == 32)
                        value = 2000;
                    else if (val_ == 33)
                        value = 2100;
                    else if (val_ == 34)
                        value = 2200;
                    else if (val_ == 35)
                        value = 2300;
                    else if (val_ == 36)
                        value = 2400;
                    else if (val_ == 37)
                        value = 2500;
                    else if (val_ == 38)
                        value = 2600;
                    else if (val_ == 39)
                        value = 2700;
                    else if (val_ == 40)
                        value = 2800;
                    else if (val_ == 41)
                        value = 2900;
                    else if (val_ == 42)
                        value = 3000;
                    else if (val_ == 43)
                        value = 3100;
                    else if (val_ == 44)
                        value = 3200;
                    else if (val_ == 45)
                        value = 3300;
                    else if (val_ == 46)
                        value = 3500;
                    else if (val_ == 47)
                        value = 3700;
                    else if (val_ == 48)
                        value = 3900;
                    else if (val_ == 49)
                        value = 4100;
                    else if (val_ == 50)
                        value = 4300;
                    else if (val_ == 51)
                        value = 4500;
                    else if (val_ == 52)
                        value = 4700;
                    else if (val_ == 53)
                        value = 4900;
                    else if (val_ == 54)
                        value = 5100;
                    else if (val_ == 55)
                        value = 5300;
                    else if (val_ == 56)
                        value = 5500;
                    else if (val_ == 57)
                        value = 5700;
                    else if (val_ == 58)
                        value = 5900;
                    else if (val_ == 59)
                        value = 6100;
                    else if (val_ == 60)
                        value = 6300;
                    else if (val_ == 61)
                        value = 6600;
                    else if (val_ == 62)
                        value = 6800;
                    else if (val_ == 63)
                        value = 7000;
                    else if (val_ == 64)
                        value = 7200;
                    else if (val_ == 65)
                        value = 7400;
                    else if (val_ == 66)
                        value = 7600;
                    else if (val_ == 67)
                        value = 7800;
                    else if (val_ == 68)
                        value = 8000;
                    else if (val_ == 69)
                        value = 8200;
                    else if (val_ == 70)
                        value = 8400;
                    else if (val_ == 71)
                        value = 8600;
                    else if (val_ == 72)
                        value = 8800;
                    else if (val_ == 73)
                        value = 9000;
                    else if (val_ == 74)
                        value = 9200;
                    else if (val_ == 75)
                        value = 9400;
                    else if (val_ == 76)
                        value = 9600;
                    else if (val_ == 77)
                        value = 9800;
                    else if (val_ == 78)
                        value = 10000;
                    else if (val_ == 79)
                        value = 10400;
                    else if (val_ == 80)
                        value = 10800;
                    else if (val_ == 81)
                        value = 11200;
                    else if (val_ == 82)
                        value = 11600;
                    else if (val_ == 83)
                        value = 12000;
                    else if (val_ == 84)
                        value = 12400;
                    else if (val_ == 85)
                        value = 12800;
                    else if (val_ == 86)
                        value = 13200;
                    else if (val_ == 87)
                        value = 13600;
                    else if (val_ == 88)
                        value = 14000;
                    else if (val_ == 89)
                        value = 14400;
                    else if (val_ == 90)
                        value = 14800;
                    else if (val_ == 91)
                        value = 15200;
                    else if (val_ == 92)
                        value = 15600;
                    else if (val_ == 93)
                        value = 16000;
                    else if (val_ == 94)
                        value = 16400;
                    else if (val_ == 95)
                        value = 16800;
                    else if (val_ == 96)
                        value = 17200;
                    else if (val_ == 97)
                        value = 17600;
                    else if (val_ == 98)
                        value = 18000;
                    else if (val_ == 99)
                        value = 18400;
                    else if (val_ == 100)
                        value = 18800;
                    else if (val_ == 101)
                        value = 19200;
                    else if (val_ == 102)
                        value = 19600;
                    else if (val_ == 103)
                        value = 20000;
                    else if (val_ == 104)
                        value = 20400;
                    else if (val_ == 105)
                        value = 20800;
                    else if (val_ == 106)
                        value = 21200;
                    else if (val_ == 107)
                        value = 21600;
                    else if (val_ == 108)
                        value = 22000;
                    else if (val_ == 109)
                        value = 22400;
                    else if (val_ == 110)
                        value = 22800;
                    else if (val_ == 111)
                        value = 23300;
                    else if (val_ == 112)
                        value = 24800;
                    else if (val_ == 113)
                        value = 25400;
                    else if (val_ == 114)
                        value = 26000;
                    else if (val_ == 115)
                        value = 26600;
                    else if (val_ == 116)
                        value = 24600;
                    else if (val_ == 117)
                        value = 25400;
                    else if (val_ == 118)
                        value = 26200;
                    else if (val_ == 119)
                        value = 27000;
                    else if (val_ == 120)
                        value = 27800;
                    else if (val_ == 121)
                        value = 28600;
                    else if (val_ == 122)
                        value = 29400;
                    else if (val_ == 123)
                        value = 30200;
                    else if (val_ == 124)
                        value = 31000;
                    else if (val_ == 125)
                        value = 31700;
                    else if (val_ == 126)
                        value = 32600;
                    else if (val_ == 127)
                        value = 33300;
                    else if (val_ == 128)
                        value = 34100;
                    else if (val_ == 129)
                        value = 34900;
                    else if (val_ == 130)
                        value = 35700;
                    else if (val_ == 131)
                        value = 36500;
                    else if (val_ == 132)
                        value = 37300;
                    else if (val_ == 133)
                        value = 38100;
                    else if (val_ == 134)
                        value = 38900;
                    else if (val_ == 135)
                        value = 39700;
                    else if (val_ == 136)
                        value = 40500;
                    else if (val_ == 137)
                        value = 41300;
                    else if (val_ == 138)
                        value = 42100;
                    else if (val_ == 139)
                        value = 42900;
                    else if (val_ == 140)
                        value = 43700;
                    else if (val_ == 141)
                        value = 44500;
                    else if (val_ == 142)
                        value = 45300;
                    else if (val_ == 143)
                        value = 46100;
                    else if (val_ == 144)
                        value = 46900;
                    else if (val_ == 145)
                        value = 47700;
                    else if (val_ == 146)
                        value = 48500;
                    else if (val_ == 147)
                        value = 49300;
                    else if (val_ == 148)
                        value = 50100;
                    else if (val_ == 149)
                        value = 50900;
                    else if (val_ == 150)
                        value = 51700;
                    else if (val_ == 151)
                        value = 52500;
                    else if (val_ == 152)
                        value = 53300;
                    else if (val_ == 153)
                        value = 54100;
                    else if (val_ == 154)
                        value = 54900;
                    else if (val_ == 155)
                        value = 55700;
                    else if (val_ == 156)
                        value = 56500;
                    else if (val_ == 157)
                        value = 57300;
                    else if (val_ == 158)
                        value = 58100;
                    else if (val_ == 159)
                        value = 58900;
                    else if (val_ == 160)
                        value = 59700;
                    else if (val_ == 161)
                        value = 60500;
                    else if (val_ == 162)
                        value = 61300;
                    else if (val_ == 163)
                        value = 62100;
                    else if (val_ == 164)
                        value = 62900;
                    else if (val_ == 165)
                        value = 63700;
                    else if (val_ == 166)
                        value = 64500;
                    else if (val_ == 167)
                        value = 65300;
                    else if (val_ == 168)
                        value = 66100;
                    else if (val_ == 169)
                        value = 66900;
                    else if (val_ == 170)
                        value = 67700;
                    else if (val_ == 171)
                        value = 68500;
                    else if (val_ == 172)
                        value = 69300;
                    else if (val_ == 173)
                        value = 70100;
                    else if (val_ == 174)
                        value = 70900;
                    else if (val_ == 175)
                        value = 71700;
                    else if (val_ == 176)
                        value = 72500;
                    else if (val_ == 177)
                        value = 73300;
                    else if (val_ == 178)
                        value = 74100;
                    else if (val_ == 179)
                        value = 74900;
                    else if (val_ == 180)
                        value = 75700;
                    else if (val_ == 181)
                        value = 76500;
                    else if (val_ == 182)
                        value = 77300;
                    else if (val_ == 183)
                        value = 79100;
                    else if (val_ == 184)
                        value = 80900;
                    else if (val_ == 185)
                        value = 82700;
                    else if (val_ == 186)
                        value = 84500;
                    else if (val_ == 187)
                        value = 86300;
                    else if (val_ == 188)
                        value = 88100;
                    else if (val_ == 189)
                        value = 89900;
                    else if (val_ == 190)
                        value = 91700;
                    else if (val_ == 191)
                        value = 93500;
                    else if (val_ == 192)
                        value = 95300;
                    else if (val_ == 193)
                        value = 97100;
                    else if (val_ == 194)
                        value = 98900;
                    else if (val_ == 195)
                        value = 100000;
                    else if (val_ == 196)
                        value = 110000;
                    else if (val_ == 197)
                        value = 120000;
                    else if (val_ == 198)
                        value = 130000;
                    else if (val_ == 199)
                        value = 140000;
                    else if (val_ == 200)
                        value = 150000;
                    else if (val_ == 201)
                        value = 160000;
                    else if (val_ == 202)
                        value = 170000;
                    else if (val_ == 203)
                        value = 180000;
                    else if (val_ == 204)
                        value = 190000;
                    else if (val_ == 205)
                        value = 200000;
                    else if (val_ == 206)
                        value = 210000;
                    else if (val_ == 207)
                        value = 220000;
                    else if (val_ == 208)
                        value = 230000;
                    else if (val_ == 209)
                        value = 240000;
                    else if (val_ == 210)
                        value = 250000;
                    else if (val_ == 211)
                        value = 260000;
                    else if (val_ == 212)
                        value = 270000;
                    else if (val_ == 213)
                        value = 280000;
                    else if (val_ == 214)
                        value = 290000;
                    else if (val_ == 215)
                        value = 300000;
                    else if (val_ == 216)
                        value = 310000;
                    else if (val_ == 217)
                        value = 320000;
                    else if (val_ == 218)
                        value = 330000;
                    else if (val_ == 219)
                        value = 340000;
                    else if (val_ == 220)
                        value = 350000;
                    else if (val_ == 221)
                        value = 360000;
                    else if (val_ == 222)
                        value = 370000;
                    else if (val_ == 223)
                        value = 380000;
                    else if (val_ == 224)
                        value = 390000;
                    else if (val_ == 225)
                        value = 400000;
                    else if (val_ == 226)
                        value = 410000;
                    else if (val_ == 227)
                        value = 420000;
                    else if (val_ == 228)
                        value = 430000;
                    else if (val_ == 229)
                        value = 440000;
                    else if (val_ == 230)
                        value = 450000;
                    else if (val_ == 231)
                        value = 460000;
                    else if (val_ == 232)
                        value = 470000;
                    else if (val_ == 233)
                        value = 480000;
                    else if (val_ == 234)
                        value = 490000;
                    else if (val_ == 235)
                        value = 500000;
                    else if (val_ == 236)
                        value = 510000;
                    else if (val_ == 237)
                        value = 520000;
                    else if (val_ == 238)
                        value = 530000;
                    else if (val_ == 239)
                        value = 540000;
                    else if (val_ == 240)
                        value = 550000;
                    else if (val_ == 241)
                        value = 560000;
                    else if (val_ == 242)
                        value = 570000;
                    else if (val_ == 243)
                        value = 580000;
                    else if (val_ == 244)
                        value = 590000;
                    else if (val_ == 245)
                        value = 600000;
                    else if (val_ == 246)
                        value = 610000;
                    else if (val_ == 247)
                        value = 620000;
                    else if (val_ == 248)
                        value = 630000;
                    else if (val_ == 249)
                        value = 640000;
                    else if (val_ == 250)
                        value = 650000;
                    else if (val_ == 251)
                        value = 660000;
                    else if (val_ == 252)
                        value = 670000;
                    else if (val_ == 253)
                        value = 680000;
                    else if (val_ == 254)
                        value = 690000;
                    else if (val_ == 255)
                        value = 700000;
                }
                else if (ExpType == (int)DVS_MACHINE_TYPE.IMX147_2)
                {
                    // Table for IMX147_2. Indexes 0 to 30 map to themselves, so index 25 becomes
                    // 0.25 and "0.25ms". From index 31 the steps widen, up to 300000 at index 255,
                    // shown as "3000ms".
                    if (val_ == 0)
                        value = 0;
                    else if (val_ == 1)
                        value = 1;
                    else if (val_ == 2)
                        value = 2;
                    else if (val_ == 3)
                        value = 3;
                    else if (val_ == 4)
                        value = 4;
                    else if (val_ == 5)
                        value = 5;
                    else if (val_ == 6)
                        value = 6;
                    else if (val_ == 7)
                        value = 7;
                    else if (val_ == 8)
                        value = 8;
                    else if (val_ == 9)
                        value = 9;
                    else if (val_ == 10)
                        value = 10;
                    else if (val_ == 11)
                        value = 11;
                    else if (val_ == 12)
                        value = 12;
                    else if (val_ == 13)
                        value = 13;
                    else if (val_ == 14)
                        value = 14;
                    else if (val_ == 15)
                        value = 15;
                    else if (val_ == 16)
                        value = 16;
                    else if (val_ == 17)
                        value = 17;
                    else if (val_ == 18)
                        value = 18;
                    else if (val_ == 19)
                        value = 19;
                    else if (val_ == 20)
                        value = 20;
                    else if (val_ == 21)
                        value = 21;
                    else if (val_ == 22)
                        value = 22;
                    else if (val_ == 23)
                        value = 23;
                    else if (val_ == 24)
                        value = 24;
                    else if (val_ == 25)
                        value = 25;
                    else if (val_ == 26)
                        value = 26;
                    else if (val_ == 27)
                        value = 27;
                    else if (val_ == 28)
                        value = 28;
                    else if (val_ == 29)
                        value = 29;
                    else if (val_ == 30)
                        value = 30;
                    else if (val_ == 31)
                        value = 32;
                    else if (val_ == 32)
                        value = 34;
                    else if (val_ == 33)
                        value = 36;
                    else if (val_ == 34)
                        value = 38;
                    else if (val_ == 35)
                        value = 40;
                    else if (val_ == 36)
                        value = 42;
                    else if (val_ == 37)
                        value = 44;
                    else if (val_ == 38)
                        value = 47;
                    else if (val_ == 39)
                        value = 50;
                    else if (val_ == 40)
                        value = 53;
                    else if (val_ == 41)
                        value = 57;
                    else if (val_ == 42)
                        value = 61;
                    else if (val_ == 43)
                        value = 65;
                    else if (val_ == 44)
                        value = 69;
                    else if (val_ == 45)
                        value = 74;
                    else if (val_ == 46)
                        value = 79;
                    else if (val_ == 47)
                        value = 84;
                    else if (val_ == 48)
                        value = 89;
                    else if (val_ == 49)
                        value = 94;
                    else if (val_ == 50)
                        value = 99;
                    else if (val_ == 51)
                        value = 104;
                    else if (val_ == 52)
                        value = 109;
                    else if (val_ == 53)
                        value = 114;
                    else if (val_ == 54)
                        value = 119;
                    else if (val_ == 55)
                        value = 125;
                    else if (val_ == 56)
                        value = 131;
                    else if (val_ == 57)
                        value = 137;
                    else if (val_ == 58)
                        value = 143;
                    else if (val_ == 59)
                        value = 149;
                    else if (val_ == 60)
                        value = 155;
                    else if (val_ == 61)
                        value = 162;
                    else if (val_ == 62)
                        value = 169;
                    else if (val_ == 63)
                        value = 176;
                    else if (val_ == 64)
                        value = 183;
                    else if (val_ == 65)
                        value = 190;
                    else if (val_ == 66)
                        value = 197;
                    else if (val_ == 67)
                        value = 204;
                    else if (val_ == 68)
                        value = 211;
                    else if (val_ == 69)
                        value = 219;
                    else if (val_ == 70)
                        value = 227;
                    else if (val_ == 71)
                        value = 235;
                    else if (val_ == 72)
                        value = 243;
                    else if (val_ == 73)
                        value = 251;
                    else if (val_ == 74)
                        value = 259;
                    else if (val_ == 75)
                        value = 267;
                    else if (val_ == 76)
                        value = 276;
                    else if (val_ == 77)
                        value = 285;
                    else if (val_ == 78)
                        value = 294;
                    else if (val_ == 79)
                        value = 303;
                    else if (val_ == 80)
                        value = 312;
                    else if (val_ == 81)
                        value = 321;
                    else if (val_ == 82)
                        value = 330;
                    else if (val_ == 83)
                        value = 339;
                    else if (val_ == 84)
                        value = 348;
                    else if (val_ == 85)
                        value = 358;
                    else if (val_ == 86)
                        value = 368;
                    else if (val_ == 87)
                        value = 378;
                    else if (val_ == 88)
                        value = 388;
                    else if (val_ == 89)
                        value = 398;
                    else if (val_ == 90)
                        value = 408;
                    else if (val_ == 91)
                        value = 418;
                    else if (val_ == 92)
                        value = 428;
                    else if (val_ == 93)
                        value = 438;
                    else if (val_ == 94)
                        value = 449;
                    else if (val_ == 95)
                        value = 460;
                    else if (val_ == 96)
                        value = 471;
                    else if (val_ == 97)
                        value = 482;
                    else if (val_ == 98)
                        value = 493;
                    else if (val_ == 99)
                        value = 504;
                    else if (val_ == 100)
                        value = 516;
                    else if (val_ == 101)
                        value = 528;
                    else if (val_ == 102)
                        value = 540;
                    else if (val_ == 103)
                        value = 552;
                    else if (val_ == 104)
                        value = 564;
                    else if (val_ == 105)
                        value = 576;
                    else if (val_ == 106)
                        value = 588;
                    else if (val_ == 107)
                        value = 600;
                    else if (val_ == 108)
                        value = 612;
                    else if (val_ == 109)
                        value = 624;
                    else if (val_ == 110)
                        value = 637;
                    else if (val_ == 111)
                        value = 650;
                    else if (val_ == 112)
                        value = 663;
                    else if (val_ == 113)
                        value = 677;
                    else if (val_ == 114)
                        value = 691;
                    else if (val_ == 115)
                        value = 706;
                    else if (val_ == 116)
                        value = 721;
                    else if (val_ == 117)
                        value = 737;
                    else if (val_ == 118)
                        value = 753;
                    else if (val_ == 119)
                        value = 770;
                    else if (val_ == 120)
                        value = 788;
                    else if (val_ == 121)
                        value = 807;
                    else if (val_ == 122)
                        value = 826;
                    else if (val_ == 123)
                        value = 846;
                    else if (val_ == 124)
                        value = 866;
                    else if (val_ == 125)
                        value = 886;
                    else if (val_ == 126)
                        value = 906;
                    else if (val_ == 127)
                        value = 926;
                    else if (val_ == 128)
                        value = 946;
                    else if (val_ == 129)
                        value = 966;
                    else if (val_ == 130)
                        value = 986;
                    else if (val_ == 131)
                        value = 1010;
                    else if (val_ == 132)
                        value = 1030;
                    else if (val_ == 133)
                        value = 1050;
                    else if (val_ == 134)
                        value = 1070;
                    else if (val_ == 135)
                        value = 1090;
                    else if (val_ == 136)
                        value = 1110;
                    else if (val_ == 137)
                        value = 1130;
                    else if (val_ == 138)
                        value = 1150;
                    else if (val_ == 139)
                        value = 1170;
                    else if (val_ == 140)
                        value = 1190;
                    else if (val_ == 141)
                        value = 1210;
                    else if (val_ == 142)
                        value = 1230;
                    else if (val_ == 143)
                        value = 1260;
                    else if (val_ == 144)
                        value = 1280;
                    else if (val_ == 145)
                        value = 1300;
                    else if (val_ == 146)
                        value = 1320;
                    else if (val_ == 147)
                        value = 1340;
                    else if (val_ == 148)
                        value = 1370;
                    else if (val_ == 149)
                        value = 1390;
                    else if (val_ == 150)
                        value = 1410;
                    else if (val_ == 151)
                        value = 1430;
                    else if (val_ == 152)
                        value = 1450;
                    else if (val_ == 153)
                        value = 1480;
                    else if (val_ == 154)
                        value = 1500;
                    else if (val_ == 155)
                        value = 1520;
                    else if (val_ == 156)
                        value = 1540;
                    else if (val_ == 157)
                        value = 1570;
                    else if (val_ == 158)
                        value = 1590;
                    else if (val_ == 159)
                        value = 1600;
                    else if (val_ == 160)
                        value = 1640;
                    else if (val_ == 161)
                        value = 1660;
                    else if (val_ == 162)
                        value = 1680;
                    else if (val_ == 163)
                        value = 1700;
                    else if (val_ == 164)
                        value = 1730;
                    else if (val_ == 165)
                        value = 1750;
                    else if (val_ == 166)
                        value = 1780;
                    else if (val_ == 167)
                        value = 1800;
                    else if (val_ == 168)
                        value = 1830;
                    else if (val_ == 169)
                        value = 1860;
                    else if (val_ == 170)
                        value = 1890;
                    else if (val_ == 171)
                        value = 1920;
                    else if (val_ == 172)
                        value = 1960;
                    else if (val_ == 173)
                        value = 2000;
                    else if (val_ == 174)
                        value = 2030;
                    else if (val_ == 175)
                        value = 2070;
                    else if (val_ == 176)
                        value = 2110;
                    else if (val_ == 177)
                        value = 2130;
                    else if (val_ == 178)
                        value = 2190;
                    else if (val_ == 179)
                        value = 2230;
                    else if (val_ == 180)
                        value = 2270;
                    else if (val_ == 181)
                        value = 2310;
                    else if (val_ == 182)
                        value = 2350;
                    else if (val_ == 183)
                        value = 2390;
                    else if (val_ == 184)
                        value = 2440;
                    else if (val_ == 185)
                        value = 2480;
                    else if (val_ == 186)
                        value = 2520;
                    else if (val_ == 187)
                        value = 2560;
                    else if (val_ == 188)
                        value = 2610;
                    else if (val_ == 189)
                        value = 2630;
                    else if (val_ == 190)
                        value = 2690;
                    else if (val_ == 191)
                        value = 2730;
                    else if (val_ == 192)
                        value = 2780;
                    else if (val_ == 193)
                        value = 2820;
                    else if (val_ == 194)
                        value = 2860;
                    else if (val_ == 195)
                        value = 2910;
                    else if (val_ == 196)
                        value = 2950;
                    else if (val_ == 197)
                        value = 2990;
                    else if (val_ == 198)
                        value = 3040;
                    else if (val_ == 199)
                        value = 3080;
                    else if (val_ == 200)
                        value = 3130;
                    else if (val_ == 201)
                        value = 3180;
                    else if (val_ == 202)
                        value = 3230;
                    else if (val_ == 203)
                        value = 3290;
                    else if (val_ == 204)
                        value = 3370;
                    else if (val_ == 205)
                        value = 3450;
                    else if (val_ == 206)
                        value = 3550;
                    else if (val_ == 207)
                        value = 3660;
                    else if (val_ == 208)
                        value = 3790;
                    else if (val_ == 209)
                        value = 3920;
                    else if (val_ == 210)
                        value = 4080;
                    else if (val_ == 211)
                        value = 4250;
                    else if (val_ == 212)
                        value = 4440;
                    else if (val_ == 213)
                        value = 4640;
                    else if (val_ == 214)
                        value = 4870;
                    else if (val_ == 215)
                        value = 5120;
                    else if (val_ == 216)
                        value = 5390;
                    else if (val_ == 217)
                        value = 5680;
                    else if (val_ == 218)
                        value = 5980;
                    else if (val_ == 219)
                        value = 6312;
                    else if (val_ == 220)
                        value = 6660;
                    else if (val_ == 221)
                        value = 7030;
                    else if (val_ == 222)
                        value = 7420;
                    else if (val_ == 223)
                        value = 7820;
                    else if (val_ == 224)
                        value = 8250;
                    else if (val_ == 225)
                        value = 8700;
                    else if (val_ == 226)
                        value = 9170;
                    else if (val_ == 227)
                        value = 9660;
                    else if (val_ == 228)
                        value = 10200;
                    else if (val_ == 229)
                        value = 10700;
                    else if (val_ == 230)
                        value = 11200;
                    else if (val_ == 231)
                        value = 11800;
                    else if (val_ == 232)
                        value = 12400;
                    else if (val_ == 233)
                        value = 13000;
                    else if (val_ == 234)
                        value = 13600;
                    else if (val_ == 235)
                        value = 14300;
                    else if (val_ == 236)
                        value = 15000;
                    else if (val_ == 237)
                        value = 15600;
                    else if (val_ == 238)
                        value = 16000;
                    else if (val_ == 239)
                        value = 17100;
                    else if (val_ == 240)
                        value = 17800;
                    else if (val_ == 241)
                        value = 18600;
                    else if (val_ == 242)
                        value = 19400;
                    else if (val_ == 243)
                        value = 20200;
                    else if (val_ == 244)
                        value = 21100;
                    else if (val_ == 245)
                        value = 22000;
                    else if (val_ == 246)
                        value = 22900;
                    else if (val_ == 247)
                        value = 23800;
                    else if (val_ == 248)
                        value = 24800;
                    else if (val_ == 249)
                        value = 25800;
                    else if (val_ == 250)
                        value = 28000;
                    else if (val_ == 251)
                        value = 30500;
                    else if (val_ == 252)
                        value = 33300;
                    else if (val_ == 253)
                        value = 100000;
                    else if (val_ == 254)
                        value = 200000;
                    else if (val_ == 255)
                        value = 300000;
                }
                else
                {
                    // IMX678 skips the tables and reads IMX678Exp_Dic, whose keys run from 1 to
                    // 448 with values rising from 10 to 10000000. Index 0, or any index beyond
                    // 448, is absent, and the Dictionary indexer throws KeyNotFoundException for a
                    // missing key. The dictionary is public and static, so every instance shares
                    // it.
                    if (ExpType == (int)DVS_MACHINE_TYPE.IMX678)
                        return IMX678Exp_Dic[val_];

                    // Generic table used for every other ExpType, including the default. It starts
                    // out like the IMX147_2 table but later differs: index 131 gives 1006 here and
                    // 1010 there. It ends at 33333 for index 255, which is divided to 333.33 and
                    // shown as "333.3ms".
                    if (val_ == 0)
                        value = 0;
                    else if (val_ == 1)
                        value = 1;
                    else if (val_ == 2)
                        value = 2;
                    else if (val_ == 3)
                        value = 3;
                    else if (val_ == 4)
                        value = 4;
                    else if (val_ == 5)
                        value = 5;
                    else if (val_ == 6)
                        value = 6;
                    else if (val_ == 7)
                        value = 7;
                    else if (val_ == 8)
                        value = 8;
                    else if (val_ == 9)
                        value = 9;
                    else if (val_ == 10)
                        value = 10;
                    else if (val_ == 11)
                        value = 11;
                    else if (val_ == 12)
                        value = 12;
                    else if (val_ == 13)
                        value = 13;
                    else if (val_ == 14)
                        value = 14;
                    else if (val_ == 15)
                        value = 15;
                    else if (val_ == 16)
                        value = 16;
                    else if (val_ == 17)
                        value = 17;
                    else if (val_ == 18)
                        value = 18;
                    else if (val_ == 19)
                        value = 19;
                    else if (val_ == 20)
                        value = 20;
                    else if (val_ == 21)
                        value = 21;
                    else if (val_ == 22)
                        value = 22;
                    else if (val_ == 23)
                        value = 23;
                    else if (val_ == 24)
                        value = 24;
                    else if (val_ == 25)
                        value = 25;
                    else if (val_ == 26)
                        value = 26;
                    else if (val_ == 27)
                        value = 27;
                    else if (val_ == 28)
                        value = 28;
                    else if (val_ == 29)
                        value = 29;
                    else if (val_ == 30)
                        value = 30;
                    else if (val_ == 31)
                        value = 32;
                    else if (val_ == 32)
                        value = 34;
                    else if (val_ == 33)
                        value = 36;
                    else if (val_ == 34)
                        value = 38;
                    else if (val_ == 35)
                        value = 40;
                    else if (val_ == 36)
                        value = 42;
                    else if (val_ == 37)
                        value = 44;
                    else if (val_ == 38)
                        value = 47;
                    else if (val_ == 39)
                        value = 50;
                    else if (val_ == 40)
                        value = 53;
                    else if (val_ == 41)
                        value = 57;
                    else if (val_ == 42)
                        value = 61;
                    else if (val_ == 43)
                        value = 65;
                    else if (val_ == 44)
                        value = 69;
                    else if (val_ == 45)
                        value = 74;
                    else if (val_ == 46)
                        value = 79;
                    else if (val_ == 47)
                        value = 84;
                    else if (val_ == 48)
                        value = 89;
                    else if (val_ == 49)
                        value = 94;
                    else if (val_ == 50)
                        value = 99;
                    else if (val_ == 51)
                        value = 104;
                    else if (val_ == 52)
                        value = 109;
                    else if (val_ == 53)
                        value = 114;
                    else if (val_ == 54)
                        value = 119;
                    else if (val_ == 55)
                        value = 125;
                    else if (val_ == 56)
                        value = 131;
                    else if (val_ == 57)
                        value = 137;
                    else if (val_ == 58)
                        value = 143;
                    else if (val_ == 59)
                        value = 149;
                    else if (val_ == 60)
                        value = 155;
                    else if (val_ == 61)
                        value = 162;
                    else if (val_ == 62)
                        value = 169;
                    else if (val_ == 63)
                        value = 176;
                    else if (val_ == 64)
                        value = 183;
                    else if (val_ == 65)
                        value = 190;
                    else if (val_ == 66)
                        value = 197;
                    else if (val_ == 67)
                        value = 204;
                    else if (val_ == 68)
                        value = 211;
                    else if (val_ == 69)
                        value = 219;
                    else if (val_ == 70)
                        value = 227;
                    else if (val_ == 71)
                        value = 235;
                    else if (val_ == 72)
                        value = 243;
                    else if (val_ == 73)
                        value = 251;
                    else if (val_ == 74)
                        value = 259;
                    else if (val_ == 75)
                        value = 267;
                    else if (val_ == 76)
                        value = 276;
                    else if (val_ == 77)
                        value = 285;
                    else if (val_ == 78)
                        value = 294;
                    else if (val_ == 79)
                        value = 303;
                    else if (val_ == 80)
                        value = 312;
                    else if (val_ == 81)
                        value = 321;
                    else if (val_ == 82)
                        value = 330;
                    else if (val_ == 83)
                        value = 339;
                    else if (val_ == 84)
                        value = 348;
                    else if (val_ == 85)
                        value = 358;
                    else if (val_ == 86)
                        value = 368;
                    else if (val_ == 87)
                        value = 378;
                    else if (val_ == 88)
                        value = 388;
                    else if (val_ == 89)
                        value = 398;
                    else if (val_ == 90)
                        value = 408;
                    else if (val_ == 91)
                        value = 418;
                    else if (val_ == 92)
                        value = 428;
                    else if (val_ == 93)
                        value = 438;
                    else if (val_ == 94)
                        value = 449;
                    else if (val_ == 95)
                        value = 460;
                    else if (val_ == 96)
                        value = 471;
                    else if (val_ == 97)
                        value = 482;
                    else if (val_ == 98)
                        value = 493;
                    else if (val_ == 99)
                        value = 504;
                    else if (val_ == 100)
                        value = 516;
                    else if (val_ == 101)
                        value = 528;
                    else if (val_ == 102)
                        value = 540;
                    else if (val_ == 103)
                        value = 552;
                    else if (val_ == 104)
                        value = 564;
                    else if (val_ == 105)
                        value = 576;
                    else if (val_ == 106)
                        value = 588;
                    else if (val_ == 107)
                        value = 600;
                    else if (val_ == 108)
                        value = 612;
                    else if (val_ == 109)
                        value = 624;
                    else if (val_ == 110)
                        value = 637;
                    else if (val_ == 111)
                        value = 650;
                    else if (val_ == 112)
                        value = 663;
                    else if (val_ == 113)
                        value = 677;
                    else if (val_ == 114)
                        value = 691;
                    else if (val_ == 115)
                        value = 706;
                    else if (val_ == 116)
                        value = 721;
                    else if (val_ == 117)
                        value = 737;
                    else if (val_ == 118)
                        value = 753;
                    else if (val_ == 119)
                        value = 770;
                    else if (val_ == 120)
                        value = 788;
                    else if (val_ == 121)
                        value = 807;
                    else if (val_ == 122)
                        value = 826;
                    else if (val_ == 123)
                        value = 846;
                    else if (val_ == 124)
                        value = 866;
                    else if (val_ == 125)
                        value = 886;
                    else if (val_ == 126)
                        value = 906;
                    else if (val_ == 127)
                        value = 926;
                    else if (val_ == 128)
                        value = 946;
                    else if (val_ == 129)
                        value = 966;
                    else if (val_ == 130)
                        value = 986;
                    else if (val_ == 131)
                        value = 1006;
                    else if (val_ == 132)
                        value = 1026;
                    else if (val_ == 133)
                        value = 1046;
                    else if (val_ == 134)
                        value = 1066;
                    else if (val_ == 135)
                        value = 1086;
                    else if (val_ == 136)
                        value = 1107;
                    else if (val_ == 137)
                        value = 1128;
                    else if (val_ == 138)
                        value = 1149;
                    else if (val_ == 139)
                        value = 1170;
                    else if (val_ == 140)
                        value = 1191;
                    else if (val_ == 141)
                        value = 1212;
                    else if (val_ == 142)
                        value = 1233;
                    else if (val_ == 143)
                        value = 1255;
                    else if (val_ == 144)
                        value = 1277;
                    else if (val_ == 145)
                        value = 1299;
                    else if (val_ == 146)
                        value = 1321;
                    else if (val_ == 147)
                        value = 1343;
                    else if (val_ == 148)
                        value = 1365;
                    else if (val_ == 149)
                        value = 1387;
                    else if (val_ == 150)
                        value = 1409;
                    else if (val_ == 151)
                        value = 1431;
                    else if (val_ == 152)
                        value = 1453;
                    else if (val_ == 153)
                        value = 1475;
                    else if (val_ == 154)
                        value = 1497;
                    else if (val_ == 155)
                        value = 1519;
                    else if (val_ == 156)
                        value = 1542;
                    else if (val_ == 157)
                        value = 1565;
                    else if (val_ == 158)
                        value = 1588;
                    else if (val_ == 159)
                        value = 1611;
                    else if (val_ == 160)
                        value = 1634;
                    else if (val_ == 161)
                        value = 1657;
                    else if (val_ == 162)
                        value = 1680;
                    else if (val_ == 163)
                        value = 1704;
                    else if (val_ == 164)
                        value = 1728;
                    else if (val_ == 165)
                        value = 1752;
                    else if (val_ == 166)
                        value = 1777;
                    else if (val_ == 167)
                        value = 1802;
                    else if (val_ == 168)
                        value = 1829;
                    else if (val_ == 169)
                        value = 1858;
                    else if (val_ == 170)
                        value = 1889;
                    else if (val_ == 171)
                        value = 1922;
                    else if (val_ == 172)
                        value = 1957;
                    else if (val_ == 173)
                        value = 1994;
                    else if (val_ == 174)
                        value = 2031;
                    else if (val_ == 175)
                        value = 2068;
                    else if (val_ == 176)
                        value = 2107;
                    else if (val_ == 177)
                        value = 2148;
                    else if (val_ == 178)
                        value = 2189;
                    else if (val_ == 179)
                        value = 2230;
                    else if (val_ == 180)
                        value = 2271;
                    else if (val_ == 181)
                        value = 2312;
                    else if (val_ == 182)
                        value = 2353;
                    else if (val_ == 183)
                        value = 2394;
                    else if (val_ == 184)
                        value = 2436;
                    else if (val_ == 185)
                        value = 2478;
                    else if (val_ == 186)
                        value = 2520;
                    else if (val_ == 187)
                        value = 2562;
                    else if (val_ == 188)
                        value = 2605;
                    else if (val_ == 189)
                        value = 2648;
                    else if (val_ == 190)
                        value = 2691;
                    else if (val_ == 191)
                        value = 2734;
                    else if (val_ == 192)
                        value = 2777;
                    else if (val_ == 193)
                        value = 2820;
                    else if (val_ == 194)
                        value = 2863;
                    else if (val_ == 195)
                        value = 2906;
                    else if (val_ == 196)
                        value = 2950;
                    else if (val_ == 197)
                        value = 2994;
                    else if (val_ == 198)
                        value = 3038;
                    else if (val_ == 199)
                        value = 3082;
                    else if (val_ == 200)
                        value = 3127;
                    else if (val_ == 201)
                        value = 3176;
                    else if (val_ == 202)
                        value = 3231;
                    else if (val_ == 203)
                        value = 3294;
                    else if (val_ == 204)
                        value = 3367;
                    else if (val_ == 205)
                        value = 3452;
                    else if (val_ == 206)
                        value = 3550;
                    else if (val_ == 207)
                        value = 3661;
                    else if (val_ == 208)
                        value = 3785;
                    else if (val_ == 209)
                        value = 3924;
                    else if (val_ == 210)
                        value = 4078;
                    else if (val_ == 211)
                        value = 4248;
                    else if (val_ == 212)
                        value = 4436;
                    else if (val_ == 213)
                        value = 4644;
                    else if (val_ == 214)
                        value = 4872;
                    else if (val_ == 215)
                        value = 5120;
                    else if (val_ == 216)
                        value = 5388;
                    else if (val_ == 217)
                        value = 5676;
                    else if (val_ == 218)
                        value = 5984;
                    else if (val_ == 219)
                        value = 6312;
                    else if (val_ == 220)
                        value = 6660;
                    else if (val_ == 221)
                        value = 7028;
                    else if (val_ == 222)
                        value = 7416;
                    else if (val_ == 223)
                        value = 7824;
                    else if (val_ == 224)
                        value = 8252;
                    else if (val_ == 225)
                        value = 8700;
                    else if (val_ == 226)
                        value = 9168;
                    else if (val_ == 227)
                        value = 9656;
                    else if (val_ == 228)
                        value = 10164;
                    else if (val_ == 229)
                        value = 10692;
                    else if (val_ == 230)
                        value = 11240;
                    else if (val_ == 231)
                        value = 11808;
                    else if (val_ == 232)
                        value = 12396;
                    else if (val_ == 233)
                        value = 13004;
                    else if (val_ == 234)
                        value = 13632;
                    else if (val_ == 235)
                        value = 14280;
                    else if (val_ == 236)
                        value = 14948;
                    else if (val_ == 237)
                        value = 15636;
                    else if (val_ == 238)
                        value = 16344;
                    else if (val_ == 239)
                        value = 17072;
                    else if (val_ == 240)
                        value = 17825;
                    else if (val_ == 241)
                        value = 18603;
                    else if (val_ == 242)
                        value = 19406;
                    else if (val_ == 243)
                        value = 20234;
                    else if (val_ == 244)
                        value = 21087;
                    else if (val_ == 245)
                        value = 21965;
                    else if (val_ == 246)
                        value = 22878;
                    else if (val_ == 247)
                        value = 23826;
                    else if (val_ == 248)
                        value = 24809;
                    else if (val_ == 249)
                        value = 25827;
                    else if (val_ == 250)
                        value = 26895;
                    else if (val_ == 251)
                        value = 28013;
                    else if (val_ == 252)
                        value = 29181;
                    else if (val_ == 253)
                        value = 30450;
                    else if (val_ == 254)
                        value = 31830;
                    else if (val_ == 255)
                        value = 33333;
                }
            }

            else if (DisplayMode == 2)
            {
                // DisplayMode 2 tables. IMX482_1 has its own ten entries and every other ExpType
                // uses the second list. The numbers are used as they stand, with no division and
                // no unit suffix.
                if (ExpType == (int)DVS_MACHINE_TYPE.IMX482_1)
                {
                    // Indexes 0 to 9 are listed. From 10 on, the index itself is returned, so
                    // index 4 gives 800 but index 12 gives 12.
                    if (val_ == 0)
                        value = 100;
                    else if (val_ == 1)
                        value = 200;
                    else if (val_ == 2)
                        value = 300;
                    else if (val_ == 3)
                        value = 400;
                    else if (val_ == 4)
                        value = 800;
                    else if (val_ == 5)
                        value = 1600;
                    else if (val_ == 6)
                        value = 2700;
                    else if (val_ == 7)
                        value = 3200;
                    else if (val_ == 8)
                        value = 6400;
                    else if (val_ == 9)
                        value = 12800;
                    else
                        value = val_;
                }
                else
                {
                    // These ten entries differ from the IMX482_1 list from index 2 on (400 here,
                    // 300 there), and higher indexes again pass through unchanged. For IMX678 in
                    // this mode, ss_TeExposureToExposureValue still applies its us/ms/s formatting
                    // to these numbers.
                    if (val_ == 0)// 0倍 100
                        value = 100;
                    else if (val_ == 1)// 200
                        value = 200;
                    else if (val_ == 2)
                        value = 400;
                    else if (val_ == 3)
                        value = 500;
                    else if (val_ == 4)
                        value = 600;
                    else if (val_ == 5)
                        value = 800;
                    else if (val_ == 6)
                        value = 2700;
                    else if (val_ == 7)
                        value = 10800;
                    else if (val_ == 8)
                        value = 11800;
                    else if (val_ == 9)
                        value = 12800;
                    else
                        value = val_;
                }
            }
            // Every path ends here except the IMX678 lookup, which returns early.
            return value;

        }


        /// <summary>
        /// 格式化字符串  -- 不足的补0；足够的变成指定长度的字符串
        /// </summary>
        /// <param name="val">需要格式化浮点数</param>
        /// <param name="length">指定长度</param>
        /// <returns>格式化字符串</returns>
        /// <example>
        /// inputTo4bitString(12.4145656f, 5):  12.41ms
        /// inputTo4bitString(0.04145656f, 5):  0.041ms
        /// </example>
        private string inputTo4bitString(float val, int length)
        {
            //格式化字符串
            int dotPos = length - val.ToString("0").Length - 1;
            // dotPos is the number of decimals that fit after the integer digits and the point
            // within length characters: 9500 has 4 integer digits, so 5 - 4 - 1 = 0. When no
            // decimals fit, rounding to 8 places leaves the number nearly as it is and the
            // Substring below does the cutting. Math.Round uses banker's rounding on the float
            // widened to double.
            double rounded = dotPos > 0 ? Math.Round(val, dotPos) : Math.Round(val, 8);
            // ToString follows the current culture, so the decimal separator may be a comma.
            string text = rounded.ToString();

            //如果长度还太长，截取子字符串
            if (text.Length > length)
            {
                // Cuts rather than rounds. For 12345.6f, the integer part already has five digits,
                // dotPos is -1, the text begins "12345.599", and the first five characters give
                // "12345".
                text = text.Substring(0, length);
            }

            //获取结果(添加单位，如果是毫秒)
            return (DisplayMode == 1) ? text + "ms" : text;
        }

        /// <summary>
        /// Turns a slider index into display text. It looks up the number with
        /// TeExposureToExposureValue, divides it by 100 in DisplayMode 1, and formats it to five
        /// characters with inputTo4bitString. IMX678 gets its own unit-scaled format instead.
        /// ShowToolTipText calls it for Min, the current value and Max.
        /// </summary>
        private string ss_TeExposureToExposureValue(int val)
        {


            int tableValue = TeExposureToExposureValue(val);




            // Local float that shadows the field value. It stays 0 for a DisplayMode other than 1
            // or 2.
            float value = 0;

            // Division by 100 applies only in DisplayMode 1: a table number of 1000 becomes 10,
            // while in DisplayMode 2 a number of 800 stays 800.
            if (DisplayMode == 1)
                value = tableValue / 100f;
            else if (DisplayMode == 2)
                value = tableValue;


            string strResult = "";

            // IMX678 formatting uses the raw table number, not the divided one, and does not check
            // DisplayMode.
            if (ExpType == (int)DVS_MACHINE_TYPE.IMX678)
            { 
                        string unit = "ms";
                        float t = 0f;
                        // Unit thresholds: below 1000 the number is shown as is with us, below
                        // 1000000 divided by 1000 with ms, and otherwise divided by 1000000 with
                        // s. Index 1 gives 10 and "10us", index 97 gives 1500 and "1.50ms", and
                        // index 448 gives 10000000 and "10s".
                        if (tableValue < 1000)
                        {
                            unit = "us";
                            t = tableValue / 1f;
                        }
                        else if (tableValue < 1000000)
                        {
                            unit = "ms";
                            t = tableValue / 1000f;
                        }
                        else
                        {
                            unit = "s";
                            t = tableValue / 1000000f;
                        }
                        // F2 always gives two decimals, so "1.5" is shown as "1.50" and only whole
                        // numbers end in "00".
                        string resul = t.ToString("F2");
                        if (resul.EndsWith("00"))
                        {
                            // Drops the separator and both zeros, so "445.00" becomes "445" and
                            // "10.00" becomes "10".
                            resul = resul.Substring(0, resul.Length - 3);
                        }
                        strResult = (resul) + unit;
            }
            else
                strResult = inputTo4bitString(value, 5);

            return strResult;
        }

        /// <summary>
        /// 显示提示信息：最小值 ← 当前值 → 最大值
        /// </summary>
        /// <param name="val">当前值</param>
        /// <param name="x">横坐标</param>
        /// <param name="y">纵坐标</param>
        private void ShowToolTipText(string val, int x, int y)
        {
            // Turns the tooltip on and shows "min ← value → max" at x, y relative to this control.
            tp.Active = true;
            StringBuilder sb = new StringBuilder(100);
            if (Is_numBox_DislayTableValue)
            {
                // Each of the three numbers goes through ss_TeExposureToExposureValue. val must
                // parse as an int, because int.Parse throws FormatException otherwise. For
                // IMX482_1 in DisplayMode 1, with Min 0, value 25 and Max 255, the text reads
                // "0.01ms ← 10ms → 9500ms".
                sb.AppendFormat("{0} ← {1} → {2}", ss_TeExposureToExposureValue(min), ss_TeExposureToExposureValue(int.Parse(val)), ss_TeExposureToExposureValue(max));
            }
            else
            {
                // Without the table flag the raw integers are shown, for example "0 ← 5 → 10".
                sb.AppendFormat("{0} ← {1} → {2}", min, val, max);
            }
            // The same text is stored on tp and passed to Show.
            tp.Text = sb.ToString();
            tp.Show(sb.ToString(), this, x, y);
        }

        /// <summary>
        /// 鼠标按下时
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button acts. Focus comes first and the tooltip is hidden, then the
            // region under the cursor gets the press status. MouseX records the starting x for the
            // drag test in OnMouseMove.
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;

            this.Focus();
            tp.Active = false;
            this.CurrentButtonStatus = ButtonStatus.Selected_Down;
            MouseX = e.X;

            // Hit test in the same order as CurrentButtonStatus: minus, plus, thumb, bar. A minus
            // or plus press steps one unit through Value, so the result is clamped and raises
            // TrackValueChaned. At Min, pressing minus still raises it, because Value - 1 differs
            // from the stored value before clamping.
            if (MinusRectF.Contains(e.Location))
            {
                Value -= 1;
            }
            else if (PlusRectF.Contains(e.Location))
            {
                Value += 1;
            }
            else if (SliderRectF.Contains(e.Location))
            {
                // A press on the thumb only starts a drag; the value changes later, in
                // OnMouseMove.
                this.Draging = true;
            }
            else if (BarRectF.Contains(e.Location))
            {
                // A press elsewhere on the bar jumps straight to the cursor. For example, client x
                // 100 gives 4 on a 0..10 range, as traced in MouseValue.
                Value = MouseValue;
            }
            else
            {
                // Outside every region, the only thing left to do is repaint for the new status.
                this.Invalidate();
            }
        }

        /// <summary>
        /// 鼠标弹起时
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Left)
                return;

            // A left-button release ends any drag and restores the hover status for the region
            // under the cursor.
            this.Draging = false;
            this.CurrentButtonStatus = ButtonStatus.Over;
            this.Invalidate();
        }

        /// <summary>
        /// 鼠标离开控件时
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving the control hides the tooltip and resets every region. Because the cursor is
            // now outside, all of the setter's hit tests fail and every region is set to Default.
            tp.Active = false;
            this.CurrentButtonStatus = ButtonStatus.Default;
            this.Invalidate();
        }

        /// <summary>
        /// 控件可用状态改变时
        /// </summary>
        /// <param name="e">事件参数</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            // Disabling forces every region to Dsiable inside the setter, and enabling resets them
            // to Default. The repaint then switches the drawing methods between their grey and
            // normal colours.
            this.CurrentButtonStatus = this.Enabled ? ButtonStatus.Default : ButtonStatus.Dsiable;
            this.Invalidate();
        }



        /// <summary>
        /// Camera types stored as int in ExpType. Only IMX482_1, IMX174_Fps30, IMX147_2 and IMX678
        /// change which conversion table is used; every other member takes the generic branches.
        /// </summary>
        public enum DVS_MACHINE_TYPE
        {
            //第一代
            HH5001C = 0x00,					//5001A，5001B公用驱动，软件里区分
            HH5002H = 0x01,					//5002H，5002H-P公用驱动，软件里区分
            HH5001D = 0x02,					//5001D，5001DR公用驱动，软件里区分
            HH5004C = 0x03,					//5004C，5004H公用驱动，软件里区分
            HH5104 = 0x04,					//5104，5104CS，5104CSR公用驱动，软件里区分
            HH5108 = 0x05,					//5108，5108CS公用驱动，软件里区分
            HH6104 = 0x06,					//6104,6104C公用驱动，软件里区分
            //第二代
            HH5200 = 0x10,					//5200C驱动
            HH5201 = 0x11,					//5201D，5201DI公用驱动，软件里区分
            /// <summary>
            /// Shares 0x11 with HH5201, so both names stand for one value. Enum.ToString on 0x11
            /// may return either name, and int comparisons cannot tell them apart.
            /// </summary>
            HH5201DI = 0x11,					//5201D，5201DI公用驱动，软件里区分
            HH5201CI = 0x12,					//5201CI,5201MI,5201CIZ公用驱动,软件区分
            HH5201MI = 0x13,					//5201MI
            HH5201C = 0x20,					//5201C驱动
            HH5201D = 0x21,					//5201D驱动
            HH5202C = 0x22,					//5202C驱动
            HH5202H = 0x23,					//5202H驱动
            HH5204C = 0x24,					//5204C驱动
            HH5204D = 0x25,					//5204D驱动
            HH5301 = 0x30,					//"5301"
            HH5700 = 0x35,   //5700C CP,5700CF UP,5700CP UP共用
            HH9800CI = 0x40,					//9800CI驱动
            HH9800MI = 0x41,					//9800MI,9800MIZ，9800MIS驱动公用，软件里区分
            HH9800MIX = 0x42,					//新的例子9800MIX驱动
            HH9800CIX = 0x43,					//新的例子9800CIX驱动
            HH9800CIH = 0x44,					//新的例子9800CIH驱动
            HH5801C = 0x45,					//新的例子5801C驱动
            HH5801D = 0x46,					//新的例子5801D驱动
            HH5802C = 0x47,					//新的例子5802CDH[W]-0100,5802CDH[W]-D12驱动
            HH5802H = 0x48,					//新的例子5802H驱动
            HH5802D = 0x49,					//新的例子5802D驱动
            HH5804C = 0x4A,					//新的例子5804CDH[W]-D002驱动
            HH5804H = 0x4B,					//新的例子5804H驱动
            HH5804D = 0x4C,					//新的例子5804D驱动
            HH7000 = 0x50,					//新的7000，7100USB集成的摄像机
            G34K = 0x51,   //实物展台
            USBCamer1200Network = 0x52, //基于USB1.2协议，网络程序使用.
            USBCamer1200APP = 0x53, //基于USB1.2协议，APP使用.
            IMX147_1 = 0x54, //IMX147_1
            IMX482_1 = 0x55, //IMX482_1
            IMX412_2 = 0x56, //IMX412_2
            IMX147_2 = 0x57, //IMX147_2
            IMX174_1 = 0x58, //IMX174_1.
            /// <summary>
            /// 0x2000 lies outside the run of the neighbouring members; ExpType comparisons only
            /// need the cast int to match.
            /// </summary>
            IMX174_Fps30 = 0x2000, //IMX174_Fps30.
            /// <summary>
            /// Declared after IMX174_Fps30 but numbered 0x59, right after IMX174_1. This is the
            /// type that TeExposureToExposureValue sends to IMX678Exp_Dic and that
            /// ss_TeExposureToExposureValue formats with us, ms or s.
            /// </summary>
            IMX678 = 0x59, //IMX678.

            /// <summary>
            /// These two take 0x1000 and 0x1001 and have no conversion branch of their own, so they
            /// use the generic tables.
            /// </summary>
            TeacherCameraUSB1200 = 0x1000, //UVC_TeacherCamera_USB12协议。
            TeacherCameraUSBTuPu = 0x1001, //UVC_TeacherCamera_TuPu协议。
        }

        #endregion



        #region IMX678 ExpValue Dic

        // key: ms, value: val

        public static Dictionary<int, int> IMX678Exp_Dic = new Dictionary<int, int>
{
    {1, 10},
    {2, 15},
    {3, 20},
    {4, 25},
    {5, 30},
    {6, 35},
    {7, 40},
    {8, 45},
    {9, 50},
    {10, 55},
    {11, 60},
    {12, 65},
    {13, 70},
    {14, 75},
    {15, 80},
    {16, 85},
    {17, 90},
    {18, 95},
    {19, 100},
    {20, 110},
    {21, 120},
    {22, 130},
    {23, 140},
    {24, 150},
    {25, 160},
    {26, 170},
    {27, 180},
    {28, 190},
    {29, 200},
    {30, 210},
    {31, 220},
    {32, 230},
    {33, 240},
    {34, 250},
    {35, 260},
    {36, 270},
    {37, 280},
    {38, 290},
    {39, 300},
    {40, 310},
    {41, 320},
    {42, 330},
    {43, 340},
    {44, 350},
    {45, 360},
    {46, 370},
    {47, 380},
    {48, 390},
    {49, 400},
    {50, 410},
    {51, 420},
    {52, 430},
    {53, 440},
    {54, 445},
    {55, 450},
    {56, 460},
    {57, 470},
    {58, 480},
    {59, 490},
    {60, 500},
    {61, 510},
    {62, 520},
    {63, 530},
    {64, 540},
    {65, 550},
    {66, 560},
    {67, 570},
    {68, 580},
    {69, 590},
    {70, 600},
    {71, 620},
    {72, 640},
    {73, 660},
    {74, 680},
    {75, 700},
    {76, 720},
    {77, 740},
    {78, 760},
    {79, 780},
    {80, 800},
    {81, 820},
    {82, 840},
    {83, 860},
    {84, 880},
    {85, 900},
    {86, 930},
    {87, 960},
    {88, 990},
    {89, 1020},
    {90, 1080},
    {91, 1140},
    {92, 1200},
    {93, 1260},
    {94, 1320},
    {95, 1380},
    {96, 1440},
    {97, 1500},
    {98, 1560},
    {99, 1620},
    {100, 1680},
    {101, 1760},
    {102, 1840},
    {103, 1920},
    {104, 2100},
    {105, 2280},
    {106, 2460},
    {107, 2640},
    {108, 2820},
    {109, 3000},
    {110, 3180},
    {111, 3360},
    {112, 3540},
    {113, 3720},
    {114, 3900},
    {115, 4180},
    {116, 4460},
    {117, 4700},
    {118, 4940},
    {119, 5180},
    {120, 5420},
    {121, 5690},
    {122, 5960},
    {123, 6230},
    {124, 6500},
    {125, 6800},
    {126, 7200},
    {127, 7600},
    {128, 8000},
    {129, 8400},
    {130, 8800},
    {131, 9200},
    {132, 9600},
    {133, 10000},
    {134, 10500},
    {135, 11000},
    {136, 11500},
    {137, 12000},
    {138, 12500},
    {139, 13000},
    {140, 13800},
    {141, 14600},
    {142, 15400},
    {143, 16200},
    {144, 17500},
    {145, 18800},
    {146, 20100},
    {147, 21400},
    {148, 22700},
    {149, 24000},
    {150, 25300},
    {151, 26600},
    {152, 27900},
    {153, 29200},
    {154, 30500},
    {155, 31800},
    {156, 33100},
    {157, 34400},
    {158, 35700},
    {159, 38000},
    {160, 40000},
    {161, 42000},
    {162, 44000},
    {163, 46000},
    {164, 48000},
    {165, 50000},
    {166, 52500},
    {167, 55000},
    {168, 57500},
    {169, 60000},
    {170, 63000},
    {171, 66000},
    {172, 69000},
    {173, 72000},
    {174, 75000},
    {175, 78000},
    {176, 82000},
    {177, 86000},
    {178, 90000},
    {179, 94000},
    {180, 99000},
    {181, 104000},
    {182, 109000},
    {183, 114000},
    {184, 119000},
    {185, 124000},
    {186, 129000},
    {187, 134000},
    {188, 139000},
    {189, 144000},
    {190, 149000},
    {191, 154000},
    {192, 159000},
    {193, 164000},
    {194, 169000},
    {195, 174000},
    {196, 180000},
    {197, 186000},
    {198, 192000},
    {199, 198000},
    {200, 204000},
    {201, 210000},
    {202, 218000},
    {203, 226000},
    {204, 234000},
    {205, 242000},
    {206, 250000},
    {207, 258000},
    {208, 266000},
    {209, 274000},
    {210, 282000},
    {211, 298000},
    {212, 315000},
    {213, 333000},
    {214, 351000},
    {215, 369000},
    {216, 387000},
    {217, 405000},
    {218, 423000},
    {219, 442000},
    {220, 462000},
    {221, 482000},
    {222, 502000},
    {223, 528000},
    {224, 554000},
    {225, 580000},
    {226, 606000},
    {227, 632000},
    {228, 680000},
    {229, 728000},
    {230, 776000},
    {231, 824000},
    {232, 872000},
    {233, 920000},
    {234, 980000},
    {235, 1000000},
    {236, 1100000},
    {237, 1200000},
    {238, 1300000},
    {239, 1400000},
    {240, 1500000},
    {241, 1600000},
    {242, 1700000},
    {243, 1800000},
    {244, 1900000},
    {245, 2000000},
    {246, 2100000},
    {247, 2200000},
    {248, 2300000},
    {249, 2450000},
    {250, 2600000},
    {251, 2750000},
    {252, 2900000},
    {253, 3050000},
    {254, 3200000},
    {255, 3450000},
    {256, 3700000},
    {257, 3950000},
    {258, 4200000},
    {259, 4250000},
    {260, 4300000},
    {261, 4350000},
    {262, 4400000},
    {263, 4450000},
    {264, 4500000},
    {265, 4520000},
    {266, 4550000},
    {267, 4580000},
    {268, 4610000},
    {269, 4640000},
    {270, 4670000},
    {271, 4700000},
    {272, 4730000},
    {273, 4760000},
    {274, 4790000},
    {275, 4820000},
    {276, 4850000},
    {277, 4880000},
    {278, 4910000},
    {279, 4940000},
    {280, 4970000},
    {281, 5000000},
    {282, 5030000},
    {283, 5060000},
    {284, 5090000},
    {285, 5120000},
    {286, 5150000},
    {287, 5180000},
    {288, 5210000},
    {289, 5240000},
    {290, 5270000},
    {291, 5300000},
    {292, 5330000},
    {293, 5360000},
    {294, 5390000},
    {295, 5420000},
    {296, 5450000},
    {297, 5480000},
    {298, 5510000},
    {299, 5540000},
    {300, 5570000},
    {301, 5600000},
    {302, 5630000},
    {303, 5660000},
    {304, 5690000},
    {305, 5720000},
    {306, 5750000},
    {307, 5780000},
    {308, 5810000},
    {309, 5840000},
    {310, 5870000},
    {311, 5900000},
    {312, 5930000},
    {313, 5960000},
    {314, 5990000},
    {315, 6020000},
    {316, 6050000},
    {317, 6080000},
    {318, 6110000},
    {319, 6140000},
    {320, 6170000},
    {321, 6200000},
    {322, 6230000},
    {323, 6260000},
    {324, 6290000},
    {325, 6320000},
    {326, 6350000},
    {327, 6380000},
    {328, 6410000},
    {329, 6440000},
    {330, 6470000},
    {331, 6500000},
    {332, 6530000},
    {333, 6560000},
    {334, 6590000},
    {335, 6620000},
    {336, 6650000},
    {337, 6680000},
    {338, 6710000},
    {339, 6740000},
    {340, 6770000},
    {341, 6800000},
    {342, 6830000},
    {343, 6860000},
    {344, 6890000},
    {345, 6920000},
    {346, 6950000},
    {347, 6980000},
    {348, 7010000},
    {349, 7040000},
    {350, 7070000},
    {351, 7100000},
    {352, 7130000},
    {353, 7160000},
    {354, 7190000},
    {355, 7220000},
    {356, 7250000},
    {357, 7280000},
    {358, 7310000},
    {359, 7340000},
    {360, 7370000},
    {361, 7400000},
    {362, 7430000},
    {363, 7460000},
    {364, 7490000},
    {365, 7520000},
    {366, 7550000},
    {367, 7580000},
    {368, 7610000},
    {369, 7640000},
    {370, 7670000},
    {371, 7700000},
    {372, 7730000},
    {373, 7760000},
    {374, 7790000},
    {375, 7820000},
    {376, 7850000},
    {377, 7880000},
    {378, 7910000},
    {379, 7940000},
    {380, 7970000},
    {381, 8000000},
    {382, 8030000},
    {383, 8060000},
    {384, 8090000},
    {385, 8120000},
    {386, 8150000},
    {387, 8180000},
    {388, 8210000},
    {389, 8240000},
    {390, 8270000},
    {391, 8300000},
    {392, 8330000},
    {393, 8360000},
    {394, 8390000},
    {395, 8420000},
    {396, 8450000},
    {397, 8480000},
    {398, 8510000},
    {399, 8540000},
    {400, 8570000},
    {401, 8600000},
    {402, 8630000},
    {403, 8660000},
    {404, 8690000},
    {405, 8720000},
    {406, 8750000},
    {407, 8780000},
    {408, 8810000},
    {409, 8840000},
    {410, 8870000},
    {411, 8900000},
    {412, 8930000},
    {413, 8960000},
    {414, 8990000},
    {415, 9020000},
    {416, 9050000},
    {417, 9080000},
    {418, 9110000},
    {419, 9140000},
    {420, 9170000},
    {421, 9200000},
    {422, 9230000},
    {423, 9260000},
    {424, 9290000},
    {425, 9320000},
    {426, 9350000},
    {427, 9380000},
    {428, 9410000},
    {429, 9440000},
    {430, 9470000},
    {431, 9500000},
    {432, 9530000},
    {433, 9560000},
    {434, 9590000},
    {435, 9620000},
    {436, 9650000},
    {437, 9680000},
    {438, 9710000},
    {439, 9740000},
    {440, 9770000},
    {441, 9800000},
    {442, 9830000},
    {443, 9860000},
    {444, 9890000},
    {445, 9920000},
    {446, 9950000},
    {447, 9980000},
    {448, 10000000},
};
        #endregion
    }
}
