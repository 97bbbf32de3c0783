// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's throws as soon as a ChartArea
// or Series is added): the element base classes, the named collections, chart areas with their
// axes and cursors, legends, titles, and the hit-test and event-argument types. Every property
// setter repaints the owning chart, as the real control does.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public abstract class ChartElement
    {
        // The Chart, ChartElement or collection owner this element belongs to (null when loose).
        internal object owner;
        public object Tag { get; set; }
        internal Chart OwnerChart => owner as Chart ?? (owner as ChartElement)?.OwnerChart;
        internal void Changed() => OwnerChart?.ElementChanged();

        internal void Set<T>(ref T field, T value)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            Changed();
        }

        public override bool Equals(object obj) => base.Equals(obj);
        public override int GetHashCode() => base.GetHashCode();
    }

    public abstract class ChartNamedElement : ChartElement
    {
        private string name = "";
        public virtual string Name { get => name; set => Set(ref name, value ?? ""); }
        public override string ToString() => GetType().Name + "-" + name;
    }

    public abstract class ChartElementCollection<T> : Collection<T> where T : ChartElement
    {
        internal readonly object owner;
        internal bool suspend;
        internal ChartElementCollection(object owner) { this.owner = owner; }

        internal void Changed()
        {
            if (!suspend) (owner as Chart ?? (owner as ChartElement)?.OwnerChart)?.ElementChanged();
        }

        internal virtual void Validate(T item, int index) { }

        // Elements added take the collection's owner, so their changes repaint the chart.
        protected override void InsertItem(int index, T item)
        {
            Validate(item ?? throw new ArgumentNullException("item"), -1);
            item.owner = owner;
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, T item)
        {
            Validate(item ?? throw new ArgumentNullException("item"), index);
            this[index].owner = null;
            item.owner = owner;
            base.SetItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].owner = null;
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (T item in this) item.owner = null;
            base.ClearItems();
            Changed();
        }
    }

    public abstract class ChartNamedElementCollection<T> : ChartElementCollection<T> where T : ChartNamedElement
    {
        private readonly string prefix;
        internal ChartNamedElementCollection(object owner, string prefix) : base(owner) { this.prefix = prefix; }

        // Like the real collection, an unknown name throws; the setter replaces the element of
        // that name, or adds the value when there is none.
        public T this[string name]
        {
            get
            {
                int i = IndexOf(name);
                if (i < 0) throw new ArgumentException("A chart element with the name '" + name + "' could not be found in the '" + GetType().Name + "'.");
                return this[i];
            }
            set { if (IndexOf(name) < 0) Add(value); else this[IndexOf(name)] = value; }
        }

        public int IndexOf(string name)
        {
            for (int i = 0; i < Count; i++) if (this[i].Name == name) return i;
            return -1;
        }

        public T FindByName(string name) => IndexOf(name) < 0 ? null : this[IndexOf(name)];

        internal override void Validate(T item, int index)
        {
            if (string.IsNullOrEmpty(item.Name))
            {
                int n = 1;
                while (IndexOf(prefix + n) >= 0) n++;
                item.Name = prefix + n;
            }
            int j = IndexOf(item.Name);
            if (j >= 0 && j != index)
                throw new ArgumentException("A chart element with the name '" + item.Name + "' already exists in the '" + GetType().Name + "'.");
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart) : base(chart, "ChartArea") { }
        public ChartArea Add(string name) { ChartArea a = new ChartArea(name); Add(a); return a; }
    }

    /// <summary>
    /// Unlike the real SeriesCollection, which has an Add(string) overload that creates, adds and
    /// returns a named series, this one has only the inherited Add; a Series must be built first
    /// and then added.
    /// </summary>
    public class SeriesCollection : ChartNamedElementCollection<Series> { internal SeriesCollection(Chart chart) : base(chart, "Series") { } }

    public class AnnotationCollection : ChartNamedElementCollection<Annotation> { internal AnnotationCollection(Chart chart) : base(chart, "Annotation") { } }

    public class LegendCollection : ChartNamedElementCollection<Legend>
    {
        internal LegendCollection(Chart chart) : base(chart, "Legend") { }
        public Legend Add(string name) { Legend l = new Legend(name); Add(l); return l; }
    }

    public class TitleCollection : ChartNamedElementCollection<Title>
    {
        internal TitleCollection(Chart chart) : base(chart, "Title") { }
        // The string is the title's text; the name is made unique ("Title1", "Title2", ...).
        public Title Add(string text) { Title t = new Title(text); Add(t); return t; }
    }

    public class ChartArea : ChartNamedElement
    {
        private Color backColor = Color.Empty;

        // Layout results of the last paint (or RecalculateAxesScale), in chart pixels.
        internal RectangleF areaRect, plotRect, pieRect;
        internal Series pieSeries;
        internal float columnWidth;
        internal int columnGroups;
        internal Dictionary<Series, int> columnGroup = new Dictionary<Series, int>();

        public ChartArea()
        {
            AxisX = new Axis(this, false, false, "X axis");
            AxisY = new Axis(this, true, false, "Y (Value) axis");
            AxisX2 = new Axis(this, false, true, "Secondary X axis");
            AxisY2 = new Axis(this, true, true, "Secondary Y (Value) axis");
            CursorX = new Cursor(this, true);
            CursorY = new Cursor(this, false);
        }

        public ChartArea(string name) : this() { Name = name; }
        /// <summary>
        /// The four axis properties have private setters here, while the real ChartArea lets
        /// callers assign AxisX, AxisY, AxisX2 and AxisY2; each axis exists from construction and
        /// can only be adjusted, not replaced.
        /// </summary>
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisX2 { get; private set; }
        public Axis AxisY2 { get; private set; }
        public Cursor CursorX { get; private set; }
        public Cursor CursorY { get; private set; }
        public Color BackColor { get => backColor; set => Set(ref backColor, value); }

        // Computes the axes' automatic ranges now, so Minimum/Maximum and the pixel conversions
        // reflect the current points.
        public void RecalculateAxesScale() => OwnerChart?.RecalculateLayout();
    }

    public class Axis : ChartNamedElement
    {
        private double interval, minimum = double.NaN, maximum = double.NaN;
        private IntervalAutoMode intervalAutoMode = IntervalAutoMode.FixedCount;
        private DateTimeIntervalType intervalType = DateTimeIntervalType.Auto;
        private bool isMarginVisible = true, isStartedFromZero = true;
        private TextOrientation textOrientation = TextOrientation.Auto;
        private string title = "";
        private Font titleFont = Chart.ChartFont;
        internal readonly bool vertical, secondary;
        // Scale of the last layout: the value range and the pixel span it maps onto.
        internal double actualMin = double.NaN, actualMax = double.NaN;
        internal float pixStart, pixLength = 1;
        internal bool used, isDate;
        internal List<double> ticks = new List<double>();
        internal List<string> tickLabels = new List<string>();

        internal Axis(ChartArea area, bool vertical, bool secondary, string name)
        {
            owner = area; this.vertical = vertical; this.secondary = secondary; Name = name;
            LabelStyle = new LabelStyle(this);
            MajorGrid = new Grid(this);
        }

        public double Interval { get => interval; set => Set(ref interval, value); }
        public IntervalAutoMode IntervalAutoMode { get => intervalAutoMode; set => Set(ref intervalAutoMode, value); }
        public DateTimeIntervalType IntervalType { get => intervalType; set => Set(ref intervalType, value); }
        public bool IsMarginVisible { get => isMarginVisible; set => Set(ref isMarginVisible, value); }
        public bool IsStartedFromZero { get => isStartedFromZero; set => Set(ref isStartedFromZero, value); }
        public int LabelAutoFitMaxFontSize { get; set; } = 10;
        public int LabelAutoFitMinFontSize { get; set; } = 6;
        public LabelStyle LabelStyle { get; set; }
        public Grid MajorGrid { get; set; }
        public TextOrientation TextOrientation { get => textOrientation; set => Set(ref textOrientation, value); }
        public string Title { get => title; set => Set(ref title, value ?? ""); }
        public Font TitleFont { get => titleFont; set => Set(ref titleFont, value ?? Chart.ChartFont); }

        // NaN means automatic. Read back, an automatic bound gives the value of the last layout
        // (NaN before the chart was ever laid out), as the real control does.
        public double Maximum { get => double.IsNaN(maximum) ? actualMax : maximum; set => Set(ref maximum, value); }
        public double Minimum { get => double.IsNaN(minimum) ? actualMin : minimum; set => Set(ref minimum, value); }
        internal double UserMinimum => minimum;
        internal double UserMaximum => maximum;

        private void EnsureScale()
        {
            if (double.IsNaN(actualMin) || double.IsNaN(actualMax))
            {
                Chart c = OwnerChart;
                if (c != null) c.RecalculateLayout();
            }
        }

        // Converts a pixel position (chart coordinates: X for horizontal axes, Y for vertical
        // ones) to an axis value, using the scale of the last layout.
        public double PixelPositionToValue(double position)
        {
            EnsureScale();
            double f = vertical ? (pixStart + pixLength - position) / pixLength : (position - pixStart) / pixLength;
            return actualMin + f * (actualMax - actualMin);
        }

        public double ValueToPixelPosition(double axisValue)
        {
            EnsureScale();
            return ToPixel(axisValue);
        }

        internal double ToPixel(double v)
        {
            double f = (v - actualMin) / (actualMax - actualMin);
            return vertical ? pixStart + pixLength - f * pixLength : pixStart + f * pixLength;
        }
    }

    public class LabelStyle : ChartElement
    {
        private Font font = Chart.ChartFont;
        private string format = "";
        internal LabelStyle(Axis axis) { owner = axis; }
        public Font Font { get => font; set => Set(ref font, value ?? Chart.ChartFont); }
        public string Format { get => format; set => Set(ref format, value ?? ""); }
    }

    public class Grid : ChartElement
    {
        private bool enabled = true;
        internal Grid(Axis axis) { owner = axis; }
        public bool Enabled { get => enabled; set => Set(ref enabled, value); }
    }

    // The cross-hair lines of a chart area: CursorX is a vertical line at an X value, CursorY a
    // horizontal line at a Y value.
    public class Cursor
    {
        private readonly ChartArea area;
        private readonly bool isX;
        private Color lineColor = Color.Red;
        private int lineWidth = 1;
        internal double position = double.NaN;
        internal Cursor(ChartArea area, bool isX) { this.area = area; this.isX = isX; }
        public double Interval { get; set; } = 1;
        public bool IsUserEnabled { get; set; }
        public Color LineColor { get => lineColor; set { lineColor = value; area.Changed(); } }
        public int LineWidth { get => lineWidth; set { lineWidth = value; area.Changed(); } }
        internal Axis Axis => isX ? area.AxisX : area.AxisY;

        public void SetCursorPixelPosition(PointF point, bool roundToBoundary)
        {
            Axis ax = Axis;
            double v = ax.PixelPositionToValue(isX ? point.X : point.Y);
            if (Interval > 0 && !double.IsNaN(v)) v = Math.Round(v / Interval) * Interval;
            if (roundToBoundary)
                v = Math.Max(Math.Min(ax.actualMin, ax.actualMax), Math.Min(Math.Max(ax.actualMin, ax.actualMax), v));
            position = v;
            area.Changed();
        }
    }

    public class Legend : ChartNamedElement
    {
        private Color backColor = Color.Empty;
        private string dockedToChartArea = "NotSet";
        private Docking docking = Docking.Right;
        private Font font = Chart.ChartFont;
        private bool isDockedInsideChartArea = true;
        private LegendItemOrder legendItemOrder = LegendItemOrder.Auto;
        private LegendTableStyle tableStyle = LegendTableStyle.Auto;

        // Layout of the last paint: the legend box and its items.
        internal RectangleF rect;
        internal List<LegendEntry> entries = new List<LegendEntry>();
        public Legend() { }
        public Legend(string name) { Name = name; }
        public Color BackColor { get => backColor; set => Set(ref backColor, value); }
        public string DockedToChartArea { get => dockedToChartArea; set => Set(ref dockedToChartArea, value ?? "NotSet"); }
        public Docking Docking { get => docking; set => Set(ref docking, value); }
        public Font Font { get => font; set => Set(ref font, value ?? Chart.ChartFont); }
        public bool IsDockedInsideChartArea { get => isDockedInsideChartArea; set => Set(ref isDockedInsideChartArea, value); }
        public bool IsTextAutoFit { get; set; } = true;
        public LegendItemOrder LegendItemOrder { get => legendItemOrder; set => Set(ref legendItemOrder, value); }
        public LegendTableStyle TableStyle { get => tableStyle; set => Set(ref tableStyle, value); }
    }

    // One legend item of the last layout: a series, or a point of a pie.
    internal class LegendEntry
    {
        public string Text; public Color Color; public SeriesChartType Type; public Series Series; public int PointIndex = -1; public RectangleF Rect;
    }

    public class Title : ChartNamedElement
    {
        private string text = "";
        private Docking docking = Docking.Top;
        private Font font = Chart.ChartFont;
        private Color foreColor = Color.Black;
        internal RectangleF rect;
        public Title() { }
        public Title(string text) { this.text = text ?? ""; }
        public string Text { get => text; set => Set(ref text, value ?? ""); }
        public Docking Docking { get => docking; set => Set(ref docking, value); }
        public Font Font { get => font; set => Set(ref font, value ?? Chart.ChartFont); }
        public Color ForeColor { get => foreColor; set => Set(ref foreColor, value); }
    }

    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; set; } = ChartElementType.Nothing;
        public object Object { get; set; }
        public Series Series { get; set; }
        public int PointIndex { get; set; } = -1;
        public ChartArea ChartArea { get; set; }
    }

    public class ToolTipEventArgs : EventArgs
    {
        public ToolTipEventArgs(int x, int y, string text, HitTestResult result) { X = x; Y = y; Text = text; HitTestResult = result; }
        public int X { get; private set; }
        public int Y { get; private set; }
        public string Text { get; set; }
        public HitTestResult HitTestResult { get; private set; }
    }

    /// <summary>
    /// Only the annotation and its new location are carried here; the real event arguments also
    /// give the new size and anchor position, which code using this stub cannot read.
    /// </summary>
    public class AnnotationPositionChangingEventArgs : EventArgs
    {
        public Annotation Annotation { get; set; }
        public double NewLocationX { get; set; }
        public double NewLocationY { get; set; }
    }
}
