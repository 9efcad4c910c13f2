/*
 * Variant of TestCase for list and set operands: each operand1 entry is itself a list of strings,
 * while operand2 stays a flat list. The setters keep the caller's list and the getters return the
 * live ones. Unlike TestCase, it prints through Console directly.
 */
using System;
using System.Collections.Generic;

namespace TypeInfomation
{
    public class TestCaseOfSet
    { //リスト型、セット型を扱うためのテストケースの格納クラス
        private List<List<string>> operand1;
        private List<string> operand2;

        public TestCaseOfSet()
        {
            operand1 = new List<List<string>>();
            operand2 = new List<string>();
        }

        /// <summary>
        /// Appends to both lists together, so the i-th inner list pairs with the i-th operand2
        /// value.
        /// </summary>
        public void add(List<string> t1, string t2)
        {
            this.operand1.Add(t1);
            this.operand2.Add(t2);
        }

        public List<List<string>> getOperand1()
        {
            return operand1;
        }

        public List<string> getOperand2()
        {
            return operand2;
        }

        public void setOperand1(List<List<string>> operand1)
        {
            this.operand1 = operand1;
        }

        public void setOperand2(List<string> operand2)
        {
            this.operand2 = operand2;
        }

        public void addOperand1(List<string> t1)
        {
            this.operand1.Add(t1);
        }

        public void addOperand2(string t2)
        {
            this.operand2.Add(t2);
        }

        private void printList(List<string> list)
        {
            int i = 0;
            foreach (String str in list)
            {
                i++;
                if (i != list.Count)
                {
                    Console.Write(str + ", ");
                }
                else
                {
                    Console.Write(str);
                }                     
            }
        }

        /// <summary>
        /// Wraps each inner list in brackets with a comma between lists. For example, [[a, b],[c]]
        /// and [x] print as operand1 = [ [a, b] , [c]  ] , operand2 = [x], followed by a newline.
        /// </summary>
        public void showTestCase()
        {
            int i = 0;
            Console.Write("operand1 = [");
            foreach (List<string> list in operand1)
            {
                i++;
                Console.Write(" [");
                printList(list);
                if (i != operand1.Count)
                {
                    Console.Write("] ,");
                }
                else
                {
                    Console.Write("] ");
                }
                
            }
            Console.Write(" ] , operand2 = [");
            printList(operand2);
            Console.WriteLine("]");
        }

        /// <summary>
        /// Same bracketed layout as showTestCase for operand1 alone, with no label and no line
        /// break afterwards.
        /// </summary>
        public void showOperand1()
        {
            int i = 0;
            Console.Write("[");
            foreach (List<string> list in operand1)
            {
                i++;
                Console.Write(" [");
                printList(list);
                if (i != operand1.Count)
                {
                    Console.Write("] ,");
                }
                else
                {
                    Console.Write("] ");
                }
            }
            Console.Write(" ]");
        }
    }
}
