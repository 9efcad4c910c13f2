/*
 * Issues numbered symbols AsSym0, AsSym1 and so on, keeping each one issued in the list so IsAsSym
 * can recognise it; ClearAll empties the list and resets the counter so numbering restarts at
 * AsSym0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoTestCaseGeneration;

namespace TestCaseGenerationTool
{
    public class AssumptionSym : List<string>
    {
        private int count;

        public AssumptionSym()
        {
            this.count = 0;
        }

        public void ClearAll()
        {
            this.count = 0;
            this.Clear();
        }

        public string GetNextAsSym()
        {
            this.Add("AsSym" + count);
            this.count += 1;
            return this.Last();
        }

        public string GetAsSym()
        {
            return this.Last();
        }


        public bool IsAsSym(string operand)
        {
            return this.Contains(operand);
        }


    }
}
