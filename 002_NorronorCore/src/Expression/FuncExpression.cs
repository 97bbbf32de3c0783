/*
 * Function nodes of the expression language: each subclass evaluates its text Parameters against
 * the variables in VM and combines the values with TableContent operators. Result calls MakeResult
 * on every read, so Parameters and VM must be set before the first read, and each read parses and
 * computes again.
 */
using Norronor.Core.Entity;

namespace Norronor.Core.Expression
{
    /// <summary>
    /// 函数结果
    /// </summary>
    public abstract class FuncExpression : IResult
    {
        public FuncExpression() {}

        /// <summary>
        /// Raw argument texts; both subclasses read indexes 0 and 1, so fewer than two entries
        /// throws on evaluation.
        /// </summary>
        public string[] Parameters
        {
            get;
            set;
        }

        public VariantManager VM
        {
            get;
            set;
        }

        public abstract TableContent MakeResult();

        public TableContent Result
        {
            get { return MakeResult(); }
        }
    }
    /// <summary>
    /// $F_SumTable
    /// </summary>
    public class Func_SumTableExpression : FuncExpression
    {
        public override TableContent MakeResult()
        {
            TableContent tc = null;
            IResult x = NorronorExpression.ParseText(Parameters[0], VM);
            IResult y = NorronorExpression.ParseText(Parameters[1], VM);
            tc = x.Result + y.Result;
            return tc;
        }
    }

    /// <summary>
    /// $F_AddDigit
    /// </summary>
    public class Func_AddDigitExpression : FuncExpression
    {
        public override TableContent MakeResult()
        {
            TableContent tc = null;
            IResult x = NorronorExpression.ParseText(Parameters[0], VM);
            // double.Parse uses the current culture, so a text such as "1.5" fails where the
            // decimal separator is a comma.
            double y = double.Parse(Parameters[1]);
            tc = x.Result + y;
            return tc;
        }
    }
}
