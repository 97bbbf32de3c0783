/*
 * Evaluates expression text over small one-column tables. Table builds one row per value, with a
 * yearly time starting at 2015, and Column reads the 产量 values back in row order. Evaluate parses
 * the text first and only then binds the tables to $a, $b, $c, so the result is worked out when
 * Result is read. The tests cover operator precedence, left associativity, brackets, the two
 * functions, repeated reads, and unbound variables.
 */
using System;
using System.Data;
using Norronor.Core.Entity;
using Norronor.Core.Expression;
using Xunit;

namespace Tests
{
    public class ExpressionTests
    {
        static TableContent Table(params double[] values)
        {
            var dt = new DataTable();
            dt.Columns.Add("时间", typeof(DateTime));
            dt.Columns.Add("产量", typeof(double));
            for (int i = 0; i < values.Length; i++)
                dt.Rows.Add(new DateTime(2015 + i, 1, 1), values[i]);
            return TableContent.Load(dt);
        }

        static double[] Column(TableContent result)
        {
            var ret = new double[result.Rows.Count];
            for (int i = 0; i < ret.Length; i++)
                ret[i] = result.Rows.Values[i]["产量"];
            return ret;
        }

        /// <summary>
        /// Tables are bound by position: the first is $a, the third $c.
        /// </summary>
        static TableContent Evaluate(string text, params TableContent[] tables)
        {
            var vm = new VariantManager();
            var expression = NorronorExpression.ParseText(text, vm);
            for (int i = 0; i < tables.Length; i++)
                vm.Items["$" + (char)('a' + i)] = tables[i];
            return expression.Result;
        }

        [Fact]
        public void VariablesAreCombinedColumnByColumnWithPrecedence()
        {
            // Multiplication binds first: 1+3*10=31 and 2+4*100=402.
            var result = Evaluate("$a + $b * $c", Table(1, 2), Table(3, 4), Table(10, 100));
            Assert.Equal(new[] { 31d, 402d }, Column(result));
        }

        [Fact]
        public void OperatorsOfOneLevelAreLeftAssociative()
        {
            // Left to right: (10-3)-2=5 rather than 9, and (10/8)*2=2.5 rather than 10/16.
            Assert.Equal(new[] { 5d }, Column(Evaluate("$a-$b-$c", Table(10), Table(3), Table(2))));
            Assert.Equal(new[] { 2.5d }, Column(Evaluate("$a/$b*$c", Table(10), Table(8), Table(2))));
        }

        [Fact]
        public void BracketsGroupAsWritten()
        {
            Assert.Equal(new[] { 40d }, Column(Evaluate("($a+$b)*$c", Table(1), Table(3), Table(10))));
            // 10-(3-1)*(3-1)=10-4=6.
            Assert.Equal(new[] { 6d }, Column(Evaluate("$a-($b-$c)*($b-$c)", Table(10), Table(3), Table(1))));
        }

        [Fact]
        public void FunctionsSumTablesAndAddADigit()
        {
            Assert.Equal(new[] { 4d, 6d }, Column(Evaluate("$F_SumTable($a,$b)", Table(1, 2), Table(3, 4))));
            // AddDigit adds the constant to each value: 1+2.5 and 2+2.5.
            Assert.Equal(new[] { 3.5d, 4.5d }, Column(Evaluate("$F_AddDigit($a,2.5)", Table(1, 2))));
            Assert.Equal(new[] { 40d }, Column(Evaluate("$F_SumTable($a,$b)*$c", Table(1), Table(3), Table(10))));
            // (1+3)+(9+1)=14; the same table may appear in both calls.
            Assert.Equal(new[] { 14d }, Column(Evaluate("$F_SumTable($a,$b)+$F_SumTable($c,$a)", Table(1), Table(3), Table(9))));
        }

        [Fact]
        public void AResultReadsTwiceAndAVariableNameMayHoldDigits()
        {
            var vm = new VariantManager();
            var expression = NorronorExpression.ParseText("$x12-$y", vm);
            vm.Items["$x12"] = Table(10);
            vm.Items["$y"] = Table(4);
            Assert.Equal(new[] { 6d }, Column(expression.Result));
            // Reading Result a second time must give the same values.
            Assert.Equal(new[] { 6d }, Column(expression.Result));
        }

        [Fact]
        public void ACellWrittenTwiceByNameHoldsTheSecondValue()
        {
            // Writing the same column twice replaces the value instead of adding a second item.
            var row = Table(1).Rows.Values[0];
            row["产量"] = 5;
            row["产量"] = 7;
            Assert.Equal(7d, row["产量"]);
            Assert.Single(row.Items);
        }

        [Fact]
        public void AVariableWithoutATableGivesNoResult()
        {
            var vm = new VariantManager();
            var expression = NorronorExpression.ParseText("$a+$b", vm);
            vm.Items["$a"] = Table(1);
            // With $b unbound, the result is null rather than an error.
            Assert.Null(expression.Result);
            // An expression starting with a number also gives null here, although $a is bound.
            Assert.Null(NorronorExpression.ParseText("2*$a", vm).Result);
            Assert.Null(vm.GetByVariantName("$c"));
            // A bound name yields an object whose Result is the very table that was stored.
            Assert.Same(vm.Items["$a"], vm.GetByVariantName("$a").Result);
        }
    }
}
