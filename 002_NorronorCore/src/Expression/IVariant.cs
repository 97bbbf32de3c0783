/*
 * A named result: an IResult whose Name can be read and assigned.
 */
namespace Norronor.Core.Expression
{
    public interface IVariant : IResult
    {
        string Name { get; set; }
    }
}
