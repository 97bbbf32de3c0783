/*
 * Contract that reduces a sequence of doubles to one summary value.
 */
using System.Collections.Generic;

namespace Norronor.Core.Query.Calculate
{
    public interface ICalculate
    {
        double Calculate(IEnumerable<double> values);
    }
}
