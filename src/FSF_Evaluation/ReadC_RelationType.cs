/*
 * Evaluates comparison operators on the top two stack entries and pushes "true" or "false".
 * judgeType on both operands picks the comparison. For "string", only = and <> are compared, and
 * any other operator gives "error" followed by the operator. "real", "int" and "nat0" are all
 * compared as floats. For any other judgeType answer, the two operands are consumed and nothing is
 * pushed.
 */
using System;
using System.Collections.Generic;
using TypeInfomation;
namespace FSF_Evaluation
{
    class ReadC_RelationType : ReadC_OpStrategy
    {
        private static ReadC_RelationType instance;
        private ReadC_RelationType() { }
        public static ReadC_RelationType getInstance()
        {

            if (instance == null)
            {
                instance = new ReadC_RelationType();
            }

            return instance;
        }
        public void Read(Stack<string> stack, string token)
        {
            string operand2 = stack.Pop();
            // The top entry is the right-hand operand, so tokens "3 5 <" compare 3 < 5 and push
            // "true".
            string operand1 = stack.Pop();
            switch (TextControl.judgeType(operand1, operand2))
            {
                case "string":
                    stack.Push(CompareStringValue(operand1, operand2, token));
                    break;
                case "real":
                case "int":
                case "nat0":
                    stack.Push(CompareIntValue(operand1, operand2, token));
                    break;
            }
        }
        /// <summary>
        /// Gives the lowercase words that the logical strategy matches; bool.ToString would give
        /// "True" or "False".
        /// </summary>
        private string FixSOFLForm(bool b)
        {
            if (b)
                return "true";
            else
                return "false";
        }
        private string CompareStringValue(string operand1, string operand2, string op)
        {
            if (op == "=" || op == "<>")
            {
                return FixSOFLForm(CompareString(operand1, operand2, op));
            }
            return "error" + op;
        }
        private string CompareIntValue(string operand1, string operand2, string op)
        {

                return FixSOFLForm(CompareInt(operand1, operand2, op));

        }
        /// <summary>
        /// The flag starts true for "&lt;&gt;", and equal strings return its negation. So "a" = "a"
        /// gives true and "a" &lt;&gt; "a" gives false, and any other operator acts as "=".
        /// </summary>
        private bool CompareString(string operand1, string operand2, string op)
        {
            bool opflag = false;
            if (op == "<>")
                opflag = !opflag;

            if (operand1 == operand2)
                return !opflag;

            return opflag;
        }
        private bool CompareInt(string operand1, string operand2, string op)
        {
            // Parsing as float makes "2" and "2.0" equal. Integers above 16777216 can round
            // together, so 16777217 = 16777216 gives true.
            float num1 = float.Parse(operand1);
            float num2 = float.Parse(operand2);
            switch (op)
            {
                case "=":
                    return num1 == num2;
                case ">":
                    return num1 > num2;
                case ">=":
                    return num1 >= num2;
                case "<":
                    return num1 < num2;
                case "<=":
                    return num1 <= num2;
                case "<>":
                    return !(num1 == num2);
                default:
                    // An unknown operator is printed and counts as false, so "false" is pushed.
                    Console.WriteLine("error: not define " + op);
                    return false;

            }
        }
    }
}
