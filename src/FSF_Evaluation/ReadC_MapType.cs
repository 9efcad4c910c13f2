/*
 * Evaluates map operators on maps stored on the stack as strings. Each case pops its operands,
 * parses maps with TextControl.GetMapFromString and sets with GetListFromString, and builds a new
 * dictionary or list. It then pushes the result back serialized: dom and rng as sets through
 * GetStringSetFromList, every other result through GetStringFromMap. The singleton keeps no state
 * between calls, and unknown tokens leave the stack unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TypeInfomation;

namespace FSF_Evaluation
{
    class ReadC_MapType: ReadC_OpStrategy
    {
        private static ReadC_MapType instance;
        private ReadC_MapType() { }
        public static ReadC_MapType getInstance()
        {

            if (instance == null)
            {
                instance = new ReadC_MapType();
            }

            return instance;
        }
        public void Read(Stack<string> stack, string token)
        {

            string operand1, operand2;
            switch (token)
            {
                case "dom":
                    operand1 = stack.Pop();
                    stack.Push(GetString(dom(operand1)));
                    break;
                case "rng":
                    operand1 = stack.Pop();
                    stack.Push(GetString(rng(operand1)));
                    break;
                case "override":
                    // For binary operators the right operand is popped first. The restriction
                    // helpers take it as their first argument, so operand1 here holds the
                    // left-hand token.
                    operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    // Override keeps the left-hand value's entries and lets the right-hand
                    // value's entries replace them on matching keys. For example, with left
                    // {a->1} and right {a->2, b->3} the result is {a->2, b->3}.
                    stack.Push(GetString(Override(operand1, operand2)));
                    break;
                case "domrt":
                    operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    // Here the right-hand token is the map and the left-hand token is the key set.
                    // With left {a} and right {a->1, c->2}, domrt pushes {a->1} and domrb pushes
                    // {c->2}.
                    stack.Push(GetString(domrt(operand2, operand1)));
                    break;
                case "domrb":
                    operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    stack.Push(GetString(domrb(operand2, operand1)));
                    break;
                case "rngrt":
                    operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    // The range restrictions match on values instead of keys. With left {1} and
                    // right {a->1, c->2}, rngrt pushes {a->1} and rngrb pushes {c->2}.
                    stack.Push(GetString(rngrt(operand2, operand1)));
                    break;
                case "rngrb":
                    operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    stack.Push(GetString(rngrb(operand2, operand1)));
                    break;
                case "comp":
                    operand2 = stack.Pop();
                    operand1 = stack.Pop();
                    // Unlike the restriction cases, comp receives the operands in source order, so
                    // the left-hand map is applied first and the right-hand map second.
                    stack.Push(GetString(comp(operand1, operand2)));
                    break;
            }
        }

        private List<string> GetList(string value)
        {
            return TextControl.GetListFromString(value);
        }
        private string GetString(List<string> list)
        {
            return TextControl.GetStringSetFromList(list);
        }
        private Dictionary<string, string> GetMap(string map)
        {
            return TextControl.GetMapFromString(map);
        }
        private string GetString(Dictionary<string, string> map)
        {
            return TextControl.GetStringFromMap(map);
        }

        /// <summary>
        /// Dictionary keys are already distinct, so no deduplication is needed here, unlike in rng.
        /// </summary>
        private List<string> dom(string operand)
        {
            Dictionary<string, string> map = GetMap(operand);
            return map.Keys.ToList();
        }

        /// <summary>
        /// Several keys can share a value, so values are deduplicated, keeping first-seen order:
        /// {a-&gt;1, b-&gt;1, c-&gt;2} gives [1, 2].
        /// </summary>
        private List<string> rng(string operand)
        {
            Dictionary<string, string> map = GetMap(operand);
            List<string> list =new List<string>();
            foreach(var value in map.Values)
            {
                if (!list.Contains(value))
                    list.Add(value);
            }
            return list;
        }
        /// <summary>
        /// map1 is a freshly parsed dictionary, so changing it in place does not touch the operand
        /// strings on the stack.
        /// </summary>
        private Dictionary<string, string> Override(string operand1,string operand2)
        {
            Dictionary<string, string> map1 = GetMap(operand1);
            Dictionary<string, string> map2 = GetMap(operand2);
            foreach(var pair in map2)
            {
                if (map1.Keys.Contains(pair.Key))
                {
                    map1[pair.Key] = pair.Value;
                }
                else
                    map1.Add(pair.Key, pair.Value);
            }
            return map1;
        }
        /// <summary>
        /// Keeps each pair whose key is in the set. Each Contains is a linear scan of the list, so
        /// the work grows with map size times set size.
        /// </summary>
        private Dictionary<string, string> domrt(string operand1,string operand2)
        {
            Dictionary<string, string> map = GetMap(operand1);
            List<string> domainList = GetList(operand2);
            Dictionary<string, string> domainRestrictedMap = new Dictionary<string, string>();
            foreach(var pair in map)
            {
                if (domainList.Contains(pair.Key))
                    domainRestrictedMap.Add(pair.Key, pair.Value);
            }
            return domainRestrictedMap;
        }
        /// <summary>
        /// The complement of domrt: keeps each pair whose key is not in the set, so an empty set
        /// keeps the whole map.
        /// </summary>
        private Dictionary<string, string> domrb(string operand1, string operand2)
        {
            Dictionary<string, string> map = GetMap(operand1);
            List<string> domainList = GetList(operand2);
            Dictionary<string, string> domainRestrictedMap = new Dictionary<string, string>();
            foreach (var pair in map)
            {
                if (!domainList.Contains(pair.Key))
                    domainRestrictedMap.Add(pair.Key, pair.Value);
            }
            return domainRestrictedMap;
        }

        /// <summary>
        /// Keeps each pair whose value is in the set; an empty set gives an empty map.
        /// </summary>
        private Dictionary<string, string> rngrt(string operand1, string operand2)
        {
            Dictionary<string, string> map = GetMap(operand1);
            List<string> rangeList = GetList(operand2);
            Dictionary<string, string> rangeRestrictedMap = new Dictionary<string, string>();
            foreach (var pair in map)
            {
                if (rangeList.Contains(pair.Value))
                    rangeRestrictedMap.Add(pair.Key, pair.Value);
            }
            return rangeRestrictedMap;
        }
        /// <summary>
        /// Keeps each pair whose value is not in the set; an empty set keeps the whole map.
        /// </summary>
        private Dictionary<string, string> rngrb(string operand1, string operand2)
        {
            Dictionary<string, string> map = GetMap(operand1);
            List<string> rangeList = GetList(operand2);
            Dictionary<string, string> rangeRestrictedMap = new Dictionary<string, string>();
            foreach (var pair in map)
            {
                if (!rangeList.Contains(pair.Value))
                    rangeRestrictedMap.Add(pair.Key, pair.Value);
            }
            return rangeRestrictedMap;
        }


    /// <summary>
    /// For each left pair k-&gt;v, if v is a key of the right map, the result gets k-&gt;right[v];
    /// pairs whose value has no match are dropped. With left {a-&gt;x, b-&gt;y} and right
    /// {x-&gt;1}, the result is {a-&gt;1}.
    /// </summary>
    private Dictionary<string, string> comp(string operand1, string operand2)
        {
            Dictionary<string, string> map1 = GetMap(operand1);
            Dictionary<string, string> map2 = GetMap(operand2);
            Dictionary<string, string> compMap = new Dictionary<string, string>();
            foreach(var pair in map1)
            {
                if (map2.Keys.Contains(pair.Value))
                {
                    compMap.Add(pair.Key, map2[pair.Value]);
                }
            }
            return compMap;
        }

    }
}
