// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's throws as soon as a ChartArea
// or Series is added): the Chart control. It lays out titles, legends and chart areas, computes
// each axis' automatic range from the points, draws every series kind the program sets, the
// cursors and the annotations, answers HitTest from the same layout, raises GetToolTipText and
// AnnotationPositionChanging, and SaveImage writes the same drawing to a file.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    // WPF's System.Windows.Size/Point would otherwise win over System.Drawing in this namespace.
    using Point = System.Drawing.Point;
    using Size = System.Drawing.Size;

    public class Chart : Control, ISupportInitialize
    {
        internal static readonly Font ChartFont = new Font("Microsoft Sans Serif", 8f);

        // Series without a Color take these in turn (the real control's default palette).
        private static readonly Color[] Palette =
        {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
            Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105),
            Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75),
            Color.FromArgb(0, 92, 219), Color.FromArgb(243, 210, 136), Color.FromArgb(80, 99, 129),
            Color.FromArgb(241, 185, 168), Color.FromArgb(224, 131, 10), Color.FromArgb(120, 147, 190)
        };

        private string backImage = "", loadedImagePath, tipText = "";
        private Color backImageTransparentColor = Color.Empty, borderlineColor = Color.White;
        private ChartImageWrapMode backImageWrapMode = ChartImageWrapMode.Tile;
        private ChartDashStyle borderlineDashStyle = ChartDashStyle.NotSet;
        private int borderlineWidth = 1;
        private object dataSource;
        private bool dataBound, laidOut;
        private Image loadedImage;
        private ToolTip tip;
        private Annotation dragged;
        private Point dragStart;
        private PointF dragOrigin;

        public Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            BackColor = Color.White;
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
            Legends = new LegendCollection(this);
            Titles = new TitleCollection(this);
            Annotations = new AnnotationCollection(this);
        }

        protected override Size DefaultSize => new Size(300, 300);
        public ChartAreaCollection ChartAreas { get; private set; }
        public SeriesCollection Series { get; private set; }
        public LegendCollection Legends { get; private set; }
        public TitleCollection Titles { get; private set; }
        public AnnotationCollection Annotations { get; private set; }

        // A path to an image drawn behind the chart ("" for none).
        public string BackImage { get => backImage; set { backImage = value ?? ""; ElementChanged(); } }
        public Color BackImageTransparentColor { get => backImageTransparentColor; set { backImageTransparentColor = value; ElementChanged(); } }
        public ChartImageWrapMode BackImageWrapMode { get => backImageWrapMode; set { backImageWrapMode = value; ElementChanged(); } }
        public Color BorderlineColor { get => borderlineColor; set { borderlineColor = value; ElementChanged(); } }
        public ChartDashStyle BorderlineDashStyle { get => borderlineDashStyle; set { borderlineDashStyle = value; ElementChanged(); } }
        public int BorderlineWidth { get => borderlineWidth; set { borderlineWidth = value; ElementChanged(); } }

        // Series with XValueMember/YValueMembers take their points from this source (a DataTable,
        // DataView or any enumerable) the next time the chart is laid out.
        public object DataSource { get => dataSource; set { dataSource = value; dataBound = false; ElementChanged(); } }
        public event EventHandler<ToolTipEventArgs> GetToolTipText;
        public event EventHandler<AnnotationPositionChangingEventArgs> AnnotationPositionChanging;
        public void BeginInit() { }
        public void EndInit() { }

        internal void ElementChanged()
        {
            if (!IsHandleCreated || IsDisposed) return;
            if (InvokeRequired) BeginInvoke(new MethodInvoker(Invalidate)); else Invalidate();
        }

        private void BindDataSource()
        {
            dataBound = true;
            object src = dataSource is DataSet ? (((DataSet)dataSource).Tables.Count > 0 ? ((DataSet)dataSource).Tables[0].DefaultView : null) : dataSource;
            IEnumerable rows = src is IListSource ? ((IListSource)src).GetList() : src as IEnumerable;
            if (rows == null) return;
            foreach (Series s in Series)
                if (!string.IsNullOrEmpty(s.YValueMembers)) s.Points.Bind(rows, s.XValueMember, rows, s.YValueMembers);
        }

        // ---- Layout: positions of titles, legends, chart areas and axis scales, kept until the
        // next paint; PixelPositionToValue, ValueToPixelPosition and HitTest use it.

        internal void RecalculateLayout()
        {
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
                ComputeLayout(g, ClientSize);
        }

        private void ComputeLayout(Graphics g, Size size)
        {
            laidOut = true;
            if (dataSource != null && !dataBound) BindDataSource();
            int pi = 0;
            foreach (Series s in Series) s.drawColor = s.color.IsEmpty ? Palette[pi++ % Palette.Length] : s.color;

            RectangleF r = new RectangleF(4, 4, Math.Max(1, size.Width - 8), Math.Max(1, size.Height - 8));
            foreach (Title t in Titles)
            {
                t.rect = RectangleF.Empty;
                if (t.Text.Length == 0) continue;
                bool vertical = t.Docking == Docking.Left || t.Docking == Docking.Right;
                float th = g.MeasureString(t.Text, t.Font, (int)Math.Max(1, vertical ? r.Height : r.Width)).Height + 2;
                t.rect = DockBox(ref r, t.Docking, new SizeF(vertical ? th : r.Width, vertical ? r.Height : th), false);
            }
            for (int i = 0; i < Legends.Count; i++)
            {
                Legend lg = Legends[i];
                BuildLegend(lg, i == 0);
                lg.rect = RectangleF.Empty;
                if (lg.entries.Count == 0 || InsideArea(lg) != null) continue;
                bool horizontal = lg.Docking == Docking.Top || lg.Docking == Docking.Bottom;
                SizeF ls = FlowLegend(g, lg, horizontal ? r.Width : r.Width / 2, horizontal ? r.Height / 2 : r.Height);
                PlaceLegend(lg, DockBox(ref r, lg.Docking, ls, false));
            }
            int n = ChartAreas.Count;
            for (int i = 0; i < n; i++)
                LayoutArea(g, ChartAreas[i], new RectangleF(r.X, r.Y + i * r.Height / n, r.Width, r.Height / n), i == 0);
            foreach (Legend lg in Legends)
            {
                ChartArea a = InsideArea(lg);
                if (a == null || lg.entries.Count == 0) continue;
                RectangleF pr = RectangleF.Inflate(a.pieSeries != null ? a.areaRect : a.plotRect, -2, -2);
                PlaceLegend(lg, DockBox(ref pr, lg.Docking, FlowLegend(g, lg, pr.Width, pr.Height), true));
            }
        }

        // Takes a box of the given size from one side of r (centred along top and bottom, at the
        // top of left and right); unless inside, r shrinks by it.
        private static RectangleF DockBox(ref RectangleF r, Docking d, SizeF s, bool inside)
        {
            float cx = r.X + (r.Width - s.Width) / 2;
            RectangleF box = d == Docking.Top ? new RectangleF(cx, r.Y, s.Width, s.Height)
                : d == Docking.Bottom ? new RectangleF(cx, r.Bottom - s.Height, s.Width, s.Height)
                : d == Docking.Left ? new RectangleF(r.X, r.Y, s.Width, s.Height)
                : new RectangleF(r.Right - s.Width, r.Y, s.Width, s.Height);
            if (inside) return box;
            if (d == Docking.Top) r.Y += s.Height;
            if (d == Docking.Left) r.X += s.Width;
            if (d == Docking.Top || d == Docking.Bottom) r.Height -= s.Height; else r.Width -= s.Width;
            return box;
        }

        // The chart area a legend is drawn inside of, or null when it takes room at the side.
        private ChartArea InsideArea(Legend lg) => lg.IsDockedInsideChartArea ? ChartAreas.FindByName(lg.DockedToChartArea) : null;

        // The first legend lists the enabled series (a pie lists its points).
        private void BuildLegend(Legend lg, bool first)
        {
            lg.entries.Clear();
            // Only the first legend gets entries in this stub; the real control puts each series
            // in the legend that its Legend property names.
            if (!first) return;
            foreach (Series s in Series.Where(o => o.Enabled))
            {
                if (s.ChartType != SeriesChartType.Pie)
                {
                    if (s.IsVisibleInLegend)
                        lg.entries.Add(new LegendEntry { Text = s.LegendText.Length > 0 ? s.LegendText : s.Name, Color = s.drawColor, Type = s.ChartType, Series = s });
                    continue;
                }
                for (int i = 0; i < s.Points.Count; i++)
                {
                    DataPoint p = s.Points[i];
                    if (!p.isEmpty && p.IsVisibleInLegend)
                        lg.entries.Add(new LegendEntry { Text = DataPointCollection.Expand(p.LegendText.Length > 0 ? p.LegendText : "#VALX", p, s), Color = PieColor(s, i), Type = s.ChartType, Series = s, PointIndex = i });
                }
            }
            if (lg.LegendItemOrder == LegendItemOrder.ReversedSeriesOrder) lg.entries.Reverse();
        }

        // Places the legend items from (0, 0), in columns (Tall) or rows (Wide), and returns the
        // size of the legend box.
        private static SizeF FlowLegend(Graphics g, Legend lg, float maxW, float maxH)
        {
            bool tall = lg.TableStyle == LegendTableStyle.Tall
                || (lg.TableStyle == LegendTableStyle.Auto && (lg.Docking == Docking.Left || lg.Docking == Docking.Right));
            float rowH = lg.Font.GetHeight(g) + 4, x = 4, y = 4, colW = 0, totalW = 0, totalH = 0;
            foreach (LegendEntry e in lg.entries)
            {
                float w = 34 + g.MeasureString(e.Text, lg.Font).Width;
                if (tall && y + rowH > maxH - 4 && y > 4) { x += colW; y = 4; colW = 0; }
                if (!tall && x + w > maxW - 4 && x > 4) { x = 4; y += rowH; }
                e.Rect = new RectangleF(x, y, w, rowH);
                if (tall) { y += rowH; colW = Math.Max(colW, w); } else x += w;
                totalW = Math.Max(totalW, e.Rect.Right);
                totalH = Math.Max(totalH, e.Rect.Bottom);
            }
            return new SizeF(totalW + 4, totalH + 4);
        }

        private static void PlaceLegend(Legend lg, RectangleF box)
        {
            lg.rect = box;
            foreach (LegendEntry e in lg.entries) e.Rect.Offset(box.Location);
        }

        private static bool IsColumn(SeriesChartType t) => t == SeriesChartType.Column || t == SeriesChartType.StackedColumn || t == SeriesChartType.StackedColumn100;
        private static bool IsArea(SeriesChartType t) => t == SeriesChartType.Area || t == SeriesChartType.SplineArea || t == SeriesChartType.StackedArea || t == SeriesChartType.StackedArea100;
        private static bool IsStacked(SeriesChartType t) => t == SeriesChartType.StackedColumn || t == SeriesChartType.StackedColumn100 || t == SeriesChartType.StackedArea || t == SeriesChartType.StackedArea100;
        private static bool Is100(SeriesChartType t) => t == SeriesChartType.StackedColumn100 || t == SeriesChartType.StackedArea100;

        // Sets lo/hi of the points of stacked series: each stacked kind stacks separately per Y
        // axis and X value, positive and negative values apart; the 100% kinds stack percentages
        // of the X value's total.
        private static void ComputeStacks(List<Series> list)
        {
            var totals = new Dictionary<string, double>();
            var sums = new Dictionary<string, double[]>();
            List<Series> stacked = list.Where(s => IsStacked(s.ChartType)).ToList();
            foreach (Series s in stacked)
                foreach (DataPoint p in s.Points.Where(o => !o.isEmpty))
                {
                    string key = s.ChartType + "/" + s.YAxisType + "/" + p.XValue.ToString("R", CultureInfo.InvariantCulture);
                    double t;
                    totals.TryGetValue(key, out t);
                    totals[key] = t + Math.Abs(p.YValues[0]);
                }
            foreach (Series s in stacked)
                foreach (DataPoint p in s.Points.Where(o => !o.isEmpty))
                {
                    string key = s.ChartType + "/" + s.YAxisType + "/" + p.XValue.ToString("R", CultureInfo.InvariantCulture);
                    double y = p.YValues[0], total = totals[key];
                    if (Is100(s.ChartType)) y = total == 0 ? 0 : y / total * 100;
                    double[] acc;
                    if (!sums.TryGetValue(key, out acc)) sums[key] = acc = new double[2];
                    int k = y >= 0 ? 0 : 1;
                    p.lo = acc[k];
                    p.hi = acc[k] += y;
                }
        }

        private void LayoutArea(Graphics g, ChartArea area, RectangleF rect, bool first)
        {
            area.areaRect = rect;
            area.columnGroup.Clear();
            area.columnGroups = 0;
            Axis ax = area.AxisX, ay = area.AxisY, ay2 = area.AxisY2;
            foreach (Axis a in new[] { ax, ay, area.AxisX2, ay2 }) { a.used = a.isDate = false; a.ticks.Clear(); a.tickLabels.Clear(); }
            // All series are drawn in the first chart area.
            List<Series> list = first ? Series.Where(s => s.Enabled).ToList() : new List<Series>();
            area.pieSeries = list.FirstOrDefault(s => s.ChartType == SeriesChartType.Pie);
            RectangleF inner = RectangleF.Inflate(rect, -4, -4);
            if (area.pieSeries != null)
            {
                float d = Math.Max(1, Math.Min(rect.Width, rect.Height) * 0.8f);
                area.pieRect = new RectangleF(rect.X + (rect.Width - d) / 2, rect.Y + (rect.Height - d) / 2, d, d);
                area.plotRect = inner;
                foreach (Axis a in new[] { ax, area.AxisX2, ay, ay2 })
                {
                    a.actualMin = 0; a.actualMax = 100;
                    a.pixStart = a.vertical ? inner.Top : inner.Left;
                    a.pixLength = Math.Max(1, a.vertical ? inner.Height : inner.Width);
                }
                return;
            }

            ComputeStacks(list);
            var xs = new SortedSet<double>();
            double[] y1 = { double.MaxValue, double.MinValue }, y2 = { double.MaxValue, double.MinValue };
            bool isDate = false, isCategory = false;
            foreach (Series s in list)
            {
                bool secondary = s.YAxisType == AxisType.Secondary, stacked = IsStacked(s.ChartType);
                double[] yr = secondary ? y2 : y1;
                ay2.used |= secondary;
                isDate |= s.xIsDate;
                if (Is100(s.ChartType)) { Include(yr, 0); Include(yr, 100); }
                foreach (DataPoint p in s.Points.Where(o => !o.isEmpty))
                {
                    xs.Add(p.XValue);
                    isCategory |= p.axisLabel.Length > 0;
                    Include(yr, stacked ? p.hi : p.YValues[0]);
                    if (stacked) Include(yr, p.lo);
                }
                // Columns of each plain column series stand side by side; a stacked kind shares one slot.
                if (!IsColumn(s.ChartType)) continue;
                Series mate = s.ChartType == SeriesChartType.Column ? null : area.columnGroup.Keys.FirstOrDefault(o => o.ChartType == s.ChartType);
                area.columnGroup[s] = mate != null ? area.columnGroup[mate] : area.columnGroups++;
            }
            ax.used = ay.used = true;

            float xLabelH = ax.LabelStyle.Font.GetHeight(g) + 7, xTitleH = ax.Title.Length > 0 ? TitleSize(g, ax).Height + 2 : 0;
            float top = inner.Top + ay.LabelStyle.Font.GetHeight(g) / 2 + 2, plotH = Math.Max(1, inner.Bottom - xLabelH - xTitleH - top);
            ScaleValueAxis(ay, y1, plotH);
            if (ay2.used) ScaleValueAxis(ay2, y2, plotH);
            float leftW = LabelWidth(g, ay) + 7 + (ay.Title.Length > 0 ? TitleSize(g, ay).Width + 2 : 0);
            float rightW = ay2.used ? LabelWidth(g, ay2) + 7 + (ay2.Title.Length > 0 ? TitleSize(g, ay2).Width + 2 : 0) : 12;
            // The X gap is the smallest distance between neighbouring X values (1 for a single one).
            double gap = double.MaxValue, prev = double.NaN;
            foreach (double x in xs) { if (!double.IsNaN(prev)) gap = Math.Min(gap, x - prev); prev = x; }
            if (gap == double.MaxValue || !(gap > 0)) gap = 1;
            RectangleF plot = RectangleF.Empty;
            for (int pass = 0; pass < 2; pass++)
            {
                plot = area.plotRect = new RectangleF(inner.Left + leftW, top, Math.Max(1, inner.Width - leftW - rightW), plotH);
                foreach (Axis a in new[] { ay, ay2 }) { a.pixStart = plot.Top; a.pixLength = plot.Height; }
                foreach (Axis a in new[] { ax, area.AxisX2 }) { a.pixStart = plot.Left; a.pixLength = plot.Width; }
                ScaleXAxis(g, ax, xs, isDate && !isCategory, isCategory, gap, list, plot.Width);
                if (ax.ticks.Count == 0) break;
                // Once more with wider margins when the first or last X label would hang outside.
                float overL = inner.Left - ((float)ax.ToPixel(ax.ticks[0]) - g.MeasureString(ax.tickLabels[0], ax.LabelStyle.Font).Width / 2);
                float overR = (float)ax.ToPixel(ax.ticks[ax.ticks.Count - 1]) + g.MeasureString(ax.tickLabels[ax.ticks.Count - 1], ax.LabelStyle.Font).Width / 2 - inner.Right;
                if (overL <= 0 && overR <= 0) break;
                leftW += Math.Max(0, overL);
                rightW += Math.Max(0, overR);
            }
            area.AxisX2.actualMin = ax.actualMin; area.AxisX2.actualMax = ax.actualMax;
            if (!ay2.used) { ay2.actualMin = ay.actualMin; ay2.actualMax = ay.actualMax; }
            area.columnWidth = Math.Max(1, (float)(gap * plot.Width / (ax.actualMax - ax.actualMin) * 0.8));
        }

        private static void Include(double[] range, double v)
        {
            if (double.IsNaN(v) || double.IsInfinity(v)) return;
            range[0] = Math.Min(range[0], v);
            range[1] = Math.Max(range[1], v);
        }

        internal static double NiceStep(double raw)
        {
            if (!(raw > 0) || double.IsInfinity(raw)) return 1;
            double e = Math.Pow(10, Math.Floor(Math.Log10(raw))), f = raw / e;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * e;
        }

        private static void ScaleValueAxis(Axis a, double[] range, float pix)
        {
            double dmin = range[0] > range[1] ? 0 : range[0], dmax = range[0] > range[1] ? 100 : range[1];
            if (a.IsStartedFromZero) { dmin = Math.Min(dmin, 0); dmax = Math.Max(dmax, 0); }
            ScaleNumeric(a, dmin, dmax, 0, pix, true);
        }

        // Sets the axis range (user bounds win; automatic ones come from the data, widened by the
        // margin and, when round is set, to whole intervals) and the labelled values.
        private static void ScaleNumeric(Axis a, double dmin, double dmax, double margin, float pix, bool round)
        {
            bool autoMin = double.IsNaN(a.UserMinimum), autoMax = double.IsNaN(a.UserMaximum);
            double min = autoMin ? dmin - margin : a.UserMinimum, max = autoMax ? dmax + margin : a.UserMaximum;
            if (!(max > min))
            {
                double d = min == 0 ? 1 : Math.Abs(min) * 0.1;
                if (autoMin && autoMax) { min -= d; max += d; }
                else if (autoMax) max = min + d;
                else if (autoMin) min = max - (max == 0 ? 1 : Math.Abs(max) * 0.1);
                else max = min + 1;
            }
            int count = a.IntervalAutoMode == IntervalAutoMode.VariableCount ? Math.Max(2, (int)(pix / (a.vertical ? 40 : 80))) : 5;
            double step = a.Interval > 0 ? a.Interval : NiceStep((max - min) / count);
            if (round && autoMin) min = Math.Floor(min / step + 1e-9) * step;
            if (round && autoMax) max = Math.Ceiling(max / step - 1e-9) * step;
            if (!(max > min)) max = min + step;
            a.actualMin = min;
            a.actualMax = max;
            if ((max - min) / step > 1000) step = (max - min) / 1000;
            double start = Math.Ceiling(min / step - 1e-9) * step;
            for (int k = 0; k <= 1000 && start + k * step <= max + step * 1e-9; k++)
            {
                a.ticks.Add(start + k * step);
                a.tickLabels.Add(FormatNumber(start + k * step, a.LabelStyle.Format));
            }
        }

        // X range from the data plus a margin of one X gap each side (IsMarginVisible); labels are
        // the points' strings for category X values, dates for OADate X values, else numbers.
        private static void ScaleXAxis(Graphics g, Axis ax, SortedSet<double> xs, bool isDate, bool isCategory, double gap, List<Series> list, float pix)
        {
            double dmin = xs.Count > 0 ? xs.Min : 0, dmax = xs.Count > 0 ? xs.Max : 100, margin = ax.IsMarginVisible && xs.Count > 0 ? gap : 0;
            ax.ticks.Clear();
            ax.tickLabels.Clear();
            ScaleNumeric(ax, dmin, dmax, margin, pix, false);
            if (isCategory)
            {
                ax.ticks.Clear();
                ax.tickLabels.Clear();
                var labels = new SortedDictionary<double, string>();
                foreach (DataPoint p in list.SelectMany(s => s.Points))
                    if (p.axisLabel.Length > 0 && !labels.ContainsKey(p.XValue)) labels[p.XValue] = p.axisLabel;
                int step = ax.Interval > 0 ? (int)Math.Max(1, Math.Round(ax.Interval)) : 1, i = 0;
                foreach (var kv in labels)
                    if (i++ % step == 0 && kv.Key >= ax.actualMin && kv.Key <= ax.actualMax) { ax.ticks.Add(kv.Key); ax.tickLabels.Add(kv.Value); }
            }
            else if (isDate && ax.actualMin > -657434 && ax.actualMax < 2958465)
            {
                ax.isDate = true;
                DateTicks(ax, pix);
            }
            ThinLabels(g, ax);
        }

        // Days per DateTimeIntervalType unit (Auto, Number, Years, Months, Weeks, Days, Hours, ...).
        private static readonly double[] DaysPer = { 1, 1, 365.25, 30.44, 7, 1, 1 / 24.0, 1 / 1440.0, 1 / 86400.0, 1 / 86400000.0, 1 };
        private static double UnitDays(DateTimeIntervalType t) => DaysPer[(int)t];

        // Labels of a date axis at whole days, weeks, months or years: IntervalType and Interval
        // when set, otherwise the unit that keeps about 90 pixels between labels.
        private static void DateTicks(Axis ax, float pix)
        {
            ax.ticks.Clear();
            ax.tickLabels.Clear();
            double min = ax.actualMin, max = ax.actualMax, per = (max - min) / Math.Max(1, (int)(pix / 90));
            DateTimeIntervalType t = ax.IntervalType;
            double n = ax.Interval > 0 ? ax.Interval : 0;
            if (t == DateTimeIntervalType.Auto || t == DateTimeIntervalType.NotSet || t == DateTimeIntervalType.Number)
            {
                if (n > 0 || per <= 20) { t = DateTimeIntervalType.Days; if (n <= 0) n = new[] { 1, 2, 7, 14 }.First(d => d >= per || d == 14); }
                else if (per <= 200) { t = DateTimeIntervalType.Months; n = new[] { 1, 2, 3, 6 }.First(m => m >= per / 30.44 || m == 6); }
                else { t = DateTimeIntervalType.Years; n = Math.Ceiling(NiceStep(per / 365.25)); }
            }
            else if (n <= 0) n = Math.Max(1, Math.Ceiling(per / UnitDays(t)));
            double estimate = (max - min) / (n * UnitDays(t));
            if (estimate > 500) n *= Math.Ceiling(estimate / 500);
            bool whole = t == DateTimeIntervalType.Years || t == DateTimeIntervalType.Months;
            if (whole) n = Math.Max(1, Math.Round(n));

            DateTime d0 = DateTime.FromOADate(min);
            d0 = t == DateTimeIntervalType.Years ? new DateTime(d0.Year, 1, 1) : t == DateTimeIntervalType.Months ? new DateTime(d0.Year, d0.Month, 1)
                : t == DateTimeIntervalType.Days || t == DateTimeIntervalType.Weeks ? d0.Date : d0;
            string fmt = ax.LabelStyle.Format.Length > 0 ? ax.LabelStyle.Format : t == DateTimeIntervalType.Years ? "yyyy"
                : t == DateTimeIntervalType.Months ? "yyyy-MM" : t == DateTimeIntervalType.Days || t == DateTimeIntervalType.Weeks ? "d" : "g";
            for (int k = 0; ax.ticks.Count <= 1000; k++)
            {
                DateTime d = t == DateTimeIntervalType.Years ? d0.AddYears(k * (int)n) : t == DateTimeIntervalType.Months ? d0.AddMonths(k * (int)n) : d0.AddDays(k * n * UnitDays(t));
                double v = d.ToOADate();
                if (v > max + 1e-9 || d.Year >= 9998) break;
                if (v < min - 1e-9) continue;
                ax.ticks.Add(v);
                ax.tickLabels.Add(FormatDate(v, fmt));
            }
        }

        // Keeps every k-th label of a horizontal axis so that neighbours do not overlap.
        private static void ThinLabels(Graphics g, Axis ax)
        {
            if (ax.ticks.Count < 2) return;
            float maxW = ax.tickLabels.Max(l => g.MeasureString(l, ax.LabelStyle.Font).Width);
            double spacing = double.MaxValue;
            for (int i = 1; i < ax.ticks.Count; i++) spacing = Math.Min(spacing, Math.Abs(ax.ToPixel(ax.ticks[i]) - ax.ToPixel(ax.ticks[i - 1])));
            int k = spacing > 0 ? (int)Math.Ceiling((maxW + 6) / spacing) : ax.ticks.Count;
            if (k <= 1) return;
            List<double> ticks = ax.ticks.Where((v, i) => i % k == 0).ToList();
            List<string> labels = ax.tickLabels.Where((v, i) => i % k == 0).ToList();
            ax.ticks.Clear(); ax.ticks.AddRange(ticks);
            ax.tickLabels.Clear(); ax.tickLabels.AddRange(labels);
        }

        private static float LabelWidth(Graphics g, Axis a) => a.tickLabels.Count == 0 ? 0 : a.tickLabels.Max(l => g.MeasureString(l, a.LabelStyle.Font).Width);

        // Axis titles: Stacked puts one character per line; a vertical axis otherwise reads
        // upwards (AxisY) or downwards (AxisY2).
        private static string TitleText(Axis a) => a.TextOrientation == TextOrientation.Stacked ? string.Join("\n", a.Title.Select(c => c.ToString())) : a.Title;

        private static int TitleRotation(Axis a)
        {
            if (!a.vertical || a.TextOrientation == TextOrientation.Horizontal || a.TextOrientation == TextOrientation.Stacked) return 0;
            return a.TextOrientation == TextOrientation.Rotated90 ? 90 : a.TextOrientation == TextOrientation.Rotated270 ? 270 : a.secondary ? 90 : 270;
        }

        private static SizeF TitleSize(Graphics g, Axis a)
        {
            SizeF s = g.MeasureString(TitleText(a), a.TitleFont);
            return TitleRotation(a) == 0 ? s : new SizeF(s.Height, s.Width);
        }

        internal static string FormatNumber(double v, string fmt)
        {
            if (v == 0) v = 0;
            // A date pattern reads the value as a date, as the control keeps dates as OADates.
            if (!string.IsNullOrEmpty(fmt) && fmt.IndexOfAny(new[] { 'y', 'M', 'd' }) >= 0) return FormatDate(v, fmt);
            try { return v.ToString(string.IsNullOrEmpty(fmt) ? "G15" : fmt, CultureInfo.CurrentCulture); }
            catch (FormatException) { return v.ToString("G15", CultureInfo.CurrentCulture); }
        }

        internal static string FormatDate(double oa, string fmt)
        {
            if (!(oa > -657435 && oa < 2958466)) return FormatNumber(oa, null);
            try { return DateTime.FromOADate(oa).ToString(fmt, CultureInfo.CurrentCulture); }
            catch (FormatException) { return DateTime.FromOADate(oa).ToString("d", CultureInfo.CurrentCulture); }
        }

        internal static float Clamp(double v) => double.IsNaN(v) ? -100000f : (float)Math.Max(-100000, Math.Min(100000, v));

        internal static RectangleF Normalize(RectangleF r) =>
            RectangleF.FromLTRB(Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom), Math.Max(r.Left, r.Right), Math.Max(r.Top, r.Bottom));

        internal static double SegmentDistance(PointF p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
            double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
            double ex = a.X + t * dx - p.X, ey = a.Y + t * dy - p.Y;
            return Math.Sqrt(ex * ex + ey * ey);
        }

        // ---- Geometry of points, shared by drawing and hit testing.

        private static Axis YAxisOf(ChartArea area, Series s) => s.YAxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY;
        private static double ValueTop(Series s, DataPoint p) => IsStacked(s.ChartType) ? p.hi : p.YValues[0];

        // The bottom of columns and areas: the stack below, or zero kept inside the axis range.
        private static double ValueBottom(Series s, DataPoint p, Axis y) =>
            IsStacked(s.ChartType) ? p.lo : Math.Max(Math.Min(y.actualMin, y.actualMax), Math.Min(Math.Max(y.actualMin, y.actualMax), 0));

        private static PointF PointPixel(ChartArea area, Series s, DataPoint p) =>
            new PointF(Clamp(area.AxisX.ToPixel(p.XValue)), Clamp(YAxisOf(area, s).ToPixel(ValueTop(s, p))));

        private static RectangleF BarRect(ChartArea area, Series s, DataPoint p)
        {
            int group;
            area.columnGroup.TryGetValue(s, out group);
            float w = area.columnWidth / Math.Max(1, area.columnGroups);
            float left = Clamp(area.AxisX.ToPixel(p.XValue)) - area.columnWidth / 2 + group * w;
            Axis y = YAxisOf(area, s);
            float top = Clamp(y.ToPixel(ValueTop(s, p))), bottom = Clamp(y.ToPixel(ValueBottom(s, p, y)));
            return Normalize(new RectangleF(left, top, w, bottom - top));
        }

        private static Color PointColor(Series s, DataPoint p) => p.color.IsEmpty ? s.drawColor : p.color;

        private static Color PieColor(Series s, int i) =>
            !s.Points[i].color.IsEmpty ? s.Points[i].color : !s.color.IsEmpty ? s.color : Palette[i % Palette.Length];

        // ---- Drawing: OnPaint and SaveImage both use Render.

        protected override void OnPaint(PaintEventArgs e)
        {
            try { Render(e.Graphics, ClientSize); }
            catch (Exception ex) { e.Graphics.DrawString(ex.Message, ChartFont, Brushes.Red, 4, 4); }
            base.OnPaint(e);
        }

        private void Render(Graphics g, Size size)
        {
            ComputeLayout(g, size);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            DrawBackImage(g, size);
            for (int i = 0; i < ChartAreas.Count; i++) DrawArea(g, ChartAreas[i], i == 0);
            foreach (Legend lg in Legends) DrawLegend(g, lg);
            foreach (Title t in Titles.Where(o => !o.rect.IsEmpty && o.ForeColor.A > 0))
                using (Brush b = new SolidBrush(t.ForeColor))
                    DrawText(g, t.Text, t.Font, b, t.rect, t.Docking == Docking.Left ? 270 : t.Docking == Docking.Right ? 90 : 0);
            foreach (Annotation a in Annotations)
            {
                ChartArea clip = a.ClipToChartArea == "NotSet" ? null : ChartAreas.FindByName(a.ClipToChartArea);
                if (clip != null) g.SetClip(clip.plotRect);
                a.Draw(g, a.PixelBounds(g, size));
                g.ResetClip();
            }
            if (borderlineDashStyle == ChartDashStyle.NotSet || borderlineWidth <= 0 || borderlineColor.A == 0) return;
            using (Pen pen = new Pen(borderlineColor, borderlineWidth))
            {
                ChartDashStyle d = borderlineDashStyle;
                pen.DashStyle = d == ChartDashStyle.Dash ? DashStyle.Dash : d == ChartDashStyle.DashDot ? DashStyle.DashDot
                    : d == ChartDashStyle.DashDotDot ? DashStyle.DashDotDot : d == ChartDashStyle.Dot ? DashStyle.Dot : DashStyle.Solid;
                g.DrawRectangle(pen, borderlineWidth / 2f, borderlineWidth / 2f, size.Width - borderlineWidth, size.Height - borderlineWidth);
            }
        }

        // Text centred in a box, turned by 0, 90 or 270 degrees.
        private static void DrawText(Graphics g, string text, Font font, Brush brush, RectangleF box, int rotation)
        {
            using (StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                GraphicsState st = g.Save();
                g.TranslateTransform(box.X + box.Width / 2, box.Y + box.Height / 2);
                g.RotateTransform(rotation);
                g.DrawString(text, font, brush, 0, 0, f);
                g.Restore(st);
            }
        }

        private void DrawBackImage(Graphics g, Size size)
        {
            if (backImage != loadedImagePath)
            {
                if (loadedImage != null) loadedImage.Dispose();
                loadedImage = null;
                loadedImagePath = backImage;
                // Only a file path is read in this stub, and a missing or unreadable file quietly
                // draws nothing; the real control also accepts the name of an image from its
                // Images collection.
                try { if (backImage.Length > 0 && File.Exists(backImage)) loadedImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(backImage))); }
                catch (Exception) { loadedImage = null; }
            }
            if (loadedImage == null) return;
            int w = loadedImage.Width, h = loadedImage.Height;
            using (ImageAttributes ia = new ImageAttributes())
            {
                if (!backImageTransparentColor.IsEmpty) ia.SetColorKey(backImageTransparentColor, backImageTransparentColor);
                if (backImageWrapMode == ChartImageWrapMode.Scaled)
                    g.DrawImage(loadedImage, new Rectangle(0, 0, size.Width, size.Height), 0, 0, w, h, GraphicsUnit.Pixel, ia);
                else // Tile; Unscaled draws the first tile only.
                    for (int x = 0; x < size.Width; x += w)
                        for (int y = 0; y < size.Height; y += h)
                        {
                            g.DrawImage(loadedImage, new Rectangle(x, y, w, h), 0, 0, w, h, GraphicsUnit.Pixel, ia);
                            if (backImageWrapMode == ChartImageWrapMode.Unscaled) return;
                        }
            }
        }

        private void DrawArea(Graphics g, ChartArea area, bool first)
        {
            RectangleF pr = area.plotRect;
            if (area.BackColor.A > 0) using (Brush b = new SolidBrush(area.BackColor)) g.FillRectangle(b, pr);
            if (area.pieSeries != null) { DrawPie(g, area); return; }
            List<Series> list = first ? Series.Where(s => s.Enabled && s.ChartType != SeriesChartType.Pie).ToList() : new List<Series>();
            // Grid lines are always one-pixel solid black in this stub; the real control draws
            // them with the grid's LineColor, LineWidth and LineDashStyle.
            foreach (Axis a in new[] { area.AxisX, area.AxisY, area.AxisY2 }.Where(o => o.used && o.MajorGrid.Enabled))
                foreach (float p in a.ticks.Select(v => Clamp(a.ToPixel(v))))
                    if (a.vertical) g.DrawLine(Pens.Black, pr.Left, p, pr.Right, p); else g.DrawLine(Pens.Black, p, pr.Top, p, pr.Bottom);

            g.SetClip(RectangleF.Inflate(pr, 1, 1));
            foreach (Series s in list) DrawSeries(g, area, s);
            g.ResetClip();
            DrawAxes(g, area);

            using (StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Far })
                foreach (Series s in list)
                    foreach (DataPoint p in s.Points.Where(o => !o.isEmpty && o.Label.Length > 0))
                    {
                        RectangleF bar = IsColumn(s.ChartType) ? BarRect(area, s, p) : RectangleF.Empty;
                        PointF at = IsColumn(s.ChartType) ? new PointF(bar.X + bar.Width / 2, bar.Top) : PointPixel(area, s, p);
                        // Point labels always use the chart's default font in black in this stub;
                        // the real control takes the series' or point's Font and LabelForeColor.
                        g.DrawString(DataPointCollection.Expand(p.Label, p, s), ChartFont, Brushes.Black, at.X, at.Y - 3, f);
                    }

            foreach (Cursor c in new[] { area.CursorX, area.CursorY })
            {
                if (double.IsNaN(c.position) || c.LineColor.A == 0 || c.LineWidth <= 0) continue;
                float p = Clamp(c.Axis.ToPixel(c.position));
                using (Pen pen = new Pen(c.LineColor, c.LineWidth))
                    if (c.Axis.vertical) { if (p >= pr.Top && p <= pr.Bottom) g.DrawLine(pen, pr.Left, p, pr.Right, p); }
                    else if (p >= pr.Left && p <= pr.Right) g.DrawLine(pen, p, pr.Top, p, pr.Bottom);
            }
        }

        private void DrawSeries(Graphics g, ChartArea area, Series s)
        {
            List<DataPoint> pts = s.Points.Where(p => !p.isEmpty && !double.IsNaN(p.YValues[0])).ToList();
            if (pts.Count == 0) return;
            if (IsColumn(s.ChartType))
            {
                foreach (DataPoint p in pts)
                    using (Brush b = new SolidBrush(PointColor(s, p))) g.FillRectangle(b, BarRect(area, s, p));
                return;
            }
            PointF[] upper = pts.Select(p => PointPixel(area, s, p)).ToArray();
            if (s.ChartType == SeriesChartType.Point || upper.Length == 1)
            {
                for (int i = 0; i < upper.Length; i++)
                    using (Brush b = new SolidBrush(PointColor(s, pts[i]))) g.FillEllipse(b, upper[i].X - 3.5f, upper[i].Y - 3.5f, 7, 7);
                return;
            }
            // Splines use a fixed GDI+ tension of 0.5 in this stub and read no LineTension
            // attribute; the real control's default LineTension is 0.8.
            bool spline = s.ChartType == SeriesChartType.Spline || s.ChartType == SeriesChartType.SplineArea;
            if (IsArea(s.ChartType))
            {
                Axis y = YAxisOf(area, s);
                PointF[] lower = pts.Select(p => new PointF(Clamp(area.AxisX.ToPixel(p.XValue)), Clamp(y.ToPixel(ValueBottom(s, p, y))))).Reverse().ToArray();
                using (GraphicsPath path = new GraphicsPath())
                using (Brush b = new SolidBrush(s.drawColor))
                {
                    if (spline) path.AddCurve(upper, 0.5f); else path.AddLines(upper);
                    path.AddLines(lower);
                    path.CloseFigure();
                    g.FillPath(b, path);
                }
                return;
            }
            using (Pen pen = new Pen(s.drawColor, Math.Max(1, s.BorderWidth)) { LineJoin = LineJoin.Round })
                if (spline) g.DrawCurve(pen, upper, 0.5f); else g.DrawLines(pen, upper);
        }

        // Axis lines with tick marks and labels (X below, Y left, Y2 right) and their titles.
        private void DrawAxes(Graphics g, ChartArea area)
        {
            RectangleF pr = area.plotRect, inner = RectangleF.Inflate(area.areaRect, -4, -4);
            using (StringFormat below = new StringFormat { Alignment = StringAlignment.Center })
            using (StringFormat left = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
            using (StringFormat right = new StringFormat { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center })
                foreach (Axis a in new[] { area.AxisX, area.AxisY, area.AxisY2 }.Where(o => o.used))
                {
                    float edge = !a.vertical ? pr.Bottom : a.secondary ? pr.Right : pr.Left, dir = a.vertical && !a.secondary ? -1 : 1;
                    // Axis lines and tick marks are always one-pixel black in this stub; the real
                    // control uses the axis' LineColor, LineWidth and tick-mark settings.
                    if (a.vertical) g.DrawLine(Pens.Black, edge, pr.Top, edge, pr.Bottom); else g.DrawLine(Pens.Black, pr.Left, edge, pr.Right, edge);
                    for (int i = 0; i < a.ticks.Count; i++)
                    {
                        float p = Clamp(a.ToPixel(a.ticks[i]));
                        if (a.vertical) g.DrawLine(Pens.Black, edge, p, edge + 5 * dir, p); else g.DrawLine(Pens.Black, p, edge, p, edge + 5);
                        if (a.vertical) g.DrawString(a.tickLabels[i], a.LabelStyle.Font, Brushes.Black, edge + 7 * dir, p, a.secondary ? right : left);
                        else g.DrawString(a.tickLabels[i], a.LabelStyle.Font, Brushes.Black, p, edge + 6, below);
                    }
                    if (a.Title.Length == 0) continue;
                    SizeF ts = TitleSize(g, a);
                    RectangleF box = !a.vertical ? new RectangleF(pr.Left, inner.Bottom - ts.Height, pr.Width, ts.Height)
                        : new RectangleF(a.secondary ? inner.Right - ts.Width : inner.Left, pr.Top, ts.Width, pr.Height);
                    DrawText(g, TitleText(a), a.TitleFont, Brushes.Black, box, TitleRotation(a));
                }
        }

        // The pie of the area's first pie series, from 12 o'clock clockwise; each point keeps
        // its start angle and sweep in lo/hi for hit testing.
        private void DrawPie(Graphics g, ChartArea area)
        {
            Series s = area.pieSeries;
            RectangleF pr = area.pieRect;
            double total = s.Points.Where(p => !p.isEmpty && p.YValues[0] > 0).Sum(p => p.YValues[0]);
            float start = -90;
            using (StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                for (int i = 0; i < s.Points.Count; i++)
                {
                    DataPoint p = s.Points[i];
                    p.lo = start;
                    p.hi = 0;
                    if (p.isEmpty || !(p.YValues[0] > 0) || total <= 0) continue;
                    float sweep = (float)(p.YValues[0] / total * 360);
                    p.hi = sweep;
                    using (Brush b = new SolidBrush(PieColor(s, i))) g.FillPie(b, pr.X, pr.Y, pr.Width, pr.Height, start, sweep);
                    g.DrawPie(Pens.White, pr.X, pr.Y, pr.Width, pr.Height, start, sweep);
                    double mid = (start + sweep / 2) * Math.PI / 180, rad = pr.Width / 2 * 0.65;
                    if (p.Label.Length > 0)
                        g.DrawString(DataPointCollection.Expand(p.Label, p, s), ChartFont, Brushes.Black,
                            (float)(pr.X + pr.Width / 2 + rad * Math.Cos(mid)), (float)(pr.Y + pr.Height / 2 + rad * Math.Sin(mid)), f);
                    start += sweep;
                }
        }

        // Each legend item: a line (line kinds), a dot (points) or a box in the colour, then the text.
        private static void DrawLegend(Graphics g, Legend lg)
        {
            if (lg.entries.Count == 0 || lg.rect.IsEmpty) return;
            if (lg.BackColor.A > 0) using (Brush b = new SolidBrush(lg.BackColor)) g.FillRectangle(b, lg.rect);
            using (StringFormat f = new StringFormat { LineAlignment = StringAlignment.Center })
                foreach (LegendEntry e in lg.entries)
                {
                    float cy = e.Rect.Y + e.Rect.Height / 2;
                    using (Brush b = new SolidBrush(e.Color))
                    using (Pen pen = new Pen(e.Color, Math.Min(3, Math.Max(1, e.Series.BorderWidth))))
                        if (e.Type == SeriesChartType.Line || e.Type == SeriesChartType.Spline) g.DrawLine(pen, e.Rect.X, cy, e.Rect.X + 24, cy);
                        else if (e.Type == SeriesChartType.Point) g.FillEllipse(b, e.Rect.X + 8.5f, cy - 3.5f, 7, 7);
                        else g.FillRectangle(b, e.Rect.X + 2, cy - 5, 20, 10);
                    // Legend text is always black in this stub; the real control draws it in the
                    // legend's ForeColor.
                    g.DrawString(e.Text, lg.Font, Brushes.Black, new RectangleF(e.Rect.X + 28, e.Rect.Y, e.Rect.Width - 28, e.Rect.Height), f);
                }
        }

        // Writes what the chart draws, at the control's size, to an image file.
        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            int w = Math.Max(1, Width), h = Math.Max(1, Height);
            bool alpha = format == ChartImageFormat.Png || format == ChartImageFormat.Gif || format == ChartImageFormat.Tiff;
            using (Bitmap bmp = new Bitmap(w, h, alpha ? PixelFormat.Format32bppArgb : PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(alpha ? Color.Transparent : Color.White);
                    if (BackColor.A > 0) using (Brush b = new SolidBrush(BackColor)) g.FillRectangle(b, 0, 0, w, h);
                    Render(g, new Size(w, h));
                }
                // Any format other than Jpeg, Png, Tiff and Gif is written as a bitmap in this
                // stub, whereas the real control writes its Emf formats as metafiles.
                bmp.Save(imageFileName, format == ChartImageFormat.Jpeg ? ImageFormat.Jpeg : format == ChartImageFormat.Png ? ImageFormat.Png
                    : format == ChartImageFormat.Tiff ? ImageFormat.Tiff : format == ChartImageFormat.Gif ? ImageFormat.Gif : ImageFormat.Bmp);
            }
        }

        // ---- Hit testing and the mouse.

        // The element under a pixel of the chart, from the layout of the last drawing:
        // annotations first, then legends, data points, the plotting area and titles.
        public HitTestResult HitTest(int x, int y)
        {
            if (!laidOut) RecalculateLayout();
            HitTestResult r = new HitTestResult();
            PointF pt = new PointF(x, y);
            using (Bitmap bm = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(bm))
                for (int i = Annotations.Count - 1; i >= 0; i--)
                    if (Annotations[i].Hit(pt, Annotations[i].PixelBounds(g, ClientSize)))
                    {
                        r.ChartElementType = ChartElementType.Annotation;
                        r.Object = Annotations[i];
                        return r;
                    }
            foreach (Legend lg in Legends.Where(o => o.rect.Contains(pt)))
            {
                LegendEntry e = lg.entries.FirstOrDefault(o => o.Rect.Contains(pt));
                r.ChartElementType = e != null ? ChartElementType.LegendItem : ChartElementType.LegendArea;
                r.Object = lg;
                if (e != null) { r.Series = e.Series; r.PointIndex = e.PointIndex; }
                return r;
            }
            for (int a = 0; a < ChartAreas.Count; a++)
            {
                if (a == 0 && HitPoint(ChartAreas[a], pt, r)) return r;
                if (!ChartAreas[a].plotRect.Contains(pt)) continue;
                r.ChartElementType = ChartElementType.PlottingArea;
                r.ChartArea = ChartAreas[a];
                return r;
            }
            Title title = Titles.FirstOrDefault(o => o.rect.Contains(pt));
            if (title != null) { r.ChartElementType = ChartElementType.Title; r.Object = title; }
            return r;
        }

        // A data point under pt: a pie slice, a column, or the nearest point within a few pixels.
        private bool HitPoint(ChartArea area, PointF pt, HitTestResult r)
        {
            Series hitSeries = null;
            int hitIndex = -1;
            if (area.pieSeries != null)
            {
                RectangleF pr = area.pieRect;
                double dx = pt.X - (pr.X + pr.Width / 2), dy = pt.Y - (pr.Y + pr.Height / 2), ang = Math.Atan2(dy, dx) * 180 / Math.PI;
                if (dx * dx + dy * dy > pr.Width * pr.Width / 4) return false;
                for (int i = 0; i < area.pieSeries.Points.Count && hitSeries == null; i++)
                {
                    DataPoint p = area.pieSeries.Points[i];
                    if (p.hi > 0 && ((ang - p.lo) % 360 + 360) % 360 < p.hi) { hitSeries = area.pieSeries; hitIndex = i; }
                }
            }
            else if (RectangleF.Inflate(area.plotRect, 5, 5).Contains(pt))
            {
                double best = double.MaxValue;
                foreach (Series s in Series.Reverse().Where(o => o.Enabled))
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        DataPoint p = s.Points[i];
                        if (p.isEmpty) continue;
                        PointF pp = PointPixel(area, s, p);
                        double d = IsColumn(s.ChartType) ? (BarRect(area, s, p).Contains(pt) ? 0 : double.MaxValue)
                            : Math.Sqrt((pp.X - pt.X) * (pp.X - pt.X) + (pp.Y - pt.Y) * (pp.Y - pt.Y));
                        if (d <= Math.Max(5, s.BorderWidth + 3) && d < best) { best = d; hitSeries = s; hitIndex = i; }
                    }
            }
            if (hitSeries == null) return false;
            r.ChartElementType = ChartElementType.DataPoint;
            r.Series = hitSeries;
            r.PointIndex = hitIndex;
            r.Object = hitSeries.Points[hitIndex];
            r.ChartArea = area;
            return true;
        }

        // A left press grabs a movable annotation and moves user-enabled cursors.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Annotation a = HitTest(e.X, e.Y).Object as Annotation;
                if (a != null && a.AllowMoving)
                {
                    dragged = a;
                    dragStart = e.Location;
                    using (Bitmap bm = new Bitmap(1, 1))
                    using (Graphics g = Graphics.FromImage(bm))
                        dragOrigin = a.PixelBounds(g, ClientSize).Location;
                }
                foreach (ChartArea area in ChartAreas.Where(o => o.pieSeries == null && o.plotRect.Contains(e.Location)))
                    foreach (Cursor c in new[] { area.CursorX, area.CursorY }.Where(o => o.IsUserEnabled))
                        c.SetCursorPixelPosition(e.Location, true);
            }
            base.OnMouseDown(e);
        }

        // Dragging raises AnnotationPositionChanging, whose handlers may change the new location.
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragged != null && (e.Button & MouseButtons.Left) != 0)
            {
                float px = dragOrigin.X + e.X - dragStart.X, py = dragOrigin.Y + e.Y - dragStart.Y;
                var args = new AnnotationPositionChangingEventArgs
                {
                    Annotation = dragged,
                    NewLocationX = dragged.AxisX != null ? dragged.AxisX.PixelPositionToValue(px) : px * 100.0 / Math.Max(1, ClientSize.Width),
                    NewLocationY = dragged.AxisY != null ? dragged.AxisY.PixelPositionToValue(py) : py * 100.0 / Math.Max(1, ClientSize.Height)
                };
                AnnotationPositionChanging?.Invoke(this, args);
                dragged.X = args.NewLocationX;
                dragged.Y = args.NewLocationY;
            }
            else UpdateToolTip(e.X, e.Y);
            base.OnMouseMove(e);
        }

        /// <summary>
        /// This stub raises no AnnotationPositionChanged event when a drag ends, unlike the real
        /// control, which raises one after an annotation is moved.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) { dragged = null; base.OnMouseUp(e); }

        protected override void OnMouseLeave(EventArgs e)
        {
            dragged = null;
            ShowTip("", 0, 0);
            base.OnMouseLeave(e);
        }

        // The tooltip under the mouse: the point's ToolTip (keywords replaced), which
        // GetToolTipText handlers may change.
        private void UpdateToolTip(int x, int y)
        {
            HitTestResult h = HitTest(x, y);
            DataPoint p = h.Object as DataPoint;
            string text = p != null ? DataPointCollection.Expand(p.ToolTip, p, h.Series) : "";
            if (GetToolTipText != null && h.ChartElementType != ChartElementType.Nothing)
            {
                ToolTipEventArgs args = new ToolTipEventArgs(x, y, text, h);
                GetToolTipText(this, args);
                text = args.Text ?? "";
            }
            ShowTip(text, x, y);
        }

        private void ShowTip(string text, int x, int y)
        {
            if (text == tipText) return;
            tipText = text;
            // Mono's ToolTip needs the chart on a shown form; a tooltip never breaks mouse handling.
            if (!IsHandleCreated || FindForm() == null) return;
            if (tip == null) tip = new ToolTip();
            try { if (text.Length == 0) tip.Hide(this); else tip.Show(text, this, x + 12, y + 18); }
            catch (Exception) { }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) { tip?.Dispose(); loadedImage?.Dispose(); tip = null; loadedImage = null; }
            base.Dispose(disposing);
        }
    }
}
