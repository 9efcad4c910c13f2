/*
 * The public entry point for evaluating a condition string. Read splits the condition on spaces
 * with TextControl.mysplit2 and runs a new ReadC_Operator over a fresh stack, using the composite
 * tables held here. It returns the stack top as the result. The private helpers below compare and
 * calculate on popped operand pairs, parsing comparison operands as int instead of float.
 */
using System;
using System.Collections.Generic;
using TypeInfomation;

namespace FSF_Evaluation
{
  public  class ReadCondition
    {
        private CompositeTypeTable compTypeTable;
        private CompositeValueTable compValueTable;

        public ReadCondition(CompositeTypeTable compTypeTable, CompositeValueTable compValueTable)
        {
            this.compTypeTable = compTypeTable;
            this.compValueTable = compValueTable;
        }
        /// <summary>
        /// Leaves both tables null. Read then passes those nulls to ReadC_Operator and, through it,
        /// to judgeTypeFromOperator.
        /// </summary>
        public ReadCondition()
        {

        }

        /// <summary>
        /// 条件式を評価し，その結果を返す関数
        /// </summary>
        /// <param name="condition">処理する条件の文字列</param>
        public string Read(string condition)
        {
            Stack<string> stack = new Stack<string>();
            string[] tokens = TextControl.mysplit2(condition, ' ');
            // A new operator is made per call, but its strategies are singletons, so the composite
            // strategy keeps the tables from the first call that reached it.
            ReadC_Operator rcOp = new ReadC_Operator(compTypeTable, compValueTable);
            rcOp.readToken(stack, tokens);

            // Peek leaves the value on the stack and ignores entries below it, so tokens "1 2"
            // return "2". An empty stack throws InvalidOperationException.
            return stack.Peek();
        }

        /// <summary>
        /// Pops the right-hand operand first and dispatches on judgeType. Type answers other than
        /// string, real, int and nat0 give "nil".
        /// </summary>
        private string ReadRelationTypeOperators(string[] tokens, Stack<string> stack, int count, int i)
        {
            string operand2 = stack.Pop();
            string operand1 = stack.Pop();
            switch (TextControl.judgeType(operand1, operand2))
            {
                case "string":
                    return CompareStringValue(operand1, operand2, tokens[i]);
                case "real":
                case "int":
                case "nat0":
                    return CompareIntValue(operand1, operand2, tokens[i]);
            }
            return "nil";
        }
        private string CompareStringValue(string operand1,string operand2,string op)
        {
            if (op == "="||op=="<>")
            {
                // Concatenating a bool gives "True" or "False" with a capital letter.
                return "" + CompareString(operand1, operand2, op);
            }
            return "error" + op;
        }
        private string CompareIntValue(string operand1, string operand2, string op)
        {

            // Numbers are compared only when judgeTypeFromOperator classifies the operator as
            // "relation"; otherwise the result is "error" followed by the operator.
            if (TextControl.judgeTypeFromOperator(op, compTypeTable) == "relation")
                return "" + CompareInt(operand1, operand2, op);

            return "error" + op;
        }
        private bool CompareString(string operand1,string operand2,string op)
        {
            // The flag starts true for "<>", and equal strings return its negation, so any other
            // operator acts as "=".
            bool opflag = false;
            if (op == "<>")
                opflag = !opflag;

            if (operand1==operand2)
                return !opflag;

            return opflag;
        }
        private bool CompareInt(string operand1,string operand2,string op)
        {
            // Because of int.Parse, decimal text such as "2.5" throws FormatException here.
            int num1 = int.Parse(operand1);
            int num2 = int.Parse(operand2);
            switch (op)
            {
                case "=":
                        return num1==num2;
                case ">":
                        return  num1>num2;
                case ">=":
                        return num1>= num2;
                case "<":
                        return num1<num2;
                case "<=":
                        return num1<=num2;
                case "<>":
                        return !(num1 == num2);
                default:
                    // An unknown operator is printed, and the comparison is false.
                    Console.WriteLine("error: not define " + op);
                    return false;

            }
        }
        private void ReadNumTypeOperators(string[] tokens, Stack<string> stack, int count, int i)
        {
            string operand2 = stack.Pop();
            string operand1 = stack.Pop();
            if (TextControl.judgeType(operand1, operand2) == "real")
            {
            }
            else
            {
                // For operands not judged "real", the integer result replaces the two popped
                // entries.
                stack.Push(CalcIntValue(operand1, operand2, tokens[i]));
            }
        }
        /// <summary>
        /// Integer division truncates toward zero, so 7/2 gives "3", and a zero divisor throws
        /// DivideByZeroException. Operators other than the four give "nil".
        /// </summary>
        private string CalcIntValue(string operand1, string operand2, string op)
        {
            int num1 = int.Parse(operand1);
            int num2 = int.Parse(operand2);
            switch (op)
            {
                case "+":
                    return "" + (num1 + num2);
                case "-":
                    return "" + (num1 - num2);
                case "*":
                    return "" + (num1 * num2);
                case "/":
                    return "" + (num1 / num2);

            }
            return "nil";
        }
        /// <summary>
        /// Unlike in the number strategy, these float results are not rounded before being turned
        /// into text.
        /// </summary>
        private string CalcRealValue(string operand1, string operand2, string op)
        {
            float num1 = float.Parse(operand1);
            float num2 = float.Parse(operand2);

            switch (op)
            {
                case "+":
                    return "" + (num1 + num2);
                case "-":
                    return "" + (num1 - num2);
                case "*":
                    return "" + (num1 * num2);
                case "/":
                    return "" + (num1 / num2);

            }
            return "nil";
        }

        private void ReadSetTypeOperators(string[] tokens, Stack<string> stack, int count, int i)
        {
            string operand2 = stack.Pop();
            string operand1 = stack.Pop();


            switch (tokens[i])
            {
                case "card":
                    break;
                case "get":
                    break;
                case "dunion":
                    break;
                case "dinter":
                    break;
                case "power":
                    break;
                case "union":
                    break;
                case "inter":
                    break;
                case "diff":
                    break;
            }
        }

        private void ReadSeqTypeOperators(string[] tokens, Stack<string> stack, int count, int i)
        {
            switch (tokens[i])
            {
                case "len":
                    break;
                case "hd":
                    break;
                case "tl":
                    break;
                case "elems":
                    break;
                case "inds":
                    break;
                case "conc":
                    break;
                case "dconc":
                    break;
            }
        }

        private void ReadMapTypeOperators(string[] tokens, Stack<string> stack, int count, int i)
        {
            switch (tokens[i])
            {
                case "dom":
                    break;
                case "rng":
                    break;
                case "override":
                    break;
                case "domrt":
                    break;
                case "domrb":
                    break;
                case "rngrt":
                    break;
                case "rngrb":
                    break;
                case "comp":
                    break;

            }
        }

        private void ReadCompTypeOperators(string[] tokens, Stack<string> stack, int count, int i)
        {
            switch (tokens[i])
            {
                case ".":

                    break;
                case "modify":
                    break;
            }

        }


    }
}
