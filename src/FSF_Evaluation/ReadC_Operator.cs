/*
 * Runs a postfix token array over one shared stack. Each token is classified by
 * TextControl.judgeTypeFromOperator, which also receives the composite type table. A recognised
 * operator goes to the matching singleton strategy, which pops its operands and pushes its result;
 * any other token is pushed as an operand. Operands therefore have to come before their operator,
 * and after the loop the stack top holds the value of the expression.
 */
using System.Collections.Generic;
using TypeInfomation;

namespace FSF_Evaluation
{
    class ReadC_Operator
    {

        /// <summary>
        /// Only written and used inside ChangeStrategy, so nothing carries over from one token to
        /// the next.
        /// </summary>
        private ReadC_OpStrategy currentStrategy;
        private CompositeTypeTable compTypeTable;
        private CompositeValueTable compValueTable;
        public ReadC_Operator(CompositeTypeTable compTypeTable, CompositeValueTable compValueTable)
        {
            this.compTypeTable = compTypeTable;
            this.compValueTable = compValueTable;
        }
        public void ChangeStrategy(ReadC_OpStrategy newStrategy,Stack<string> stack,string token)
        {
            currentStrategy = newStrategy;
            currentStrategy.Read(stack,token);
        }
        public void readToken(Stack<string> stack,string[] tokens)
        {

            for (int i = 0; i < tokens.Length; i++)
            {
                switch (TextControl.judgeTypeFromOperator(tokens[i], compTypeTable))
                {
                    case "num":
                        ChangeStrategy(ReadC_NumType.getInstance(), stack, tokens[i]);
                        break;
                    case "set":
                        ChangeStrategy(ReadC_SetType.getInstance(), stack, tokens[i]);
                        break;
                    case "seq":
                        ChangeStrategy(ReadC_SeqType.getInstance(), stack, tokens[i]);
                        break;
                    case "map":
                        ChangeStrategy(ReadC_MapType.getInstance(), stack, tokens[i]);
                        break;
                    case "comp":
                        // The composite strategy is the only one given the tables. Being a
                        // singleton, it keeps the tables from the first evaluation that reached
                        // this case.
                        ChangeStrategy(ReadC_CompType.getInstance(compTypeTable, compValueTable), stack, tokens[i]);
                        break;
                    case "relation":
                        ChangeStrategy(ReadC_RelationType.getInstance(), stack, tokens[i]);
                        break;
                    case "logical":
                        ChangeStrategy(ReadC_LogicalType.getInstance(), stack, tokens[i]);
                        break;
                    default:
                        // Numbers, literals and set, sequence or map strings all arrive here and
                        // are pushed unchanged.
                        stack.Push(tokens[i]);
                        break;
                }
            }
            
        }
    }
}
