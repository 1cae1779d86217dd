// Stand-in for the KoDraw ActiveX canvas (AxKoDrawLib.AxKoDraw): a plain Windows Forms control that keeps its picture,
// the entities and calibrations the program adds and the parameters it sets, and answers the getters from them;
// a drag with the line or a measuring tool becomes an entity, measured against the current calibration; the draw panel's
// and the draw tools page's shapes, text and pencil and the tag tool draw plainly (GDI+) and are saved with the picture.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxKoDrawLib
{
    public class AxKoDraw : Control, ISupportInitialize
    {
        class TextEntity { public string Text; public int X, Y, Color; }
        class Demarcate { public int Id, SrcLength, Decimal, Unit, Width, Height; public float DstLength; public string Name, Remark; }
        class CalcEntity { public int Type; public PointF From, To; public List<PointF> Path; public string Text; }
        class Tag { public int X, Y, Rgb; }
        static readonly string[] unitNames = { "μm", "mm", "cm", "inch", "mil", "thou" };
        // The draw panel's shapes by the numbers it sets (MainForm.DocDrawToolSelect.cs): rectangle, ellipse, arrow, circle.
        const int ShapeRectangle = 16, ShapeEllipse = 12, ShapeArrow = 4, ShapeCircle = 37;
        // The draw tools page's rectangle, ellipse and text (MainForm.ShapeDrawButtons.cs, MainForm.ShapeFormAndTextInsert.cs).
        const int PageRectangle = 7, PageEllipse = 26, PageText = 9;

        readonly Dictionary<long, int> intParams = new Dictionary<long, int>();
        readonly Dictionary<int, float> floatParams = new Dictionary<int, float>();
        readonly Dictionary<long, string> stringParams = new Dictionary<long, string>();
        readonly List<TextEntity> texts = new List<TextEntity>();
        readonly List<Demarcate> demarcates = new List<Demarcate>();
        readonly List<CalcEntity> calcs = new List<CalcEntity>();
        readonly List<Tag> tags = new List<Tag>();
        PointF? dragFrom;
        List<PointF> path;
        CalcEntity selected;
        Bitmap image;
        int functionMode, entityType, workingMode, mouseState, earseType, maxZoom = 600, zoom = 100, angle, currentDemarcate, showScale, modified;
        Size canvasSize;
        ColorMatrix curve;

        public AxKoDraw() { SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint, true); }

        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }

        public event _DKoDrawEvents_OnAddCalcEntityEventHandler OnAddCalcEntity;
        public event _DKoDrawEvents_OnBeginCaptureEventHandler OnBeginCapture;
        public event _DKoDrawEvents_OnCalcEntityChangedEventHandler OnCalcEntityChanged;
        public event _DKoDrawEvents_OnCalcResultEventHandler OnCalcResult;
        public event _DKoDrawEvents_OnCanvasBeginRotateEventHandler OnCanvasBeginRotate;
        public event _DKoDrawEvents_OnCanvasMovingEventHandler OnCanvasMoving;
        public event _DKoDrawEvents_OnCanvasMoving2EventHandler OnCanvasMoving2;
        public event _DKoDrawEvents_OnCreateDemarcateEventHandler OnCreateDemarcate;
        public event _DKoDrawEvents_OnFinishedCaptureEventHandler OnFinishedCapture;
        public event _DKoDrawEvents_OnLButtonDblClkEventHandler OnLButtonDblClk;
        public event _DKoDrawEvents_OnLButtonDownEventHandler OnLButtonDown;
        public event _DKoDrawEvents_OnRButtonUPEventHandler OnRButtonUP;
        public event _DKoDrawEvents_OnShowTextEditEventHandler OnShowTextEdit;
        public event _DKoDrawEvents_OnZoomChangedEventHandler OnZoomChanged;
        public event _DKoDrawEvents_OnZoomChanged2EventHandler OnZoomChanged2;

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            OnLButtonDown?.Invoke(this, new _DKoDrawEvents_OnLButtonDownEvent(e.X, e.Y));
            bool overScreen = workingMode == KoDrawLib.IVD.WorkingMode.Draw;
            // Over the screen, mouse state 1 lets the mouse through to what lies below.
            if (image == null && !overScreen || overScreen && mouseState == 1) return;
            PointF p = ToImage(e.Location);
            // The line tool, a shape of the draw panel, or a measuring one: the program numbers those 48 to 91 (the last,
            // "type=91", the four-point angle).
            bool tool = entityType == (int)KoDrawLib.EEntityType.etLine || entityType == ShapeRectangle || entityType == ShapeEllipse || entityType == ShapeArrow
                || entityType == ShapeCircle || entityType == PageRectangle || entityType == PageEllipse || entityType >= (int)KoDrawLib.EEntityType.etLineSeg && entityType <= 91;
            // The pencil: drawing mode with the line entity; over the screen, the drawing tools' own numbers.
            bool pencil = overScreen ? functionMode == (int)KoDrawLib.EDrawFunctionMode.ofmDrawEntity && entityType == (int)KoDrawLib.EDrawEntityType.etLine
                : functionMode == (int)KoDrawLib.EFunctionMode.fmDraw && entityType == (int)KoDrawLib.EEntityType.etLine;
            if (pencil) path = new List<PointF> { p };
            else if (overScreen) return;
            else if (functionMode == (int)KoDrawLib.EFunctionMode.fmMouse) { selected = calcs.LastOrDefault(c => Extent(c).Contains(p)); Invalidate(); }
            else if (functionMode != 0) return;
            else if (entityType == (int)KoDrawLib.EEntityType.etTag) AddTag(p);
            else if (entityType == (int)KoDrawLib.EEntityType.etText || entityType == PageText) EditText(p, e.Location);
            else if (tool) dragFrom = p;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (path == null) return;
            path.Add(ToImage(e.Location));
            Redraw();
        }
        PointF ToImage(Point p) => new PointF(p.X * 100f / zoom, p.Y * 100f / zoom);
        // Where an entity lies, widened a little so that a click on a line picks it.
        static RectangleF Extent(CalcEntity c)
        {
            var points = c.Path ?? new List<PointF> { c.From, c.To };
            float left = points.Min(q => q.X), top = points.Min(q => q.Y);
            var r = new RectangleF(left, top, points.Max(q => q.X) - left, points.Max(q => q.Y) - top);
            if (c.Type == ShapeCircle) r = RectangleF.FromLTRB(2 * c.From.X - c.To.X, 2 * c.From.Y - c.To.Y, c.To.X, c.To.Y);
            r = RectangleF.FromLTRB(Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom), Math.Max(r.Left, r.Right), Math.Max(r.Top, r.Bottom));
            r.Inflate(5, 5);
            return r;
        }
        void Redraw()
        {
            modified = 1;
            Invalidate();
            layer?.Invalidate();
            // Painted last, over what the control below paints itself (the camera's frame).
            foreach (Control c in below) { c.Paint -= PaintOver; c.Paint += PaintOver; c.Invalidate(); }
        }
        // A drag ends here: a drawn line or shape is kept; the calibration tool reports the length in picture pixels, every
        // other measuring type becomes an entity whose length (the rectangle: sides and area) is reported in the current
        // calibration's unit (in pixels without one).
        void EndMeasure(PointF to)
        {
            var c = new CalcEntity { Type = entityType, From = dragFrom.Value, To = to };
            dragFrom = null;
            double pixels = Math.Sqrt(Math.Pow(c.To.X - c.From.X, 2) + Math.Pow(c.To.Y - c.From.Y, 2));
            if (c.Type == (int)KoDrawLib.EEntityType.etCalibration) { OnCreateDemarcate?.Invoke(this, new _DKoDrawEvents_OnCreateDemarcateEvent((int)Math.Round(pixels))); return; }
            calcs.Add(c);
            Redraw();
            if (c.Type < (int)KoDrawLib.EEntityType.etLineSeg) return;
            var d = demarcates.FirstOrDefault(x => x.Id == currentDemarcate);
            string unit = d == null || d.SrcLength == 0 ? "px" : unitNames[Math.Min(Math.Max(d.Unit, 0), 5)];
            double scale = d == null || d.SrcLength == 0 ? 1 : d.DstLength / d.SrcLength;
            Func<double, int, string> value = (v, power) => (v * Math.Pow(scale, power)).ToString(d == null || d.SrcLength == 0 ? "F0" : "F" + d.Decimal,
                System.Globalization.CultureInfo.InvariantCulture) + unit + (power == 2 ? "²" : "");
            // The measuring rectangle gives its sides and area, every other measuring type its length.
            double width = Math.Abs(c.To.X - c.From.X), height = Math.Abs(c.To.Y - c.From.Y);
            string result = c.Type == (int)KoDrawLib.EEntityType.etRectangle
                ? "width=" + value(width, 1) + "\r\nheight=" + value(height, 1) + "\r\nsize=" + value(width * height, 2) : "length=" + value(pixels, 1);
            int index = calcs.Count(x => x.Type >= (int)KoDrawLib.EEntityType.etLineSeg);
            OnAddCalcEntity?.Invoke(this, new _DKoDrawEvents_OnAddCalcEntityEvent(
                "id=" + index + "\r\ndemarcate=" + (d == null ? 0 : d.Id) + "\r\ntype=" + c.Type + "\r\nindex=" + index + "\r\n" + result + "\r\n"));
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && dragFrom.HasValue) EndMeasure(ToImage(e.Location));
            if (e.Button == MouseButtons.Left && path != null) { calcs.Add(new CalcEntity { Type = entityType, From = path[0], To = path.Last(), Path = path }); path = null; Redraw(); }
            if (e.Button == MouseButtons.Right) OnRButtonUP?.Invoke(this, new _DKoDrawEvents_OnRButtonUPEvent(e.X, e.Y));
        }
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button == MouseButtons.Left) OnLButtonDblClk?.Invoke(this, new _DKoDrawEvents_OnLButtonDblClkEvent(e.X, e.Y));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image != null) DrawPicture(e.Graphics, new Rectangle(0, 0, image.Width * zoom / 100, image.Height * zoom / 100));
            DrawCalcs(e.Graphics, zoom / 100f, true);
            DrawTexts(e.Graphics, zoom / 100f);
        }

        // Every entity in red (the one selected in blue), the pencil's line while it is drawn, the tags, and the scale bar.
        void DrawCalcs(Graphics g, float scale, bool onScreen = false)
        {
            using (var pen = new Pen(Color.Red, 2))
            using (var arrow = new Pen(Color.Red, 2) { CustomEndCap = new AdjustableArrowCap(5, 5) })
            using (var picked = new Pen(Color.Blue, 2))
            using (var brush = new SolidBrush(Color.Red))
            {
                foreach (var c in calcs)
                {
                    PointF from = new PointF(c.From.X * scale, c.From.Y * scale), to = new PointF(c.To.X * scale, c.To.Y * scale);
                    var box = RectangleF.FromLTRB(Math.Min(from.X, to.X), Math.Min(from.Y, to.Y), Math.Max(from.X, to.X), Math.Max(from.Y, to.Y));
                    float radius = (float)Math.Sqrt(Math.Pow(to.X - from.X, 2) + Math.Pow(to.Y - from.Y, 2));
                    Pen p = onScreen && c == selected ? picked : c.Type == ShapeArrow ? arrow : pen;
                    if (c.Text != null) g.DrawString(c.Text, Font, brush, from);
                    else if (c.Path != null) { if (c.Path.Count > 1) g.DrawLines(p, c.Path.Select(q => new PointF(q.X * scale, q.Y * scale)).ToArray()); }
                    else if (c.Type == ShapeRectangle || c.Type == PageRectangle || c.Type == (int)KoDrawLib.EEntityType.etRectangle) g.DrawRectangle(p, box.X, box.Y, box.Width, box.Height);
                    else if (c.Type == ShapeEllipse || c.Type == PageEllipse) g.DrawEllipse(p, box);
                    else if (c.Type == ShapeCircle) g.DrawEllipse(p, from.X - radius, from.Y - radius, 2 * radius, 2 * radius);
                    else g.DrawLine(p, from, to);
                }
                if (path != null && path.Count > 1) g.DrawLines(pen, path.Select(q => new PointF(q.X * scale, q.Y * scale)).ToArray());
                foreach (var t in tags)
                {
                    g.FillEllipse(brush, t.X * scale - 4, t.Y * scale - 4, 8, 8);
                    g.DrawString((tags.IndexOf(t) + 1).ToString(), Font, brush, t.X * scale + 5, t.Y * scale - 5);
                }
                DrawScale(g, scale, pen, brush);
            }
        }

        // The scale bar: the length the program set (float parameter 0) in the current calibration's unit, at the lower right.
        void DrawScale(Graphics g, float scale, Pen pen, Brush brush)
        {
            var d = demarcates.FirstOrDefault(x => x.Id == currentDemarcate);
            if (showScale != 1 || d == null || d.DstLength <= 0 || !floatParams.TryGetValue((int)KoDrawLib.KO_FLOAT_TYPES.KP_CM_SCALE_LENGTH, out float length)
                || length <= 0 || float.IsInfinity(length)) return;
            SizeF area = image?.Size ?? new SizeF(ClientSize.Width * 100f / zoom, ClientSize.Height * 100f / zoom);
            float bar = length * d.SrcLength / d.DstLength * scale, right = area.Width * scale - 20, bottom = area.Height * scale - 20;
            g.DrawLine(pen, right - bar, bottom, right, bottom);
            g.DrawString(length.ToString(System.Globalization.CultureInfo.InvariantCulture) + unitNames[Math.Min(Math.Max(d.Unit, 0), 5)], Font, brush, right - bar, bottom - Font.Height - 4);
        }

        void DrawPicture(Graphics g, Rectangle dest)
        {
            if (curve == null) { g.DrawImage(image, dest); return; }
            using (var attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(curve);
                g.DrawImage(image, dest, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }

        void DrawTexts(Graphics g, float scale)
        {
            foreach (var t in texts)
                using (var b = new SolidBrush(Color.FromArgb(255, ColorTranslator.FromWin32(t.Color))))
                    g.DrawString(t.Text, Font, b, t.X * scale, t.Y * scale);
        }

        static long Key(int a, int b) => ((long)a << 32) | (uint)b;

        // ---- document ----
        public int KoInit() { KoResetStatus(); return 1; }
        // A call from another thread (the slideshow's timer) runs on the control's own thread, as the ActiveX control's
        // apartment has it: the picture is replaced and measured only where it is painted.
        public int KoNewDocument(string fileName, int zoomPercent)
        {
            if (InvokeRequired) return (int)Invoke(new Func<string, int, int>(KoNewDocument), fileName, zoomPercent);
            image?.Dispose();
            texts.Clear();
            calcs.Clear();
            tags.Clear();
            selected = null;
            bool exists = !string.IsNullOrEmpty(fileName) && File.Exists(fileName);
            if (exists && FormatOf(fileName) != null)
                using (var img = Image.FromFile(fileName)) image = new Bitmap(img);
            else if (!exists || (image = PdfPicture(fileName)) == null)
            {
                var s = canvasSize.IsEmpty ? ClientSize : canvasSize;
                image = new Bitmap(Math.Max(1, s.Width), Math.Max(1, s.Height));
                using (var g = Graphics.FromImage(image)) g.Clear(Color.White);
            }
            if (zoomPercent > 0) SetZoom(zoomPercent);
            modified = 0;
            Invalidate();
            return 1;
        }
        public int KoSaveFile(string fileName, int flag)
        {
            if (image == null || string.IsNullOrEmpty(fileName)) return 0;
            using (var bmp = new Bitmap(image.Width, image.Height))
            {
                using (var g = Graphics.FromImage(bmp)) { DrawPicture(g, new Rectangle(Point.Empty, image.Size)); DrawCalcs(g, 1f); DrawTexts(g, 1f); }
                if (FormatOf(fileName) != null) bmp.Save(fileName, FormatOf(fileName));
                else
                    // A .pdf is one page of the picture's size that holds the picture as a JPEG (PDFsharp writes it).
                    using (var jpeg = new MemoryStream())
                    using (var pdf = new PdfSharp.Pdf.PdfDocument())
                    {
                        bmp.Save(jpeg, ImageFormat.Jpeg);
                        var page = pdf.AddPage();
                        using (var picture = PdfSharp.Drawing.XImage.FromStream(jpeg))
                        {
                            page.Width = PdfSharp.Drawing.XUnit.FromPoint(picture.PointWidth);
                            page.Height = PdfSharp.Drawing.XUnit.FromPoint(picture.PointHeight);
                            using (var g = PdfSharp.Drawing.XGraphics.FromPdfPage(page)) g.DrawImage(picture, 0, 0);
                        }
                        pdf.Save(fileName);
                    }
            }
            modified = 0;
            return 1;
        }
        // A PDF shows the JPEG picture of its first page (as KoSaveFile writes it); one that holds none opens as a blank page.
        static Bitmap PdfPicture(string fileName)
        {
            try
            {
                var page = PdfSharp.Pdf.IO.PdfReader.Open(fileName, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import).Pages[0];
                var jpeg = page.Resources.Elements.GetDictionary("/XObject").Elements.Values.Select(v => ((PdfSharp.Pdf.Advanced.PdfReference)v).Value)
                    .OfType<PdfSharp.Pdf.PdfDictionary>().First(d => d.Elements.GetName("/Filter") == "/DCTDecode");
                return new Bitmap(new MemoryStream(jpeg.Stream.Value));
            }
            catch (Exception) { return null; }
        }
        static ImageFormat FormatOf(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".jpg": case ".jpeg": return ImageFormat.Jpeg;
                case ".bmp": return ImageFormat.Bmp;
                case ".tif": case ".tiff": return ImageFormat.Tiff;
                case ".gif": return ImageFormat.Gif;
                case ".pdf": return null;
                default: return ImageFormat.Png;
            }
        }
        public int KoCheckModify() => modified;
        public int KoInsertImage(string fileName, int x, int y, int alpha)
        {
            if (image == null || !File.Exists(fileName)) return 0;
            using (var img = Image.FromFile(fileName))
            using (var g = Graphics.FromImage(image)) g.DrawImage(img, x, y, img.Width, img.Height);
            modified = 1;
            Invalidate();
            return 1;
        }
        public int KoCrop(int x, int y, int width, int height)
        {
            if (image == null) return 0;
            var r = Rectangle.Intersect(new Rectangle(x, y, width, height), new Rectangle(Point.Empty, image.Size));
            if (r.Width <= 0 || r.Height <= 0) return 0;
            var cut = image.Clone(r, image.PixelFormat);
            image.Dispose();
            image = cut;
            modified = 1;
            Invalidate();
            return 1;
        }
        public int KoCrop2(int x, int y, int width, int height, string fileName)
        {
            if (image == null) return 0;
            var r = Rectangle.Intersect(new Rectangle(x, y, width, height), new Rectangle(Point.Empty, image.Size));
            if (r.Width <= 0 || r.Height <= 0) return 0;
            using (var cut = image.Clone(r, image.PixelFormat)) cut.Save(fileName, FormatOf(fileName));
            return 1;
        }
        public int KoFlip(int vertical)
        {
            image?.RotateFlip(vertical == 0 ? RotateFlipType.RotateNoneFlipX : RotateFlipType.RotateNoneFlipY);
            Invalidate();
            return 1;
        }
        public void KoSetCanvasSize(int width, int height) => canvasSize = new Size(width, height);
        public void KoSetCtrlBackColor(int argb) => BackColor = Color.FromArgb(argb);

        // ---- zoom, rotation, position ----
        void SetZoom(int value)
        {
            value = Math.Max(1, Math.Min(value, maxZoom));
            if (value == zoom) return;
            int from = zoom;
            zoom = value;
            OnZoomChanged?.Invoke(this, new _DKoDrawEvents_OnZoomChangedEvent(zoom));
            OnZoomChanged2?.Invoke(this, new _DKoDrawEvents_OnZoomChanged2Event(from, zoom));
            Invalidate();
        }
        // A zoom of -1 fits the whole picture into the control, -2 fits its width; the answer is the zoom in percent.
        public int KoCanvasZoom(float zoomPercent, int maxPercent = -1)
        {
            if (InvokeRequired) return (int)Invoke(new Func<float, int, int>(KoCanvasZoom), zoomPercent, maxPercent);
            if (maxPercent > 0) maxZoom = maxPercent;
            if (zoomPercent < 0 && image != null && ClientSize.Width > 0 && ClientSize.Height > 0)
            {
                float width = (float)ClientSize.Width / image.Width;
                SetZoom((int)(100 * (zoomPercent == -2 ? width : Math.Min(width, (float)ClientSize.Height / image.Height))));
            }
            else if (zoomPercent > 0) SetZoom((int)zoomPercent);
            return zoom;
        }
        public int KoCanvasTransitionZoom(int zoomPercent, int step) => KoCanvasZoom(zoomPercent, -1);
        public void KoSetMaxZoom(int maxPercent) => maxZoom = maxPercent;
        public int KoCanvasRotate(int degree)
        {
            if (degree != angle) OnCanvasBeginRotate?.Invoke(this, new _DKoDrawEvents_OnCanvasBeginRotateEvent(angle, degree));
            angle = degree;
            Invalidate();
            return 1;
        }
        public void KoCenterCanvas(int flag) => Invalidate();
        public void KoSetRotateCameraOnly(int value) => intParams[Key(-1, 0)] = value;
        public int KoGetViewHWnd() => (int)Handle;
        public void KoSetKoDrawHWnd(int index, int hwnd) => intParams[Key(-2, index)] = hwnd;
        public void KoSetFullScreen(int full) => intParams[Key(-3, 0)] = full;

        // ---- modes and parameters ----
        public void KoSetFunctionMode(int mode) => functionMode = mode;
        public int KoGetFunctionMode() => functionMode;
        public void KoSetEntityType(int type) => entityType = type;
        public int KoGetEntityType() => entityType;
        public int KoGetDrawingEntityType() => functionMode == (int)KoDrawLib.EFunctionMode.fmDraw ? entityType : 0;
        public void KoSetWorkingMode(int mode) => workingMode = mode;
        public int KoGetWorkingMode() => workingMode;
        public void KoSetMouseState(int state) => mouseState = state;
        public void KoSetEarseType(int type) => earseType = type;
        public void KoEnableMouseKey(int keys) => intParams[Key(-4, 0)] = keys;
        public void KoUseTool(int tool) => intParams[Key((int)KoDrawLib.EKoParam.kpUseTool, 0)] = tool;
        public void KoShowMenuIcon(int show) => intParams[Key(-5, 0)] = show;
        public void KoShowCalcTool(int show) => intParams[Key(-6, 0)] = show;
        public void KoCloseAllTools() => intParams.Remove(Key((int)KoDrawLib.EKoParam.kpUseTool, 0));
        public void KoSetParam(int param, int sub, int value) => intParams[Key(param, sub)] = value;
        // 0x2E writes the rectangle (left, top, right, bottom) the picture is shown in to the address sub. The program hands
        // addresses over as 32-bit ints, so in a 64-bit process the address is the one with these low 32 bits nearest to a
        // block just taken from its heap (the heap may cross a 4 GB line, so the upper half alone can differ).
        public int KoGetParam(int param, int sub)
        {
            if (param != 0x2E || image == null) return intParams.TryGetValue(Key(param, sub), out var v) ? v : 0;
            IntPtr heap = Marshal.AllocHGlobal(16);
            Marshal.FreeHGlobal(heap);
            Marshal.Copy(new[] { 0, 0, image.Width * zoom / 100, image.Height * zoom / 100 }, 0, new IntPtr(heap.ToInt64() + (sub - (int)heap.ToInt64())), 4);
            return 1;
        }
        public void KoSetParamByType(int param, int sub, int value) => intParams[Key(param, sub)] = value;
        public void KoSetFloatParam(int param, float value) => floatParams[param] = value;
        public void KoSetStringParam(int param, int sub, string value) => stringParams[Key(param, sub)] = value;
        public void KoSetSelectedEntityParam(int param, int value, int sub) => intParams[Key(param, sub)] = value;
        public void KoSetLanguageFile(string fileName) => stringParams[Key(-7, 0)] = fileName;
        public void KoSetScaleType(int type) => intParams[Key(-8, 0)] = type;
        public void KoShowScale(int show) => showScale = show;
        public int KoIsShowScale() => showScale;
        public void KoShowCrossRule(int show) => intParams[Key(-9, 0)] = show;
        public void KoSetCrossRuleParam(int alpha, int color1, int color2, int width) { intParams[Key(-10, 0)] = alpha; intParams[Key(-10, 1)] = color1; intParams[Key(-10, 2)] = color2; intParams[Key(-10, 3)] = width; }
        // The buffer is left as the program filled it: the canvas keeps no fonts of its own.
        public void KoGetFont(int param, int pLogFont) { }
        // Effect 15 is the colour curve: the levels it maps (input black/white to output black/white, on the channels of
        // nChannel, bit 0 red) are kept and applied whenever the picture is drawn; nCalcValue answers the white point used.
        public void KoApplyEffect(int effect, int pArg, int flag, int applyType)
        {
            if (effect != 15) return;
            var arg = new KoDrawLib.Effect_ColorCurvesArgInfo();
            Marshal.PtrToStructure((IntPtr)pArg, arg);
            float scale = arg.nInputW == arg.nInputB ? 1f : (arg.nOutputW - arg.nOutputB) / (float)(arg.nInputW - arg.nInputB);
            curve = new ColorMatrix();
            for (int c = 0; c < 3; c++)
                if ((arg.nChannel & (1 << c)) != 0) { curve[c, c] = scale; curve[4, c] = (arg.nOutputB - arg.nInputB * scale) / 255f; }
            arg.nCalcValue = arg.nInputW;
            Marshal.StructureToPtr(arg, (IntPtr)pArg, false);
            OnCalcResult?.Invoke(this, new _DKoDrawEvents_OnCalcResultEvent(effect, arg.nCalcValue));
            Invalidate();
        }
        public void KoResetStatus() { functionMode = 0; entityType = 0; mouseState = 0; }
        public void KoCancelDraw() => functionMode = 0;

        // ---- entities ----
        public int KoAddText(string text, int x, int y, int color)
        {
            texts.Add(new TextEntity { Text = text, X = x, Y = y, Color = color });
            modified = 1;
            Invalidate();
            return texts.Count;
        }
        // Delete all (20, or over the screen the drawing tools' delete all); delete the entity selected; undo the last one.
        public void KoEntityOperate(int operation, int param)
        {
            int was = modified, count = texts.Count + calcs.Count;
            bool overScreen = workingMode == KoDrawLib.IVD.WorkingMode.Draw;
            if (operation == (int)KoDrawLib.OperatePara.PARA_DELETE_ALL || overScreen && operation == (int)KoDrawLib.EDrawEntityOperMode.OTK_KEY_DELETE_ALL) { texts.Clear(); calcs.Clear(); }
            else if (operation == (int)KoDrawLib.enumEntityOperate.KMO_DEL) calcs.Remove(selected);
            else if (operation == (int)KoDrawLib.enumEntityOperate.KMO_UNDO && calcs.Count > 0) calcs.RemoveAt(calcs.Count - 1);
            selected = null;
            Redraw();
            // Only a removed entity changes the document.
            if (texts.Count + calcs.Count == count) modified = was;
        }
        public void KoDeleteAllTag() { texts.Clear(); tags.Clear(); Invalidate(); }
        // A click with the tag tool: the picture's colour there is kept with the tag.
        void AddTag(PointF p)
        {
            int x = (int)p.X, y = (int)p.Y;
            if (x < 0 || y < 0 || x >= image.Width || y >= image.Height) return;
            tags.Add(new Tag { X = x, Y = y, Rgb = ColorTranslator.ToWin32(image.GetPixel(x, y)) });
            Redraw();
        }
        // The tags as the program reads them: a JSON file of [{"idx","rgb","x","y"}, ...] (the program deletes it after reading),
        // or "" with no tags.
        public string KoGetTagInfo()
        {
            var all = tags.ToArray();
            if (all.Length == 0) return "";
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "[" + string.Join(",", all.Select((t, i) => "{\"idx\":" + (i + 1) + ",\"rgb\":" + t.Rgb + ",\"x\":" + t.X + ",\"y\":" + t.Y + "}")) + "]");
            return file;
        }
        // A click with the text tool: the program's own text box when it shows one (OnShowTextEdit), otherwise a box on the
        // canvas whose text is kept where it was clicked when Enter is pressed or the box is left.
        void EditText(PointF at, Point screen)
        {
            // The program's box hands its text back through KoAddText at the point it was given: the picture's point.
            if (OnShowTextEdit != null) { OnShowTextEdit(this, new _DKoDrawEvents_OnShowTextEditEvent(1, 0, 0, "", 0, (int)at.X, (int)at.Y, (int)at.X, (int)at.Y)); return; }
            var box = new TextBox { Location = screen, Width = 200 };
            EventHandler done = null;
            done = (s, e) =>
            {
                if (box.Tag != null) return;
                box.Tag = at;
                if (box.Text != "") calcs.Add(new CalcEntity { Type = entityType, From = at, To = at, Text = box.Text });
                BeginInvoke(new MethodInvoker(box.Dispose));
                Redraw();
            };
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) done(s, e); };
            box.LostFocus += done;
            Controls.Add(box);
            box.Focus();
        }
        public void KoUpdateAllEntity(int state) => Invalidate();
        public void KoUpdateAllText() => Invalidate();

        // ---- calibrations: "selected,count\n" then one "id,src,dst,decimal,unit,name,width,height,remark\n" per calibration ----
        public void KoAddDemarcate(int id, int srcLength, float dstLength, int decimals, int unit, string name, int width, int height, string remark)
        {
            demarcates.RemoveAll(d => d.Id == id);
            demarcates.Add(new Demarcate { Id = id, SrcLength = srcLength, DstLength = dstLength, Decimal = decimals, Unit = unit, Name = name, Width = width, Height = height, Remark = remark });
        }
        public void KoRemoveDemarcate(int id) => demarcates.RemoveAll(d => d.Id == id);
        public void KoSetDemarcate(int id) => currentDemarcate = id;
        public string KoGetDemarcate()
        {
            if (demarcates.Count == 0) return "";
            var s = new System.Text.StringBuilder().Append(currentDemarcate).Append(',').Append(demarcates.Count).Append('\n');
            foreach (var d in demarcates)
                s.Append(string.Join(",", d.Id, d.SrcLength, d.DstLength.ToString(System.Globalization.CultureInfo.InvariantCulture), d.Decimal, d.Unit, d.Name, d.Width, d.Height, d.Remark)).Append('\n');
            return s.ToString();
        }

        // ---- drawing over the whole screen / over video windows ----
        public void KoStartAnyVideoDraw(int x, int y, int width, int height, int videoX, int videoY, int videoWidth, int videoHeight)
        {
            workingMode = 3;
            Bounds = layerBounds = new Rectangle(x, y, width, height);
            Form host = FindForm();
            if (host != null && layerHost != host) { layerHost = host; host.VisibleChanged += (s, e) => ShowLayer(); }
            ShowLayer();
            overWindow = host != null && host.Visible;
            if (overWindow) JoinBelow();
        }
        public void KoActiveAnyVideoDrawWnd(int hwnd, int x, int y, int width, int height) => intParams[Key(-11, 0)] = hwnd;
        public void KoAnyVideoDrawMove(int x, int y) => Location = new Point(x, y);
        public void KoAnyVideoDrawZoom(float zoomPercent, int maxPercent) => KoCanvasZoom(zoomPercent, maxPercent);
        // The layer drawn over the video: the entities and texts on a transparent ground, at the canvas's size.
        public int KoSaveAnyVideoDrawImage(string fileName, int flag)
        {
            if (string.IsNullOrEmpty(fileName)) return 0;
            Size s = overWindow ? layerBounds.Size : image?.Size ?? ClientSize;
            using (var bmp = new Bitmap(Math.Max(1, s.Width), Math.Max(1, s.Height)))
            {
                using (var g = Graphics.FromImage(bmp)) { DrawCalcs(g, 1f); DrawTexts(g, 1f); }
                bmp.Save(fileName, FormatOf(fileName));
            }
            return 1;
        }
        public void KoExitAnyVideoDraw() { workingMode = 0; overWindow = false; ShowLayer(); }
        public void KoExitAnyScreenDraw() { workingMode = 0; overWindow = false; ShowLayer(); }

        // Over the program's shown window (drawing on a video window) the real layer is transparent: the stand-in takes the
        // mouse of the control that lies below the middle of the layer's rectangle (within the window) while the mouse state
        // is 0, and paints the entities over that control.
        readonly HashSet<Control> below = new HashSet<Control>();
        bool overWindow;
        void JoinBelow()
        {
            Rectangle shown = Rectangle.Intersect(layerBounds, layerHost.RectangleToScreen(layerHost.ClientRectangle));
            Point at = new Point(shown.X + shown.Width / 2, shown.Y + shown.Height / 2);
            Control c = layerHost;
            for (Control child; (child = c.GetChildAtPoint(c.PointToClient(at), GetChildAtPointSkip.Invisible)) != null && child != this; ) c = child;
            if (c == layerHost || !below.Add(c)) return;
            c.MouseDown += (s, e) => { if (Takes()) OnMouseDown(OnLayer(c, e)); };
            c.MouseMove += (s, e) => { if (Takes()) OnMouseMove(OnLayer(c, e)); };
            c.MouseUp += (s, e) => { if (Takes()) OnMouseUp(OnLayer(c, e)); };
        }
        bool Takes() => overWindow && mouseState == 0 && layerHost.Visible;
        MouseEventArgs OnLayer(Control c, MouseEventArgs e)
        {
            Point p = c.PointToScreen(e.Location);
            return new MouseEventArgs(e.Button, e.Clicks, p.X - layerBounds.X, p.Y - layerBounds.Y, e.Delta);
        }
        void PaintOver(object sender, PaintEventArgs e)
        {
            if (!overWindow) return;
            Point o = ((Control)sender).PointToScreen(Point.Empty);
            e.Graphics.TranslateTransform(layerBounds.X - o.X, layerBounds.Y - o.Y);
            DrawCalcs(e.Graphics, zoom / 100f, true);
            DrawTexts(e.Graphics, zoom / 100f);
            e.Graphics.ResetTransform();
        }

        // The layer over the screen: the real canvas draws over the screen on a transparent window of its own. The stand-in's
        // is a plain dark borderless window (Mono on X11 has no transparent windows), shown at the rectangle drawing started
        // on while the program's window is hidden, i.e. when drawing over the desktop; it shows and takes the mouse as the canvas.
        Form layer, layerHost;
        Rectangle layerBounds;
        void ShowLayer()
        {
            bool show = workingMode == KoDrawLib.IVD.WorkingMode.Draw && layerHost != null && !layerHost.Visible;
            if (show && layer == null)
            {
                layer = new Form { Name = "AnyScreenDraw", FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual };
                layer.BackColor = Color.Black;
                layer.Paint += (s, e) => { DrawCalcs(e.Graphics, zoom / 100f, true); DrawTexts(e.Graphics, zoom / 100f); };
                layer.MouseDown += (s, e) => OnMouseDown(e);
                layer.MouseMove += (s, e) => OnMouseMove(e);
                layer.MouseUp += (s, e) => OnMouseUp(e);
            }
            if (layer == null) return;
            layer.Bounds = layerBounds;
            layer.Visible = show;
            // The program's tool windows stay above it.
            if (show) foreach (Form f in Application.OpenForms) if (f != layer && f.Visible && f.TopMost) f.BringToFront();
        }
        public void KoAnyScreenDrawMove(int fromX, int fromY, int toX, int toY) => Location = new Point(Left + toX - fromX, Top + toY - fromY);
        public void KoAnyScreenDrawRotate(int width, int height, int fromAngle, int toAngle) => KoCanvasRotate(toAngle);
        public void KoAnyScreenDrawZoom(int width, int height, int fromZoom, int toZoom) => SetZoom(toZoom);

        protected override void Dispose(bool disposing)
        {
            if (disposing) { image?.Dispose(); layer?.Dispose(); }
            base.Dispose(disposing);
        }
    }
}
