/*
 * Builds test cases for composite-type operations and parses a file of type and process
 * definitions. The TCGFrom methods each take a FieldAndValues for one composite value, change its
 * fields, and then have it fill a new TestCase. readTextTest drives a line-by-line parser: type
 * lines go to readTypeDefine, which fills typeDefineTable and compositeTable, and process blocks
 * go to readProcess, which passes the parameter list through readArgs and addTypeTable into
 * typeTable. test creates the shared tables and generator, and the other helpers depend on that
 * setup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TestCaseGenerationTool;
using TypeInfomation;

namespace AutoTestCaseGeneration
{
    /// <summary>
    /// compositeに対するテストケース生成を行うクラス
    /// </summary>
    public class TCGenerationFromCompositeTypeRelationOperations
    {
        /// <summary>
        /// Maps a declared type name to "Composite" for composite types, or to the text right of
        /// "=" for plain definitions, so addTypeTable can resolve one level of naming.
        /// </summary>
        private StringTable typeDefineTable;
        /// <summary>
        /// Argument name to type for the process being parsed; filled by addTypeTable, then printed
        /// and cleared at each end_process.
        /// </summary>
        private StringTable typeTable;
        private CompositeValueTable valuetable;
        private CompositeTypeTable compositeTable;
        private TextGenerator generator;

        /// <summary>
        /// コンポジット型にと対する生成文(mk_)の引数に対するテストケース生成
        /// </summary>
        /// <param name="typename">コンポジット型名</param>
        /// <param name="result">コンポジット型の値</param>
        /// <param name="fv">変更を加えるフィールドと値の辞書</param>
        /// <param name="fieldValues">コンポジット型の新しいフィールドの値</param>
        /// <returns>テストケースクラス</returns>
        public TestCase TCGFromMakeFunction(string typename, string result, FieldAndValues fv, params string[] fieldValues)
        {
            TestCase tc = new TestCase();
            // The number of values must equal the field count exactly; on a mismatch an error is
            // printed and the empty TestCase is returned.
            if (fv.Count() != fieldValues.Count())
            {
                TextControl.PrintError("引数の数が違います " + typename + " " + result);
            }
            else
            {
                // set receives the new values, then setTestCase writes the result into tc.
                fv.set(fieldValues);
                fv.setTestCase(tc);
            }
            return tc;
        }

        /// <summary>
        /// コンポジット型にと対する修正文(is_)の引数に対するテストケースを生成する
        /// </summary>
        /// <param name="typename">コンポジット型名</param>
        /// <param name="result">コンポジット型の値</param>
        /// <param name="FieldAndValues">変更を加えるフィールドと値の辞書</param>
        /// <returns>テストケース</returns>
        public TestCase TCGFromModify(FieldAndValues fv, string typename, string result, params KeyValuePair<string, string>[] FieldAndValues)
        {
            TestCase tc = new TestCase();
            // Passing fewer pairs than fields is accepted; only more pairs than fields is
            // rejected.
            if (fv.Count() < FieldAndValues.Count())
            {
                TextControl.PrintError("引数の数が違います " + typename + " " + result);
            }
            else
            {
                // Pairs are applied in the given order, so a key listed twice reaches changeValue
                // twice and the later value is applied last.
                foreach(KeyValuePair<string, string> pair in FieldAndValues)
                {
                    fv.changeValue(pair.Key, pair.Value);
                }
                fv.setTestCase(tc);
            }
            return tc;
        }

        /// <summary>
        /// "."に対するテストケース生成
        /// </summary>
        /// <returns>テストケース</returns>
        public TestCase TCGFromFieldSelect(FieldAndValues fv, string fieldName, string result)
        {
            TestCase tc = new TestCase();
            // result becomes operand 1 only when changeValue returns 0; for any other return value
            // the TestCase is returned empty.
            if (fv.changeValue(fieldName, result) == 0)
            {
                tc.addOperand1(result);
            }

            return tc;
        }

        /// <summary>
        /// 上のテストケース生成のテスト
        /// </summary>
        public void test()
        {
            // All five fields are created before AddCopmsiteTable runs, since it uses the
            // generator and three of the tables; the private *Test helpers also read generator and
            // compositeTable and rely on this setup.
            this.compositeTable = new CompositeTypeTable();
            this.typeDefineTable = new StringTable();
            this.typeTable = new StringTable();
            this.valuetable = new CompositeValueTable();
            this.generator = new TextGenerator();
            this.AddCopmsiteTable();

            Console.WriteLine(this.generator.GenerateRandomPowerSetValue(9, "setofComp", compositeTable));
        }

        /// <summary>
        /// set of コンポジット型のテスト
        /// </summary>
        private void setofCompTypeTest()
        {
            string part2 = this.generator.GenerateRandomValueFromCompListType("setofComp2", compositeTable);
            TextControl.Println(part2);
            TCGenerationFromSetTypeRelationOperations t = new TCGenerationFromSetTypeRelationOperations("Comp2", compositeTable);
            t.TCGenerateFromOp("card", "5").showTestCase();
            t.TCGenerateFromOp("get", "5").showTestCase();
            t.TCGenerateFromOp("inter", part2).showTestCase();
            t.TCGenerateFromOp("union", "{[4,HLI,[2,LXR]], [2,BBI,[0,QKW]], [1,POQ,[1,YZS]]}", "{}").showTestCase();
            t.TCGenerateFromOp("diff", part2).showTestCase();
        }

        /// <summary>
        /// seqof コンポジット型のテスト
        /// </summary>
        private void seqofCompTypeTest()
        {
            string part2 = this.generator.GenerateRandomValueFromCompListType("seqofComp2", compositeTable);
            TextControl.Println(part2);
            TCGenerationFromSequenceTypeRelationOperations t = new TCGenerationFromSequenceTypeRelationOperations("Comp2", compositeTable);
            t.TCGenerateFromOp("len", "3", part2).showTestCase();
            t.TCGenerateFromOp("hd", "100").showTestCase();
            t.TCGenerateFromOp("tl", part2).showTestCase();
            t.TCGenerateFromOp("elems", part2).showTestCase();
            t.TCGenerateFromOp("inds", "{1,2}").showTestCase();
            t.TCGenerateFromOp("conc", part2).showTestCase();
            t.TCGenerateFromOp("app", "HOSEI", "1").showTestCase();
        }

        /// <summary>
        /// map of コンポジットのテスト
        /// </summary>
        private void mapofCompTypeTest()
        {
            this.compositeTable.printTable();
            TextControl.Println("" + TextControl.IsType("setofComp", compositeTable));
            string part2 = this.generator.GenerateRandomValueFromCompListType("map int to setofComp", compositeTable);
            TextControl.Println(part2);
        }

        private void AddCopmsiteTable()
        {
            // Comp2's compValue field has type Comp, giving one level of nesting; comp1 and comp2
            // are entered as Composite in typeDefineTable and as FieldAndValues in valuetable.
            Comp c1 = new Comp("Comp");
            c1.addField("id", "nat0");
            c1.addField("name", "string");
            Comp c2 = new Comp("Comp2");
            c2.addField("id", "nat0");
            c2.addField("name", "string");
            c2.addField("compValue", "Comp");
            this.compositeTable.Add("Comp", c1);
            this.compositeTable.Add("Comp2", c2);
            this.typeDefineTable.Add("comp1", "Composite");
            this.typeDefineTable.Add("comp2", "Composite");
            this.valuetable.Add("comp1", new FieldAndValues(c1, this.generator, this.compositeTable));
            this.valuetable.Add("comp2", new FieldAndValues(c2, this.generator, this.compositeTable));
        }

        /// <summary>
        /// テキストを読み込み処理を分岐させる
        /// </summary>
        public void readTextTest()
        {
            string line = "";
            string[] tokens;
            int state = 0;
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(@"text06.txt", Encoding.GetEncoding("Shift_JIS"));

                // state 0 means outside any section, 1 the type section, 2 a process. A "type"
                // line only switches state and is skipped; a "process" line falls through so
                // readProcess also receives the header line; blank lines are skipped.
                while (sr.Peek() > -1)
                {
                    line = sr.ReadLine();
                    tokens = line.Trim().Split(' ');
                    if (tokens[0] == "type")
                    {
                        state = 1;
                        continue;
                    }
                    else if (tokens[0] == "process")
                    {
                        state = 2;
                    }
                    else if (tokens[0] == "")
                    {
                        continue;
                    }

                    switch (state)
                    {
                        case 1:
                            line = TextControl.PackSpace(line);
                            tokens = line.Split('=');
                            this.readTypeDefine(line, tokens, sr);
                            break;
                        case 2:
                            // readProcess reads lines up to end_process and resets state to 0
                            // through ref, so later lines are ignored until the next type or
                            // process line.
                            this.readProcess(line,ref state, sr);
                            break;
                    }
                }
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (sr != null) sr.Close();
            }
        }

        /// <summary>
        /// 型定義部分の読み込み
        /// </summary>
        private void readTypeDefine(string line, string[] tokens, StreamReader sr)
        {
            // tokens is the packed line split on '='; if one piece equals "composedof", following
            // lines are read as "field:type" until a line that packs to "end", and only then is
            // the Comp added to compositeTable.
            if (tokens.Contains("composedof"))
            {
                string compName;
                Comp comp = new Comp(tokens[0]);
                compName = tokens[0];
                typeDefineTable.Add(tokens[0], "Composite");
                while (true)
                {
                    line = sr.ReadLine();
                    line = TextControl.PackSpace(line);
                    if (line == "end")
                    {
                        this.compositeTable.Add(compName, comp);
                        break;
                    }
                    else
                    {
                        tokens = line.Split(':');
                        comp.addField(tokens[0], tokens[1]);
                    }
                }
            }
            else
            {
                // A plain "name=type" line records the right-hand side as the name's definition.
                this.typeDefineTable.Add(tokens[0], tokens[1]);
            }
        }


        /// <summary>
        /// プロセスの読み込み
        /// </summary>
        private void readProcess(string line, ref int state , StreamReader sr)
        {
            string f = "";
            string p = "";
            string c = "";

            // The end_process check comes first because that line also contains "process" and
            // would otherwise set state to 2. Lines are concatenated without separators, into p in
            // state 2 and into c in state 3.
            while (true)
            {
                if (line.Contains("end_process"))
                {
                    state = 0;
                    // Example: "process f(a, b:int, c:nat) {" becomes "processf(a,b:int,c:nat){";
                    // dropping the seven characters of "process" leaves "f(a,b:int,c:nat){", so f
                    // is "f" and p is "a,b:int,c:nat" after trimming '{' and ')'.
                    p = p.Replace(" ", "");
                    p = p.Remove(0, 7);
                    f = p.Split('(')[0];
                    p = p.Split('(')[1].TrimEnd('{', ')');
                    // This drops the first 10 characters of the collected condition text, which a
                    // process with no condition part does not have.
                    if (c.Length >= 10)
                        c = c.Remove(0, 10);
                    readArgs(p);
                    // Clearing here gives each process an empty table.
                    this.typeTable.printTable();
                    this.typeTable.Clear();
                    p = "";
                    c = "";
                    state = 0;
                    break;
                }
                else if (line.Contains("process"))
                {
                    state = 2;
                }
                else if (line.Contains("condition"))
                {
                    state = 3;
                }
                switch (state)
                {
                    case 2:
                        p += line;
                        break;
                    case 3:
                        c += line;
                        break;
                }
                line = sr.ReadLine();
            }
            
        }

        /// <summary>
        /// プロセスの引数の読み込み
        /// </summary>
        private void readArgs(string line)
        {
            // Commas before a ':' separate names that share one type and stay in the chunk; a
            // comma after a ':' closes a "names:type" group. For "a,b:int,c:nat" this calls
            // addTypeTable with "a,b:int" and, after the loop, with "c:nat", which has no trailing
            // comma.
            bool typeRead = false;
            string variable="";
            foreach(char c in line)
            {
                if (c == ':')
                {
                    typeRead = true;
                    variable += c;
                }
                else if (c == ',')
                {
                    if (typeRead)
                    {
                        typeRead = false;
                        this.addTypeTable(variable);
                        variable = "";
                    }
                    else
                    {
                        variable += c;
                    }
                }
                else
                {
                    variable += c;
                }
            }
            this.addTypeTable(variable);
        }

        private void addTypeTable(string variable)
        {
            string[] tokens0 = variable.Split(':');
            string[] tokens1 = tokens0[0].Split(',');

            foreach (string var in tokens1)
            {
                // A type that is itself a key in typeDefineTable is replaced by its definition:
                // with "myint=int" declared, "x:myint" records x as int, and a composite name
                // records "Composite". Only one level is resolved.
                if (typeDefineTable.Keys.Contains(tokens0[1]))
                {
                    this.typeTable.Add(var, this.typeDefineTable[tokens0[1]]);
                }
                else
                {
                    this.typeTable.Add(var, tokens0[1]);
                }
            }
        }
    }
}
