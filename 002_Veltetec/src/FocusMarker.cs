/*
 * Overlays a transparent marker on another control to highlight the cell of a 16 by 16 grid under
 * the mouse cursor. ShowAt moves the marker into the target's child controls, sizes it to the
 * target, reads the cursor once and clips the marker's Region to an outline around that cell, so
 * only that area is painted or takes mouse input. OnPaint works out the same cell again from the
 * stored point and strokes a rounded rectangle there. The cursor is sampled only in ShowAt, so the
 * marker stays put until ShowAt runs again, and it sits in one target at a time.
 */
using RalreRio;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public class FocusMarker : UserControl
{
    /// <summary>
    /// Cursor point in the target's client coordinates, null until the first ShowAt; OnPaint draws
    /// nothing while it is null.
    /// </summary>
    private Point? _markerPosition;

    public Color MarkerColor { get; set; } = Color.OrangeRed;
    public int MarkerWidth { get; set; } = 2;
    public int CornerRadius { get; set; } = 8; // 角丸の半径
    /// <summary>
    /// Current parent, kept so the next ShowAt can detach the marker from it first.
    /// </summary>
    private Control _targetControl;
    public FocusMarker()
    {

        Visible = false;
        // WinForms accepts a transparent BackColor only once this style is on, so this line must
        // come before the next.
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        BackColor = Color.Transparent;

    }

    public void ShowAt(Control targetControl)
    {
        Size = targetControl.Size;
        // Detaching from the old parent keeps the marker out of two targets at once; on the first
        // call the field is null and the step is skipped.
        _targetControl?.Controls.Remove(this);
        _targetControl = targetControl;

        _targetControl.Controls.Add(this);
        // Cursor.Position is in screen coordinates; converting it against the target gives a point
        // that GetMarkerArea can divide into cells.
        _markerPosition = _targetControl.PointToClient(Cursor.Position);
        Rectangle rect = GetMarkerArea(_markerPosition.Value, _targetControl.Size);
        CreateMarkerRegion(rect); // 四角・角丸範囲を Region に設定

        BringToFront();
        Visible = true;
        Invalidate();

    }
    private Region _markerRegion; // 四角・角丸部分を含む描画領域

    private void CreateMarkerRegion(Rectangle rect)
    {
        // 四角・角丸部分を含む Path を生成
        using (GraphicsPath path = CreateRoundedRectanglePath(rect, CornerRadius))
        {
            // Frees the region from the previous ShowAt before it is replaced.
            _markerRegion?.Dispose();
            _markerRegion = new Region(path);

            // クリック範囲を制限
            this.Region = _markerRegion;
        }
    }


    /// <summary>
    /// 角丸四角形と十字の描画範囲を含む GraphicsPath を作成
    /// </summary>
    private GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius)
    {
        GraphicsPath path = new GraphicsPath();

        // 十字線の範囲
        int cornerHorizontalLength = (int)(rect.Width * 0.15f); // 十字の横線長さ
        // Both lengths are 15% of the rectangle width, truncated: a 12-pixel-wide cell gives 1.
        int cornerVerticalLength = (int)(rect.Width * 0.15f);   // 十字の縦線長さ

        // 外枠の角丸四角形（内側を描かない）
        AddRoundedRectangle(path, rect, cornerRadius);

        // Shrunk by MarkerWidth on every side; with the default 2, a 12 by 12 cell gives an 8 by 8
        // inner outline.
        Rectangle innerRect = new Rectangle(
        rect.X + MarkerWidth,
        rect.Y + MarkerWidth,
        rect.Width - MarkerWidth * 2,
        rect.Height - MarkerWidth * 2);
        AddRoundedRectangle(path, innerRect, cornerRadius);


        // 十字の太い線を外枠に重ねて描画（四角い範囲）
        path.AddRectangle(new Rectangle(rect.Left + cornerHorizontalLength, rect.Top, rect.Width - cornerHorizontalLength * 2, MarkerWidth)); // 横線（上）
        path.AddRectangle(new Rectangle(rect.Left + cornerHorizontalLength, rect.Bottom - MarkerWidth, rect.Width - cornerHorizontalLength * 2, MarkerWidth)); // 横線（下）

        path.AddRectangle(new Rectangle(rect.Left, rect.Top + cornerVerticalLength, MarkerWidth, rect.Height - cornerVerticalLength * 2)); // 縦線（左）
        path.AddRectangle(new Rectangle(rect.Right - MarkerWidth, rect.Top + cornerVerticalLength, MarkerWidth, rect.Height - cornerVerticalLength * 2)); // 縦線（右）

        return path;
    }

    /// <summary>
    /// 丸みのある四角形を作成
    /// </summary>
    private void AddRoundedRectangle(GraphicsPath path, Rectangle rect, int cornerRadius)
    {
        // Each corner arc fits a square of side cornerRadius*2 in its corner and the straight
        // lines join the arc ends; CloseFigure makes each call a separate closed figure.
        path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90); // 左上
        path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius, rect.Y); // 上

        path.AddArc(rect.Right - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90); // 右上
        path.AddLine(rect.Right, rect.Y + cornerRadius, rect.Right, rect.Bottom - cornerRadius); // 右

        path.AddArc(rect.Right - cornerRadius * 2, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90); // 右下
        path.AddLine(rect.Right - cornerRadius, rect.Bottom, rect.X + cornerRadius, rect.Bottom); // 下

        path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90); // 左下
        path.AddLine(rect.X, rect.Bottom - cornerRadius, rect.X, rect.Y + cornerRadius); // 左

        path.CloseFigure();
    }



    private static Rectangle GetMarkerArea(Point point, Size area)
    {
        // Cell size is a float and the indices are truncated. Width 200 gives 12.5, so X = 30
        // falls in cell 2. The rectangle spans the cell's real edges, truncated: left 25, width 12.
        float cellWidth = area.Width / 16.0f;
        float cellHeight = area.Height / 16.0f;

        // The cast truncates toward zero, so a point just left of the target (X = -5 with cell
        // width 12.5) still lands in cell 0, while X equal to the width gives index 16.
        int markerX = (int)(point.X / cellWidth);
        int markerY = (int)(point.Y / cellHeight);

        // マーカー表示位置のRECtを求める
        return System.Drawing.Rectangle.FromLTRB((int)(markerX * cellWidth), (int)(markerY * cellHeight), (int)((markerX + 1) * cellWidth), (int)((markerY + 1) * cellHeight));
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (_markerPosition != null && Visible)
        {

            DrawRectangleCorners(e.Graphics, _markerPosition.Value);

        }
    }

    private void DrawRectangleCorners(Graphics g, Point point)
    {

        // The area comes from the target's current size rather than being stored from ShowAt.
        Rectangle rectangle = GetMarkerArea(point, _targetControl.Size);

        Color drawcolor = this.Enabled ? this.MarkerColor : this.MarkerColor;

        // A GDI+ pen is centred on the path, so the stroke reaches MarkerWidth to each side of the
        // outline.
        using (Pen pen = new Pen(drawcolor, MarkerWidth * 2))
        using (GraphicsPath path = new GraphicsPath())
        {
            AddRoundedRectangle(path, rectangle, CornerRadius);
            g.DrawPath(pen, path);
        }

    }


}
