/*
 * Parses arithmetic expressions over $-prefixed variables, parenthesised sub-expressions and $F
 * functions into a postfix token stack, then evaluates that stack when Result is read. ParseText
 * strips spaces and runs Parse, a character-driven state machine whose finished tokens
 * ExpressionStack sorts into output and operator stacks by precedence. ParseText also registers
 * each plain variable name in the VariantManager with a null value. Result walks a copy of the
 * postfix stack, turns each operand token into an IResult through CreateByItem and combines pairs
 * with + - * /. Parenthesised tokens are parsed again recursively with the same VariantManager, so
 * nested expressions, functions and the outer expression all read one variable table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norronor.Core.Entity;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace Norronor.Core.Expression
{
    /// <summary>
    /// 表达式引擎核心类
    /// </summary>
    public class NorronorExpression : IResult
    {
        /// <summary>
        /// 验证表达式并生成语法分析器
        /// </summary>
        /// <param name="expr">表达式文本</param>
        /// <param name="vm">属性管理</param>
        /// <returns></returns>
        public static NorronorExpression ParseText(string expr,VariantManager vm)
        {
            // Stays null when the text is empty or vm is null, so callers must check for null
            // before reading Result.
            NorronorExpression expression = null;
            if (!string.IsNullOrEmpty(expr) && vm != null)
            {
                // Spaces must go first because RootState throws ExpressionError on any character
                // it does not recognise, a space included.
                expr = expr.Replace(" ", "");
                // Parse returns null when the scanner rejects a character; the expression is still
                // built below, and its Result then yields null.
                Stack<string> items = Parse(expr, vm);
                
                expression = new NorronorExpression();
                expression.ExpressionItems = items;
                expression.ExpresionText = expr;
                // Each plain variable found in the text, including those inside parentheses and
                // function arguments, gets a null entry if absent, so the dictionary lookup in
                // CreateVariantItem finds a key; existing values are kept.
                string[] variants = GetVariantsName(expr);
                foreach (var v in variants)
                    if (!vm.Items.ContainsKey(v))
                        vm.Items.Add(v, null);
                expression.VM = vm;
            }
            return expression;
        }

        /// <summary>
        /// 词法验证
        /// </summary>
        /// <param name="expr">表达式文本</param>
        /// <param name="vm"></param>
        /// <returns></returns>
        public static Stack<string> Parse(string expr,VariantManager vm)
        {
            Stack<string> items = null;
            string tmp = string.Empty;
            // Index into States; 0 means the scanner is between tokens.
            int state = 0;
            // vars accumulates the postfix output, while ops holds operators until one of equal or
            // lower precedence arrives.
            Stack<string> vars = new Stack<string>();
            Stack<string> ops = new Stack<string>();
            //表达式扫描状态机，每次扫描重新开始
            ParseState[] States = new ParseState[]{
                new RootState(),//0
                new OperatorState(),//1
                new VarOrFuncState(),//2
                new BlockState(),//3
                new VariantState(),//4
                new FunctionState()//5
            };
            // Only ExpressionError is caught here; it makes the method return null instead of a
            // partial stack.
            try
            {
                //扫描全部表达式
                int len = expr.Length;
                int j = 0;
                while (j < len)
                {
                    // s keeps the state before this character so the advance rule below can tell
                    // that a token has just ended.
                    int s = state;
                    state = States[state].TurnNext(expr[j]);
                    // A return to 0 means the character does not belong to the current token, so
                    // the finished token in tmp is handed to ExpressionStack.
                    if (state == 0)
                    {
                        ExpressionStack(ref vars, ref ops, tmp);
                        tmp = string.Empty;
                    }
                    else
                    {
                        tmp = string.Format("{0}{1}", tmp, expr[j]);
                    }//转向下一次状态，并对状态进行初步检验

                    // When a token ends, the index does not advance, so the same character is read
                    // again by RootState and starts the next token. For "$a+$b", VariantState
                    // returns 0 at '+', "$a" is pushed, and '+' is then re-read and sends
                    // RootState to OperatorState.
                    if (state != 0 || s == 0)
                        ++j;                    
                }
                // The last token never meets a terminating character, so it is flushed here.
                if (!string.IsNullOrEmpty(tmp))
                    ExpressionStack(ref vars, ref ops, tmp);
                // Operators still waiting go to the output top first, so higher precedence comes
                // out first.
                while (ops.Count > 0)
                    vars.Push(ops.Pop());

                //逆序，使后缀式第一项位于栈顶
                items = new Stack<string>(vars);
            }
            catch (ExpressionError ex)
            {
                Trace.WriteLine(ex.Message);
            }
            finally
            { }
            return items;
        }

        /// <summary>
        /// 获得运算符的优先级
        /// </summary>
        /// <param name="op"></param>
        /// <returns></returns>
        public static int OperatorLevel(char op)
        {
            // Any other character gets level 0, lower than every operator; this includes the space
            // that ExpressionStack uses as an empty-stack marker.
            int l = 0;
            switch (op)
            {
                case '+':
                case '-':
                    l = 1;
                    break;
                case '*':
                case '/':
                    l = 2;
                    break;
                default:
                    break;
            }
            return l;
        }

        /// <summary>
        /// 判断是否运算符
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool IsOperator(char c)
        {
            // Callers test only the first character of a token, so in Result any token beginning
            // with one of these four counts as an operator.
            bool flag = false;
            switch (c)
            {
                case '*':
                case '+':
                case '-':
                case '/':
                    flag = true;
                    break;
                default:
                    break;
            }
            return flag;
        }

        /// <summary>
        /// 根据当前值进行栈操作
        /// </summary>
        /// <param name="vars">变量栈</param>
        /// <param name="ops">运算符栈</param>
        /// <param name="item">当前值</param>
        public static void ExpressionStack(ref Stack<string> vars,ref Stack<string> ops,string item)
        {
            // Only exact one-character operator tokens reach the operator stack; variable, block
            // and function tokens go straight to the output.
            if (string.Equals(item, "+") || string.Equals(item, "-") || string.Equals(item, "*") || string.Equals(item, "/"))
            {
                // The space stands for an empty operator stack, and its level 0 lets any operator
                // be pushed.
                char op = ' ';
                if (ops.Count > 0)
                    op = ops.Peek()[0];//前一个运算符

                // A strictly higher level waits on the stack. For "$a+$b*$c", '*' sits above '+',
                // which produces $a $b $c * +.
                if (NorronorExpression.OperatorLevel(item[0]) > NorronorExpression.OperatorLevel(op))
                {
                    ops.Push(item);
                }//同级或更高级的运算符先弹出到计算项（左结合），再将当前运算符入栈
                else if (NorronorExpression.OperatorLevel(item[0]) <= NorronorExpression.OperatorLevel(op))
                {
                    // The loop stops at the latest on an empty stack, because ' ' has level 0 and
                    // every operator has at least 1. For "$a-$b+$c", '+' meets '-' of equal level,
                    // so '-' moves to the output first, giving $a $b - $c + (left to right).
                    while (NorronorExpression.OperatorLevel(item[0]) <= NorronorExpression.OperatorLevel(op))
                    {
                        vars.Push(ops.Pop());
                        if (ops.Count > 0)
                            op = ops.Peek()[0];
                        else
                            op = ' ';
                    }
                    ops.Push(item);
                }
            }
            else
            {
                vars.Push(item);
            }
        }

        /// <summary>
        /// 根据一个目标字符创建一个变量结果或表格好运算
        /// </summary>
        /// <param name="item"></param>
        /// <param name="vm"></param>
        /// <returns></returns>
        public static IResult CreateByItem(string item, VariantManager vm)
        {
            IResult result = null;
            // A token starting with '(' is a whole block with its closing parenthesis. The outer
            // pair is cut off, and the inside becomes a nested NorronorExpression that shares vm
            // and is evaluated when its Result is read.
            if (item[0] == '(')
                result = ParseText(item.Substring(1, item.Length - 2), vm);
            else if (string.Equals(item.Substring(0, 2), "$F"))
                result = CreateFunctionItem(item, vm);
            else
                result = CreateVariantItem(item, vm);
            return result;
        }

        /// <summary>
        /// 根据变量创建一个变量类
        /// </summary>
        /// <param name="item"></param>
        /// <param name="vm"></param>
        /// <returns></returns>
        public static IResult CreateVariantItem(string item, VariantManager vm)
        {
            // Reads the value stored in vm at this moment; ParseText registered the name
            // beforehand, so an unassigned variable gives a null Result.
            return new VariantResult()
                {
                    Result = vm.Items[item]
                };
        }

        /// <summary>
        /// 根据函数创建一个函数类
        /// </summary>
        /// <param name="item"></param>
        /// <param name="vm"></param>
        /// <returns></returns>
        public static IResult CreateFunctionItem(string item, VariantManager vm)
        {
            IResult result = null;
            string funcStr = string.Empty;
            // The greedy pattern spans from the first '(' to the last ')', so for
            // "$F_SumTable($a,$b)" it matches "($a,$b)".
            Match m = Regex.Match(item, @"\(.*\)");//判断函数（）
            if (m.Success)
            {
                funcStr = m.Value;
                if (Object.Equals(funcStr[0], '('))
                    funcStr = funcStr.Substring(1);
                if (Object.Equals(funcStr[funcStr.Length - 1], ')'))
                    funcStr = funcStr.Substring(0,funcStr.Length -1);
                // Arguments are passed on as raw text split on commas, for example "$a" and "$b";
                // they are not parsed here.
                string[] sParameters = funcStr.Split(',');
                // The name is the text before the matched part ("$F_SumTable" in the example),
                // which depends on the parentheses closing the token.
                result = CreateFunctionByName(item.Substring(0, item.Length - m.Value.Length), sParameters, vm);
            }
            return result;
        }

        /// <summary>
        /// 根据名称创建函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static IResult CreateFunctionByName(string name, string[] parameters,VariantManager vm)
        {
            IResult result = null;
            // Names are matched exactly and case-sensitively; any other name leaves the result
            // null.
            if (string.Equals(name,@"$F_SumTable"))
                result = new Func_SumTableExpression()
                {
                    Parameters = parameters,
                    VM = vm
                };
            else if (string.Equals(name, @"$F_AddDigit"))
                result = new Func_AddDigitExpression()
                {
                    Parameters = parameters,
                    VM = vm
                };
            return result;
        }

        /// <summary>
        /// 获取表达式中全部变量名称
        /// </summary>
        /// <param name="expr"></param>
        /// <returns></returns>
        public static string[] GetVariantsName(string expr)
        {
            // Null for empty text; ParseText calls it only with non-empty text.
            string[] variants = null;
            if (!string.IsNullOrEmpty(expr))
            {
                // Matches '$' not followed by 'F', plus the word characters after it, so
                // "$a+$F_AddDigit($b)" yields "$a" and "$b". Duplicates are kept here and filtered
                // by the ContainsKey check in ParseText.
                Match m = Regex.Match(expr, @"\$(?!F)\w*");
                List<string> vstr = new List<string>();
                while (m.Success)
                {
                    vstr.Add(m.Value);                    
                    m = m.NextMatch();
                }
                variants = vstr.ToArray<string>();
            }
            return variants;
        }

        /// <summary>
        /// 获得表达式文本
        /// </summary>
        public string ExpresionText
        {
            // Holds the text after spaces were removed.
            get;
            set;
        }

        /// <summary>
        /// 获得多项式
        /// </summary>
        public Stack<string> ExpressionItems
        {
            // Postfix tokens with the first one on top; null when Parse rejected the text.
            get;
            set;
        }

        /// <summary>
        /// 获得表达式管理
        /// </summary>
        public VariantManager VM
        {
            // The variable table shared with nested expressions and functions created during
            // evaluation.
            get;
            set;
        }

        /// <summary>
        /// 执行表达式，返回表达式结果
        /// </summary>
        public TableContent Result
        {
            get
            {
                TableContent tc = null;
                //表达式未通过验证时无结果
                if (ExpressionItems == null)
                    return tc;
                // Operand stack: each operator replaces its two top entries with one
                // VariantResult.
                Stack<IResult> result_stack = new Stack<IResult>();
                //在副本上计算，表达式可重复求值
                Stack<string> items = new Stack<string>(ExpressionItems.Reverse());
                while (items.Count() > 0)
                {
                    if (IsOperator(items.Peek()[0]))
                    {
                        // The right operand is on top, so it is popped first, which keeps '-' and
                        // '/' in text order as x op y. For $a $b $c * +, the three operands are
                        // pushed, '*' forms $b*$c, then '+' adds $a to it.
                        IResult y = result_stack.Pop();
                        IResult x = result_stack.Pop();
                        switch (items.Pop()[0])
                        {
                            case '+':
                                result_stack.Push(new VariantResult()
                                {
                                    Result = x.Result + y.Result
                                });
                                break;
                            case '-':
                                result_stack.Push(new VariantResult()
                                {
                                    Result = x.Result - y.Result
                                });
                                break;
                            case '*':
                                result_stack.Push(new VariantResult()
                                {
                                    Result = x.Result * y.Result
                                });
                                break;
                            case '/':
                                result_stack.Push(new VariantResult()
                                {
                                    Result = x.Result / y.Result
                                });
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // Operands are created during evaluation, so variable values come from VM
                        // now rather than at parse time.
                        result_stack.Push(CreateByItem(items.Pop(), VM));
                    }
                }
                // The single remaining entry holds the value of the whole expression.
                tc = result_stack.Pop().Result;
                return tc;
            }
        }


        /// <summary>
        /// Thrown by the scanner states and caught in Parse.
        /// </summary>
        public class ExpressionError : Exception {}

        /// <summary>
        /// 表达式扫描状态机（自动状态转换）
        /// </summary>
        public abstract class ParseState
        {
            /// <summary>
            /// 转至下一个状态转换类
            /// </summary>
            /// <param name="val">输入的字符串值</param>
            /// <returns>下一个状态转换类索引</returns>
            public abstract int TurnNext(char val);
        }

        /// <summary>
        /// 根状态（加入新的状态，需在此修改判断条件）
        /// </summary>
        public class RootState : ParseState
        {
            /// <summary>
            /// Picks the state for a new token from its first character, and that character becomes
            /// part of the token. Any other character, digits and letters included, throws
            /// ExpressionError and aborts the whole parse.
            /// </summary>
            public override int TurnNext(char val)
            {
                int next_state = 0;
                switch (val)
                {
                    case '$':
                        next_state = 2;//变量
                        break;

                    case '*':
                    case '+':
                    case '-':
                    case '/':
                        next_state = 1;//运算符
                        break;

                    case '(':
                    case ')':
                        next_state = 3;
                        break;

                    //数值等无法识别的字符
                    default:
                        throw new ExpressionError();
                }
                return next_state;
            }
        }

        /// <summary>
        /// （）运算块
        /// </summary>
        public class BlockState : ParseState
        {
            //左括号已由根状态读入
            protected int pos = 1;

            /// <summary>
            /// pos counts open parentheses. When the matching ')' brings it to 0, that ')' is still
            /// kept in the token, and the next character ends the block. For "($a+$b)*$c", the
            /// block token is "($a+$b)" and '*' then ends it.
            /// </summary>
            public override int TurnNext(char val)
            {
                //上一个字符是块的右括号，为下一个块重新计数
                if (pos == 0)
                {
                    pos = 1;
                    return 0;
                }
                int next_state = 3;
                switch (val)
                {
                    case '(':
                        pos++;
                        break;
                    case ')':
                        pos--;
                        break;
                    default:
                        break;
                }
                return next_state;
            }
        }

        /// <summary>
        /// 运算符
        /// </summary>
        public class OperatorState : ParseState
        {
            /// <summary>
            /// Consecutive operator characters stay in one token; any other character ends the
            /// operator token and is re-read by RootState.
            /// </summary>
            public override int TurnNext(char val)
            {
                int next_state = 0;
                switch (val)
                {
                    case '*':
                    case '+':
                    case '-':
                    case '/':
                        next_state = 1;
                        break;

                    default:
                        next_state = 0;
                        break;
                }
                return next_state;
            }
        }

        /// <summary>
        /// 变量状态
        /// </summary>
        public class VarOrFuncState : ParseState
        {
            /// <summary>
            /// Reads the character after '$': an 'F' sends the token to FunctionState, anything
            /// else to VariantState, and the character joins the token either way.
            /// </summary>
            public override int TurnNext(char val)
            {
                int next_state = 2;//先做变量块扫描
                if (Object.Equals(val, 'F'))
                    next_state = 5;
                else
                    next_state = 4;
                return next_state;
            }
        }

        /// <summary>
        /// 变量（数值、变量名称）
        /// </summary>
        public class VariantState : ParseState
        {
            //变量名首字符已由 VarOrFuncState 读入，此处读到的都不是首字符
            protected int seek = 1;

            /// <summary>
            /// Letters and digits continue the name. Any other character, such as an operator or
            /// parenthesis, ends it and is re-read by RootState.
            /// </summary>
            public override int TurnNext(char val)
            {
                if (Char.IsNumber(val) && seek == 0)
                    throw new ExpressionError();

                int next_state = 4;
                if (!(Char.IsNumber(val) || Char.IsLetter(val)))
                    next_state = 0;

                return next_state;
            }
        }

        /// <summary>
        /// 函数（自定义函数）
        /// </summary>
        public class FunctionState : ParseState
        {
            /// <summary>
            /// bBlock records that the argument list has opened; before that, every character,
            /// operators included, joins the function name. pos counts the parenthesis nesting
            /// inside the list.
            /// </summary>
            protected bool bBlock = false;
            protected int pos = 0;
            /// <summary>
            /// The character after the ')' that closes the argument list ends the token, so
            /// "$F_AddDigit($a)+$b" yields "$F_AddDigit($a)" and then '+'.
            /// </summary>
            public override int TurnNext(char val)
            {
                //上一个字符是函数的右括号，为下一个函数重新开始
                if (bBlock && pos == 0)
                {
                    bBlock = false;
                    return 0;
                }
                int next_state = 5;
                switch (val)
                {
                    case '(':
                        bBlock = true;
                        pos++;
                        break;
                    case ')':
                        pos--;
                        break;
                    default:
                        break;
                }
                return next_state;
            }
        }
    }
}
