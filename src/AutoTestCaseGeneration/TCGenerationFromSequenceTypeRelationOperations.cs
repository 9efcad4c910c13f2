/*
 * Works backwards from a sequence operator name and its expected result to build the operands of a
 * TestCase. TCGenerateFromOp treats sequences as lists of element strings.
 * TCGenerateFromStringSeqOp treats them as plain character strings when generateType is exactly
 * "string", and otherwise hands off to TCGenerateFromOp. Both route each operator name to a
 * private TCGFrom helper, which fills a TestCase through setOperand1, addOperand1 or addOperand2.
 * Filler values come from the shared TextGenerator, shaped by generateType, and by
 * compositeTypeTable when the type is not a single type. start, listTest, stringTest and test only
 * run fixed samples and print them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AutoTestCaseGeneration
{
    public class TCGenerationFromSequenceTypeRelationOperations : TCGenerationFromOperator
    {
        private const int debug = 1;

       
        /// <summary>
        /// Shared source of every random value and random sequence used below.
        /// </summary>
        private TypeInfomation.TextGenerator generator;
        private int generateElem;
        /// <summary>
        /// Element type name of the sequences; the value "string" also switches
        /// TCGenerateFromStringSeqOp into character-string mode.
        /// </summary>
        private string generateType;
        /// <summary>
        /// Definitions for composite element types. Only the third constructor sets it, so
        /// instances built by the other two can only generate single types.
        /// </summary>
        private TypeInfomation.CompositeTypeTable compositeTypeTable;


        /// <summary>
        /// Defaults the element type to "string", so TCGenerateFromStringSeqOp works on plain
        /// strings.
        /// </summary>
        public TCGenerationFromSequenceTypeRelationOperations()
        {
            generator = new TypeInfomation.TextGenerator();
            generateElem = 0; //特殊要素の数
            generateType = "string";
        }

        public TCGenerationFromSequenceTypeRelationOperations( string type)
        {
            generator = new TypeInfomation.TextGenerator();
            generateElem = 0; //特殊要素の数
            generateType = type;
        }

        public TCGenerationFromSequenceTypeRelationOperations(string type, TypeInfomation.CompositeTypeTable compositeTypeTable)
        {
            generator = new TypeInfomation.TextGenerator();
            generateElem = 0; //特殊要素の数
            generateType = type;
            this.compositeTypeTable = compositeTypeTable;
        }

        /// <summary>
        /// Writes the message to standard error and flushes it at once.
        /// </summary>
        private void error(string message)
        {
            Console.Error.WriteLine(message);
            Console.Error.Flush();
        }

        private void showln(string message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// The result is the expected length as decimal text, and seq1 is ignored. For "3" operand
        /// 1 becomes a random three-element list. Text that is not a number makes Int32.Parse
        /// throw.
        /// </summary>
        private TypeInfomation.TestCase TCGFromLen(List<string> seq1, string result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            int length = Int32.Parse(result);
            t.setOperand1(generateStringList(length));
            return t;
        }
        /// <summary>
        /// The string form of len: operand 1 is one random string with result characters, so "5"
        /// gives a five-character string.
        /// </summary>
        private TypeInfomation.TestCase TCGFromLenString(string seq1, string result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            int length = Int32.Parse(result);
            t.addOperand1(generateRandomStringValue(length));
            return t;
        }

        /// <summary>
        /// index is 1-based. The list gets index+2 random elements, and slot index-1 is
        /// overwritten, so element number index equals result. For index 4 it builds six elements
        /// and sets slot 3. An index of 0 or less makes the indexer throw.
        /// </summary>
        private TypeInfomation.TestCase TCGFromSequenceApplication(List<string> seq1, int index, string result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            seq1 = generateStringList(index + 2);
            seq1[index - 1] = result;
            t.setOperand1(seq1);
            return t;
        }
        /// <summary>
        /// Builds index+2 random characters and inserts result at zero-based index-1, so the text
        /// starting at 1-based position index is result. For index 1 and "A", three random
        /// characters become four, with "A" first. An index below 1 makes Insert throw.
        /// </summary>
        private TypeInfomation.TestCase TCGFromSequenceApplicationString(string seq1, int index, string result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            seq1 = generateRandomStringValue(index + 2);
            seq1 = seq1.Insert(index - 1, result);
            t.addOperand1(seq1);
            return t;
        }

        /// <summary>
        /// Indices are 1-based and inclusive. A list of index2+1 random elements gets result copied
        /// into slots index1-1 through index2-1. For 5, 7 and three results, slots 4 to 6 of an
        /// eight-element list are filled.
        /// </summary>
        private TypeInfomation.TestCase TCGFromSubsequence(List<string> seq1, int index1, int index2, List<string> result)
        {
            // A count mismatch is only reported and does not stop the method. A shorter result
            // list then throws in the loop, and extra results are ignored.
            if (!(index2 - index1 + 1 == result.Count()))
            {
                error("TCGFromSubsequence:index2-index1+1 == result.Countでないのは推奨されません");
            }
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            seq1 = generateStringList(index2 + 1);
            for (int i = index1 - 1; i < index2; i++)
            {
                seq1[i] = result[i - index1 + 1];
            }
            t.setOperand1(seq1);
            return t;
        }

        /// <summary>
        /// Starts from index2+1 random characters. Remove drops index2-index1+1 characters from
        /// zero-based index1, which reaches exactly the end. Then result is inserted at index1-1.
        /// Trace for 2, 4 and "abc": "vwxyz" becomes "vw", then "vabcw".
        /// </summary>
        private TypeInfomation.TestCase TCGFromSubsequenceString(string seq1, int index1, int index2, string result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            seq1 = generateRandomStringValue(index2 + 1);
            seq1 = seq1.Remove(index1, index2 - index1 + 1);
            seq1 = seq1.Insert(index1 - 1, result);
            t.addOperand1(seq1);

            return t;
        }


        /// <summary>
        /// A three-element random list whose first element is replaced by result; the incoming seq1
        /// is not used.
        /// </summary>
        private TypeInfomation.TestCase TCGFromHead(List<string> seq1, string result)
        {

            TypeInfomation.TestCase test = new TypeInfomation.TestCase();
            seq1 = generateStringList(3);
            seq1[0] = result;
            test.setOperand1(seq1);
            return test;
        }

        /// <summary>
        /// The final operand is result followed by five random characters.
        /// </summary>
        private TypeInfomation.TestCase TCGFromHeadString(string seq1, string result)
        {
            TypeInfomation.TestCase test = new TypeInfomation.TestCase();
            seq1 = generateRandomStringValue(5);
            seq1 = seq1.Remove(0, 0);
            seq1 = seq1.Insert(0, result);
            test.addOperand1(seq1);
            return test;
        }

        /// <summary>
        /// Prepends one random element of the element type to result and uses that list as operand
        /// 1. The caller's result list is changed in place.
        /// </summary>
        private TypeInfomation.TestCase TCGFromTail(List<string> seq1, List<string> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            result.Insert(0, generator.GenerateRandomValueFromCompListType(generateType, compositeTypeTable));

            t.setOperand1(result);
            return t;
        }
        /// <summary>
        /// One random character is placed before result, so "osei" gives a five-character string
        /// ending in "osei".
        /// </summary>
        private TypeInfomation.TestCase TCGFromTailString(string seq1, string result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            seq1 = result;
            seq1 = seq1.Insert(0, generateRandomStringValue(1));
            t.addOperand1(seq1);
            return t;
        }

        /// <summary>
        /// Each result element is added to operand 1 in the given order, and duplicates are kept.
        /// </summary>
        private TypeInfomation.TestCase TCGFromElems(List<string> seq1, List<string> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            foreach (string stri in result)
            {
                t.addOperand1(stri);
            }
            return t;
        }

        /// <summary>
        /// Joins the result elements into one string, so {aa,bb} becomes "aabb".
        /// </summary>
        private TypeInfomation.TestCase TCGFromElemsString(string seq1, List<string> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            seq1 = "";
            foreach (string stri in result)
            {
                seq1 = seq1 + stri;
            }
            t.addOperand1(seq1);
            return t;
        }

        /// <summary>
        /// Only the number of expected indices matters, not their values. The passed list is
        /// cleared and refilled in place with that many random values, and a null value is stored
        /// as "".
        /// </summary>
        private TypeInfomation.TestCase TCGFromInds(List<string> seq1, List<string> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            seq1.Clear();
            for (int i = 0; i < result.Count; i++)
            {
                seq1.Add(generateStringValue()??"");
            }
            t.setOperand1(seq1);
            return t;
        }
        /// <summary>
        /// A random string whose length is the number of expected indices, so {1,2,3,4,5} gives
        /// five characters.
        /// </summary>
        private TypeInfomation.TestCase TCGFromIndsString(string seq1, List<string> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            seq1 = "";
            t.addOperand1(generateRandomStringValue(result.Count));
            return t;
        }

        /// <summary>
        /// Splits result into two operands whose concatenation is result. Only the operands'
        /// lengths are used, not their contents. The split point is seq1's length if seq1 is
        /// non-empty, otherwise result length minus seq2's length, otherwise half the result
        /// rounded down. With four results and two empty operands, sep is 2. A sep past the end
        /// puts everything in operand 1, and a negative sep puts everything in operand 2.
        /// </summary>
        private TypeInfomation.TestCase TCGFromConc(List<string> seq1, List<string> seq2, List<string> result)
        {
            int sep = 0;
            if (seq1 != null && seq1.Count > 0)
            {

                sep = seq1.Count;
            }
            else if (seq2 != null && seq2.Count > 0)
            {
                sep = result.Count - seq2.Count;
               
            }
            else
            {
                sep = result.Count / 2;
               
            }
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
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

        /// <summary>
        /// Splits at Length/2, so an odd extra character goes to the second half: "123456" becomes
        /// "123" and "456", and "12345" becomes "12" and "345".
        /// </summary>
        private TypeInfomation.TestCase TCGFromConcString(string seq1, string seq2, string result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            seq1 = result.Substring(0, result.Length / 2);
            seq2 = result.Substring(result.Length / 2, result.Length - result.Length / 2);
            t.add(seq1, seq2);
            return t;
        }

        /// <summary>
        /// Halves result through TCGFromConc, whose two empty lists force the midpoint split. Both
        /// halves become elements of operand 1 of a TestCaseOfSet; seq1 is ignored.
        /// </summary>
        private TypeInfomation.TestCaseOfSet TCGFromDconc(List<List<string>> seq1, List<string> result)
        {
            TypeInfomation.TestCaseOfSet t = new TypeInfomation.TestCaseOfSet();
            List<string> initial1 = new List<string>();
            List<string> initial2 = new List<string>();
            TypeInfomation.TestCase test = TCGFromConc(initial1, initial2, result);
            initial1 = test.getOperand1();
            initial2 = test.getOperand2();
            t.addOperand1(initial1);
            t.addOperand1(initial2);
            return t;
        }
        /// <summary>
        /// Same halving as TCGFromDconc, but each half is turned into sequence text. Operand 1 of a
        /// plain TestCase then holds two strings whose concatenation is result; [2,3,4,5,6,7] gives
        /// two three-element halves.
        /// </summary>
        private TypeInfomation.TestCase TCGFromDconc2(List<List<string>> seq1, List<string> result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            List<string> initial1 = new List<string>();
            List<string> initial2 = new List<string>();
            TypeInfomation.TestCase test = TCGFromConc(initial1, initial2, result);
            initial1 = test.getOperand1();
            initial2 = test.getOperand2();
            t.addOperand1(TypeInfomation.TextControl.GetStringSeqFromList(initial1));
            t.addOperand1(TypeInfomation.TextControl.GetStringSeqFromList(initial2));
            return t;
        }


        /// <summary>
        /// Both halves of the result text are added as two operand-1 entries, so "1234" gives "12"
        /// and "34".
        /// </summary>
        private TypeInfomation.TestCase TCGFromDconcString(List<string> seq1, string result)
        {
            TypeInfomation.TestCase t = new TypeInfomation.TestCase();
            t.addOperand1(result.Substring(0, result.Length / 2));
            t.addOperand1(result.Substring(result.Length / 2, result.Length - result.Length / 2));
            return t;
        }

        private string generateRandomStringValue(int length)
        {

            return generator.generateRandomStringValue(length);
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
        /// Builds a random sequence of three elements of generateType.
        /// </summary>
        private List<string> generateStringList()
        {
            if (TypeInfomation.TextControl.IsSingleType(generateType))
            {
                return generator.generateSeq(3, generateType);
            }
            else
            {
                return generator.generateSeq(3, generateType, compositeTypeTable);
            }
        }

        private List<string> generateStringList(int length)
        {
            if (TypeInfomation.TextControl.IsSingleType(generateType))
            {
                return generator.generateSeq(length, generateType);
            }
            else
            {
                return generator.generateSeq(length, generateType, compositeTypeTable);
            }
        }
        /// <summary>
        /// Parses text of a sequence or set of sets into one list per inner collection. If the text
        /// starts with "[" or "{", the first and last characters are dropped. The rest is split at
        /// commas outside curly braces, and each piece goes to GetList. For "{{a},{b},{aa,bb}}" the
        /// pieces are "{a}", "{b}" and "{aa,bb}". Square brackets are not counted in the nesting,
        /// so commas inside them do split.
        /// </summary>
        private List<List<string>> GetListOfList(string stringValue)
        {
            List<List<string>> resultList = new List<List<string>>();
            if (stringValue.StartsWith("[") || stringValue.StartsWith("{"))
            {
                stringValue = stringValue.Remove(0, 1);
                stringValue = stringValue.Remove(stringValue.Length - 1, 1);
            }
            string element = "";
            int cbraaceNest = 0;
            foreach (char c in stringValue)
            {
                if (c == '{')
                {
                    cbraaceNest++;
                }
                else if (c == '}')
                {
                    cbraaceNest--;
                }
                if (c == ',' && cbraaceNest == 0)
                {
                    resultList.Add(GetList(element));
                    element = "";
                }
                else
                {
                    element += c;
                }
            }
            // Adds the piece after the last comma. This also runs for an empty input, which yields
            // one GetList("") entry.
            resultList.Add(GetList(element));

            return resultList;
        }
        private List<string> GetList(string stringValue)
        {
            return TypeInfomation.TextControl.GetListFromString(stringValue);
        }

        /// <summary>
        /// Both branches call generateStringList(2), so each operand slot is a fresh random
        /// two-element list, whatever operand text was given. listlistOperands is parsed from the
        /// first operand only when one exists. An unknown operator returns null, and callers that
        /// chain showTestCase would then throw.
        /// </summary>
        public TypeInfomation.TestCase TCGenerateFromOp(string Operator, string result, params string[] operands)
        {
            List<string>[] listOperands = new List<string>[2];
            for (int i = 0; i < 2; i++)
            {
                listOperands[i] = operands.Count() > i ? generateStringList(2) : generateStringList(2);
            }
            List<List<string>> listlistOperands = operands.Count() > 0 ? GetListOfList(operands[0]) : null;
            switch (Operator)
            {
                
                
          
                case "len":
                    return TCGFromLen(listOperands[0], result);
           
                case "hd":
                    return TCGFromHead(listOperands[0], result);
            
                case "tl":
                    return TCGFromTail(listOperands[0], GetList(result));
               
                case "elems":
                    return TCGFromElems(listOperands[0], GetList(result));
                
                case "inds":
                    return TCGFromInds(listOperands[0], GetList(result));
           
               
                case "conc":
                    return TCGFromConc(listOperands[0], listOperands[1], GetList(result));
              
                case "dconc":
                    return TCGFromDconc2(listlistOperands, GetList(result));
              

                // For app and sub the operand strings carry 1-based indices, not sequences. A
                // missing operand throws IndexOutOfRangeException, and non-numeric text throws
                // FormatException.
                case "app":
                    return TCGFromSequenceApplication(listOperands[0], Int32.Parse(operands[0]), result);
               
                case "sub":
                    return TCGFromSubsequence(listOperands[0], Int32.Parse(operands[0]), Int32.Parse(operands[1]), GetList(result));

                

                default:
                    return null;
            }

        }

        /// <summary>
        /// Character-string mode applies only when generateType is exactly "string"; every other
        /// type goes to the list version. Missing operands are filled with random values, but app
        /// and sub still parse their indices straight from operands. Unmatched operators fall out
        /// of the switch and return null.
        /// </summary>
        public TypeInfomation.TestCase TCGenerateFromStringSeqOp(string Operator, string result, params string[] operands)
        {
            if (generateType != "string")
            {
                return this.TCGenerateFromOp(Operator, result, operands);
            }
            string[] stringOperands = new string[2];
            for (int i = 0; i < 2; i++)
            {
                stringOperands[i] = operands.Count() > i ? operands[i] : generateStringValue();
            }

            switch (Operator)
            {

                case "len":
                    return TCGFromLenString(stringOperands[0], result);



                case "hd":
                    return TCGFromHeadString(stringOperands[0], result);



                case "tl":
                    return TCGFromTailString(stringOperands[0], result);



                case "elems":
                    return TCGFromElemsString(stringOperands[0], GetList(result));



                case "inds":
                    return TCGFromIndsString(stringOperands[0], GetList(result));



                case "conc":
                    return TCGFromConcString(stringOperands[0], stringOperands[1], result);


                case "dconc":
                    // The parsed operand is passed along, but TCGFromDconcString builds its halves
                    // from result alone.
                    return TCGFromDconcString(GetList(stringOperands[0]), result);

                case "app":
                    return TCGFromSequenceApplicationString(stringOperands[0], Int32.Parse(operands[0]), result);



                case "sub":
                    return TCGFromSubsequenceString(stringOperands[0], Int32.Parse(operands[0]), Int32.Parse(operands[1]), result);



            }
            return null;

        }

        /// <summary>
        /// Runs the list samples first, then the string samples, printing each test case.
        /// </summary>
        public void start()
        {

            listTest();
            stringTest();


        }

        /// <summary>
        /// Fixed inputs for string mode. The tl, elems, inds and conc calls pass no operands, so
        /// their operands are random.
        /// </summary>
        private void stringTest()
        {
            string seq1 = "ABCDEF";
            string seq2 = "aa";
            string s = "3";
            string h = "100";
            string e = "{aa,bb,cc,dd,ee}";
            string i = "{1,2,3,4,5}";
            string d = "1234";
            string result = "A";

            TCGenerateFromStringSeqOp("len", s, new string[] { seq1 }).showTestCase();
            TCGenerateFromStringSeqOp("hd", h, new string[] { seq2 }).showTestCase();
            TCGenerateFromStringSeqOp("tl", seq1).showTestCase();
            TCGenerateFromStringSeqOp("elems", e).showTestCase();
            TCGenerateFromStringSeqOp("inds", i).showTestCase();
            TCGenerateFromStringSeqOp("conc", seq1).showTestCase();
            TCGenerateFromStringSeqOp("dconc", d, new string[] { seq1 }).showTestCase();
            TCGenerateFromStringSeqOp("app", result, new string[] { "4" }).showTestCase();
            TCGenerateFromStringSeqOp("sub", seq1, new string[] { "2", "4" }).showTestCase();

        }
        /// <summary>
        /// seq1 is a random four-element sequence and is printed first. In the sub call it is the
        /// expected result for indices 2 to 5, which is four slots. That matches its four elements,
        /// so no mismatch is reported.
        /// </summary>
        private void listTest()
        {
            string seq1 = generator.generateStringSeq(4, generateType);
            string seq2 = "aa";
            string s = "3";
            string c = "100";
            string e = "{aa,bb,cc,dd,ee}";
            string i = "{1,2,3,4,5}";
            string result = "CALBERIO";

            TypeInfomation.TextControl.Println(seq1);
            TCGenerateFromOp("len", s, seq1).showTestCase();
            TCGenerateFromOp("hd", c, seq2).showTestCase();
            TCGenerateFromOp("tl", seq1).showTestCase();
            TCGenerateFromOp("elems", e).showTestCase();
            TCGenerateFromOp("inds", i).showTestCase();
            TCGenerateFromOp("conc", seq1).showTestCase();
            TCGenerateFromOp("dconc", "[2,3,4,5,6,7]", seq1).showTestCase();
            TCGenerateFromOp("app", result, "4").showTestCase();
            TCGenerateFromOp("sub", seq1, "2", "5").showTestCase();
        }
        /// <summary>
        /// Calls each private helper directly with fixed values and prints the result. The list a
        /// is shared, and TCGFromInds clears it. TCGFromTail inserts into e, so the elems calls
        /// after it see four elements instead of three.
        /// </summary>
        public void test()
        {

            List<string> a = new List<string>();
            List<string> b = new List<string>();
            List<List<string>> d = new List<List<string>>{ a, b };
            string s = "abcb";
            List<string> e = new List<string> { "imi", "humei", "humei" };
            List<string> r = new List<string> { "1", "2", "3", "4" };
            TCGFromLen(a,"5").showTestCase();
            TCGFromLenString("aa", "5").showTestCase();
            TCGFromSequenceApplication(a, 5, "TEST").showTestCase();
            TCGFromSequenceApplicationString("", 1, "A").showTestCase();
            TCGFromSubsequence(a,5,7,e).showTestCase();
            TCGFromSubsequenceString("",2,4,"abc").showTestCase();
            TCGFromHead(a,s).showTestCase();
            TCGFromHeadString("",s).showTestCase();
            TCGFromTail(a, e).showTestCase();
            TCGFromTailString("", "osei").showTestCase();
            TCGFromElems(a, e).showTestCase();
            TCGFromElemsString("", e).showTestCase();
            TCGFromInds(  a, r).showTestCase();
            TCGFromIndsString("", r).showTestCase();
            TCGFromConc(new List<string>(), new List<string>(), r).showTestCase();
            TCGFromConcString("", "", "123456").showTestCase();
            TCGFromDconc(d, r).showTestCase();
            TCGFromDconcString(a, "123456").showTestCase();
        }
    }
}
