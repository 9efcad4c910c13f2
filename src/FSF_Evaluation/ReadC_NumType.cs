/*
 * Applies the arithmetic operators +, -, * and / to the top two stack entries.
 * TextControl.judgeType looks at both operands. On "real" the calculation runs in float and the
 * result is rounded to six decimal places; on "string" the result is "nil"; on any other answer
 * both operands are parsed as int. The second pop is the left-hand operand, so tokens "7 2 -" give
 * "5".
 */
using System;
using System.Collections.Generic;
using TypeInfomation;

namespace FSF_Evaluation
{
    class ReadC_NumType : ReadC_OpStrategy

    {
        private static ReadC_NumType instance;
        private ReadC_NumType() { }
        public static ReadC_NumType getInstance()
        {

            if (instance == null)
            {
                instance = new ReadC_NumType();
            }

            return instance;
        }
        public void Read(Stack<string> stack, string token)
        {
            string operand2 = stack.Pop();
            string operand1 = stack.Pop();
            // The real branch returns early; the other two branches push and then reach the end of
            // the method.
            if (TextControl.judgeType(operand1, operand2) == "real")
            {
                stack.Push(CalcRealValue(operand1, operand2, token));
                return;
            }else if (TextControl.judgeType(operand1, operand2) == "string")
            {
                stack.Push("nil");
            }
            else
            {
                stack.Push(CalcIntValue(operand1, operand2, token));
            }
        }
        /// <summary>
        /// Integer "/" truncates toward zero, so 7/2 gives "3" and -7/2 gives "-3". A zero divisor
        /// throws DivideByZeroException, and text that is not an integer throws FormatException.
        /// Overflow wraps in the default unchecked context.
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
            // Any other operator pushes "nil", with both operands already consumed.
            return "nil";
        }
        /// <summary>
        /// The float results are widened to double and rounded. So 0.1 + 0.2, which float stores as
        /// about 0.30000001, comes out as "0.3". A zero divisor gives infinity or NaN instead of
        /// throwing.
        /// </summary>
        private string CalcRealValue(string operand1, string operand2, string op)
        {
            float num1 = float.Parse(operand1);
            float num2 = float.Parse(operand2);

            switch (op)
            {
                case "+":
                    return "" +Math.Round(num1 + num2,6);
                case "-":
                    return "" + Math.Round(num1 - num2,6);
                case "*":
                    return "" + Math.Round(num1 * num2,6);
                case "/":
                    return "" + Math.Round(num1 / num2,6);

            }
            return "nil";
        }

    }
}
