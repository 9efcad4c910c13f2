/*
 * Works backwards from a set operator name and its expected result to build the operands of a
 * TestCase, with sets held as lists of element strings. TCGenerateFromOp parses operand text into
 * lists, or into a list of lists, and then routes each operator name to a TCGenerationFrom helper.
 * Several helpers ignore the parsed operands and build new ones from result or from random values.
 * Random values come from the shared TextGenerator, shaped by generateType and compositeTypeTable.
 * setType can change generateType between calls, and TCGenerationFromDinter2 swaps it to the
 * element type for the duration of one call. start runs a printed sample.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AutoTestCaseGeneration
{
    public class TCGenerationFromSetTypeRelationOperations:TCGenerationFromOperator
    {
       
        /// <summary>
        /// Shared source of random values and random sets.
        /// </summary>
        private TypeInfomation.TextGenerator generator;
        private int generateElem;
        /// <summary>
        /// Element type name used for generated values; it can be changed later through setType.
        /// </summary>
        private string generateType;
        /// <summary>
        /// Definitions for composite types. Only the third constructor sets it.
        /// </summary>
        private TypeInfomation.CompositeTypeTable compositeTypeTable;

        public TCGenerationFromSetTypeRelationOperations()
        {
            generator = new TypeInfomation.TextGenerator();
            generateElem = 0; //特殊要素の数
            generateType = "string";

        }
        public TCGenerationFromSetTypeRelationOperations(string type)
        {
            generator = new TypeInfomation.TextGenerator();
            generateElem = 0; //特殊要素の数
            generateType = type;
        }

        public TCGenerationFromSetTypeRelationOperations(string type, TypeInfomation.CompositeTypeTable compositeTypeTable)
        {
            generator = new TypeInfomation.TextGenerator();
            generateElem = 0; //特殊要素の数
            generateType = type;
            this.compositeTypeTable = compositeTypeTable;
        }

       

        /// <summary>
        /// result is the expected cardinality as decimal text, and set1 is ignored. Operand 1 is a
        /// random set generated with that count. Non-numeric text makes Int32.Parse throw.
        /// </summary>
        private TypeInfomation.TestCase TCGenerationFromCard(List<string> set1, string result)
        {
            TypeInfomation.TestCase test = new TypeInfomation.TestCase();
            set1 = generateStringList(Int32.Parse(result));            
            test.setOperand1(set1);

            return test;
        }
        /// <summary>
        /// //集合からランダムに生成(set1は使わない)
        /// わざとその数値を含ませる
        /// </summary>
        private TypeInfomation.TestCase TCGenerationFromGet(List<string> set1, string result)
        {
            TypeInfomation.TestCase test = new TypeInfomation.TestCase();
            set1 = generateStringList();
            // List.Remove drops only the first match. Removing and then re-adding moves result to
            // the end and keeps a single copy of it when the generated set held one.
            if (set1.Contains(result))
            {
                set1.Remove(result);
            }
            set1.Add(result);
            test.setOperand1(set1);
            return test;
        }

        /// <summary>
        /// Splits result into two disjoint parts whose union is result. The split point comes from
        /// set1's count, else result count minus set2's count, else half the result. Only the
        /// counts are used, not the contents. In start, set1 is {bb,cc} with two elements and the
        /// result has three, so the first two go to operand 1 and the last to operand 2.
        /// </summary>
        private TypeInfomation.TestCase TCGenerationFromUnion(List<string> set1, List<string> set2, List<string> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            int sep = 0;
            if (set1 != null && set1.Count > 0)
            {

                sep = set1.Count();
            }
            else if (set2 != null && set2.Count > 0)
            {
                sep = result.Count() - set2.Count();

            }
            else
            {
                sep = result.Count() / 2;

            }
            for (int i = 0; i < result.Count(); i++)
            {
                if (i < sep)
                {
                    t.addOperand1(result[i]);
                }
                else
                {
                    t.addOperand2(result[i]);
                }
            }
            return t;
        }

       
        private TypeInfomation.TestCase TCGenerationFromInter(List<string> set1, List<string> set2, List<string> result)
        {
            // The incoming set1 and set2 are not used. Operand 2 is the result list itself.
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();

            set1 = new List<string>();
            foreach (string s in result)
            {
                set1.Add(s);
            }
            // Adds one value not in result to operand 1 so the intersection is exactly result, not
            // all of operand 1. If the element type gives no fresh value, operand 1 stays result.
            string tstr = getValueNotContainList(set1);

            if (!set1.Contains(tstr))
                set1.Add(tstr);
            t.setOperand1(set1);
            t.setOperand2(result);
            return t;
        }
        private TypeInfomation.TestCase TCGenerationFromDiff(List<string> set1, List<string> set2, List<string> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            // The same new value, one not in result, goes into both operands, so it is removed by
            // the difference and result remains.
            t.setOperand1(result);
            // If every draw hits a value already in result, nothing is added to either operand.
            string s = getValueNotContainList(result);
            if (!result.Contains(s))
            {
                t.addOperand1(s);
                t.addOperand2(s);
            }
            return t;
        }

        /// <summary>
        /// Halves result through TCGenerationFromUnion with two empty lists, and turns each half
        /// into set text. Operand 1 then holds two sets whose union is result; four results give
        /// two sets of two.
        /// </summary>
        private TypeInfomation.TestCase TCGenerationFromDunion2(List<List<string>> set1, List<string> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            List<string> initial1 = new List<string>();
            List<string> initial2 = new List<string>();
            TypeInfomation.TestCase test = TCGenerationFromUnion(initial1, initial2, result);
            initial1 = test.getOperand1();
            initial2 = test.getOperand2();
            t.addOperand1(TypeInfomation.TextControl.GetStringSetFromList(initial1));
            t.addOperand1(TypeInfomation.TextControl.GetStringSetFromList(initial2));
            return t;
        }
        /// <summary>
        /// Operand 1 gets two set texts: result plus one extra element, and result alone. Their
        /// intersection is result. generateType is switched to the element type from
        /// getT_fromSetorSeq, so the extra value is an element rather than a whole set. It is
        /// restored right after the call.
        /// </summary>
        private TypeInfomation.TestCase TCGenerationFromDinter2(List<List<string>> set1, List<string> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            List<string> initial1 = new List<string>();
            List<string> initial2 = new List<string>();
            string oldtype = generateType;

            generateType = TypeInfomation.TextControl.getT_fromSetorSeq(generateType);
            TypeInfomation.TestCase test = TCGenerationFromInter(initial1, initial2, result);
            generateType = oldtype;
            initial1 = test.getOperand1();
            initial2 = test.getOperand2();
            t.addOperand1(TypeInfomation.TextControl.GetStringSetFromList(initial1));
            t.addOperand1(TypeInfomation.TextControl.GetStringSetFromList(initial2));
            return t;

        }
        /// <summary>
        /// Collects each member of the expected power set that has exactly one non-empty element,
        /// and adds that element to operand 1. Larger members are skipped. {{a},{b},{aa,bb}} gives
        /// a and b.
        /// </summary>
        private TypeInfomation.TestCase TCGenerationFromPower(List<string> set1, List<List<string>> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();

            foreach (List<string> element in result)
            {
                if (element.Count() == 1 && element[0].Count() != 0)
                {
                    t.addOperand1(element[0]);
                }
            }

            return t;
        }

        /// <summary>
        /// For "true", operand 2 is a copy of a random three-element operand 1, so each element of
        /// operand 1 is in operand 2. Any other text takes the second branch, which redraws both
        /// sets until their set texts differ. That compares string values.
        /// </summary>
        private TypeInfomation.TestCase TCGenerationFromSubset(List<string> set1, List<string> set2, string torf)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            if (torf.Equals("true"))
            {
                set1 = generateStringList(3);
                set2 = new List<string>();
                foreach (string s in set1)
                {
                    set2.Add(s);
                }
                t.setOperand1(set1);
                t.setOperand2(set2);

            }
            else
            {
                do
                {
                    set1 = generateStringList(3);
                    set2 = generateStringList(3);
                } while (TypeInfomation.TextControl.GetStringSetFromList(set1) == TypeInfomation.TextControl.GetStringSetFromList(set2));
                t.setOperand1(set1);
                t.setOperand2(set2);
            }

            return t;
        }

        /// <summary>
        /// For "true", operand 2 keeps all three random elements and operand 1 drops the one at
        /// index 2, leaving two. This needs generateStringList(3) to return at least three
        /// elements, or RemoveAt throws. Any other text redraws until the set texts differ.
        /// </summary>
        private TypeInfomation.TestCase TCGenerationFromPsubset(List<string> set1, List<string> set2, string torf)
        {

            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            if (torf.Equals("true"))
            {
                set1 = generateStringList(3);
                set2 = new List<string>();
                foreach (string s in set1)
                {
                    set2.Add(s);
                }
                set1.RemoveAt(2);
                t.setOperand1(set1);
                t.setOperand2(set2);

            }
            else
            {
                do
                {
                    set1 = generateStringList(3);
                    set2 = generateStringList(3);
                } while (TypeInfomation.TextControl.GetStringSetFromList(set1) == TypeInfomation.TextControl.GetStringSetFromList(set2));
            }
            t.setOperand1(set1);
            t.setOperand2(set2);

            return t;
        }
        public void setType(string type)
        {
            generateType = type;
        }

        /// <summary>
        /// Returns one random element value. Composite types are looked up in compositeTypeTable,
        /// so they need that table to be set.
        /// </summary>
        private string generateStringValue()
        {
            if (TypeInfomation.TextControl.IsSingleType(generateType))
            {
                return generator.GenerateRandomValueFromType(generateType);
            }
            else
            {
                return generator.GenerateRandomValueFromCompType(compositeTypeTable[generateType], compositeTypeTable);
            }
        }
        /// <summary>
        /// Draws until the value is not in list. After 10000 draws the last value is returned even
        /// if it is in list, so an element type with too few values cannot loop forever.
        /// </summary>
        private string getValueNotContainList(List<string> list)
        {
            string value;
            int cnt = 0;
            do
            {
                value = generateStringValue();
            } while (list.Contains(value) && cnt++ < 10000);
            return value;
        }
        /// <summary>
        /// Builds a random set of three elements; single types are generated without the composite
        /// table.
        /// </summary>
        private List<string> generateStringList()
        {
            if (TypeInfomation.TextControl.IsSingleType(generateType))
            {
                return generator.generateSet(3, generateType);
            }
            else
            {
                return generator.generateSet(3, generateType, compositeTypeTable);
            }
        }

        /// <summary>
        /// Unlike the parameterless overload, this passes compositeTypeTable for single types too.
        /// </summary>
        private List<string> generateStringList(int length)
        {

            return generator.generateSet(length, generateType, compositeTypeTable);

        }

        private List<List<string>> GetListOfList(string stringValue)
        {
            return TypeInfomation.TextControl.GetListOfList(stringValue);
        }
        private List<string> GetList(string stringValue)
        {
            return TypeInfomation.TextControl.GetListFromString(stringValue);
        }

        /// <summary>
        /// Operand text is parsed into lists, and a missing operand leaves its slot null. Only
        /// union reads the counts of set1 and set2, after checking for null. union, inter, diff,
        /// dunion and dinter parse result as a list, and power parses it as a list of lists. card,
        /// get, subset and psubset take it as raw text. An unknown operator returns null.
        /// </summary>
        public TypeInfomation.TestCase TCGenerateFromOp(string Operator, string result, params string[] operands)
        {
            List<string>[] listOperands = new List<string>[2];
            for (int i = 0; i < 2; i++)
            {
                listOperands[i] = operands.Count() > i ? GetList(operands[i]) : null;
            }
            List<List<string>> listlistOperands = operands.Count() > 0 ? GetListOfList(operands[0]) : null;
            switch (Operator)
            {
                
                
          
                case "card":
                    return TCGenerationFromCard(listOperands[0], result);
            case "get":
                return TCGenerationFromGet(listOperands[0], result);
            case "union":
                return TCGenerationFromUnion(listOperands[0], listOperands[1], GetList(result));
            case "inter":
                return TCGenerationFromInter(listOperands[0], listOperands[1], GetList(result));
            case "diff":
                return TCGenerationFromDiff(listOperands[0], listOperands[1], GetList(result));
            case "dunion":
                return TCGenerationFromDunion2(listlistOperands, GetList(result));



            case "dinter":
                return TCGenerationFromDinter2(listlistOperands, GetList(result));

                

            case "power":
                return TCGenerationFromPower(listOperands[0], GetListOfList(result));
                

                case "subset":
                    return TCGenerationFromSubset(listOperands[0], listOperands[1], result);
              
                case "psubset":
                    return TCGenerationFromPsubset(listOperands[0], listOperands[1], result);

                

                default:
                    return null;
            }

        }
        /// <summary>
        /// set1 is a random three-element set text, and it is printed before the sample operators
        /// run with it as result or operand.
        /// </summary>
        public void start()
        {
            string set1 = generator.generateStringSet(3, generateType);
            string set2 = "{aa}";
            string set3 = "{bb,cc}";
            string setOfSets = "{{a},{b},{aa,bb},{cc,dd}}";

            TypeInfomation.TextControl.Println(set1);
            TCGenerateFromOp("card", "5", set1).showTestCase();
            TCGenerateFromOp("get", "5", set1).showTestCase();
            TCGenerateFromOp("inter", set1, set2, set3).showTestCase();
            TCGenerateFromOp("union", "{[4,HLI,[2,LXR]], [2,BBI,[0,QKW]], [1,POQ,[1,YZS]]}", set3, set3).showTestCase();
            TCGenerateFromOp("diff", set1, set2, set3).showTestCase();
            TCGenerateFromOp("dunion", set1, setOfSets).showTestCase();
            TCGenerateFromOp("dinter", set1).showTestCase();
            TCGenerateFromOp("power", setOfSets, set1).showTestCase();
        }


    }
}
