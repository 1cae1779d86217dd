/*
 * Adds fill settings to the stroke settings inherited from StrokableProperty: whether a shape is
 * stroked or filled, the fill kind and the fill color. A new instance defaults to stroke painting
 * with a white solid fill. Clone builds a separate instance, copying antialiasing, pen, dash, cap,
 * alignment and join settings plus the three fill values.
 */
using System.Drawing;

namespace Zalsadex.ExtendedPaint
{
    /// <summary>
    /// 可被Fillable的屬性
    /// </summary>
    public class FillableProperty : StrokableProperty
    {
        /// <summary>
        /// Fixed type tag, so every instance reports FillableProperty regardless of its values.
        /// </summary>
        public override ShapePropertyType PropertyType { get { return ShapePropertyType.FillableProperty; } }

        /// <summary>
        /// 繪製類型
        /// </summary>
        public ShapePaintType PaintType { get; set; }

        /// <summary>
        /// 填滿類型
        /// </summary>
        public ShapeFillType FillType { get; set; }

        /// <summary>
        /// Fill的顏色
        /// </summary>
        public Color FillColor { get; set; }

        public FillableProperty()
        {
            PaintType = ShapePaintType.Stroke;
            FillType = ShapeFillType.SolidColor;
            FillColor = Color.White;
        }

        /// <summary>
        /// Clone a FillableProperty Sample
        /// </summary>
        public FillableProperty Clone()
        {
            // The copy starts from constructor defaults, so any property left out below silently
            // keeps its default in the clone.
            FillableProperty tmp = new FillableProperty();
            tmp.Antialias = Antialias;
            tmp.PenWidth = PenWidth;
            tmp.StrokeColor = StrokeColor;
            tmp.LineDash = LineDash;
            tmp.StartLineCap = StartLineCap;
            tmp.EndLineCap = EndLineCap;
            tmp.PenAlign = PenAlign;
            tmp.HowLineJoin = HowLineJoin;
            tmp.PaintType = PaintType;
            tmp.FillType = FillType;
            tmp.FillColor = FillColor;
            return tmp;
        }
    }
}
