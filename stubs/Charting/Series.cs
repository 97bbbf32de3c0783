// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's throws as soon as a ChartArea
// or Series is added): series, data points and the point collection with AddXY, data binding and
// the max/min search. Dates are stored as OLE Automation doubles and string X values become the
// indexes 1, 2, 3... with the string kept as the point's axis label, as in the real control.
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace System.Windows.Forms.DataVisualization.Charting
{
    // The appearance properties shared by series and points; a point's unset property falls back
    // to its series.
    public class DataPointCustomProperties : ChartNamedElement
    {
        internal Color color = Color.Empty;
        internal int borderWidth = -1;
        internal string label, legendText, toolTip;
        private bool isVisibleInLegend = true;
        internal virtual DataPointCustomProperties Inherited => null;
        public Color Color { get => color.IsEmpty && Inherited != null ? Inherited.Color : color; set => Set(ref color, value); }
        public int BorderWidth { get => borderWidth < 0 ? (Inherited != null ? Inherited.BorderWidth : 1) : borderWidth; set => Set(ref borderWidth, value); }
        public bool IsVisibleInLegend { get => isVisibleInLegend; set => Set(ref isVisibleInLegend, value); }
        public string Label { get => !string.IsNullOrEmpty(label) || Inherited == null ? label ?? "" : Inherited.Label; set => Set(ref label, value); }
        public string LegendText { get => legendText ?? ""; set => Set(ref legendText, value); }
        public string ToolTip { get => !string.IsNullOrEmpty(toolTip) || Inherited == null ? toolTip ?? "" : Inherited.ToolTip; set => Set(ref toolTip, value); }
    }

    public class DataPoint : DataPointCustomProperties
    {
        private double xValue;
        private double[] yValues = new double[] { 0 };
        internal string axisLabel = "";
        internal bool isEmpty;
        // Stacked charts: the bottom and top of this point's segment, from the last layout.
        internal double lo, hi;
        public DataPoint() { }
        internal override DataPointCustomProperties Inherited => owner as Series;
        public double XValue { get => xValue; set => Set(ref xValue, value); }
        public double[] YValues { get => yValues; set { yValues = value ?? new double[] { 0 }; Changed(); } }
    }

    public class Series : DataPointCustomProperties
    {
        private SeriesChartType chartType = SeriesChartType.Column;
        private bool enabled = true;
        private AxisType yAxisType = AxisType.Primary;
        internal bool xIsDate;
        internal Color drawColor;

        public Series()
        {
            borderWidth = 1;
            Points = new DataPointCollection(this);
        }

        public Series(string name) : this() { Name = name; }
        public SeriesChartType ChartType { get => chartType; set => Set(ref chartType, value); }
        public bool Enabled { get => enabled; set => Set(ref enabled, value); }
        public DataPointCollection Points { get; private set; }
        public string XValueMember { get; set; } = "";
        public string YValueMembers { get; set; } = "";
        public AxisType YAxisType { get => yAxisType; set => Set(ref yAxisType, value); }
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        internal DataPointCollection(Series series) : base(series) { }
        private Series Series => (Series)owner;

        // Adds one point. A DateTime X is stored as its OADate; a string (or null) X gets the next
        // index 1, 2, 3... and becomes the point's axis label. Returns the new point's index.
        public int AddXY(object xValue, params object[] yValue) { Add(MakePoint(xValue, yValue)); return Count - 1; }

        private DataPoint MakePoint(object x, object[] ys)
        {
            DataPoint p = new DataPoint();
            if (x is DateTime) { p.XValue = ((DateTime)x).ToOADate(); Series.xIsDate = true; }
            else if (x == null || x is DBNull || x is string) { p.XValue = Count + 1; p.axisLabel = x as string ?? ""; }
            else p.XValue = Convert.ToDouble(x, CultureInfo.InvariantCulture);
            // A missing (null, DBNull) or unreadable Y value makes an empty point, which is not drawn.
            if (ys == null || ys.Length == 0) ys = new object[] { null };
            double[] y = new double[ys.Length];
            for (int i = 0; i < ys.Length; i++)
            {
                object v = ys[i];
                if (v == null || v is DBNull) p.isEmpty = true;
                else if (v is DateTime) y[i] = ((DateTime)v).ToOADate();
                else if (v is string) p.isEmpty |= !double.TryParse((string)v, NumberStyles.Float, CultureInfo.CurrentCulture, out y[i]);
                else y[i] = Convert.ToDouble(v, CultureInfo.InvariantCulture);
            }
            p.YValues = y;
            return p;
        }

        // Replaces the points with one per item of dataSource (DataRow, DataRowView, record or any
        // object with those properties); yFields is a comma-separated list. The program passes no
        // otherFields (point properties bound from fields), so they are not supported.
        public void DataBind(IEnumerable dataSource, string xField, string yFields, string otherFields)
        {
            if (!string.IsNullOrEmpty(otherFields)) throw new NotSupportedException("The chart stand-in does not bind otherFields.");
            Bind(dataSource, xField, dataSource, yFields);
        }

        public void DataBindXY(IEnumerable xValue, string xField, IEnumerable yValues, string yFields) => Bind(xValue, xField, yValues, yFields);

        internal void Bind(IEnumerable xSource, string xField, IEnumerable ySource, string yFields)
        {
            if (xSource == null || ySource == null) throw new ArgumentNullException(xSource == null ? "xValue" : "yValues");
            string[] ys = string.IsNullOrEmpty(yFields) ? new string[] { "" } : yFields.Split(',');
            suspend = true;
            try
            {
                Clear();
                Series.xIsDate = false;
                IEnumerator xe = xSource.GetEnumerator(), ye = ReferenceEquals(xSource, ySource) ? null : ySource.GetEnumerator();
                while (xe.MoveNext() && (ye == null || ye.MoveNext()))
                {
                    object xItem = xe.Current, yItem = ye == null ? xItem : ye.Current;
                    object[] yv = new object[ys.Length];
                    for (int i = 0; i < ys.Length; i++) yv[i] = FieldValue(yItem, ys[i].Trim());
                    Add(MakePoint(string.IsNullOrEmpty(xField) ? null : FieldValue(xItem, xField), yv));
                }
            }
            finally { suspend = false; }
            Changed();
        }

        internal static object FieldValue(object item, string field)
        {
            if (string.IsNullOrEmpty(field)) return item;
            DataRow row = item as DataRow;
            if (row != null) return row[field];
            DataRowView view = item as DataRowView;
            if (view != null) return view[field];
            IDataRecord rec = item as IDataRecord;
            if (rec != null) return rec[field];
            PropertyDescriptor pd = TypeDescriptor.GetProperties(item).Find(field, true);
            if (pd == null) throw new ArgumentException("The data source item has no field '" + field + "'.");
            return pd.GetValue(item);
        }

        public DataPoint FindMaxByValue() => FindByValue("Y", true);
        public DataPoint FindMaxByValue(string valueName) => FindByValue(valueName, true);
        public DataPoint FindMinByValue() => FindByValue("Y", false);
        public DataPoint FindMinByValue(string valueName) => FindByValue(valueName, false);

        // valueName is "X", "Y" (first Y value) or "Y1", "Y2"...; returns the first point holding
        // the extreme value, or null when there are no points.
        private DataPoint FindByValue(string valueName, bool max)
        {
            string name = (valueName ?? "Y").Trim().ToUpperInvariant();
            int yIndex = 0;
            if (name != "X" && name != "Y" && !(name.StartsWith("Y") && int.TryParse(name.Substring(1), out yIndex)))
                throw new ArgumentException("Unknown value name '" + valueName + "'.", "valueName");
            if (name.Length > 1) yIndex--;
            DataPoint best = null;
            double bestValue = 0;
            foreach (DataPoint p in this)
            {
                if (p.isEmpty && name != "X") continue;
                double v = name == "X" ? p.XValue : (yIndex >= 0 && yIndex < p.YValues.Length ? p.YValues[yIndex] : double.NaN);
                if (double.IsNaN(v)) continue;
                if (best == null || (max ? v > bestValue : v < bestValue)) { best = p; bestValue = v; }
            }
            return best;
        }

        private static readonly Regex keyword = new Regex(@"#(VALX|VALY\d?|PERCENT|SERIESNAME|SER)(\{([^}]*)\})?");

        // Replaces the label and tooltip keywords (#VALX, #VALY{0.##}, #PERCENT, #SERIESNAME) for a point.
        internal static string Expand(string text, DataPoint p, Series s)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf('#') < 0) return text ?? "";
            return keyword.Replace(text, m =>
            {
                string fmt = m.Groups[3].Success ? m.Groups[3].Value : null;
                switch (m.Groups[1].Value)
                {
                    case "VALX":
                        return p.axisLabel.Length > 0 ? p.axisLabel : s.xIsDate ? Chart.FormatDate(p.XValue, fmt ?? "d") : Chart.FormatNumber(p.XValue, fmt);
                    case "PERCENT":
                        double total = s.Points.Where(q => !q.isEmpty).Sum(q => Math.Abs(q.YValues[0]));
                        return Chart.FormatNumber(total == 0 ? 0 : p.YValues[0] / total, fmt ?? "P2");
                    case "SERIESNAME":
                    case "SER": return s.Name;
                    default:
                        string idx = m.Groups[1].Value.Substring(4);
                        int i = idx.Length == 0 ? 0 : int.Parse(idx, CultureInfo.InvariantCulture) - 1;
                        return i >= 0 && i < p.YValues.Length ? Chart.FormatNumber(p.YValues[i], fmt) : "";
                }
            });
        }
    }
}
