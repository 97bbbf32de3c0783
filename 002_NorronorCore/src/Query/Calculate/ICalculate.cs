using System.Collections.Generic;

namespace Norronor.Core.Query.Calculate
{
    /// <summary>
    /// Reduces a list of values to a single statistic.
    /// </summary>
    public interface ICalculate
    {
        double Calculate(IEnumerable<double> values);
    }
}
