/*
 * Kinds of aggregate calculation; None is the zero value and so the default.
 */
namespace Norronor.Core.Query.Calculate
{
    public enum CalculateType
    {
        None,
        Average,
        Total,
        Max,
        Min,
        Middle,
        Mode,
        WaveInterval
    }
}
