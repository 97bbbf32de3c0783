/*
 * Keeps an expression string along with the $-prefixed variable names found in it, and turns its
 * operator character into a row function for combining two DataTables. GetExpression collects the
 * variables. Parse picks the operator from the fourth character and passes the caller's tables and
 * column names to OperatingDataTable.Operating. Each variable's DataTable slot is created as null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;


namespace GalnoLin
{
    public class Expression
    {
        /// <summary>
        /// varName keeps the leading '$', for example "$a".
        /// </summary>
        public struct ITEMINFO
        {
            public String varName;
            public DataTable value;
        }

        protected struct OPERATOREQUAL
        {
            public Char equal;
            public OperatingDataTable.OperatorRow op;
        }

        protected String expression;
        protected ITEMINFO[] info;

        /// <summary>
        /// Instances are made only through GetExpression.
        /// </summary>
        protected Expression() { }

        public String EXPRESSION
        {
            get { return expression; }
        }

        /// <summary>
        /// \$\b\w+ matches a '$' followed directly by word characters, so "$a+$b2" yields "$a" and
        /// "$b2". Repeats are kept: "$a*$a" gives two entries.
        /// </summary>
        public static Expression GetExpression(String expr)
        {
            List<ITEMINFO> list = new List<ITEMINFO>();
            Regex reg = new Regex(@"\$\b\w+");
            MatchCollection mc = reg.Matches(expr);

            foreach (Match m in mc)
            { 
                ITEMINFO item;

                item.varName = m.Value;
                item.value = null;

                list.Add(item);
            }

            Expression ret = new Expression();

            ret.expression = expr;
            ret.info = list.ToArray();

            return ret;
        }

        /// <summary>
        /// Returns null only when info is null. An expression with no variables yields an empty
        /// array.
        /// </summary>
        public String[] GetVariantNames()
        {
            String[] ret = null;

            if (info != null)
            {
                List<String> list = new List<String>();

                foreach (ITEMINFO n in info)
                {
                    list.Add(n.varName);
                }

                ret = list.ToArray();
            }

            return ret;
        }

        /// <summary>
        /// Only expr[3] is read, so the operator must sit at index 3. For "$a1-$b1", index 3 is
        /// '-', which selects Dec. Other characters return null, and strings shorter than four
        /// characters throw IndexOutOfRangeException.
        /// </summary>
        public static OperatingDataTable.OperatorRow OperatorParse(String expr)
        {
            OperatingDataTable.OperatorRow ret = null;
            OPERATOREQUAL[] EQUAL = new OPERATOREQUAL[]
            {
                new OPERATOREQUAL { equal = '+', op = new OperatingDataTable.OperatorRow(OperatingDataTable.Add) },
                new OPERATOREQUAL { equal = '-', op = new OperatingDataTable.OperatorRow(OperatingDataTable.Dec) },
                new OPERATOREQUAL { equal = '*', op = new OperatingDataTable.OperatorRow(OperatingDataTable.Mul) },
                new OPERATOREQUAL { equal = '/', op = new OperatingDataTable.OperatorRow(OperatingDataTable.Div) }
            };

            foreach (OPERATOREQUAL x in EQUAL)
            {
                if (expr[3].Equals(x.equal))
                {
                    ret = x.op;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Only the operator comes from the expression. src is the left operand and des the right,
        /// so '-' yields src minus des.
        /// </summary>
        public static DataTable Parse(Expression expr, DataTable src, DataTable des, String src_col, String des_col)
        {
            DataTable ret = null;

            OperatingDataTable.OperatorRow op = OperatorParse(expr.EXPRESSION);

            ret = OperatingDataTable.Operating(src, des, src_col, des_col, op);

            return ret;
        }

        /// <summary>
        /// Counts duplicate variable names once per occurrence.
        /// </summary>
        public int GetVariantCount()
        {
            return info.Length;
        }
    }
}
