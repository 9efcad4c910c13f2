/*
 * Builds input operands for map operators by working backwards from an expected output, as the
 * per-method comments below put it. TCGenerateFromOp is the public entry: it parses the result
 * text through TextControl, picks a generator by operator name and hands it empty containers to
 * fill. Each generator writes keys and values into a TestCase's first and second operands and also
 * adds entries to the dictionaries it receives, so a caller that reuses a dictionary sees it
 * changed. Fresh keys and values mostly come from a TextGenerator driven by keyType, valueType and
 * compositeTypeTable; the getKeyNotContainList and getValueNotContainList helpers redraw until a
 * value avoids the given lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TypeInfomation;

namespace AutoTestCaseGeneration
{
    public class TCGenerationFromMapTypeRelationOperations : TCGenerationFromOperator
    {
        /// <summary>
        /// Single source of random values for every generator and helper in the class.
        /// </summary>
        TextGenerator generator;
        /// <summary>
        /// Type names handed to the generator for keys and values; the parameterless constructor
        /// sets both to "int".
        /// </summary>
        string keyType;
        string valueType;
        /// <summary>
        /// Set only by the constructor that takes a composite type; the other two leave it null,
        /// and it is passed on to the generator as is.
        /// </summary>
        CompositeTypeTable compositeTypeTable;

        public TCGenerationFromMapTypeRelationOperations()
        {
            this.generator = new TextGenerator();
            this.keyType = "int";
            this.valueType = "int";
        }

        public TCGenerationFromMapTypeRelationOperations(string keyType, string valueType)
        {
            this.generator = new TextGenerator();
            this.keyType = keyType;
            this.valueType = valueType;
        }

        /// <summary>
        /// Prints the type name, then asks TextControl for its key and value type names: index 0
        /// becomes the key type and index 1 the value type.
        /// </summary>
        public TCGenerationFromMapTypeRelationOperations(string type, CompositeTypeTable compositeTypeTable)
        {
            this.generator = new TextGenerator();
            TextControl.Println(type);
            string[] KV_names = TextControl.getKV_Names(type, compositeTypeTable);
            this.keyType = KV_names[0];
            this.valueType = KV_names[1];
            this.compositeTypeTable = compositeTypeTable;
        }

        /// <summary>
        /// The operand1 key is fresh, is mapped to result, and two filler entries are added, so
        /// operand2 holds that map with three more entries than it started with. For example, an
        /// empty map and result "7" give operand1 k1 and operand2 {k1-&gt;7, k2-&gt;v2, k3-&gt;v3}.
        /// The caller's dictionary keeps all three additions.
        /// </summary>
        TestCase TCGenerationFromApplication(Dictionary<string, string> map, string key, string result)
        {
            TestCase testCase = new TestCase();
            if (key == null)
            {
                key = generateKeyStringValue();
            }
            // The keys are copied to a list so the helper can check them; anOtherKey is added
            // before the filler loop, so the filler keys avoid it too.
            string anOtherKey = getKeyNotContainList(map.Keys.ToList());
            testCase.addOperand1(anOtherKey);
            map.Add(anOtherKey, result);

            // The keys are re-read on each pass so the second filler key avoids the first;
            // Dictionary.Add would throw ArgumentException on a repeated key.
            for (int i = 0; i < 2; i++)
            {
                map.Add(getKeyNotContainList(map.Keys.ToList()), generateValueStringValue());
            }

            testCase.addOperand2(GetStringMap(map));
            return testCase;
        }

        /// <summary>
        /// Discards whatever the map held, then makes each distinct element of result a key with a
        /// random value. For example, [5,4,3] gives {5-&gt;a, 4-&gt;b, 3-&gt;c}. Repeats are
        /// skipped because Add would throw on a duplicate key.
        /// </summary>
        TestCase TCGenerationFromDom(Dictionary<string, string> map, List<string> result)
        {
            TestCase testCase = new TestCase();
            map.Clear();
            foreach (string dom in result)
            {
                if (map.Keys.Contains(dom))
                    continue;
                map.Add(dom, generateValueStringValue());
            }
            testCase.addOperand1(GetStringMap(map));
            return testCase;
        }

        /// <summary>
        /// Discards the map's entries, then gives each distinct value in result its own fresh key.
        /// For example, [a,b,a] gives {k1-&gt;a, k2-&gt;b}; the second a is skipped, so each value
        /// appears once.
        /// </summary>
        TestCase TCGenerationFromRng(Dictionary<string, string> map, List<string> result)
        {
            TestCase testCase = new TestCase();
            map.Clear();
            foreach (string rng in result)
            {
                if (map.Values.Contains(rng))
                    continue;
                string key = getKeyNotContainList(map.Keys.ToList());
                map.Add(key, rng);
            }
            testCase.addOperand1(GetStringMap(map));
            return testCase;
        }

        

        /// <summary>
        /// Splits the entries of map in enumeration order: those before boundary go to map1 and the
        /// rest to map2. The first key of map2 is then also added to map1 with a new random value,
        /// so that key sits in both operands with different values. For example,
        /// {1-&gt;2,2-&gt;3,3-&gt;4,4-&gt;5} with both inputs empty gives map1
        /// {1-&gt;2,2-&gt;3,3-&gt;r} and map2 {3-&gt;4,4-&gt;5}.
        /// </summary>
        TestCase TCGenerationFromOverride(Dictionary<string, string> map1, Dictionary<string, string> map2, Dictionary<string, string> map)
        {
            TestCase testCase = new TestCase();
            int index = 0;
            // Half the entries by default. A non-empty map1 moves the split to map1.Count-1, and a
            // non-empty map2 leaves exactly map2.Count entries for the second part.
            int boundary = map.Count() / 2;
            if (map1 != null && map1.Count() > 0)
                boundary = map1.Count() - 1;
            else if (map2 != null && map2.Count() > 0)
                boundary = map.Count() - map2.Count();
            foreach (var kv in map)
            {
                if (index < boundary)
                    map1.Add(kv.Key, kv.Value);
                else
                    map2.Add(kv.Key, kv.Value);
                index++;
            }
            // Needs map2 to be non-empty here: First throws InvalidOperationException on an empty
            // map2, which is what happens when map is empty.
            map1.Add(map2.Keys.First(), generateValueStringValue());
            testCase.addOperand1(GetStringMap(map1));
            testCase.addOperand2(GetStringMap(map2));
            return testCase;
        }

        /// <summary>
        /// Operand2 lists every domain item plus each result key not already among them. Operand1
        /// is result plus one entry whose key is outside operand2. For example, result
        /// {1-&gt;2,2-&gt;3} with no domain gives operand2 [1,2] and operand1 {1-&gt;2, 2-&gt;3,
        /// k-&gt;v}, with k neither 1 nor 2.
        /// </summary>
        TestCase TCGenerationFromDomrt(Dictionary<string, string> map, List<string> domain, Dictionary<string, string> result)
        {
            TestCase testCase = new TestCase();
            foreach (string item in domain)
            {
                testCase.addOperand2(item);
            }
            foreach (KeyValuePair<string, string> kv in result)
            {
                 if(!domain.Contains(kv.Key))
                    testCase.addOperand2(kv.Key);
                map.Add(kv.Key, kv.Value);
            }
            //domain只能在map的keys中选择，不能再范围中，所以多生成一个key，免得做的是override
            string andotherKey = getKeyNotContainList(testCase.getOperand2());
            map.Add(andotherKey, generateValueStringValue());
            testCase.addOperand1(GetStringMap(map));
            
            return testCase;
        }

        /// <summary>
        /// Operand2 keeps the domain items that are not result keys, plus one new key. That new key
        /// avoids both operand2 and the result keys, so it adds a fresh entry to operand1 instead
        /// of clashing with a result key. For example, result {1-&gt;2,2-&gt;3} with no domain
        /// gives operand2 [k] and operand1 {1-&gt;2, 2-&gt;3, k-&gt;v}.
        /// </summary>
        TestCase TCGenerationFromDomrb(Dictionary<string, string> map, List<string> domain, Dictionary<string, string> result)
        {
            TestCase testCase = new TestCase();
            foreach (string item in domain)
            {
                if (!result.Keys.Contains(item))
                    testCase.addOperand2(item);
            }
            foreach (KeyValuePair<string, string> kv in result)
            {
                map.Add(kv.Key, kv.Value);
            }
            string anOtherkey = getKeyNotContainList(testCase.getOperand2(), result.Keys.ToList());
            testCase.addOperand2(anOtherkey);
            map.Add(anOtherkey, generateValueStringValue());
            testCase.addOperand1(GetStringMap(map));
            return testCase;
        }

        /// <summary>
        /// Operand2 lists the range items plus each result value not listed yet; the check against
        /// operand2 matters because several keys can share a value. For example, {1-&gt;2,3-&gt;2}
        /// lists 2 only once.
        /// </summary>
        TestCase TCGenerationFromRngrt(Dictionary<string, string> map, List<string> range, Dictionary<string, string> result)
        {
            TestCase testCase = new TestCase();
            foreach (string item in range)
            {
                testCase.addOperand2(item);
            }
            foreach (KeyValuePair<string, string> kv in result)
            {
                if (!range.Contains(kv.Value) && !testCase.getOperand2().Contains(kv.Value))
                    testCase.addOperand2(kv.Value);
                map.Add(kv.Key, kv.Value);
            }
            //get another key in case override
            string newKey = getKeyNotContainList(result.Keys.ToList());
            // The extra entry's value avoids everything in operand2. Its key avoids only the
            // result keys. For example, result {1->2,2->3} gives operand2 [2,3] and operand1
            // {1->2, 2->3, k->v}, with k not 1 or 2 and v not 2 or 3.
            string newValue = getValueNotContainList(testCase.getOperand2());
            map.Add(newKey, newValue);
            testCase.addOperand1(GetStringMap(map));
            return testCase;
        }

        /// <summary>
        /// Range subtraction. Operand2 keeps range items that are not result values. A value outside
        /// both the result values and operand2 is added to operand2 and given to one extra entry,
        /// so subtracting the range removes only that entry.
        /// </summary>
        TestCase TCGenerationFromRngrb(Dictionary<string, string> map, List<string> range, Dictionary<string, string> result)
        {
            TestCase testCase = new TestCase();
            foreach (string item in range)
            {
                if (!result.Values.Contains(item))
                    testCase.addOperand2(item);
            }
            foreach (KeyValuePair<string, string> kv in result)
            {
                map.Add(kv.Key, kv.Value);
            }
            // Worked example: result {1->2,2->3} with an empty range gives a value v that is not 2
            // or 3. Operand2 becomes [v] and operand1 becomes {1->2, 2->3, k->v}.
            string value = getValueNotContainList(result.Values.ToList(), testCase.getOperand2());
            testCase.addOperand2(value);
            string newKey = getKeyNotContainList(result.Keys.ToList());
            map.Add(newKey, value);
            testCase.addOperand1(GetStringMap(map));
            return testCase;
        }

        //用于根据输出map生成输入map
        //只能生成基本类型的map
        TestCase TCGenerationFromCompOfMap(Dictionary<string, string> map1, Dictionary<string, string> map2, Dictionary<string, string> result)
        {
            // Each result pair k->v is split through a random string m from the generator.
            // Operand1 gets "k -> m" and operand2 gets "m -> v", one string per entry rather than
            // map text. For example, {1->2} gives operand1 "1 -> m" and operand2 "m -> 2".
            TestCase testCase = new TestCase();
            foreach (KeyValuePair<string, string> kv in result)
            {
                string middle = generator.generateRandomStringValue(5);
                testCase.addOperand1(kv.Key + " -> " + middle);
                testCase.addOperand2(middle + " -> " + kv.Value);
            }

            return testCase;
        }

        Dictionary<string, string> GetMap(string map)
        {
            return TextControl.GetMapFromString(map);
        }

        string GetStringMap(Dictionary<string, string> map)
        {
            return TextControl.GetStringFromMap(map);
        }

        /// <summary>
        /// Redraws until the key is not in the list, so it returns only when the generator produces
        /// a value outside it; Contains scans the list on every draw.
        /// </summary>
        string getKeyNotContainList(List<string> list)
        {
            string keyValue;
            do
            {
                keyValue = generateKeyStringValue();
            } while (list.Contains(keyValue));
            return keyValue;
        }

        string getValueNotContainList(List<string> list)
        {
            string valueValue;
            do
            {
                valueValue = generateValueStringValue();
            } while (list.Contains(valueValue));
            return valueValue;
        }

        /// <summary>
        /// Same redraw loop, but the key must avoid both lists.
        /// </summary>
        string getKeyNotContainList(List<string> list1, List<string> list2)
        {
            string keyValue;
            bool con;
            do
            {
                keyValue = generateKeyStringValue();
                con = list1.Contains(keyValue) || list2.Contains(keyValue);
            } while (con);
            return keyValue;
        }
        string getValueNotContainList(List<string> list1, List<string> list2)
        {
            string valueValue;
            bool con;
            do
            {
                valueValue = generateValueStringValue();
                con = list1.Contains(valueValue) || list2.Contains(valueValue);
            } while (con);
            return valueValue;
        }

        //only for test
        Dictionary<string, string> GenMap(int length)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            string keyValue;
            string valueValue;
            int i = 0;
            // Builds a map with exactly length distinct keys. A draw whose key is already present
            // does i-- and then i++, so it does not count. For example, with length 2 and draws 4,
            // 4, 7, the result is {4->a, 7->c}.
            while(i < length)
            {
                keyValue = generateKeyStringValue();
                valueValue = generateValueStringValue();
                if (map.Keys.Contains(keyValue))
                {
                    i--;
                }
                else
                {
                    map.Add(keyValue, valueValue);
                }
                i++;
            }
            return map;
        }

        Dictionary<string, string> getSampleMap1()
        {
            Dictionary<string, string> map1 = new Dictionary<string, string>();
            map1.Add("5", "10");
            map1.Add("10", "20");
            map1.Add("15", "30");
            map1.Add("20", "15");
            return map1;
        }

        Dictionary<string, string> getSampleMap2()
        {
            Dictionary<string, string> map2 = new Dictionary<string, string>();
            map2.Add("10", "5");
            map2.Add("15", "50");
            map2.Add("4", "20");
            return map2;
        }

        List<string> getSampleList()
        {
            List<string> list = new List<string>();
            list.Add("1");
            list.Add("2");
            list.Add("30");
            return list;
        }

        List<string> getSampleList2()
        {
            List<string> list = new List<string>();
            list.Add("a");
            list.Add("b");
            list.Add("c");
            return list;
        }

        /// <summary>
        /// Key text comes from keyType through the composite type table; value text from valueType
        /// in the same way.
        /// </summary>
        string generateKeyStringValue()
        {
            return generator.GenerateRandomValueFromCompListType(keyType, compositeTypeTable);
        }

        string generateValueStringValue()
        {
            return generator.GenerateRandomValueFromCompListType(valueType, compositeTypeTable);
        }

        

        



        /// <summary>
        /// Dispatches on the operator name. The result is parsed as a list for dom and rng and as a
        /// map for every other case, and each generator receives empty containers to fill.
        /// </summary>
        public TestCase TCGenerateFromOp(string Operator, string result, params string[] operands)
        {
            
            // Two slots, for operators that need a second input map.
            Dictionary<string, string>[] map1 = new Dictionary<string, string>[2];//输入map
            switch (Operator)
            {
                case "app":    //str -> int, int
                    map1[0] = operands.Count() <= 1 ? new Dictionary<string, string>() : new Dictionary<string, string>();
                    // operands[0] is the key here, so app needs at least one operand or indexing
                    // throws IndexOutOfRangeException.
                    return TCGenerationFromApplication(map1[0], operands[0], result);
                case "dom":
                    // When a second operand is present it is parsed as a map, but
                    // TCGenerationFromDom clears it, so only the result decides operand1.
                    map1[0] = operands.Count() > 1 ? GetMap(operands[1]) : new Dictionary<string, string>();
                    return TCGenerationFromDom(map1[0], TextControl.GetListFromString(result));//5,4,3
                case "rng":
                    map1[0] = operands.Count() > 1 ? GetMap(operands[1]) : new Dictionary<string, string>();
                    return TCGenerationFromRng(map1[0], TextControl.GetListFromString(result));
                case "override":
                    map1[0] = operands.Count() > 0 ? new Dictionary<string, string>() : new Dictionary<string, string>();
                    map1[1] = operands.Count() > 1 ? new Dictionary<string, string>() : new Dictionary<string, string>();
                    return TCGenerationFromOverride(map1[0], map1[1], GetMap(result));
                case "domrt":
                    List<string> domain = operands.Count() > 0 ? new List<string>() : new List<string>();
                    map1[0] = operands.Count() > 1 ? new Dictionary<string, string>() : new Dictionary<string, string>();
                    return TCGenerationFromDomrt(map1[0], domain, GetMap(result));
                case "domrb":
                    domain = operands.Count() > 0 ? new List<string>() : new List<string>();
                    map1[0] = operands.Count() > 1 ? new Dictionary<string, string>() : new Dictionary<string, string>();
                    return TCGenerationFromDomrb(map1[0], domain, GetMap(result));
                case "rngrt":
                    List<string> range = operands.Count() > 0 ? new List<string>() : new List<string>();
                    map1[0] = operands.Count() > 1 ? new Dictionary<string, string>() : new Dictionary<string, string>();
                    return TCGenerationFromRngrt(map1[0], range, GetMap(result));
                case "rngrb":
                    range = operands.Count() > 0 ? new List<string>() : new List<string>();
                    map1[0] = operands.Count() > 1 ? new Dictionary<string, string>() : new Dictionary<string, string>();
                    return TCGenerationFromRngrb(map1[0], range, GetMap(result));

                case "comp":
                    map1[0] = operands.Count() > 0 ? new Dictionary<string, string>() : new Dictionary<string, string>();
                    map1[1] = operands.Count() > 1 ? new Dictionary<string, string>() : new Dictionary<string, string>();
                    return TCGenerationFromCompOfMap(map1[0], map1[1], GetMap(result));
                default:
                    // Any operator name not listed above throws NotImplementedException.
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Prints sample test cases from every generator and then from TCGenerateFromOp. The direct
        /// calls share map, map2 and testmap, and each call adds to or clears them, so what later
        /// calls print depends on the order of the calls before them.
        /// </summary>
        public void test()
        {
            Dictionary<string, string> map = GenMap(2);
            Dictionary<string, string> map2 = new Dictionary<string, string>();
            List<string> domain = getSampleList();
            TextControl.Println(GetStringMap(map));
            //测试 从域中生成map，每个域元素有一个随机的映射
            Dictionary<string, string> testmap = GenMap(3);
            TextControl.Println("map" + GetStringMap(testmap));
            TCGenerationFromApplication(testmap, "125", "aa").showTestCase();
            TCGenerationFromDom(map, domain).showTestCase();
            TCGenerationFromRng(map, getSampleList2()).showTestCase();

            TCGenerationFromOverride(map, map2, testmap).showTestCase();
            TCGenerationFromOverride(map2, map, testmap).showTestCase();


            //范围缩减
            TCGenerationFromDomrt(map, domain, testmap).showTestCase();
            TCGenerationFromDomrb(map, domain, testmap).showTestCase();
            TCGenerationFromRngrt(map, domain, testmap).showTestCase();
            TCGenerationFromRngrb(map, domain, testmap).showTestCase();

            //映射的复合运算
            TCGenerationFromCompOfMap(map, map2, testmap).showTestCase();

            //map的运算操作
            string Operator = "app";
            string result = "result";
            string[] operands = { "key" };
            TCGenerateFromOp(Operator, result, operands).showTestCase();
            TCGenerateFromOp("dom", "{1,2,3,4}").showTestCase();
            TCGenerateFromOp("rng", "{1,2,3,4}").showTestCase();
            TCGenerateFromOp("override", "{1->2,2->3}").showTestCase();
            TCGenerateFromOp("domrt", "{1->2,2->3}").showTestCase();
            TCGenerateFromOp("domrb", "{1->2,2->3}").showTestCase();
            TCGenerateFromOp("rngrt", "{1->2,2->3}").showTestCase();
            TCGenerateFromOp("rngrb", "{1->2,2->3}").showTestCase();
            TCGenerateFromOp("comp", "{1->2,2->3}").showTestCase();

        }
    }
}
