// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's throws as soon as a ChartArea
// or Series is added): the enumerations the program uses. Only the members it names are declared;
// their numeric values are those of the .NET Framework control, because some callers compare or
// store them as integers (Docking.Top == 0).
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AxisType { Primary = 0, Secondary = 1 }

    public enum ChartDashStyle { NotSet = 0, Dash = 1, DashDot = 2, DashDotDot = 3, Dot = 4, Solid = 5 }

    public enum ChartElementType
    {
        Nothing = 0, Title = 1, PlottingArea = 2, DataPoint = 15, DataPointLabel = 16,
        LegendArea = 17, LegendItem = 20, Annotation = 21
    }

    public enum ChartImageFormat { Jpeg = 0, Png = 1, Bmp = 2, Tiff = 3, Gif = 4 }

    public enum ChartImageWrapMode { Tile = 0, Unscaled = 100, Scaled = 101 }

    public enum DateTimeIntervalType
    {
        Auto = 0, Number = 1, Years = 2, Months = 3, Weeks = 4, Days = 5,
        Hours = 6, Minutes = 7, Seconds = 8, Milliseconds = 9, NotSet = 10
    }

    public enum Docking { Top = 0, Right = 1, Bottom = 2, Left = 3 }

    public enum IntervalAutoMode { FixedCount = 0, VariableCount = 1 }

    public enum LegendItemOrder { Auto = 0, ReversedSeriesOrder = 1, SameAsSeriesOrder = 2 }

    public enum LegendTableStyle { Auto = 0, Wide = 1, Tall = 2 }

    public enum LineAnchorCapStyle { None = 0, Arrow = 1 }

    public enum TextOrientation { Auto = 0, Horizontal = 1, Rotated90 = 2, Rotated270 = 3, Stacked = 4 }

    public enum SeriesChartType
    {
        Point = 0, Line = 3, Spline = 4, Column = 10, StackedColumn = 11, StackedColumn100 = 12,
        Area = 13, SplineArea = 14, StackedArea = 15, StackedArea100 = 16, Pie = 17
    }
}
