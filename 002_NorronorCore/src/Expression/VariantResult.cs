/*
 * A plain IResult holding one TableContent value, as created by VariantManager lookups.
 */
using Norronor.Core.Entity;

namespace Norronor.Core.Expression
{
    /// <summary>
    /// 变量结果
    /// </summary>
    public class VariantResult : IResult
    {
        public TableContent Result
        {
            get;
            set;
        }
    }
}
