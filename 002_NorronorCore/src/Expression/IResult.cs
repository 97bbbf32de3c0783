/*
 * Anything that yields a computed TableContent through its read-only Result property.
 */
namespace Norronor.Core.Expression
{
    using Norronor.Core.Entity;

    public interface IResult
    {
        TableContent Result { get; }
    }
}
