/*
 * Static string helpers for a type-driven value notation: sets are written "{a, b}", sequences
 * "[a, b]", maps "{k -> v}", and type names are strings such as "setofint", "seqofreal" or
 * "mapinttoreal". Formatters turn lists and dictionaries into that text. Parsers (GetListOfList,
 * GetListFromString, GetMapFromString) split it back at commas that lie outside nested brackets.
 * Type predicates decide what a type name denotes, recursing through set and map element types,
 * and judgeType and judgeTypeFromOperator infer a type from a literal or an operator. Permutation
 * and the Combinations methods enumerate arrangements and subsets by backtracking over a stack.
 * The only shared state is debugLevel, which switches all console output except PrintError.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TypeInfomation
{
    /// <summary>
    /// Holds only static members, so callers use it as TextControl.X without an instance.
    /// </summary>
    public class TextControl
    {
        /// <summary>
        /// Only the value 1 enables Print and the Println overloads; any other value makes them
        /// return silently. PrintError ignores it.
        /// </summary>
        private static int debugLevel = 1;    // debugLevel : 0(なし) 1(あり)

        //表示・出力系
        #region 
        public static void Print(String text)  { if(debugLevel!=1)return;Console.Write(text); }

        public static void Println(String text){ if(debugLevel!=1)return;Console.WriteLine(text); }

        public static void Println()           { if(debugLevel!=1)return;Console.WriteLine(); }

        /// <summary>
        /// Prints the list in set notation, so ["a","b"] appears as "{a, b}", and only when debug
        /// output is on.
        /// </summary>
        public static void PrintList(List<String> list)
        {
            Println(GetStringSetFromList(list));
        }

        /// <summary>
        /// Prints nested lists through GetStringListOfList, so [["a"],["b"]] appears as "{{a} ,{b}}
        /// ".
        /// </summary>
        public static void PrintListOfList(List<List<String>> listOflist)
        {
            Println(GetStringListOfList(listOflist));
        }

        /// <summary>
        /// 標準エラー出力
        /// </summary>
        public static void PrintError(String message)
        {
            // Errors go to standard error regardless of debugLevel, and the flush pushes the
            // message out at once instead of leaving it in the buffer.
            Console.Error.WriteLine(message);
            Console.Error.Flush();
        }
        #endregion

        /// <summary>
        /// 文字列からスペース・全角スペース・タブを全て消し、返す
        /// </summary>
        public static String PackSpace(String text)
        {
            // Only these three characters are removed; newlines and other whitespace stay, so "{1,
            // 2}" becomes "{1,2}".
            text = text.Replace(" ", "");
            text = text.Replace("　", "");
            text = text.Replace("\t", "");
            return text;
        }

        /// <summary>
        /// 順列
        /// </summary>
        public static List<String> Permutation(List<String> power)
        {
            // The working stack holds the partial arrangement, and finished arrangements collect
            // on a second stack.
            Stack<String> stack = new Stack<String>();
            Stack<String> combResult = new Stack<string>();
            Perm(combResult, stack, power);
            // ToList on a stack returns the newest result first: for ["a","b"] the result is ["{a,
            // b}", "{b, a}"].
            return combResult.ToList<String>();
        }

        /// <summary>
        /// Backtracking step: each value not already on the stack is pushed, then either recorded
        /// when the stack reaches power's length or extended recursively, and popped before the
        /// next choice. Membership is tested by value, so when power holds a repeated value no
        /// arrangement reaches full length and nothing is recorded; an empty power also records
        /// nothing.
        /// </summary>
        public static void Perm(Stack<String> combResult, Stack<String> stack, List<String> power)
        {
            foreach (String num in power)
            {
                if (!stack.Contains(num))
                {
                    stack.Push(num);
                    if (stack.Count() == power.Count())
                    {
                        StringBuilder strBld = new StringBuilder();
                        strBld.Append("{");
                        // Stack enumeration starts at the top, so the text lists values in reverse
                        // push order: pushing a then b gives "{b, a}".
                        for (int i = 0; i < stack.Count; i++)
                        {
                            strBld.Append(stack.ElementAt(i));     // 結果保存
                            strBld.Append(", ");
                        }
                        // Drops the trailing ", "; the stack is full-length here and power is
                        // non-empty, so at least one element was appended.
                        strBld.Remove(strBld.Length - 2, 2);
                        strBld.Append("}");
                        combResult.Push(strBld.ToString());     // 結果保存
                    }
                    else
                    {
                        Perm(combResult, stack, power);           // 再帰呼び出し
                    }
                    stack.Pop();
                }
            }
        }

        /// <summary>
        /// 冪集合を返す
        /// </summary>
        public static String GetPowerSetValue(String[] elems)
        {
            // The result starts with the empty set and every singleton, and Combinations then
            // appends all subsets of two or more. For ["a","b","c"] the text is "{{}, {a}, {b},
            // {c}, {b, c}, {a, c}, {a, b}, {a, b, c}}". Inputs are not deduplicated, so repeated
            // elements give repeated subsets.
            List<String> powerSet = new List<String>();
            List<String> list = new List<String>();
            powerSet.Add("{}");
            String elem;
            for (int i = 0; i < elems.Count(); i++)
            {
                elem = elems[i];
                list.Add(elem);
                powerSet.Add("{"+elem+"}");
            }
            Combinations(powerSet, list);
            return GetStringSetFromList(powerSet);
        }
        /// <summary>
        /// 組み合わせ
        /// </summary>
        public static void Combinations(List<String> result, List<String> power)
        {
            // Collects combinations of every size from 2 up to power's length; sizes 0 and 1 are
            // left to the caller, and a list with fewer than two items adds nothing.
            Stack<String> stack = new Stack<String>();
            Stack<String> combResult = new Stack<string>();
            for (int i = 2; i <= power.Count(); i++)
            {
                Combinations(combResult, power, stack, power.Count(), i);
            }
            // combResult is a stack, so Reverse restores generation order: size 2 before size 3,
            // and for [a, b, c] the pairs arrive as {b, c}, {a, c}, {a, b}.
            foreach (String elems in combResult.Reverse())
            {
                result.Add(elems);  
            }
        }

        /// <summary>
        /// Chooses n more items from the first m items of list, taking the highest index first and
        /// recursing on the items below it, so each combination is produced once. When n reaches 0
        /// the stack holds one complete choice. Because the lowest index was pushed last and stack
        /// enumeration starts at the top, the text lists items in list order.
        /// </summary>
        private static void Combinations(Stack<String> combResult, List<String> list, Stack<String> stack, int m, int n)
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
                // Taking index i - 1 leaves i - 1 lower items for the remaining n - 1 picks, so i
                // must stay at least n.
                for (int i = m; i >= n; --i)
                {
                    stack.Push(list.ElementAt(i - 1));
                    Combinations(combResult, list, stack, i - 1, n - 1);    // 再帰呼び出し
                    stack.Pop();
                }
            }
        }

        /// <summary>
        /// リスト型の値を文字列のリストに変換
        /// </summary>
        public static List<List<string>> GetListOfList(string stringValue)
        {
            // Strips one outer bracket pair, then splits at commas at nesting depth zero and
            // parses each piece as a list: "{{1,2},{3}}" gives [["1","2"],["3"]].
            List<List<String>> value = new List<List<String>>();
            if (stringValue.StartsWith("[") || stringValue.StartsWith("{") )
            {
                // Only the first character is checked; the last character is removed whatever it
                // is, so the input is expected to be balanced.
                stringValue = stringValue.Remove(0, 1);
                stringValue = stringValue.Remove(stringValue.Length - 1, 1);
            }
            String text = "";
            int cnt = 0;
            foreach (char c in stringValue)
            {
                if (c == '{' || c == '[')
                {
                    cnt += 1;
                }
                else if (c == '}' || c == ']')
                {
                    cnt -= 1;
                }
                // A comma never changes the depth, so this test reflects only the brackets before
                // it, and commas inside inner lists stay in the current piece.
                if (c == ',' && cnt == 0)
                {
                    value.Add(GetListFromString(text));
                    text = "";
                }
                else
                {
                    text += c;
                }
            }
            // リスト最後の要素代入(else文がないため)
            value.Add(GetListFromString(text));
            // A piece that does not start with a bracket, including the empty piece produced by
            // "{}" or "", becomes a null entry, because GetListFromString returns null for it.
            return value;
        }

        /// <summary>
        /// 入力配列型の値を"{}"で囲んだ文字列で返す
        /// </summary>
        public static String GetStringSetFromList(List<String> list)
        {
            // The counter spots the last element so it gets no trailing separator: ["a","b"]
            // becomes "{a, b}", and an empty list becomes "{}".
            int count = 0;
            String text = "{";
            foreach (String lis in list)
            {
                count += 1;
                if (count != list.Count)
                {
                    text = text + lis + ", ";
                }
                else
                {
                    text += lis;
                }
            }
            text += "}";
            return text;
        }

        /// <summary>
        /// 入力配列型の値を"[]"で囲んだ文字列で返す
        /// </summary>
        public static String GetStringSeqFromList(List<String> list)
        {
            // Same layout as GetStringSetFromList with square brackets: ["1","2"] becomes "[1,
            // 2]".
            int count = 0;
            String text = "[";
            foreach (String lis in list)
            {
                count += 1;
                if (count != list.Count)
                {
                    text = text + lis + ", ";
                }
                else
                {
                    text += lis;
                }
            }
            text += "]";
            return text;
        }


        /// <summary>
        /// 入力配列型の値をカンマ区切りの文字列で返す
        /// </summary>
        public static String GetStringMapFromList(List<String> list)
        {
            // Like the set form but with no enclosing brackets: ["a","b"] gives "a, b", and an
            // empty list gives an empty string.
            int count = 0;
            String text = "";
            foreach (String lis in list)
            {
                count += 1;
                if (count != list.Count)
                {
                    text = text + lis + ", ";
                }
                else
                {
                    text += lis;
                }
            }
            if (text == null)
            {
                text = "";
            }
            return text;
        }

        /// <summary>
        /// リストオブリストを文字列表現で返す
        /// </summary>
        public static String GetStringListOfList(List<List<String>> listOflist)
        {
            // Each inner list is formatted as a set and joined with " ,": [["a","b"],["c"]] gives
            // "{{a, b} ,{c}} ", with a trailing space from the last branch.
            int count = 0;
            String text = "{" ;
            foreach (List<String> li in listOflist)
            {
                count += 1;
                text += GetStringSetFromList(li);
                // The closing brace is added after the last inner list, or below when the outer
                // list is empty.
                if (count != listOflist.Count())
                {
                    text += " ,";
                }
                else
                {
                    text += "} ";
                }
            }
            if (count == 0)
                text += "}";
            return text;
        }

        /// <summary>
        /// 入力Mapを文字列で返す
        /// </summary>
        public static String GetStringFromMap(Dictionary<String, String> map)
        {
            // Entries appear in the dictionary's enumeration order as "key -> value", so a single
            // entry x with value 1 becomes "{x -> 1}".
            var text = new StringBuilder();
            text.Append("{");
            foreach (var keyValue in map)
            {
                text.Append(keyValue.Key);
                text.Append(" -> ");
                text.Append(keyValue.Value);
                text.Append(", ");
            }
            // The trailing ", " exists only when at least one entry was written; an empty map
            // yields "{}".
            if(map.Count()!=0)
                text.Remove(text.Length - 2, 2);
            text.Append("}");
            return text.ToString();
        }

        /// <summary>
        /// 入力配列型の値を配列の文字列表現で返す
        /// </summary>
        public static String GetStringArray(String[] list)
        {
            // Same output as GetStringSeqFromList but for arrays: ["a"] becomes "[a]", and an
            // empty array becomes "[]".
            int count = 0;
            String text = "[";
            foreach (String lis in list)
            {
                count += 1;
                if (count != list.Count())
                {
                    text = text + lis + ", ";
                }
                else
                {
                    text += lis;
                }
            }
            text += "]";
            return text;
        }

        /// <summary>
        /// "[]"、"{}"のついた文字列をリストに返す
        /// </summary>
        public static List<String> GetListFromString(String value)
        {
            // Spaces are removed first, then one outer bracket pair: "{1, 2}" gives ["1","2"].
            // "{}" gives a one-item list holding an empty string, because mysplit always adds its
            // final element. Text that does not start with a bracket returns null rather than a
            // list.
            List<String> list = new List<String>();
            value = PackSpace(value);
            if (value.StartsWith("[") || value.StartsWith("{"))
            {
                value = value.Remove(0, 1);
                value = value.Remove(value.Length - 1, 1);
                list = mysplit(list,value, ',');
                return list;
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// splitCharで区切られた文字列をリストに返す
        /// </summary>
        public static List<String> GetListFromString(String value, char splitChar)
        {
            List<String> list = new List<String>();
            // Only a leading "[" is stripped; "{" stays, and spaces are not removed here. The
            // depth-aware mysplit means "[a;[b;c]]" split on ';' gives ["a", "[b;c]"].
            if (value.StartsWith("["))
            {
                value = value.Remove(0, 1);
                value = value.Remove(value.Length - 1, 1);
            }
            list = mysplit(list,value, splitChar);
            return list;
        }

        /// <summary>
        /// Turns one map entry such as "a -&gt; 1" into ["a", "1"], echoing the entry to the
        /// console when debugLevel is 1. Text without "-&gt;" yields a one-element array.
        /// </summary>
        public static String[] GetKeyAndValue(String text)
        {
            Println(text);
            text = PackSpace(text);
            // Splitting at the first "->" turns "a->b" into ["a", "b"]; a value that itself
            // contains "->" stays whole.
            String[] key_value = text.Split(new string[] { "->" }, 2, StringSplitOptions.None);
            // Strips dashes left on the key when the arrow has extra dashes before it: "a-->b"
            // splits into "a-" and "b", and the key becomes "a".
            key_value[0] = key_value[0].TrimEnd('-');
            return key_value;
        }

        /// <summary>
        /// "{}"のついた文字列をMapに返す
        /// </summary>
        public static Dictionary<String, String> GetMapFromString(String text)
        {
            // Spaces go first, then one outer brace pair. "{a -> 1, b -> {x, y}}" yields a:"1" and
            // b:"{x,y}", because mysplit2 ignores commas inside nested braces.
            text = PackSpace(text);
            Dictionary<String, String> dic = new Dictionary<String, String>();
            if (text.StartsWith("{"))
            {
                text = text.Remove(0, 1);
                text = text.Remove(text.Length - 1, 1);
            }
            // An empty body returns an empty map instead of parsing an entry that has no arrow.
            if (text == "")
                return dic;
            String[] kvs = mysplit2(text,',');
            foreach (var kv in kvs)
            {
                String[] key_value = GetKeyAndValue(kv);
                // Each entry must contain "->" because key_value[1] is read directly, and
                // Dictionary.Add throws on a repeated key.
                dic.Add(key_value[0], key_value[1]);
            }
            return dic;
        }

        /// <summary>
        /// seqofXX,stringならXXをsetofXX,stringなら"string"を返す
        /// </summary>
        public static String getT_fromSetorSeq(String type)
        {
            // The five-character prefix is cut before the type check, so type needs at least five
            // characters for Substring. "seqofint" gives "int" and "setofsetofint" gives
            // "setofint"; "string" gives "string", and any other name gives "nil".
            String typeValue = type.Substring(5, type.Length - 5);
            if (IsSeqType(type) || IsSetType(type))
            {
                return typeValue;
            }
            else if (type == "string")
            {
                return "string";
            }
            else
            {
                return "nil";
            }
        }

        /// <summary>
        /// mapXXならXXを、stringなら"string"を返す
        /// </summary>
        public static String getKV_fromMap(String type)
        {
            // Drops the three-character "map" prefix, so "mapinttoreal" yields "inttoreal"; type
            // needs at least three characters for Substring.
            String typeValue = type.Substring(3, type.Length - 3);
            if (IsMapType(type))
            {
                return typeValue;
            }
            else if (type == "string")
            {
                return "string";
            }
            else
            {
                return "nil";
            }
        }

        /// <summary>
        /// map型をTKXtoVXの文字列からkyeValueのペアの文字列の配列に返す
        /// </summary>
        public static String[] getKV_Names(String type)
        {
            // Splits at every "to". Exactly two pieces are returned as key and value, so
            // "inttoreal" gives ["int","real"].
            String type_ = type;
            var words = type_.Split(new string[] { "to" }, StringSplitOptions.None);
            if (words.Count() == 2)
            {
                return words;
            }
            else
            {
                // More pieces mean "to" also occurs inside a type name, so pieces are rejoined
                // with "to" until they form a valid type. "setofnat0toint" splits into "se",
                // "fnat0" and "int", then rebuilds "setofnat0" and "int". A slot whose pieces
                // never form a type stays null, and IsType checks for that.
                var strBld = new StringBuilder();
                String[] typeArray = new String[2];
                int cnt = 0;
                foreach (var word in words)
                {
                    strBld.Append(word);
                    if (IsType(strBld.ToString()))
                    {
                        typeArray[cnt] = strBld.ToString();
                        // After the first match, every later match is written to the value slot.
                        cnt = 1;
                        strBld = new StringBuilder();
                    }
                    else {
                        strBld.Append("to");
                    }
                }
                return typeArray;
            }   
        }

        /// <summary>
        /// map型をTKXtoVXの文字列からkyeValueのペアの文字列の配列に返す
        /// </summary>
        public static String[] getKV_Names(String type, CompositeTypeTable comp)
        {
            // Same splitting as the other overload, but a piece also counts as a type when it is a
            // key of comp, so composite type names can serve as key or value.
            String type_ = type;
            var words = type_.Split(new string[] { "to" }, StringSplitOptions.None);
            if (words.Count() == 2)
            {
                return words;
            }
            else
            {
                var strBld = new StringBuilder();
                String[] typeArray = new String[2];
                int cnt = 0;
                foreach (var word in words)
                {
                    strBld.Append(word);
                    if (IsType(strBld.ToString(),comp))
                    {
                        typeArray[cnt] = strBld.ToString();
                        // Slots fill in order: the first resolved piece is the key and the next is
                        // the value.
                        cnt += 1;
                        strBld = new StringBuilder();
                    }
                    else
                    {
                        strBld.Append("to");
                    }
                }
                return typeArray;
            }
        }

        /// <summary>
        /// Appends to the given list and returns it. Only a splitChar at depth zero splits, so
        /// "a,[b,c],d" gives "a", "[b,c]" and "d". The final element is always added: an empty text
        /// yields one empty string, and a trailing separator yields an empty last element.
        /// </summary>
        public static List<String> mysplit(List<String> list, String text, char splitChar)
        {
            String element = "";
            int cnt = 0;
            foreach (char c in text)
            {
                // Brackets and braces are both tracked, so commas inside nested values do not
                // split.
                if (c == '[' || c == '{')
                {
                    cnt += 1;
                }
                else if (c == ']' || c == '}')
                {
                    cnt -= 1;
                }
                if (c == splitChar && cnt==0)
                {
                    list.Add(element);
                    element = "";
                }
                else
                {
                    element += c;
                }
            }
            // リスト最後の要素代入(else文がないため)
            list.Add(element);
            return list;
        }

        /// <summary>
        /// Same depth-aware split as the list overload, returned as an array; GetMapFromString uses
        /// it so that nested values in map entries stay whole.
        /// </summary>
        public static String[] mysplit2(String text, char splitChar)
        {
            List<String> list = new List<String>();
            String element = "";
            int cnt = 0;
            foreach (char c in text)
            {
                if (c == '[' || c == '{')
                {
                    cnt += 1;
                }
                else if (c == ']' || c == '}')
                {
                    cnt -= 1;
                }
                if (c == splitChar && cnt == 0)
                {
                    list.Add(element);
                    element = "";
                }
                else
                {
                    element += c;
                }
            }
            // リスト最後の要素代入(else文がないため)
            list.Add(element);
            return list.ToArray();
        }

        /// <summary>
        /// Unlike the other splitters, only square brackets raise the depth, so with ',' the text
        /// "{a,b},c" splits into "{a", "b}" and "c".
        /// </summary>
        public static String[] mysplit(String text, char splitChar)
        {
            List<String> list = new List<String>();
            String element = "";
            int cnt = 0;
            foreach (char c in text)
            {
                if (c == '[')
                {
                    cnt += 1;
                }
                else if (c == ']')
                {
                    cnt -= 1;
                }
                if (c == splitChar && cnt == 0)
                {
                    list.Add(element);
                    element = "";
                }
                else
                {
                    element += c;
                }
            }
            // リスト最後の要素代入(else文がないため)
            list.Add(element);
            return list.ToArray();
        }

        /// <summary>
        /// 2つのオペランドの型を判別し、もし、どちらも数値型，もしくはどちらかがstringの場合、その型を返す
        /// </summary>
        public static string judgeType(string operand1,string operand2)
        {
            // Examples of the precedence below: "3" and "-2" give "int", "1.5" and "2" give
            // "real", and "x" with anything gives "string".
            string type1 = judgeType(operand1);
            string type2 = judgeType(operand2);
            // 文字列でくくられている or stringが含まれる
            if (type1.Equals("string") || type2.Equals("string")) { return "string"; }
            // 数値 padic = {int,nat0,nat,rat,real} -> real
            else if (type1.Equals("real") || type2.Equals("real")) { return "real"; }
            // 数値 padic = {int,nat0,nat} -> int
            else if (type1.Equals("int") || type2.Equals("int")) { return "int"; }
            // 数値 padic = {nat0,nat} -> nat0
            else { return "nat0"; }
        }

        /// <summary>
        /// 文字列のままではstring、それ以外はその文字列で表現される型を返す
        /// </summary>
        public static string judgeType(string input)
        {
            // Tests run from widest to narrowest, and each later match overwrites the earlier one,
            // so the most specific type wins. "7" gives "nat0", "-7" gives "int", "0.5" gives
            // "real", and "abc" or an empty string gives "string".
            string value = "string";
            if (isRealValue(input)) { value = "real"; }
            if (isIntValue(input)) { value = "int"; }
            if (isNat0Value(input)) { value = "nat0"; }
            return value;
        }

        /// <summary>
        /// 文字列である数値表現が整数型(int)で表現可能ならtrue、そうでないならfalseを返す
        /// </summary>
        private static bool isIntValue(string input)
        {
            // ECMAScript mode limits digits to ASCII. Leading zeros such as "007" do not match,
            // while "-0" does.
            if (System.Text.RegularExpressions.Regex.IsMatch(input,@"^(-)?(0|[1-9][0-9]*)$",System.Text.RegularExpressions.RegexOptions.ECMAScript)) { 
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 文字列である数値表現が実数型(real)で表現可能ならtrue、そうでないならfalseを返す
        /// </summary>
        private static bool isRealValue(string input)
        {
            // A fractional part needs at least one digit after the point, so "1." and ".5" are not
            // real values, and there is no exponent form.
            if (System.Text.RegularExpressions.Regex.IsMatch(input,@"^(-)?([1-9]\d*|0)(\.\d+)?$",System.Text.RegularExpressions.RegexOptions.ECMAScript)) { 
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 文字列である数値表現が自然数型(nat0)で表現可能ならtrue、そうでないなfalseを返す
        /// </summary>
        private static bool isNat0Value(string input)
        {
            // No sign is allowed, so only 0 and positive integers match.
            if (System.Text.RegularExpressions.Regex.IsMatch(input,@"^(0|[1-9]\d*)$",System.Text.RegularExpressions.RegexOptions.ECMAScript)) {  
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 演算子(算術、集合、列、写像、複合、論理)から型を返す
        /// </summary>
        public static String judgeTypeFromOperator(String op, CompositeTypeTable comp)
        {
            // Lists are checked in order, so an operator found in two lists gets the earlier
            // category: "comp" is classed as a map operator and never reaches the composite check.
            var num = new string[] { "+", "-", "*", "/" };
            var set = new string[] { "card", "get", "union", "inter", "diff", "dunion", "dinter", "power", "subset", "psubset" };
            var seq = new string[] { "len", "hd", "tl", "elems", "inds", "conc", "dconc" };
            var map = new string[] { "dom", "rng", "override", "domrt", "domrb", "rngrt", "rngrb", "comp", "app" };
            var rel = new string[] { "=", ">", "<", ">=", "<=", "<>" };
            var log = new string[] { "and", "or", "not" };
            // Composite operators (".", "modify", and "mk_" plus a table key) count only when comp
            // is non-null, and anything unmatched yields "???".
            if (num.Contains(op)) { return "num"; }
            else if (set.Contains(op)) { return "set"; }
            else if (seq.Contains(op)) { return "seq"; }
            else if (map.Contains(op)) { return "map"; }
            else if (comp != null && (GetCompTypeOperator(comp).Contains(op) || op.Equals("."))) { return "comp"; }
            else if (rel.Contains(op)) { return "relation"; }
            else if (log.Contains(op)) { return "logical"; }
            else { return "???"; }
        }

        /// <summary>
        /// 複合型の演算子を返す
        /// </summary>
        private static string[] GetCompTypeOperator(CompositeTypeTable comp)
        {
            // Two fixed operators come first, then one constructor name per table key in Keys
            // order: keys "P" and "Q" give ".", "modify", "mk_P", "mk_Q".
            String[] result = new String[2 + comp.Keys.Count()];
            result[0] = ".";
            result[1] = "modify";
            int cnt = 2;
            foreach (string key in comp.Keys)
            {
                result[cnt] = "mk_" + key;
                cnt += 1;
            }
            return result;
        }

        /// <summary>
        /// 文字列表現からTの型かどうか判断する
        /// </summary>
        public static bool IsType(String type)
        {
            // A primitive name or any "seqof" name is accepted without looking past the prefix;
            // sets recurse on their element type, and maps recurse on both key and value.
            if (IsPrimitiveType(type) || IsSeqType(type))
            {
                return true;
            }
            else if (IsSetType(type))
            {
                return IsType(getT_fromSetorSeq(type));
            }
            else if (IsMapType(type))
            {
                // getKV_Names leaves a slot null when the name cannot be split into two types, and
                // that case is rejected below.
                String[] kv = getKV_Names(getKV_fromMap(type));
                var k = kv[0];
                var v = kv[1];
                if (k == null || v == null)
                {
                    return false;
                }
                return IsType(k) && IsType(v);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 文字列表現からTの型かどうか判断する
        /// </summary>
        public static bool IsType(String type, CompositeTypeTable comp)
        {
            // Also accepts any name that is a key of comp, and passes comp down so that nested set
            // and map element types can be composite too.
            if (IsPrimitiveType(type) || IsSeqType(type) || comp.Keys.Contains(type))
            {
                return true;
            }
            else if (IsSetType(type))
            {
                return IsType(getT_fromSetorSeq(type), comp);
            }
            else if (IsMapType(type))
            {
                String[] kv = getKV_Names(getKV_fromMap(type), comp);
                var k = kv[0];
                var v = kv[1];
                if (k == null || v == null)
                {
                    return false;
                }
                return IsType(k, comp) && IsType(v, comp);
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// 単一の基本型かどうか判定する
        /// </summary>
        public static bool IsSingleType(String type)
        {
            // Accepts the primitive names plus the set and sequence forms of string, nat0, int and
            // real; names such as "setofbool" or "seqofnat" fall outside.
            // GenerateRandomValueFromCompListType sends the accepted names to
            // GenerateRandomValueFromType.
            switch (type)
            {
                case "char":
                case "nat0":
                case "nat":
                case "int":
                case "real":
                case "bool":
                case "string":
                case "setofstring":
                case "seqofstring":
                case "setofnat0":
                case "seqofnat0":
                case "setofint":
                case "seqofint":
                case "setofreal":
                case "seqofreal":
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// 基本型かどうか判定する
        /// </summary>
        public static bool IsPrimitiveType(String type)
        {
            // Exactly seven scalar names; matching is case-sensitive and spaces are not removed.
            switch (type)
            {
                case "char":
                case "nat0":
                case "nat":
                case "int":
                case "real":
                case "bool":
                case "string":
                    {
                        return true;
                    }
                default:
                    {
                        return false;
                    }
            }
        }

        /// <summary>
        /// 集合型かどうかを判定する
        /// </summary>
        public static bool IsSetType(String type)
        {
            // A shorter name cannot hold the five-character prefix, and this check also keeps
            // Substring in range; the comparison is case-sensitive.
            if (type.Length < 5)
            {
                return false;
            }
            else if (type.Substring(0, 5) == "setof")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 列型かどうかを判定する
        /// </summary>
        public static bool IsSeqType(String type)
        {
            // Same prefix test as IsSetType, using "seqof".
            if (type.Length < 5)
            {
                return false;
            }
            else if (type.Substring(0, 5) == "seqof")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Map型かどうかを判定する
        /// </summary>
        public static bool IsMapType(String type)
        {
            // Unlike the set and sequence tests, spaces are removed first, so "map int to real" is
            // recognised.
            type = PackSpace(type);
            if (type.Length < 3)
            {
                return false;
            }
            else if (type.Substring(0, 3) == "map")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
