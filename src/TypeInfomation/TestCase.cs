/*
 * Stores one test case as two lists of strings, operand1 and operand2. add appends to both, so
 * index i in each list refers to the same pair. addOperand1 and addOperand2 grow one list alone,
 * and FieldAndValues.setTestCase fills operand1 this way. The getters return the live lists and
 * the setters keep the caller's list object itself, so later changes on either side are shared.
 */
using System;
using System.Collections.Generic;

namespace TypeInfomation
{
    public class TestCase
    { //テストデータ格納用クラス
        private List<string> operand1;
        private List<string> operand2;

        public TestCase()
        {
            operand1 = new List<string>();
            operand2 = new List<string>();
        }

        public void add(string t1, string t2)
        {
            operand1.Add(t1);
            operand2.Add(t2);
        }

        public List<string> getOperand1()
        {
            return operand1;
        }

        public List<string> getOperand2()
        {
            return operand2;
        }

        public void setOperand1(List<string> operand1)
        {
            this.operand1 = operand1;
        }

        public void setOperand2(List<string> operand2)
        {
            this.operand2 = operand2;
        }

        public void addOperand1(string t1)
        {
            this.operand1.Add(t1);
        }

        public void addOperand2(string t2)
        {
            this.operand2.Add(t2);
        }

        //DEL=deleteItem, INS=instetItem のときに使う
        public bool findValue(string value)
        {
            // Checks operand1 first, then operand2, with exact ordinal string comparison, and
            // returns on the first match; two empty lists give false.
            string listData;

            foreach (string t in operand1)
            {
                listData = t;
                if (listData.Equals(value))
                {
                    return true;
                }
            }

            foreach (string t in operand2)
            {
                listData = t;
                if (listData.Equals(value))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Separates items with ", " but writes the last one bare, e.g. [a, b, c] prints as a, b,
        /// c; an empty list prints nothing.
        /// </summary>
        private void printList(List<string> list)
        {
            int i = 0;
            foreach (String str in list)
            {
                i++;
                if (i != list.Count)
                {
                    TextControl.Print(str + ", ");
                }
                else
                {
                    TextControl.Print(str);
                }
                
            }
        }

        public void showTestCase()
        {
            TextControl.Print("operand1 = [");
            printList(operand1);
            TextControl.Print("] , operand2 = [");
            printList(operand2);
            TextControl.Println("]");
        }

        /// <summary>
        /// Uses caller-supplied labels and follows every item with a space, including the last,
        /// e.g. x = [1 2 ] , y = [3 ].
        /// </summary>
        public void showTestCase(string operandName1, string operandName2)
        {
            TextControl.Print(operandName1 + " = [");
            foreach (string str in operand1)
            {
                TextControl.Print(str + " ");
            }
            TextControl.Print("] , " + operandName2 + " = [");
            foreach (string str in operand2)
            {
                TextControl.Print(str + " ");
            }
            TextControl.Println("]");
        }
    }
}
