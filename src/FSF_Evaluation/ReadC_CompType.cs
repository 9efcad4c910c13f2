/*
 * Evaluates the composite-value tokens that the operator dispatcher hands over. A "." token pops
 * two operands and pushes the field value found in the shared CompositeValueTable, looked up by
 * the earlier operand and then the later one. "modify" leaves the stack as it is. Any other token
 * goes to mk_comp, which cuts the first three characters off the token, looks that name up in the
 * CompositeTypeTable and prints its entry count, pushing nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TypeInfomation;

namespace FSF_Evaluation
{
    class ReadC_CompType:ReadC_OpStrategy
    {
        private static ReadC_CompType instance;
        private CompositeTypeTable compTypeTable;
        private CompositeValueTable compValueTable;
        private ReadC_CompType(CompositeTypeTable compTypeTable, CompositeValueTable compValueTable)
        {
            this.compTypeTable = compTypeTable;
            this.compValueTable = compValueTable;
        }
        /// <summary>
        /// The tables are bound only on the first call; every later call returns that same instance
        /// with the original tables, whatever tables it is given.
        /// </summary>
        public static ReadC_CompType getInstance(CompositeTypeTable compTypeTable, CompositeValueTable compValueTable)
        {

            if (instance == null)
            {
                instance = new ReadC_CompType(compTypeTable, compValueTable);
            }

            return instance;
        }

        public void Read(Stack<string> stack,string token)
        {

            List<string> operandList = new List<string>();
            switch (token)
            {
                case ".":
                    // The first pop is the top entry, so Reverse puts the earlier-pushed operand
                    // first: for tokens "p x ." the lookup is compValueTable["p"]["x"].
                    operandList.Add(stack.Pop());
                    operandList.Add(stack.Pop());
                    operandList.Reverse();

                    stack.Push(reference(operandList[0], operandList[1]));
                    return;
                case "modify":
                    return;
            }
            mk_comp(stack, token);
        }

        private string reference(string operand1,string operand2)
        {
            Console.WriteLine("---------- op1" + operand2);
             return compValueTable[operand1][operand2];
        }
        private string mk_comp(Stack<string> stack,string token)
        {
            // Remove(0, 3) drops the first three characters, so "abcPoint" gives "Point"; a token
            // shorter than three characters throws ArgumentOutOfRangeException.
            string structName = token.Remove(0, 3);
            Console.WriteLine("aaa:" +compTypeTable[structName].typeTable.Count());
            return "";
        }
    }
}
