using System.Collections.Generic;

namespace Norronor.Core.Query.Calculate
{
    public interface ICalculate
    {
        /// <summary>
        /// Reduces a sequence of values to one aggregate number.
        /// </summary>
        double Calculate(IEnumerable<double> values);
    }
}
