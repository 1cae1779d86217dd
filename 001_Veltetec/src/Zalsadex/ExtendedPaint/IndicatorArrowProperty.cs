/*
 * Holds the color and size of a guide arrow that shapes can reference, defaulting to a large gray
 * arrow. Clone returns a new instance with antialiasing, color and size copied.
 */
using System.Drawing;

namespace Zalsadex.ExtendedPaint
{
    /// <summary>
    /// 物件可引用的指引箭號屬性
    /// </summary>
    public class IndicatorArrowProperty : BaseProperty
    {
        public override ShapePropertyType PropertyType { get { return ShapePropertyType.IndicatorArrowProperty; } }

        /// <summary>
        /// 箭號顏色
        /// </summary>
        public Color LineColor { get; set; }

        /// <summary>
        /// 箭號大小
        /// </summary>
        public IndicatorSize LineSize { get; set; }

        public IndicatorArrowProperty()
        {
            LineColor = Color.Gray;
            LineSize = IndicatorSize.Large;
        }

        /// <summary>
        /// 複製IndicatorArrowProperty
        /// </summary>
        public IndicatorArrowProperty Clone()
        {
            // Fields not assigned here keep constructor defaults in the copy.
            IndicatorArrowProperty tmp = new IndicatorArrowProperty();
            tmp.Antialias = Antialias;
            tmp.LineColor = LineColor;
            tmp.LineSize = LineSize;
            return tmp;
        }
    }
}
