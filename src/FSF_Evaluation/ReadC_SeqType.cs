/*
 * Evaluates sequence operators on two kinds of value. Strings that start with '[' and end with ']'
 * are parsed into element lists by TextControl; any other string is treated as a sequence of its
 * characters. Each helper checks which kind it has and works on that form. Sequence results are
 * written back with GetStringSeqFromList, while elems produces a set. Binary conc pops the
 * right-hand operand first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TypeInfomation;

namespace FSF_Evaluation
{
    class ReadC_SeqType:ReadC_OpStrategy
    {
        private static ReadC_SeqType instance;
        private ReadC_SeqType() { }
        public static ReadC_SeqType getInstance()
        {

            if (instance == null)
            {
                instance = new ReadC_SeqType();
            }

            return instance;
        }
        public void Read(Stack<string> stack, string token)
        {
            
            string operand;
            switch (token)
            {
                case "len":
                    operand = stack.Pop();
                    stack.Push("" + len(operand));
                    break;
                case "hd":
                    operand = stack.Pop();
                    stack.Push(hd(operand));
                    break;
                case "tl":
                    operand = stack.Pop();
                    stack.Push(tl(operand));
                    break;
                case "elems":
                    operand = stack.Pop();
                    stack.Push(elem(operand));
                    break;
                case "inds":
                    operand = stack.Pop();
                    stack.Push(inds(operand));
                    break;
                case "conc":
                    operand = stack.Pop();
                    string operand2 = stack.Pop();
                    // conc places its second argument first. Popping the right-hand operand into
                    // operand and the left one into operand2 therefore keeps source order: "ab cd
                    // conc" gives "abcd".
                    stack.Push(conc(operand, operand2));
                    break;
                case "dconc":
                    operand = stack.Pop();
                    stack.Push(dconc(operand));
                    break;
            }
        }

        private List<string> GetList(string value)
        {
            return TextControl.GetListFromString(value);
        }
        private string GetString(List<string> list)
        {
            return TextControl.GetStringSeqFromList(list);
        }
        /// <summary>
        /// Needs '[' first and ']' last, so "[]" qualifies while "" and "[" do not.
        /// </summary>
        private bool IsSeqValue(string value)
        {
            if (value.Count() >=1 &&  value.First() == '[' &&  value.Last() == ']')
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Only the first two characters are checked, so any value starting with "[[" is taken as a
        /// sequence of sequences.
        /// </summary>
        private bool IsSeqofSeqValue(string value)
        {
            if (value.Count() >= 2 && value.First() == '[' && value[1] == '[')
            {
                return true;
            }
            return false;
        }
        //元の型がわからない
        private int len(string operand)
        {
            // For a plain string the length is its character count: "abc" gives 3.
            if (IsSeqValue(operand))
            {
                return GetList(operand).Count();
            }
            return operand.Count();
        }
        /// <summary>
        /// Both branches throw InvalidOperationException on an empty list or empty string. For a
        /// plain string the first character is returned, so "abc" gives "a".
        /// </summary>
        private string hd(string operand)
        {
            if (IsSeqValue(operand))
            {
                return GetList(operand).First();
            }
                return "" + operand.First();
        }
        private string tl(string operand)
        {
            if (IsSeqValue(operand))
            {
                List<string> list = GetList(operand);
                list.RemoveAt(0);
                return GetString(list);
            }
            // Drops the first character: "abc" gives "bc", "a" gives "", and "" throws
            // ArgumentOutOfRangeException.
            return operand.Substring(1, operand.Count()-1);
        }
        /// <summary>
        /// Keeps the first occurrence of each element, in order. For a plain string the elements
        /// are single characters, so "abca" gives the set of a, b and c.
        /// </summary>
        private string elem(string operand)
        {
            if (IsSeqValue(operand))
            {
                List<string> operandList = GetList(operand);
                List<string> elems = new List<string>();
                foreach (var str in operandList)
                {
                    if (!elems.Contains(str))
                        elems.Add(str);
                }
                return TextControl.GetStringSetFromList(elems);
            }
            else
            {
                List<char> operandList = operand.ToList();
                List<string> elems = new List<string>();
                foreach (var c in operandList)
                {
                    string str = c.ToString();
                    if (!elems.Contains(str))
                        elems.Add(str);
                }
                return TextControl.GetStringSetFromList(elems);
            }
        }

        /// <summary>
        /// Indices are 1-based up to len, so "abc" gives the sequence 1, 2, 3 and an empty string
        /// gives an empty sequence. len is recomputed, and the operand reparsed, on each pass of
        /// the loop.
        /// </summary>
        private string inds(string operand)
        {
            List<string> list = new List<string>();
            for (int i = 1; i <= len(operand); i++)
            {
                list.Add("" + i);
            }
            return GetString(list);
        }

        private string conc(string operand1, string operand2)
        {
            // If either side is bracketed, both are parsed as lists, even a plain string on the
            // other side.
            if (IsSeqValue(operand1) || IsSeqValue(operand2))
            {
                // The result starts with operand2's elements, followed by operand1's. Empty
                // strings are skipped, so that conc with "[]" adds no blank element.
                List<string> list = GetList(operand2);
                list.RemoveAll(value => value.Equals(""));
                foreach (var value in GetList(operand1))
                {
                    if (!value.Equals(""))
                    {
                        list.Add(value);
                    }
                }
                return GetString(list);
            }
            else
            {
                // Plain strings are joined with operand2 first: conc("cd", "ab") gives "abcd".
                string str = "";
                foreach (var c in operand2.ToList())
                {
                    str += c.ToString();
                }
                foreach (var c in operand1.ToList())
                {
                    str += c.ToString();
                }
                return str;

            }
        }
        /// <summary>
        /// conc(result, x) puts x before result, so the inner lists are reversed first to come out
        /// in their original order. [[a],[b]] is folded as b and then a, which yields a followed by
        /// b.
        /// </summary>
        private string dconc(string operand1)
        {
            if (IsSeqofSeqValue(operand1))
            {
                List<List<string>> listlist = TextControl.GetListOfList(operand1);
                string result = "[]";
                listlist.Reverse();
                foreach (var str in listlist)
                {
                    result = conc(result, GetString(str));
                    // Prints each intermediate result.
                    TextControl.Println(result);
                }
                // The final character of the folded result is replaced by "]".
                return result.Remove(result.Count() - 1) + "]";
            }
            else
            {
                List<string> opList = GetList(operand1);
                string result = "";
                foreach(var str in opList)
                {
                    // conc(str, result) places str after result, so plain string elements are
                    // joined in list order: "ab" and "cd" give "abcd".
                    result = conc(str, result);
                }
                return result;
            }
        }
    }
}
