/*
 * Builds derived chart lines from an existing Series. One overload produces a simple moving
 * average over a fixed number of points. The other draws a flat two-point line at the series'
 * maximum, minimum or mean. Each result copies the source's Y axis and is named and labeled after
 * the source, so it can be plotted beside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using GalnoLin.IO;
using System.Windows.Forms.DataVisualization.Charting;

namespace GalnoLin.Analysis
{
    public class MaLines
    {
        /// <summary>
        /// Returns null when days is not positive, target is null, or target has fewer than days
        /// points.
        /// </summary>
        public static Series MakeMaLines(Series target, int days)
        {
            Series result = null;
            if (days > 0 && target != null)
            {
                Series ma = new Series();
                int LineCount =target.Points.Count();
                double sum = 0;
                // Each output point averages the current point and the days-1 points before it.
                // For example, days=3 over 5 points gives outputs at i=2, 3 and 4, and the first
                // averages the Y values of points 0, 1 and 2.
                for (int i = days - 1; i < LineCount; i++)
                {
                    for (int j = 0; j < days; j++)
                    {
                        sum += target.Points[i-j].YValues[0];
                    }
                    // The X value is stored as an OLE Automation date, so it is converted back to
                    // DateTime to keep the time axis.
                    ma.Points.AddXY(DateTime.FromOADate(target.Points[i].XValue), sum / days);
                    // The sum is reset because each window is summed again from scratch.
                    sum = 0;
                }
                if (ma.Points.Count() > 0)
                {
                    result = ma;
                    Color col = Color.Empty;
                    // Only these six periods get a fixed color. Any other period leaves
                    // Color.Empty.
                    switch (days)
                    {
                        case 5: col = Color.Black; break;
                        case 10: col = Color.Yellow; break; 
                        case 20: col = Color.Purple; break; 
                        case 30: col = Color.MediumPurple; break;
                        case 60: col = Color.Green; break;
                        case 120: col = Color.GreenYellow; break;
                        default:break;
                    }
                    result.Color = col;
                    result.ChartType = SeriesChartType.Line;
                    result.YAxisType = target.YAxisType;
                    result.BorderWidth = 2;
                    // Index 1 is the source text and index 0 is the period, so a source named
                    // "Close" with days=5 gives "Close-MA5".
                    result.LegendText = string.Format("{1}-MA{0}",days.ToString(), target.LegendText);
                    result.Name = string.Format("{1}-MA{0}",days.ToString(), target.Name);
                }
            }
            return result;

        }

        public static Series MakeMaLines(Series target,string ma)
        {
            Series maSeries = new Series();
            // The smallest and largest X become the two ends, so the flat line spans the whole
            // source range.
            double startX = target.Points.FindMinByValue("X").XValue;
            double endX = target.Points.FindMaxByValue("X").XValue;
            maSeries.ChartType = SeriesChartType.Line;
            maSeries.YAxisType = target.YAxisType;
            maSeries.BorderWidth = 2;
            maSeries.Color = Color.Red;
            double min, max, ave;
            // Any value other than "max", "min" or "ave" returns a red line series with no points
            // and no name set.
            switch (ma)
            { 
                case "max":
                    max = target.Points.FindMaxByValue("Y").YValues[0];
                    maSeries.Points.AddXY(DateTime.FromOADate(startX), max);
                    maSeries.Points.AddXY(DateTime.FromOADate(endX), max);
                    maSeries.Name = target.Name + "-最大值";
                    maSeries.LegendText = target.LegendText + "-最大值";
                    break;
                case "min":
                    min = target.Points.FindMinByValue("Y").YValues[0];
                    maSeries.Points.AddXY(DateTime.FromOADate(startX), min);
                    maSeries.Points.AddXY(DateTime.FromOADate(endX), min);
                    maSeries.Name = target.Name + "-最小值";
                    maSeries.LegendText = target.LegendText + "-最小值";
                    break;
                case "ave":
                    ave = GetAverage(target);
                    maSeries.Points.AddXY(DateTime.FromOADate(startX), ave);
                    maSeries.Points.AddXY(DateTime.FromOADate(endX), ave);
                    maSeries.Name = target.Name + "-平均值";
                    maSeries.LegendText = target.LegendText + "-平均值";
                    break;
                default:break;
            }
            return maSeries;
        }

        /// <summary>
        /// Averages only the first Y value of each point. An empty series makes Enumerable.Average
        /// throw InvalidOperationException.
        /// </summary>
        public static double GetAverage(Series target)
        {
            List<double> num = new List<double>();
            foreach (DataPoint p in target.Points)
            {
                num.Add(p.YValues[0]);
            }
            return num.Average();
        }
    }
}
