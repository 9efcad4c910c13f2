/*
 * Evaluates set operators on sets stored on the stack as strings. They are parsed into
 * List<string> by TextControl and written back with GetStringSetFromList. card, get, subset and
 * psubset push a count, an element or "true"/"false", and power hands the element array to
 * TextControl.GetPowerSetValue. Binary operators pop the right-hand operand first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TypeInfomation;

namespace FSF_Evaluation
{
    class ReadC_SetType:ReadC_OpStrategy
    {
        private static ReadC_SetType instance;
        private ReadC_SetType() { }
        public static ReadC_SetType getInstance()
        {

            if (instance == null)
            {
                instance = new ReadC_SetType();
            }

            return instance;
        }
        public void Read(Stack<string> stack, string token)
        {
            string operand1;
            switch (token)
            {
                case "card":
                    operand1 = stack.Pop();
                    stack.Push("" + card(operand1));
                    break;
                case "get":
                    operand1 = stack.Pop();
                    stack.Push(get(operand1) + "");
                    break;
                case "dunion":
                    operand1 = stack.Pop();
                    stack.Push(GetString(dunion(operand1)) + "");
                    break;
                case "dinter":
                    operand1 = stack.Pop();
                    stack.Push(GetString(dinter(operand1)) + "");
                    break;
                case "power":
                    operand1 = stack.Pop();
                    stack.Push(TextControl.GetPowerSetValue(GetList(operand1).ToArray()));
                    break;
                case "union":
                    // operand2 is declared in this case but shares the switch block's scope, so
                    // the later cases reuse it; without this declaration they would not compile.
                    string operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    stack.Push(GetString(union(operand1, operand2)) + "");
                    break;
                case "inter":
                    operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    stack.Push(GetString(inter(operand1, operand2)) + "");
                    break;
                case "diff":
                    operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    stack.Push(GetString(diff(operand1, operand2)) + "");
                    break;
                case "subset":
                    operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    stack.Push(subset(operand1, operand2) + "");
                    break;
                case "psubset":
                    operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    stack.Push(psubset(operand1, operand2) + "");
                    break;
            }
        }

        private List<string> GetList(string value)
        {
           return TextControl.GetListFromString(value);
        }
        private List<List<string>> GetListOfList(string stringValue)
        {
            return TextControl.GetListOfList(stringValue);
        }

        private string GetString(List<string> list)
        {
            return TextControl.GetStringSetFromList(list);
        }

        /// <summary>
        /// Counts the parsed entries as they are, without removing repeats.
        /// </summary>
        private int card(string operand)
        {
            return GetList(operand).Count();
        }
        /// <summary>
        /// Returns the last parsed element; an empty set throws InvalidOperationException.
        /// </summary>
        private string get(string operand)
        {
            return GetList(operand).Last();
        }
        /// <summary>
        /// True when every left element is also on the right, so an empty left set gives "true".
        /// </summary>
        private string subset(string operand1, string operand2)
        {
            List<string> list1 = GetList(operand1);
            List<string> list2 = GetList(operand2);
            foreach (var value in list1)
            {
                if (!list2.Contains(value))
                    return "false";
            }
            return "true";
        }
        /// <summary>
        /// With {a} and {a,b}, the reverse check is false and the forward check is true, giving
        /// "true". Equal sets fail the reverse check and give "false".
        /// </summary>
        private string psubset(string operand1, string operand2)
        {
            // A proper subset is a subset that does not hold every element of the other set.
            if (subset(operand2,operand1).Equals("false") && subset(operand1,operand2).Equals("true"))
                return "true";
            return "false";
        }
        /// <summary>
        /// Keeps the left order and appends right-hand elements not yet present: {a,b} with {b,c}
        /// gives a, b, c.
        /// </summary>
        private List<string> union(string operand1, string operand2)
        {
            List<string> list1 = GetList(operand1);
            List<string> list2 = GetList(operand2);
            foreach (var value in list2)
            {
                if (!list1.Contains(value))
                    list1.Add(value);
            }
            return list1;
        }
        /// <summary>
        /// Walks the right-hand list, so the result follows its order: {a,b} with {b,a} gives b, a.
        /// </summary>
        private List<string> inter(string operand1, string operand2)
        {
            List<string> list1 = GetList(operand1);
            List<string> list2 = GetList(operand2);
            List<string> resultList = new List<string>();
            foreach (var value in list2)
            {
                if (list1.Contains(value))
                    resultList.Add(value);
            }

            return resultList;
        }
        /// <summary>
        /// Keeps left elements absent from the right, in left order: {a,b,c} minus {b} gives a, c.
        /// </summary>
        private List<string> diff(string operand1, string operand2)
        {
            List<string> list1 = GetList(operand1);
            List<string> list2 = GetList(operand2);
            List<string> resultList = new List<string>();
            foreach (var value in list1)
            {
                if (!list2.Contains(value))
                    resultList.Add(value);
            }

            return resultList;

        }

        /// <summary>
        /// Folds union over the member sets, serializing and reparsing the accumulated list at each
        /// step; the fold starts from an empty list.
        /// </summary>
        private List<string> dunion(string operand1)
        {
            List<List<string>> listOfList = GetListOfList(operand1);
            List<string> resultList = new List<string>();
            foreach(var list in listOfList)
            {
                resultList = union(GetString(resultList), GetString(list));
            }
            // The first entry of the folded list is removed before returning. RemoveAt throws
            // ArgumentOutOfRangeException if the fold produced no entries.
            resultList.RemoveAt(0);
            return resultList;
        }

        /// <summary>
        /// Starts from the union of all members and intersects it with each member in turn: for
        /// {{a,b},{b,c}} the list goes a, b, c, then a, b, then b. The order follows the last
        /// member, since inter walks its second argument.
        /// </summary>
        private List<string> dinter(string operand1)
        {
            List<List<string>> listOfList = GetListOfList(operand1);
            List<string> resultList = dunion(operand1);
            foreach (var list in listOfList)
            {
                resultList = inter(GetString(resultList), GetString(list));
            }
            return resultList;
        }
    }
}
