// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's throws as soon as a ChartArea
// or Series is added): the annotations (line, arrow, rectangle, ellipse, horizontal and vertical
// line, text). With AxisX/AxisY set, X and Y are axis values, and so are Width and Height when
// IsSizeAlwaysRelative is false; otherwise they are percentages of the chart's size.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    // WPF's System.Windows.Size/Point would otherwise win over System.Drawing in this namespace.
    using Size = System.Drawing.Size;

    public abstract class Annotation : ChartNamedElement
    {
        private double x = double.NaN, y = double.NaN, width = double.NaN, height = double.NaN;
        private Axis axisX, axisY;
        private Color backColor = Color.Empty, foreColor = Color.Black, lineColor = Color.Black;
        private int lineWidth = 1;
        private string clipToChartArea = "NotSet";
        private bool isSizeAlwaysRelative = true;
        public bool AllowMoving { get; set; }
        public bool AllowResizing { get; set; }
        public bool AllowSelecting { get; set; }
        public ContentAlignment AnchorAlignment { get; set; } = ContentAlignment.BottomCenter;
        public Axis AxisX { get => axisX; set => Set(ref axisX, value); }
        public Axis AxisY { get => axisY; set => Set(ref axisY, value); }
        public virtual Color BackColor { get => backColor; set => Set(ref backColor, value); }
        public virtual Color ForeColor { get => foreColor; set => Set(ref foreColor, value); }
        public virtual Color LineColor { get => lineColor; set => Set(ref lineColor, value); }
        public virtual int LineWidth { get => lineWidth; set => Set(ref lineWidth, value); }
        public string ClipToChartArea { get => clipToChartArea; set => Set(ref clipToChartArea, value ?? "NotSet"); }
        public bool IsSizeAlwaysRelative { get => isSizeAlwaysRelative; set => Set(ref isSizeAlwaysRelative, value); }
        public double X { get => x; set => Set(ref x, value); }
        public double Y { get => y; set => Set(ref y, value); }
        public double Width { get => width; set => Set(ref width, value); }
        public double Height { get => height; set => Set(ref height, value); }

        // The pixel position of a point given in annotation coordinates.
        internal PointF ToPixel(double vx, double vy, Size chart)
        {
            double px = axisX != null ? axisX.ToPixel(vx) : vx * chart.Width / 100.0;
            double py = axisY != null ? axisY.ToPixel(vy) : vy * chart.Height / 100.0;
            return new PointF(Chart.Clamp(px), Chart.Clamp(py));
        }

        // The annotation's extent in pixels: Location is (X, Y) and Location + Size is
        // (X + Width, Y + Height); the size may be negative.
        internal virtual RectangleF PixelBounds(Graphics g, Size chart)
        {
            double vx = double.IsNaN(x) ? 0 : x, vy = double.IsNaN(y) ? 0 : y;
            double w = double.IsNaN(width) ? 0 : width, h = double.IsNaN(height) ? 0 : height;
            PointF p1 = ToPixel(vx, vy, chart);
            PointF p2 = isSizeAlwaysRelative
                ? new PointF(p1.X + (float)(w * chart.Width / 100.0), p1.Y + (float)(h * chart.Height / 100.0))
                : ToPixel(vx + w, vy + h, chart);
            return new RectangleF(p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
        }

        internal abstract void Draw(Graphics g, RectangleF b);

        internal virtual bool Hit(PointF p, RectangleF b) => RectangleF.Inflate(Chart.Normalize(b), 4, 4).Contains(p);
        internal Pen MakePen() => new Pen(lineColor, Math.Max(1, lineWidth));
    }

    public class LineAnnotation : Annotation
    {
        public LineAnchorCapStyle EndCap { get; set; } = LineAnchorCapStyle.None;

        internal virtual void Ends(RectangleF b, out PointF a, out PointF c) { a = b.Location; c = new PointF(b.Right, b.Bottom); }

        internal override void Draw(Graphics g, RectangleF b)
        {
            PointF a, c;
            Ends(b, out a, out c);
            if (LineColor.A == 0) return;
            using (Pen pen = MakePen()) g.DrawLine(pen, a, c);
            if (EndCap == LineAnchorCapStyle.Arrow)
            {
                double ang = Math.Atan2(c.Y - a.Y, c.X - a.X);
                float len = 6 + 2 * LineWidth;
                PointF l = new PointF(c.X - len * (float)Math.Cos(ang - 0.4), c.Y - len * (float)Math.Sin(ang - 0.4));
                PointF r = new PointF(c.X - len * (float)Math.Cos(ang + 0.4), c.Y - len * (float)Math.Sin(ang + 0.4));
                using (Brush br = new SolidBrush(LineColor)) g.FillPolygon(br, new[] { c, l, r });
            }
        }

        internal override bool Hit(PointF p, RectangleF b)
        {
            PointF a, c;
            Ends(b, out a, out c);
            return Chart.SegmentDistance(p, a, c) <= LineWidth / 2f + 4;
        }
    }

    // A horizontal line at Y from X to X + Width (across the plotting area when Width is unset).
    public class HorizontalLineAnnotation : LineAnnotation
    {
        internal override void Ends(RectangleF b, out PointF a, out PointF c)
        {
            float left = b.Left, right = b.Right;
            if (double.IsNaN(Width) && AxisX != null) { left = AxisX.pixStart; right = AxisX.pixStart + AxisX.pixLength; }
            a = new PointF(left, b.Top);
            c = new PointF(right, b.Top);
        }
    }

    // A vertical line at X from Y to Y + Height (across the plotting area when Height is unset).
    public class VerticalLineAnnotation : LineAnnotation
    {
        internal override void Ends(RectangleF b, out PointF a, out PointF c)
        {
            float top = b.Top, bottom = b.Bottom;
            if (double.IsNaN(Height) && AxisY != null) { top = AxisY.pixStart; bottom = AxisY.pixStart + AxisY.pixLength; }
            a = new PointF(b.Left, top);
            c = new PointF(b.Left, bottom);
        }
    }

    public class RectangleAnnotation : Annotation
    {
        internal override void Draw(Graphics g, RectangleF b)
        {
            RectangleF n = Chart.Normalize(b);
            if (BackColor.A > 0) using (Brush br = new SolidBrush(BackColor)) Fill(g, br, n);
            if (LineColor.A > 0) using (Pen pen = MakePen()) Outline(g, pen, n);
        }

        internal virtual void Fill(Graphics g, Brush br, RectangleF n) { g.FillRectangle(br, n); }
        internal virtual void Outline(Graphics g, Pen pen, RectangleF n) { g.DrawRectangle(pen, n.X, n.Y, n.Width, n.Height); }
    }

    public class EllipseAnnotation : RectangleAnnotation
    {
        internal override void Fill(Graphics g, Brush br, RectangleF n) { g.FillEllipse(br, n); }
        internal override void Outline(Graphics g, Pen pen, RectangleF n) { g.DrawEllipse(pen, n); }
    }

    // Text placed with its top-left corner at (X, Y); without a Width and Height the box is the
    // size of the text.
    public class TextAnnotation : Annotation
    {
        private string text = "";
        private Font font = Chart.ChartFont;
        public string Text { get => text; set => Set(ref text, value ?? ""); }
        public Font Font { get => font; set => Set(ref font, value ?? Chart.ChartFont); }

        internal override RectangleF PixelBounds(Graphics g, Size chart)
        {
            RectangleF b = base.PixelBounds(g, chart);
            if (double.IsNaN(Width) || double.IsNaN(Height))
            {
                SizeF s = g.MeasureString(text.Length == 0 ? " " : text, font);
                b = new RectangleF(b.X, b.Y, s.Width, s.Height);
            }
            return b;
        }

        internal override void Draw(Graphics g, RectangleF b)
        {
            RectangleF n = Chart.Normalize(b);
            if (BackColor.A > 0) using (Brush bb = new SolidBrush(BackColor)) g.FillRectangle(bb, n);
            if (ForeColor.A > 0) using (Brush br = new SolidBrush(ForeColor)) g.DrawString(text, font, br, n.Location);
        }
    }
}
