/*
 * Evaluates not, and and or over truth values written as the strings "true", "false" and "nil".
 * Not swaps "true" and "false" and maps anything else to "nil". And and or only ever push "true"
 * or "false", treating any operand that is not exactly "true" as false. Tokens other than these
 * three leave the stack unchanged.
 */
using System;
using System.Collections.Generic;

namespace FSF_Evaluation
{
    class ReadC_LogicalType : ReadC_OpStrategy
    {
        private static ReadC_LogicalType instance;
        private ReadC_LogicalType()
        {

        }
        public static ReadC_LogicalType getInstance()
        {

            if (instance == null)
            {
                instance = new ReadC_LogicalType();
            }

            return instance;
        }
        public void Read(Stack<string> stack, string token)
        {
            string operand1, operand2;
            switch (token)
            {
                case "not":
                    operand1 = stack.Pop();
                    stack.Push(Not(operand1));
                    break;
                case "and":
                    // Both operations are symmetric, so it does not matter that operand1 holds the
                    // top, right-hand entry.
                    operand1 = stack.Pop();
                    operand2 = stack.Pop();
                    stack.Push(And(operand1, operand2));
                    break;
                case "or":
                    operand1 = stack.Pop();
                    operand2 = stack.Pop();
                    stack.Push(Or(operand1, operand2));
                    break;
            }
        }
        private string Not(string operand)
        {
            switch (operand)
            {
                case "true":
                    return "false";
                case "nil":
                    return "nil";
                case "false":
                    return "true";
            }
            // Operands outside the three words, such as "1", also give "nil".
            return "nil";
        }
        private string And(string operand1, string operand2)
        {
            // Only the exact string "true" counts, so And("true", "nil") gives "false", and so
            // does Or("nil", "false").
            if (operand1.Equals("true") && operand2.Equals("true"))
                return "true";
            else
                return "false";
        }
        private string Or(string operand1, string operand2)
        {
            if (operand1.Equals("true") || operand2.Equals("true"))
                return "true";
            else
                return "false";
        }
    }
}
