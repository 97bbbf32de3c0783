/*
 * Maps a CalculateType either to a display label or to an ICalculate that reduces a list of
 * doubles to one number. GetCalculateImplement is the factory: a caller picks a type, gets a new
 * calculator and passes it the values, and GetCalculationDisplayName gives the label for the same
 * type. The calculators hold no state, so one instance can be reused. Average, Max and Min use
 * LINQ directly and throw InvalidOperationException on an empty sequence. The median, mode and
 * wave-interval calculators return NaN for empty input, and Total returns 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Norronor.Core.Query.Calculate
{
    class CalculateHelper
    {
        /// <summary>
        /// 获取定量计算类型的显示名称
        /// </summary>
        public static string GetCalculationDisplayName(CalculateType _type)
        {
            // None and any value not listed in the switch fall through and return the empty
            // string.
            string value = string.Empty;
            switch (_type)
            {
                case CalculateType.None:
                    break;
                case CalculateType.Average:
                    value = "平均值";
                    break;
                case CalculateType.Total:
                    value = "加和值";
                    break;
                case CalculateType.Max:
                    value = "最大值";
                    break;
                case CalculateType.Min:
                    value = "最小值";
                    break;
                case CalculateType.Middle:
                    value = "中位数";
                    break;
                case CalculateType.Mode:
                    value = "众数";
                    break;
                case CalculateType.WaveInterval:
                    value = "波动区间";
                    break;
                default:
                    break;
            }
            return value;
        }
        public static ICalculate GetCalculateImplement(CalculateType calculateType)
        {
            // For None or an unlisted value the method returns null, so the caller must pick a
            // real type before calling Calculate.
            ICalculate calculateImplement = null;
            switch (calculateType)
            {
                case CalculateType.None:
                    break;
                case CalculateType.Average:
                    calculateImplement = new AverageCalculate();
                    break;
                case CalculateType.Total:
                    calculateImplement = new TotalCalculate();
                    break;
                case CalculateType.Max:
                    calculateImplement = new MaxCalculate();
                    break;
                case CalculateType.Min:
                    calculateImplement = new MinCalculate();
                    break;
                case CalculateType.Middle:
                    calculateImplement = new MiddleCalculate();
                    break;
                case CalculateType.Mode:
                    calculateImplement = new ModeCalculate();
                    break;
                case CalculateType.WaveInterval:
                    calculateImplement = new WaveIntervalCalculate();
                    break;
                default:
                    break;
            }
            return calculateImplement;
        }
    }


    class AverageCalculate : ICalculate
    {
        public double Calculate(IEnumerable<double> values)
        {
            return values.Average();
        }
    }
    class MaxCalculate : ICalculate
    {
        public double Calculate(IEnumerable<double> values)
        {
            return values.Max();
        }
    }
    class MiddleCalculate : ICalculate
    {
        public double Calculate(IEnumerable<double> values)
        {
            // Copies the values into a list so that sorting does not touch the caller's sequence.
            List<double> asList = values.ToList();
            double result = double.NaN;
            if (asList.Count > 0)
            {
                asList.Sort();
                // For an even count this takes the lower of the two middle values. Sorted
                // [1,2,3,4] gives index floor(3/2)=1, which is the value 2. Five values give index
                // 2, the true middle.
                result = asList[(int)Math.Floor((double)(asList.Count - 1) / 2)];
            }
            return result;
        }
    }
    class MinCalculate : ICalculate
    {
        public double Calculate(IEnumerable<double> values)
        {
            return values.Min();
        }
    }
    class ModeCalculate : ICalculate
    {
        public double Calculate(IEnumerable<double> values)
        {
            List<double> asList = values.ToList();
            double result = double.NaN;
            if (asList.Count > 0)
            {
                Dictionary<double, int> temp = new Dictionary<double, int>();
                double curruntValue;
                foreach (var item in asList)
                {
                    // Values are counted after rounding to two decimals, so 1.004 and 1.001 both
                    // count as 1.00, and the result is that rounded value.
                    curruntValue = Math.Round(item, 2);
                    if (temp.Keys.Contains(curruntValue))
                    {
                        temp[curruntValue]++;
                    }
                    else
                    {
                        temp.Add(curruntValue, 1);
                    }
                }
                // On a tie, the first entry the dictionary enumerates with the top count wins.
                // Values.Max() is recomputed for each entry checked. For example, [2,3,3,5] gives
                // 3.
                result = temp.First(o => o.Value == temp.Values.Max()).Key;
            }
            return result;
        }
    }
    class WaveIntervalCalculate : ICalculate
    {
        public double Calculate(IEnumerable<double> values)
        {
            List<double> asList = values.ToList();
            double result = double.NaN;
            if (asList.Count > 0)
            {
                // This is the range of the data: [4, 9, 6] gives 9 - 4 = 5.
                result = asList.Max() - asList.Min();
            }
            return result;
        }
    }
    /// <summary>
    /// 定量计算-加和
    /// </summary>
    public class TotalCalculate : ICalculate
    {
        public double Calculate(IEnumerable<double> values)
        {
            // The sum of an empty sequence is 0, not an exception.
            return values.Sum();
        }
    }
}
