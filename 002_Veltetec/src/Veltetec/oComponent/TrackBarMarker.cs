/*
 * Draws a transparent WinForms marker shaped like a right-pointing arrow: a thin rectangular tail
 * across the left 60% of the width and a triangular head on the right 30% at full height. OnPaint
 * fills that shape with MarkerColor, or with a fixed grey while the control is disabled.
 * OnSizeChanged rebuilds the control's Region from the same geometry, so drawing and mouse hits
 * are limited to the arrow. The geometry is computed separately in both places, so a change to one
 * must be repeated in the other or parts of the arrow get clipped.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Veltetec.oComponent
{
    /// <summary>
    /// Прозрачный контрол маркера.
    /// Рисует стрелку указывающую на TrackBar
    /// </summary>
    public class TrackBarMarker : Control
    {
        private Color _markerColor = Color.Red;

        public TrackBarMarker()
        {
            // Настройка стилей для качественной отрисовки
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // Turning Opaque off lets the parent paint behind the transparent BackColor instead of
            // leaving the background unpainted.
            SetStyle(ControlStyles.Opaque, false);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // Инициализация
            BackColor = Color.Transparent;
            Size = new Size(70, 35);
            TabStop = false;

            // Подписка на изменение свойств для автоматического обновления цвета
            this.EnabledChanged += TrackBarMarker_EnabledChanged;
        }

        /// <summary>
        /// Only a repaint is needed because DrawMarker picks grey or MarkerColor from Enabled each
        /// time it runs.
        /// </summary>
        private void TrackBarMarker_EnabledChanged(object sender, EventArgs e)
        {
            // При переключении Enabled/Disabled меняем цвет маркера автоматически
            Invalidate(); // Перерисовываем контрол
        }

        public Color MarkerColor
        {
            get { return _markerColor; }
            set
            {
                // Setting the same color again skips the needless repaint.
                if (_markerColor != value)
                {
                    _markerColor = value;
                    Invalidate();
                }
            }
        }
        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawMarker(e.Graphics);
        }

        private void DrawMarker(Graphics g)
        {
            // A zero or negative size leaves nothing to fill, so painting stops here.
            if (Width <= 0 || Height <= 0) return;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            using (SolidBrush brush = new SolidBrush(this.Enabled ? _markerColor : Color.FromArgb(255, 188, 188, 188)))
            {
                // Стрелка указывающая на TrackBar
                // Форма: прямоугольный хвост + треугольное острие

                int centerY = Height / 2;
                // For the default 70x35 size: centerY is 17, the tail is 42 wide, and its
                // thickness is max(2, 4) = 4, so it spans y 15 to 18. The head is 21 wide, with
                // its tip at x 49 and its base at x 70 running from y 0 to 34.
                int bodyWidth = (int)(Width * 0.6);  // Ширина хвоста
                // Math.Max keeps the tail at least 2 pixels thick when the control is shorter than
                // 16 pixels.
                int bodyHeight = Math.Max(2, Height / 8);  // Толщина хвоста
                int headWidth = (int)(Width * 0.3);   // Ширина острия
                int markerHeight = Height; // Итоговая высота стрелки-маркера

                // Прямоугольный хвост
                Rectangle body = new Rectangle(0, centerY - bodyHeight/2, bodyWidth, bodyHeight);
                g.FillRectangle(brush, body);

                // Треугольное острие, указывающее вправо
                Point[] head = new Point[]
                {
                    new Point(Width - headWidth, centerY),           // левая точка
                    new Point(Width, centerY - markerHeight/2),      // верхняя точка
                    new Point(Width, centerY + markerHeight/2)       // нижняя точка
                };
                g.FillPolygon(brush, head);
            }
        }
        
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            UpdateRegion();
        }

        private void UpdateRegion()
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                int centerY = Height / 2;
                int bodyWidth = (int)(Width * 0.6);
                int bodyHeight = Math.Max(2, Height / 8);
                int headWidth = (int)(Width * 0.3);
                int markerHeight = Height;

                // Добавляем прямоугольник
                Rectangle body = new Rectangle(0, centerY - bodyHeight / 2, bodyWidth, bodyHeight);
                path.AddRectangle(body);

                // Добавляем треугольник
                Point[] head = new Point[]
                {
                    new Point(Width - headWidth, centerY),
                    new Point(Width, centerY - markerHeight / 2),
                    new Point(Width, centerY + markerHeight / 2)
                };
                path.AddPolygon(head);

                // Outside this path the control is neither drawn nor hit-tested, so the parent
                // shows through around the arrow.
                this.Region = new Region(path);
            }
        }
    }
}
