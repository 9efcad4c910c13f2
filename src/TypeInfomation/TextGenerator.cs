/*
 * Produces random values, written as text in TextControl's notation, for type names such as "int",
 * "setofreal" or "mapnat0tobool", for composite types looked up in a CompositeTypeTable, and for
 * power sets. GenerateRandomValueFromType covers names that need no table, building three-element
 * sets, sequences and maps through generateSet, generateSeq and generateMap.
 * GenerateRandomValueFromCompListType does the same with a table and also expands composite types
 * field by field, recursing through its own set, sequence and map helpers. All draws come from the
 * one Random instance, so a generator built with a seed repeats its output for the same sequence
 * of calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TypeInfomation
{
    public class TextGenerator
    {
        /// <summary>
        /// Shared by every method here, so the order of calls decides which values each call
        /// receives.
        /// </summary>
        public Random random;

        public TextGenerator()
        {
            random = new Random();
        }

        public TextGenerator(int seed)
        {
            random = new Random(seed);
        }


        /// <summary>
        /// 第1引数の長さかつ、第2引数の型の冪集合を生成する
        /// </summary>
        public String GenerateRandomPowerSetValue(int length,String type,CompositeTypeTable typetable)
        {
            // length is the size of the power set, so the base set has log2(length) elements: a
            // base of n elements gives 2^n subsets.
            if (length == 0)
            {
                return "{}";
            }
            // For length 8, root is 3: three distinct elements give {} plus three singletons, and
            // Combinations adds the three pairs and the triple. Length 6 rounds to root 3, 2^3
            // differs from 6, and the result is "nil". Length 1 gives root 0 and "{{}}".
            double root = Math.Round(Math.Log(length, 2));
            List<String> powerSet = new List<String>();
            // Size 2 gives {} and one singleton.
            if (length == 2)
            {
                powerSet.Add("{}");
                // type names the set itself, so its element type is the part after the "setof" or
                // "seqof" prefix.
                String elemType = TextControl.getT_fromSetorSeq(type);
                powerSet.Add("{" + GenerateRandomValueFromCompListType(elemType, typetable) + "}");
                return TextControl.GetStringSetFromList(powerSet);
            }
            else if (!Math.Pow(2, root).Equals(length))
            {
                return "nil";
            }
            else
            {
                List<string> list = new List<string>();
                powerSet.Add("{}");
                string elemType = TextControl.getT_fromSetorSeq(type);
                string elem;
                for (int i = 0; i < (int)root; i++)
                {
                    // Distinct elements are required so that the subsets differ. An element type
                    // that cannot produce enough distinct values gives "nil".
                    elem = getValueNotContainList(elemType, list, typetable);
                    if (list.Contains(elem))
                        return "nil";
                    list.Add(elem);
                    powerSet.Add("{" + elem + "}");
                }
                // Appends every subset of two or more elements, in the order produced by the
                // recursion below.
                Combinations(powerSet, list);
                return TextControl.GetStringSetFromList(powerSet);
            }
        }

        /// <summary>
        /// 組み合わせ
        /// </summary>
        void Combinations(List<String> result, List<String> power)
        {
            // Same algorithm and ordering as TextControl.Combinations: sizes from 2 upward, with
            // each subset listing its elements in list order.
            Stack<String> stack = new Stack<String>();
            Stack<String> combResult = new Stack<string>();
            for (int i = 2; i <= power.Count(); i++)
            {
                Combinations(combResult, power, stack, power.Count(), i);
            }
            foreach (String elems in combResult.Reverse())
            {
                result.Add(elems);  
            }
        }

        /// <summary>
        /// Picks n more items from the first m, highest index first. A finished choice is read from
        /// the top of the stack, which holds the lowest index.
        /// </summary>
        private void Combinations(Stack<String> combResult, List<String> list, Stack<String> stack, int m, int n)
        {
            if (n == 0)
            {
                StringBuilder strBld = new StringBuilder();
                strBld.Append("{");
                for (int i = 0; i < stack.Count; i++)
                {
                    strBld.Append(stack.ElementAt(i));     // 結果保存
                    strBld.Append(", ");
                }
                strBld.Remove(strBld.Length - 2, 2);
                strBld.Append("}");
                combResult.Push(strBld.ToString());     // 結果保存
            }
            else
            {
                for (int i = m; i >= n; --i)
                {
                    stack.Push(list.ElementAt(i - 1));
                    Combinations(combResult, list, stack, i - 1, n - 1);    // 再帰呼び出し
                    stack.Pop();
                }
            }
        }


        /// <summary>
        /// 全ての組み合わせ中のペアを表示する
        /// </summary>
        private void Combinations_01(String show, int value, int n)
        {
            // Prints every index pair i < j from 0 to n - 1, each shifted by value and prefixed by
            // show: n = 3 and value = 1 print 1,2 then 1,3 then 2,3. Output goes straight to the
            // console, bypassing TextControl's debug switch.
            for (int i = 0; i < n - 1; i++)
            {
                for (int j = i + 1; j < n; j++)
                {
                    Console.WriteLine(show + (i + value) + "," + (j + value));      // 結果表示
                }
            }
        }

        /// <summary>
        /// Redraws while the value is already in list and gives up after about ten thousand extra
        /// draws. It then returns the last draw even if that is a duplicate, and the caller checks
        /// for that.
        /// </summary>
        private String getValueNotContainList(String type, List<String> list, CompositeTypeTable typetable)
        {
            String value;
            int cnt = 0;
            do
            {
                value = GenerateRandomValueFromCompListType(type, typetable);
            } while (list.Contains(value) && cnt++ < 10000);
            return value;
        }

        public String GenerateRandomValueFromType(String type)
        {
            // Spaces are removed, so "set of int" is read as "setofint".
            type = TextControl.PackSpace(type);
            if (TextControl.IsPrimitiveType(type))
            {
                switch (type)
                {
                    case "nat0":
                    case "nat":
                        {
                            // nat0 and nat both yield 3 to 9, never zero.
                            return "" + (random.Next(7)+3);
                        }

                    case "int":
                        {
                            // int yields -3 to 3.
                            return "" + (random.Next(7)-3);
                        }

                    case "real":
                        {
                            // A whole part from -3 to 3 plus one decimal digit, so -3.0 to 3.9. A
                            // zero tenth prints without a point, such as "2", and the decimal
                            // separator follows the current culture.
                            return "" + (random.Next(7)-3 + random.Next(10) / 10.0);
                        }

                    case "string":
                        {
                            // Three uppercase letters; char gives a single letter, and neither is
                            // quoted.
                            return generateRandomStringValue(3);
                        }

                    case "char":
                        {
                            return generateRandomStringValue(1);
                        }

                    case "bool":
                        {
                            if (random.Next(2) == 1)
                            {
                                return "false";
                            }
                            else
                            {
                                return "true";
                            }
                        }
                }
                return "-1";
            }
            else if (TextControl.IsSetType(type))
            {
                // Collection types nest through this same method with three elements each. A set
                // may hold fewer when its element type has fewer than three distinct values.
                return generateStringSet(3, TextControl.getT_fromSetorSeq(type));
            }
            else if (TextControl.IsSeqType(type))
            {
                return generateStringSeq(3, TextControl.getT_fromSetorSeq(type));
            }
            else if (TextControl.IsMapType(type))
            {
                // The map name without its "map" prefix is split into key and value types later,
                // in generateMap.
                return generateStringMap(3, TextControl.getKV_fromMap(type));
            }
            else
            {
                // Any other name, composite names included, gives "nil" here; those names need
                // GenerateRandomValueFromCompListType.
                return "nil";
            }

        }

        public String generateRandomStringValue(int length)
        {
            String assign = "";
            String strBld = "";
            for (int cnt = 0; cnt < length; cnt++)
            {
                // Offset 65 is 'A' in ASCII, so Next(26) picks a letter from A to Z.
                assign = "" + ((char)(random.Next(26) + 65));
                strBld += assign;
            }
            return strBld;
        }

        public String generateStringSet(int length, String type)
        {
            List<String> set = generateSet(length, type);
            return TextControl.GetStringSetFromList(set);
        }

        public String generateStringSeq(int length, String type)
        {
            List<String> seq = generateSeq(length, type);
            return TextControl.GetStringSeqFromList(seq);
        }

        public String generateStringMap(int length, String type)
        {
            Dictionary<String, String> map = generateMap(length, type);
            return TextControl.GetStringFromMap(map);
        }

        public List<String> generateSet(int length, String type)
        {
            List<String> set = new List<String>();
            String assign;
            // Keeps only new values until length is reached or about ten thousand draws have
            // passed. With "bool" elements the set therefore stops at two values and can be
            // shorter than length.
            for (int cnt = 0; set.Count() < length && cnt <= 10000; cnt++)
            {
                assign = GenerateRandomValueFromType(type);
                if (!set.Contains(assign))
                {
                    set.Add(assign);
                }
            }
            return set;
        }

        public List<String> generateSeq(int length, String type)
        {
            List<String> seq = new List<String>();
            String assign;
            // Sequences allow repeats, so exactly length values are drawn.
            for (int cnt = 0; cnt < length; cnt++)
            {
                assign = GenerateRandomValueFromType(type);
                seq.Add(assign);
            }
            return seq;
        }

        public Dictionary<String, String> generateMap(int length, String type)
        {
            Dictionary<String, String> map = new Dictionary<String, String>();
            String[] typeArr = TextControl.getKV_Names(type);
            // Keys and values come from separate distinct sets paired by index, so no two keys
            // share a value. The map's size is the smallest of length and the two set sizes, which
            // means two entries for a bool key.
            List<String> keys = generateSet(length, typeArr[0]);
            List<String> values = generateSet(length, typeArr[1]);
            for (int cnt = 0; cnt < length && cnt < keys.Count && cnt < values.Count; cnt++)
            {
                map.Add(keys[cnt], values[cnt]);
            }
            return map;
        }

        public String GenerateRandomValueFromCompType(Comp comp, CompositeTypeTable comptable)
        {
            // A composite value is written as "[v1,v2]", with one value per entry of
            // comp.typeTable.Values in that collection's order and no spaces; no entries give
            // "[]".
            String text = "[";
            foreach (String type in comp.typeTable.Values)
            {
                text = text +  GenerateRandomValueFromCompListType(type,comptable) + ",";
            }
            return text.TrimEnd(',') + "]";
        }

        public String GenerateRandomValueFromCompListType(String type, CompositeTypeTable comp)
        {
            type = TextControl.PackSpace(type);
            // The single-type check runs first, so names such as "setofint" skip the table and use
            // GenerateRandomValueFromType. Other set, sequence and map names keep the table so
            // that their elements can be composite.
            if (TextControl.IsSingleType(type))
            {
                return GenerateRandomValueFromType(type);
            }
            else if (TextControl.IsSetType(type))
            {
                return generateStringSet(3, TextControl.getT_fromSetorSeq(type), comp);
            }
            else if (TextControl.IsSeqType(type))
            {
                return generateStringSeq(3, TextControl.getT_fromSetorSeq(type), comp);
            }
            else if (TextControl.IsMapType(type))
            {
                return generateStringMap(3, TextControl.getKV_fromMap(type), comp);
            }
            else if(comp.Keys.Contains(type))
            {
                // Reached only when no earlier test matched, and comp must not be null here
                // because its Keys are read.
                return GenerateRandomValueFromCompType(comp[type], comp);
            }else
            {
                return "nil";
            }

        }

        private String generateStringSet(int length, String type, CompositeTypeTable comp)
        {
            List<String> set = generateSet(length, type, comp);
            return TextControl.GetStringSetFromList(set);
        }

        public String generateStringSeq(int length, String type, CompositeTypeTable comp)
        {
            List<String> seq = generateSeq(length, type, comp);
            return TextControl.GetStringSeqFromList(seq);
        }

        private String generateStringMap(int length, String type, CompositeTypeTable comp)
        {
            Dictionary<String, String> map = generateMap(length, type, comp);
            return TextControl.GetStringFromMap(map);
        }

        public List<String> generateSet(int length, String type, CompositeTypeTable comp)
        {
            List<String> set = new List<String>();
            String assign;
            // Same distinct-value loop as the table-free generateSet, drawing through the
            // composite path.
            for (int cnt = 0; set.Count() < length && cnt <= 10000; cnt++)
            {
                assign = GenerateRandomValueFromCompListType(type, comp);
                if (!set.Contains(assign))
                {
                    set.Add(assign);
                }
            }
            return set;
        }

        public List<String> generateSeq(int length, String type, CompositeTypeTable comp)
        {
            List<String> seq = new List<String>();
            String assign;
            for (int cnt = 0; cnt < length; cnt++)
            {
                assign = GenerateRandomValueFromCompListType(type,comp);
                seq.Add(assign);
            }
            return seq;
        }

        public Dictionary<String, String> generateMap(int length, String type, CompositeTypeTable comp)
        {
            Dictionary<String, String> map = new Dictionary<String, String>();
            String[] typeArr = TextControl.getKV_Names(type, comp);
            // Echoes the resolved key and value type names when debugLevel is 1.
            TextControl.Println("1 "+typeArr[0]);
            TextControl.Println("2 "+typeArr[1]);
            List<String> keys = generateSet(length, typeArr[0], comp);
            List<String> values = generateSet(length, typeArr[1], comp);
            // Pairs by index as in the table-free overload, so the map size is limited the same
            // way.
            for (int cnt = 0; cnt < length && cnt < keys.Count && cnt < values.Count; cnt++)
            {
                map.Add(keys[cnt], values[cnt]);
            }
            return map;
        }

        public String GenRealValueFromRelationalOperator(String result, String relationalOperator)
        {
            // Returns a number on the required side of result: ">" adds 1.0 to 7.9, ">=" adds 0.0
            // to 6.9, and "<" or "<>" subtracts 1.0 to 7.9. For result "2" and ">", draws of 3 and
            // 5 give 2 + 4.5 = "6.5". result must parse as a float, and any other operator,
            // including "=" and "<=", gives "nil".
            switch (relationalOperator)
            {
                case ">":
                    {
                        return ""+(float.Parse(result) + (random.Next(7) + random.Next(10) / 10.0 + 1));
                    }
                case ">=":
                    {
                        return "" +(float.Parse(result) + (random.Next(7) + random.Next(10) / 10.0));
                    }
                case "<":
                case "<>":
                    {
                        return "" +(float.Parse(result) - (random.Next(7) + random.Next(10) / 10.0 + 1));
                    }
                default:
                    {
                        return "nil";
                    }
            }

        }



    }
}
