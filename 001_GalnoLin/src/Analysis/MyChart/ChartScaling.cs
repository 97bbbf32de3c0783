using System;

namespace GalnoLin.Analysis.MyChart
{
    /// <summary>
    /// min和max之间的缩放
    /// </summary>
    public class ChartScaling
    {
        protected double scaling;

        /// <summary>
        /// Computes the step into scaling as half the range times proportion, never below 1. For
        /// dmin 0, dmax 10, proportion 0.2: 10 / 2 * 0.2 = 1. A zero-width range is first widened
        /// by 1 on each side.
        /// </summary>
        public virtual void ScalingCalculation(ref double dmin,ref double dmax,double proportion)
        {
            if (dmin == dmax)
            {//找不到范围。限制之间为1
                dmin -= 1;
                dmax += 1;
            }
            scaling = Math.Abs(dmax - dmin) / 2 * proportion;
            // The floor of 1 means small ranges always move by at least 1, whatever the
            // proportion.
            scaling = (scaling < 1) ? 1 : scaling;
        }
    }

    /// <summary>
    /// 缩小值的范围
    /// </summary>
    public class ChartScaling_enlarge : ChartScaling
    {
        public override void ScalingCalculation(ref double dmin, ref double dmax, double proportion)
        {
            // A zero-width range is left unchanged here, because the base would widen it first.
            if (dmin == dmax)
                return;
            base.ScalingCalculation(ref dmin, ref dmax, proportion);

            // Narrows from both sides. For 0..10 with proportion 0.2 the step is 1, giving 1..9.
            // When the step reaches half the range, dmin would meet or pass dmax, so 0..2 and
            // narrower ranges are left unchanged.
            if (scaling * 2 >= dmax - dmin)
                return;
            dmin += scaling;
            dmax -= scaling;
        }  
    }

    /// <summary>
    /// 增大值的范围
    /// </summary>
    public class ChartScaling_narrow : ChartScaling
    {
        public override void ScalingCalculation(ref double dmin, ref double dmax, double proportion)
        {
            base.ScalingCalculation(ref dmin, ref dmax, proportion);

            // Widens by one step on each side, so 0..10 at proportion 0.2 becomes -1..11.
            dmin -= scaling;
            dmax += scaling;
        }
    }

    /// <summary>
    /// 向左平移
    /// </summary>
    public class ChartScaling_toleft : ChartScaling
    {
        public override void ScalingCalculation(ref double dmin, ref double dmax, double proportion)
        {
            base.ScalingCalculation(ref dmin, ref dmax, proportion);

            // Both limits move by the same step, so the width is kept; 0..10 becomes -1..9.
            dmin -= scaling;
            dmax -= scaling;
        }
    }

    /// <summary>
    /// 向右平移
    /// </summary>
    public class ChartScaling_toright : ChartScaling
    {
        public override void ScalingCalculation(ref double dmin, ref double dmax, double proportion)
        {
            base.ScalingCalculation(ref dmin, ref dmax, proportion);

            // Both limits move by the same step, so 0..10 becomes 1..11.
            dmin += scaling;
            dmax += scaling;
        }
    }
}
