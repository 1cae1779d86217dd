/*
 * Property for shapes that are not drawn, such as text boxes or images; it carries only the
 * NotDrawable tag.
 */
namespace Zalsadex.ExtendedPaint
{
    /// <summary>
    /// 不被繪製的屬性，如文字方塊，影像物件等
    /// </summary>
    public class NotDrawableProperty : BaseProperty
    {
        public override ShapePropertyType PropertyType { get { return ShapePropertyType.NotDrawable; } }

        public NotDrawableProperty()
        {

        }
    }
}
