/*
 * Date grouping granularities; None is the zero value and so the default.
 */
namespace Norronor.Core.Query.Group
{
    public enum GroupType
    {
        None,
        Week,
        Month,
        Quarter,
        Year
    }
}
