using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zalsadex.ExtendedPaint
{
    /// <summary>
    /// 所有屬性的基底
    /// </summary>
    public abstract class BaseProperty
    {
        public abstract ShapePropertyType PropertyType { get; }

        /// <summary>
        /// 反鋸齒
        /// </summary>
        public bool Antialias { get; set; }

        protected BaseProperty()
        {
            Antialias = true;
        }
    }

    /// <summary>
    /// 可被Stroke的屬性
    /// </summary>
    public class StrokableProperty : BaseProperty
    {
        public override ShapePropertyType PropertyType { get { return ShapePropertyType.StrokableProperty; } }

        public float PenWidth { get; set; }
        public Color StrokeColor { get; set; }
        public LineDashType LineDash { get; set; }
        public LineCapType StartLineCap { get; set; }
        public LineCapType EndLineCap { get; set; }
        public PenAlignment PenAlign { get; set; }
        public LineJoin HowLineJoin { get; set; }

        public StrokableProperty()
        {
            PenWidth = 1;
            StrokeColor = Color.Black;
        }
    }
}
