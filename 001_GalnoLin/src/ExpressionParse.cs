/*
 * Abstract base for parsers that apply an Expression to a DataTable.
 */
using System.Data;

namespace GalnoLin
{
    public abstract class ExpressionParse
    {
        protected ExpressionParse() { }

        public abstract void Parse(Expression exp, DataTable dt);
    }
}
