/*
 * Enumerations for a drawing editor: tools, cursors, hot spots, line caps and dashes, fill and
 * paint modes, and property groups. Each has explicit values from 0 in declaration order, so
 * numbers that are stored or cast stay the same only if existing members keep their values.
 */
namespace Zalsadex.ExtendedPaint
{
    public enum HotSpotType
    {
        LineVertex = 0,
        RotatingRect = 1,
        AnchorToScale = 2,
    }

    public enum IndicatorSize
    {
        Small = 0,
        Medium = 1,
        Large = 2,
    }

    public enum LineCapType
    {
        Square = 0,
        Rounded = 1,
        Rectangle = 2,
        Circle = 3,
        LineArrow = 4,
        NormalArrow = 5,
        SharpArrow = 6,
        SharpArrow2 = 7,
        Hip = 8,
    }

    public enum LineDashType
    {
        Solid = 0,
        DashedDot = 1,
        DashedDotDot = 2,
        Dot = 3,
        Dash1 = 4,
        Dash2 = 5,
    }

    public enum PathTransformType
    {
        Move = 0,
        Scale = 1,
        Rotate = 2,
    }

    public enum ShapeFillType
    {
        SolidColor = 0,
        LinearGradient = 1,
        PathGradient = 2,
    }

    /// <summary>
    /// A plain enum, not bit flags: StrokeAndFill is its own value 2, not Stroke | Fill, which
    /// would be 1.
    /// </summary>
    public enum ShapePaintType
    {
        Stroke = 0,
        Fill = 1,
        StrokeAndFill = 2,
    }

    public enum ShapePropertyType
    {
        NotDrawable = 0,
        StrokableProperty = 1,
        FillableProperty = 2,
        IndicatorArrowProperty = 3,
        RoundedRectProperty = 4,
    }

    public enum ShapePropertyValueType
    {
        Antialias = 0,
        StrokeWidth = 1,
        StrokeColor = 2,
        LineDash = 3,
        StartLineCap = 4,
        EndLineCap = 5,
        PenAlignment = 6,
        LineJoin = 7,
        PaintType = 8,
        FillType = 9,
        FillColor = 10,
        IndicatorSize = 11,
        RoundedRadius = 12,
    }

    /// <summary>
    /// Numbered apart from ToolType, so casting one to the other gives the wrong member:
    /// ToolType.Rectangle is 4, but 4 here is HandTool.
    /// </summary>
    public enum ToolCursorType
    {
        Default = 0,
        LineTool = 1,
        RectTool = 2,
        EllipseTool = 3,
        HandTool = 4,
        ShapeSelect_Default = 5,
        ShapeSelect_Move = 6,
        ShapeSelect_Rotate = 7,
        ShapeSelect_Scale = 8,
        ShapeSelect_DragLineVertex = 9,
        CustomTool = 10,
    }

    public enum ToolType
    {
        Hand = 0,
        Line = 1,
        BrokenLine = 2,
        IndicatorArrow = 3,
        Rectangle = 4,
        RoundedRect = 5,
        Ellipse = 6,
        ShapeSelect = 7,
        Custom = 8,
    }
}
