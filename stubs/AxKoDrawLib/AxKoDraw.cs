// Stand-in for the KoDraw ActiveX canvas (AxKoDrawLib.AxKoDraw): a plain Windows Forms control that keeps its picture,
// the entities and calibrations the program adds and the parameters it sets, and answers the getters from them;
// a drag with the line or a measuring tool becomes an entity, measured against the current calibration.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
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
        class CalcEntity { public int Type; public PointF From, To; }
        static readonly string[] unitNames = { "μm", "mm", "cm", "inch", "mil", "thou" };

        readonly Dictionary<long, int> intParams = new Dictionary<long, int>();
        readonly Dictionary<int, float> floatParams = new Dictionary<int, float>();
        readonly Dictionary<long, string> stringParams = new Dictionary<long, string>();
        readonly List<TextEntity> texts = new List<TextEntity>();
        readonly List<Demarcate> demarcates = new List<Demarcate>();
        readonly List<CalcEntity> calcs = new List<CalcEntity>();
        PointF? dragFrom;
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
            // The line tool, or a measuring one: the program numbers those 48 to 91 (the last, "type=91", the four-point angle).
            bool tool = entityType == (int)KoDrawLib.EEntityType.etLine || entityType >= (int)KoDrawLib.EEntityType.etLineSeg && entityType <= 91;
            if (image != null && functionMode == 0 && tool) dragFrom = ToImage(e.Location);
        }
        PointF ToImage(Point p) => new PointF(p.X * 100f / zoom, p.Y * 100f / zoom);
        // A drag ends here: a drawn line is kept; the calibration tool reports the length in picture pixels, every other
        // measuring type becomes an entity whose length is reported in the current calibration's unit (in pixels without one).
        void EndMeasure(PointF to)
        {
            var c = new CalcEntity { Type = entityType, From = dragFrom.Value, To = to };
            dragFrom = null;
            double pixels = Math.Sqrt(Math.Pow(c.To.X - c.From.X, 2) + Math.Pow(c.To.Y - c.From.Y, 2));
            if (c.Type == (int)KoDrawLib.EEntityType.etCalibration) { OnCreateDemarcate?.Invoke(this, new _DKoDrawEvents_OnCreateDemarcateEvent((int)Math.Round(pixels))); return; }
            calcs.Add(c);
            modified = 1;
            Invalidate();
            if (c.Type == (int)KoDrawLib.EEntityType.etLine) return;
            var d = demarcates.FirstOrDefault(x => x.Id == currentDemarcate);
            string length = d == null || d.SrcLength == 0 ? Math.Round(pixels) + "px"
                : (pixels * d.DstLength / d.SrcLength).ToString("F" + d.Decimal, System.Globalization.CultureInfo.InvariantCulture) + unitNames[Math.Min(Math.Max(d.Unit, 0), 5)];
            int index = calcs.Count(x => x.Type != (int)KoDrawLib.EEntityType.etLine);
            OnAddCalcEntity?.Invoke(this, new _DKoDrawEvents_OnAddCalcEntityEvent(
                "id=" + index + "\r\ndemarcate=" + (d == null ? 0 : d.Id) + "\r\ntype=" + c.Type + "\r\nindex=" + index + "\r\nlength=" + length + "\r\n"));
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && dragFrom.HasValue) EndMeasure(ToImage(e.Location));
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
            DrawCalcs(e.Graphics, zoom / 100f);
            DrawTexts(e.Graphics, zoom / 100f);
        }

        void DrawCalcs(Graphics g, float scale)
        {
            using (var pen = new Pen(Color.Red, 2))
                foreach (var c in calcs) g.DrawLine(pen, c.From.X * scale, c.From.Y * scale, c.To.X * scale, c.To.Y * scale);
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
        public int KoNewDocument(string fileName, int zoomPercent)
        {
            image?.Dispose();
            texts.Clear();
            calcs.Clear();
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                using (var img = Image.FromFile(fileName)) image = new Bitmap(img);
            else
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
                bmp.Save(fileName, FormatOf(fileName));
            }
            modified = 0;
            return 1;
        }
        static ImageFormat FormatOf(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".jpg": case ".jpeg": return ImageFormat.Jpeg;
                case ".bmp": return ImageFormat.Bmp;
                case ".tif": case ".tiff": return ImageFormat.Tiff;
                case ".gif": return ImageFormat.Gif;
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
        // addresses over as 32-bit ints, so in a 64-bit process the upper half is that of its heap's (a block just taken).
        public int KoGetParam(int param, int sub)
        {
            if (param != 0x2E || image == null) return intParams.TryGetValue(Key(param, sub), out var v) ? v : 0;
            IntPtr heap = Marshal.AllocHGlobal(16);
            Marshal.FreeHGlobal(heap);
            Marshal.Copy(new[] { 0, 0, image.Width * zoom / 100, image.Height * zoom / 100 }, 0, new IntPtr(heap.ToInt64() >> 32 << 32 | (uint)sub), 4);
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
        public void KoEntityOperate(int operation, int param)
        {
            if (operation == (int)KoDrawLib.enumEntityOperate.KMO_DEL || operation == (int)KoDrawLib.OperatePara.PARA_DELETE_ALL) { texts.Clear(); calcs.Clear(); }
            modified = 1;
            Invalidate();
        }
        public void KoDeleteAllTag() { texts.Clear(); Invalidate(); }
        public string KoGetTagInfo() => string.Join("\n", texts.Select(t => t.Text));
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
        public void KoStartAnyVideoDraw(int x, int y, int width, int height, int videoX, int videoY, int videoWidth, int videoHeight) { workingMode = 3; Bounds = new Rectangle(x, y, width, height); }
        public void KoActiveAnyVideoDrawWnd(int hwnd, int x, int y, int width, int height) => intParams[Key(-11, 0)] = hwnd;
        public void KoAnyVideoDrawMove(int x, int y) => Location = new Point(x, y);
        public void KoAnyVideoDrawZoom(float zoomPercent, int maxPercent) => KoCanvasZoom(zoomPercent, maxPercent);
        // The layer drawn over the video: the texts on a transparent ground, at the canvas's size.
        public int KoSaveAnyVideoDrawImage(string fileName, int flag)
        {
            if (string.IsNullOrEmpty(fileName)) return 0;
            Size s = image?.Size ?? ClientSize;
            using (var bmp = new Bitmap(Math.Max(1, s.Width), Math.Max(1, s.Height)))
            {
                using (var g = Graphics.FromImage(bmp)) DrawTexts(g, 1f);
                bmp.Save(fileName, FormatOf(fileName));
            }
            return 1;
        }
        public void KoExitAnyVideoDraw() => workingMode = 0;
        public void KoExitAnyScreenDraw() => workingMode = 0;
        public void KoAnyScreenDrawMove(int fromX, int fromY, int toX, int toY) => Location = new Point(Left + toX - fromX, Top + toY - fromY);
        public void KoAnyScreenDrawRotate(int width, int height, int fromAngle, int toAngle) => KoCanvasRotate(toAngle);
        public void KoAnyScreenDrawZoom(int width, int height, int fromZoom, int toZoom) => SetZoom(toZoom);

        protected override void Dispose(bool disposing)
        {
            if (disposing) image?.Dispose();
            base.Dispose(disposing);
        }
    }
}
