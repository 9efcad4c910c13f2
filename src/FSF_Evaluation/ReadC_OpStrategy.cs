/*
 * Defines one step that applies a condition token to a stack of string operands.
 */
using System.Collections.Generic;

namespace FSF_Evaluation
{
    interface ReadC_OpStrategy
    {
        void Read(Stack<string> stack, string token);
    }
}
