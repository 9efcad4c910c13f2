/*
 * Finds concrete input values that make a predicate true, where the predicate is written as
 * postfix tokens separated by single spaces. ReadPrePost turns each operator application into an
 * operandTable entry under a new symbol from sym, and StartGenerateTC treats sym.Last() as the
 * root. TCGStart walks from that root: logical operators split or negate the goal, relational
 * operators choose a value that satisfies them, and GenerateTC pushes a required result down into
 * numeric, set, sequence, map or composite operations. Values are written through addTestCase and
 * recorded in modifyVarList. The root is then expanded with the chosen values and read by
 * ReadCondition, and on failure Retry regenerates the relations recorded in alfList in other
 * orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TypeInfomation;
using AutoTestCaseGeneration;
using FSF_Evaluation;
using System.Text.RegularExpressions;

namespace TestCaseGenerationTool
{
    public class Generator
    {
        private const int RETRY = 10;

        /// <summary>
        /// Maps type names to a kind string. Entries whose kind is "Composite" become the mk_
        /// constructor names in Get_mk and make IsComposite true.
        /// </summary>
        private StringTable typeDefineTable;
        /// <summary>
        /// Maps a composite type name to its Comp description. It is used for field types, field
        /// indexes, field counts and random record generation.
        /// </summary>
        private CompositeTypeTable compositeTypeTable;
        /// <summary>
        /// Holds name, type and value for the variables and, during StartGenerateTC, for every
        /// symbol added by ReadPrePost. The code treats the value string "nil" as unset:
        /// substitution skips it, and RandomGenerate writes it back to undo a failed try.
        /// </summary>
        private NTVTable operandTable;

        private OperatorInfo opInfo;
        /// <summary>
        /// Tracks the symbols of the current predicate. IsAsSym tells a symbol from a variable, and
        /// the whole set is removed from operandTable and cleared before each attempt.
        /// </summary>
        private AssumptionSym sym;
        /// <summary>
        /// Supplies random literals, and through its random field the step size when genMethod is
        /// not 0.
        /// </summary>
        private TextGenerator generator;

        /// <summary>
        /// Evaluates a fully substituted predicate string. Every check compares its result with the
        /// string "true".
        /// </summary>
        private ReadCondition readConditon;

        /// <summary>
        /// Holds the variables given values in the current attempt, without duplicates, so that
        /// ClearValues can reset just those before values are generated again.
        /// </summary>
        private List<string> modifyVarList;

        /// <summary>
        /// Holds the relational symbols in the order TCGStart reached them. Retry permutes this
        /// list to try other generation orders, and the or branch empties it between its two sides.
        /// </summary>
        private List<string> alfList;

        private int randSeed;

        /// <summary>
        /// With 0, strict bounds are stepped by exactly 1 and &gt;= or &lt;= bounds are kept as
        /// they are. With 1, the step is random from 1 to Setting.GenValue and &gt;= and &lt;=
        /// bounds are stepped too. Any other value takes the random step but leaves &gt;= and &lt;=
        /// alone.
        /// </summary>
        public int genMethod = 0;

        public Generator()
        {
            // Starts with empty type, composite and operand tables, so no variable or composite
            // type is known and only literals and the symbols from ReadPrePost can be resolved.
            compositeTypeTable = new CompositeTypeTable();
            typeDefineTable = new StringTable();
            operandTable = new NTVTable();
            opInfo = new OperatorInfo();
            Init();
        }
        public Generator(StringTable typeDefineTable, CompositeTypeTable compositeTypeTable, NTVTable dummyOperandTable, OperatorInfo opInfo)
        {
            // Keeps the given tables as its own. During StartGenerateTC, operandTable gains symbol
            // entries that are removed at the end, and variable values that are kept only when the
            // predicate was solved.
            this.typeDefineTable = typeDefineTable;
            this.compositeTypeTable = compositeTypeTable;
            this.operandTable = dummyOperandTable;
            this.opInfo = opInfo;

            Init();
        }


        private void Init()
        {
            // Shared by both constructors, so a new Generator starts with no symbols and with
            // empty lists.
            sym = new AssumptionSym();
            generator = new TextGenerator();

            modifyVarList = new List<string>();

            alfList = new List<string>();

            readConditon = new ReadCondition();
        }

        //Retry用に全ての変数の値をリセットする
        private void Reset()
        {
            //前回入れた要素を消していく
            operandTable.ClearValues(modifyVarList);
            //リストをクリア
            modifyVarList.Clear();
            //適当な値を変えてランダムさを保つ
            randSeed += 1000;
            generator = new TextGenerator();
        }


        public void StartGenerateTC(string fsf)
        {
            bool isSolved = false;

            // Each attempt starts from scratch: old symbols are removed, all values are cleared
            // and the predicate is parsed again. Setting.tryTimes therefore bounds the number of
            // full passes, and each pass also includes its own Retry.
            for (int i = 0; i < Setting.tryTimes && !(isSolved); i++)
            {

                alfList.Clear();

                // RemoveSym has to run before sym.ClearAll, because it needs the previous
                // attempt's symbols to know which entries to drop.
                operandTable.RemoveSym(sym);
                //値をリセットする
                //前回のも含めてリセットしている
                operandTable.ClearValuesAll();
                modifyVarList.Clear();
                sym.ClearAll();
                ReadPrePost(fsf);
                // Input without operators yields no symbols, so there is nothing to solve. The
                // loop ends with isSolved still false, and the values are cleared below.
                if (sym.Count == 0) break;


                //再帰計算
                TCGStart(sym.Last());
                //コンポジットタイプに代入する
                operandTable.ArrangementValue(sym);
                TextControl.Print("modifyVarList ");
                TextControl.PrintList(modifyVarList);
                // Expands the root down to values. Symbols of composite operations are replaced by
                // their isSymValue instead, and the resulting string must read as "true" for the
                // attempt to count.
                string postFSF = GetFormalyConditionEXCcomp(sym.Last(), operandTable);
                operandTable.printTable();
                TextControl.Print( postFSF + "  :");          
                Println(readConditon.Read(postFSF));

                if (readConditon.Read(postFSF).Equals("true"))
                {
                    isSolved = true;
                }

                //求解が解けていない場合
                
                if (!isSolved)
                   isSolved = Retry(readConditon, fsf);

            }
            // Symbols live for one call only, so they leave the table here. An unsolved run also
            // clears the remaining values, so no partial assignment is left.
            foreach(string variable in sym)
            {
                operandTable.Remove(variable);
            }
            if (!isSolved)
            {
                operandTable.ClearValuesAll();
            }
            operandTable.printTable();
            TextControl.PrintList(alfList);
        }

        /// <summary>
        /// Checks one side of an or. On failure it runs Retry, which clears the variables in
        /// modifyVarList and regenerates them in other orders.
        /// </summary>
        private void Evaluate(string fsf)
        {
            bool isSolved = false;
            //求解確認
            string postFSF = GetFormalyConditionEXCcomp(fsf, operandTable);
            TextControl.Print(postFSF + "  :");
            Println(readConditon.Read(postFSF));
            if (readConditon.Read(postFSF).Equals("true"))
            {
                isSolved = true;

            }

            //求解が解けていない場合
            
            if (!isSolved)
            {
                isSolved = Retry(readConditon, fsf);
            }



        }

        /// <summary>
        /// Expands fsf against table on the first pass and against operandTable on any later pass,
        /// then returns ReadCondition's verdict as a string.
        /// </summary>
        public string EvaluateTable(string fsf, NTVTable table)
        {
            string postFSF = GetFormalyConditionEXCcomp(fsf, table);
            Println(postFSF);
            return readConditon.Read(postFSF);
        }
        /// <summary>
        /// Returns the same expansion that EvaluateTable evaluates, without evaluating it.
        /// </summary>
        public string GetInputsforCondition(string fsf, NTVTable table)
        {
            return GetFormalyConditionEXCcomp(fsf, table);
        }



        /// <summary>
        /// Regenerates values with the alfList relations taken in other orders, and returns true at
        /// the first order whose expansion of fsf reads as "true". Each order begins from cleared
        /// variables, so values from a previous order do not carry over.
        /// </summary>
        private bool Retry(ReadCondition rc, string fsf)
        {
            //TC値始める前にTC値をクリアする
            operandTable.ClearValues(modifyVarList);

            string postFSF;


            //リストの集合から順列を生成
            List<string> permutations = TextControl.Permutation(alfList);
            List<string> genFSs = new List<string>();

            //空のリスト
            if (permutations.Count != 0)
            {
                //元のリストを除く
                permutations.RemoveAt(0);
            }


            foreach (string oneOfListName in permutations)
            {

                //アルファベットのリストから、名前のリストを生成
                genFSs = TextControl.GetListFromString(oneOfListName);
                // modifyVarList grows across orders but never holds duplicates, so this clears
                // every variable that any earlier order touched.
                operandTable.ClearValues(modifyVarList);


                //出力
                TextControl.Print("genFSs ");
                TextControl.PrintList(genFSs);
                foreach (string nameReg in genFSs)
                {
                    TCGStart(nameReg);

                }
                // Unlike the check in StartGenerateTC, this uses GetFormalyCondition, which leaves
                // names of composite type as they stand instead of using isSymValue.
                postFSF = GetFormalyCondition(fsf, operandTable);
                Println(postFSF + ":" + rc.Read(postFSF));

                if (rc.Read(postFSF).Equals("true"))
                {

                    return true;
                }


            }


            return false;
        }




        //ログを出力するためのコード
        private void Println(string text)
        {
            TextControl.Println(text);
        }

        //遷移条件確認中の値変更
        private void ReadyGenOpValueNextTC()
        {

            // Steps every variable entry forward with operandTable.Next, while symbols stay where
            // they are. TCGfromRelationalOp brackets its boundary pass with this and
            // ReadyGenOpValueBackTC, so boundary values are written after the step and the table
            // is stepped back afterwards.
            foreach (string str in operandTable.Keys)
            {
                if (!sym.IsAsSym(str))
                {
                    operandTable.Next(str);
                }

            }
        }
        //直前まで扱っていた要素に戻す
        private void ReadyGenOpValueBackTC()
        {
            // Steps back over exactly the entries that ReadyGenOpValueNextTC moved forward.
            foreach (string str in operandTable.Keys)
            {
                if (!sym.IsAsSym(str))
                {
                    operandTable.Back(str);
                }
            }
        }
        //型名から対応する複合型のインスタンスを取得するメソッド
        private Comp GetComp(string type)
        {
            // Returns null for a type that is not composite. GetTypeFromField and GetIdxFromField
            // call into the result without a check, so their type argument must be a key of
            // compositeTypeTable.
            if (compositeTypeTable.Keys.Contains(type))
            {
                return compositeTypeTable[type];
            }
            else
            {
                return null;
            }
        }
        //複合体のフィールドから型を取得するメソッド
        //複合型名が必要になるが我慢して書いてね
        private string GetTypeFromField(string type, string filed)
        {
            return GetComp(type).getTypeNameFromField(filed);
        }
        //複合体のフィールドからインデックスを取得するメソッド
        private int GetIdxFromField(string type, string filed)
        {
            return GetComp(type).GetTypeIdx(filed);
        }




        /*
        *必要な値生成型を返すだけの椅子
        */
        private string GenValue(string type)
        {
            // Builds a random literal of the given type, looking up composite types in
            // compositeTypeTable.
            return generator.GenerateRandomValueFromCompListType(type, compositeTypeTable);
        }




        /**
         *文字列を現在の動的な表の値に変換するメソッド
         */
        private string GetTypeFromName(string operand)
        {
            return operandTable.GetTypeFromName(operand);
        }




        /*
         *アサーションシンボルが含まれていた場合に
         *それを実際の数値を置き換える
         *もしも、値が返却されていなければアサーションシンボルのままになる
         */
        private string GetConditionFromAsSym(string condition, NTVTable values)
        {
            // Substitutes only symbol entries whose name occurs somewhere in condition. Replace
            // works on substrings, and each substitution is followed by a full GetFormalyCondition
            // expansion of the whole string.
            foreach (KeyValuePair<string, TypeValueInfo> als in values)
            {
                if (condition.Contains(als.Key) && sym.Contains(als.Key))
                {
                    condition = condition.Replace(als.Key, als.Value.GetValue());
                    condition = GetFormalyCondition(condition, values);
                }
            }
            return condition;
        }

        //オペランドがコンポジットタイプか調べて
        //真偽値を返す
        private bool IsCompType(string operand)
        {
            // True when the operand's declared type is itself a composite type name.
            // GetFormalyCondition uses this to keep whole records out of substitution.
            return compositeTypeTable.Keys.Contains(GetTypeFromName(operand));
        }
        /*
         *現在定義済みの変数値一覧から実際の値に変換するメソッド
         *式の中のに実際の値が含まれていたら一つずつ置換して、式を作り直す。
         */
        public string GetFormalyCondition(string condition, NTVTable values)
        {
            bool isChanged = false;
            string reg = condition;
            // Tokens are compared whole, so x does not match inside xs. A replacement value may
            // itself contain spaces, and the next pass splits it into new tokens.
            string[] spChar = reg.Split(' ');
            foreach (KeyValuePair<string, TypeValueInfo> als in values)
            {
                for (int i = 0; i < spChar.Length; i++)
                {
                    if (spChar[i].Equals(als.Key) && als.Value.GetValue() != "nil" && !IsCompType(spChar[i]))
                    {
                        spChar[i] = als.Value.GetValue();
                        isChanged = true;
                    }
                }
            }
            condition = "";
            foreach (string str in spChar)
            {
                condition += str + " ";
            }
            condition = condition.TrimEnd(' ');

            // Repeats until a pass replaces nothing, and later passes use operandTable whatever
            // table was passed in. Example: a root holding "p q and", with p = "x 3 >", q = "y 0
            // <", x = 4 and y = -1, becomes "x 3 > y 0 < and" and then "4 3 > -1 0 < and".
            if (isChanged)
            {
                return GetFormalyCondition(condition, operandTable);
            }
            else
            {
                return condition;
            }
        }
        //複合体演算子は変換しないメソッド
        private string GetFormalyConditionEXCcomp(string condition, NTVTable values)
        {
            bool isChanged = false;
            string reg = condition;
            string[] spChar = reg.Split(' ');
            foreach (KeyValuePair<string, TypeValueInfo> als in values)
            {
                for (int i = 0; i < spChar.Length; i++)
                {
                    // A name whose value ends in a composite operator or an mk_ constructor is
                    // replaced by its isSymValue, which by itself does not force another pass, so
                    // the operand text of that operation is never expanded. Other names are
                    // substituted as in GetFormalyCondition, and here this includes variables of
                    // composite type.
                    if (spChar[i].Equals(als.Key) && IsContainCompOperator(spChar[i]))
                    {
                        spChar[i] = als.Value.isSymValue;
                    }
                    else if (spChar[i].Equals(als.Key) && als.Value.GetValue() != "nil")
                    {
                        spChar[i] = als.Value.GetValue();
                        isChanged = true;
                    }
                }
            }
            condition = "";
            foreach (string str in spChar)
            {
                condition += str + " ";
            }
            condition = condition.TrimEnd(' ');

            if (isChanged)
            {
                return GetFormalyConditionEXCcomp(condition, operandTable);
            }
            else
            {
                return condition;
            }
        }



        /// <summary>
        /// For a symbol, the last token is the operator that ReadPrePost appended. For a variable,
        /// it is just the last word of its value.
        /// </summary>
        private bool IsContainCompOperator(string elem)
        {
            if (operandTable.Keys.Contains(elem))
            {
                string[] spText = operandTable[elem].GetValue().Split(' ');
                string ope = spText.Last();
                if (opInfo.GetCategory(ope).Equals("comp") || Get_mk().Contains(ope))
                    return true;
            }
            return false;

        }
        /*
         *アソシエーションの論理演算子を反転するメソッド．
         */
        private void ReverseOperatorForAsmOperand(string operand) {
            // Names that are not in the table, such as literals, end the recursion.
            if (!operandTable.Keys.Contains(operand)) return;
            string[] spAsOperand = operandTable[operand].GetValue().Split(' ');
            // Reverse maps each operator to its negation and back: > and <=, < and >=, = and <>,
            // and also and with or. A second call therefore restores the expression, and
            // TCGfromLogicalOp relies on this to undo a not.
            string reverseOperator = Reverse(spAsOperand.Last());
            spAsOperand[spAsOperand.Count() - 1] = reverseOperator;


            // Rebuilds the value token by token and trims the trailing space, keeping the
            // single-space format that every Split(' ') here expects.
            operandTable[operand].SetValue("");
            for(int i = 0; i< spAsOperand.Count(); i++)
            {
                operandTable[operand].ConnectValue(spAsOperand[i] + " ");
            }
            operandTable[operand].SetValue(operandTable[operand].GetValue().TrimEnd(' '));

            //数式の一番最後に否定演算子があれば両オペランドもさらに
            if (reverseOperator == "and" || reverseOperator == "or" || reverseOperator == "not")
            {


                // Negating and or or carries the negation into both operands, as De Morgan's laws
                // require: "p q and" becomes "p q or", and p and q are each negated in turn.
                ReverseOperatorForAsmOperand(spAsOperand[0]);
                ReverseOperatorForAsmOperand(spAsOperand[1]);
            }
        }

        //シンボル表にアルファベットと変換した前後記法の変数を登録していくメソッド
        public void ReadPrePost(string pp)
        {

            string[] spText = pp.Split(' ');



            // Operands are pushed, and each operator pops its operands and pushes the symbol for
            // its result. Example: "x 3 > y 0 < and" registers "x 3 >" and "y 0 <" under two new
            // symbols, then the two symbol names followed by and under a third.
            Stack<string> stack = new Stack<string>();


            //型の情報を載せるためのコード
            for (int i = 0; i < spText.Length; i++)
            {
                // Order matters: comp-category operators and mk_ constructors must reach
                // ToAsOperandFromComp before the generic opInfo check, since the mk_ names come
                // from typeDefineTable rather than from opInfo.
                if (opInfo.GetCategory(spText[i]).Equals("comp"))
                {
                    ToAsOperandFromComp(stack, spText[i]);
                }
                else if (Get_mk().Contains(spText[i]))
                {
                    Println("??????");
                    ToAsOperandFromComp(stack, spText[i]);
                }
                else if (opInfo.Keys.Contains(spText[i]))
                {

                    ToAsOperand(stack, spText[i]);
                }
                else
                {

                    // Anything that is neither a known operator nor a constructor is an operand,
                    // including both literals and variable names.
                    stack.Push(spText[i]);
                }
            }
        }
        private void ToAsOperand(Stack<string> stack, string op)
        {


            string elem = "";
            string[] temps;
            int operandLength = 0;

            // opInfo[op].operatorNum decides how many stack entries are popped. If fewer are on
            // the stack, Pop throws InvalidOperationException.
            operandLength = opInfo[op].operatorNum;

            temps = new string[operandLength];

            for (int i = 0; i < operandLength; i++)
            {
                temps[i] = stack.Pop();

            }
            // Pops arrive right to left, so walking backwards restores source order. For "x 3 >",
            // temps is [3, x] and elem becomes "x 3 >".
            for (int i = operandLength - 1; i >= 0; i--)
            {

                elem += temps[i] + " ";

            }
            elem += op;


            // The type comes from temps.First(), which is the right-hand operand, through the
            // operator's ResultType code. The new symbol is then pushed, so the enclosing operator
            // sees it as an operand.
            operandTable.AddTable(sym.GetNextAsSym(), GetType(temps.First(), opInfo[op].ResultType), elem, true);
            stack.Push(sym.GetAsSym());



        }

        private void ToAsOperandFromComp(Stack<string> stack, string op)
        {

            string elem = "";
            string compType;
            List<string> getElems = new List<string>();

            // modify takes a variable number of operands. Entries are popped, at most 32 of them,
            // until one whose type is marked Composite is reached; that is the record, and the
            // field and value tokens above it come along with it.
            if (op == "modify")
            {
                for (int i = 0; i < 32; i++)
                {
                    if (IsComposite(stack.Peek()))
                    {
                        getElems.Add(stack.Pop());

                        break;
                    }
                    else
                    {
                        getElems.Add(stack.Pop());
                    }
                }

                // getElems holds the pops in reverse, so the record ends up first in elem.
                // getElems.Last() is the record and gives the result type.
                for (int i = getElems.Count - 1; i >= 0; i--)
                {
                    elem += getElems.ElementAt(i) + " ";
                }
                elem += op;

                operandTable.AddTable(sym.GetNextAsSym(), GetType(getElems.Last(), opInfo[op].ResultType), elem, true);
            }
            else if (op.Equals("."))
            {
                // The dot operator always pops two entries: the top one is the field name and the
                // one under it is the record.
                for (int i = 0; i < 2; i++)
                {
                    getElems.Add(stack.Pop());
                }
                for (int i = getElems.Count - 1; i >= 0; i--)
                {
                    elem += getElems.ElementAt(i) + " ";

                }
                elem += op;

                Println("r = " + getElems.ElementAt(1));
                Println("r = " + GetTypeFromName(getElems.ElementAt(1)));
                // The symbol's type is the field's type inside the record's composite type.
                operandTable.AddTable
                (sym.GetNextAsSym(),
                    GetTypeFromField(GetTypeFromName(getElems.ElementAt(1)), getElems.ElementAt(0)),
                    elem, true);
            }
            else
            {

                // Any other operator here, such as an mk_ constructor name, loses its first three
                // characters to give the composite type name. It pops as many operands as that
                // type has fields, and the symbol takes that composite type.
                compType = op.Remove(0, 3);

                for (int i = 0; i < compositeTypeTable[compType].getFieldLength(); i++)
                {
                    getElems.Add(stack.Pop());
                }
                for (int i = getElems.Count - 1; i >= 0; i--)
                {

                    elem += getElems.ElementAt(i) + " ";

                }
                elem += op;
                operandTable.AddTable(sym.GetNextAsSym(), compType, elem, true);

            }
            // Every branch ends by pushing the symbol for the result, as ToAsOperand does.
            stack.Push(sym.GetAsSym());



        }
        private string GetType(string operand, int rtype)
        {


            string type;
            type = GetTypeFromOp(operand, rtype);


            // When the operator-based rule yields "nil", the type is taken from the operand text
            // by TextControl.judgeType instead.
            if (type.Equals("nil"))
            {


                return TextControl.judgeType(operand);
            }
            else
            {
                return type;
            }
        }
        private string GetTypeFromOp(string operand, int rtype)
        {
            string type = operandTable.GetTypeFromName(operand);
            // rtype is the ResultType code from opInfo, and each case returns either a fixed type
            // or one derived from the operand's type. Codes without a case go to GetType(string),
            // which maps only card to nat0 and everything else to "nil", and GetType above then
            // falls back to the operand text.
            switch (rtype)
            {
                case 0:
                    return type;

                case 1:
                    return TextControl.getT_fromSetorSeq(type);

                case 2:
                    return "setof" + type;

                case 3:
                    return "seqof" + type;

                case 4:
                    return "char";

                case 5:
                    // Cases 5 and 6 take the first and the second name from the key and value pair
                    // of the map type.
                    return TextControl.getKV_Names(TextControl.getKV_fromMap(type))[0];

                case 6:
                    return TextControl.getKV_Names(TextControl.getKV_fromMap(type))[1];


                case 9:
                    return "bool";

                case 10:
                    return "nat0";
                case 11:
                    // Case 11 treats string as a sequence of char, and any other type yields its
                    // element type.
                    if (type.Equals("string"))
                        return "char";
                    return TextControl.getT_fromSetorSeq(type);
                case 12:
                    return "seqofnat0";


                default:
                    return GetType(type);

            }

        }
        private bool IsComposite(string operand)
        {
            // True only when typeDefineTable marks the operand's type as Composite.
            // ToAsOperandFromComp uses this to find the record beneath a modify's field and value
            // pairs.
            if (typeDefineTable.GetValue(operandTable.GetTypeFromName(operand)).Equals("Composite"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        private List<string> Get_mk()
        {
            // Rebuilt from typeDefineTable on every call: each Composite type T yields "mk_T".
            List<string> combinedTypeNames = new List<string>();
            foreach (KeyValuePair<string, string> typeDefine in typeDefineTable)
            {
                if (typeDefine.Value.Equals("Composite"))
                {
                    combinedTypeNames.Add("mk_" + typeDefine.Key);
                }
            }
            return combinedTypeNames;
        }

        private string GetType(string operandType)
        {
            // Only card has a mapping here.
            switch (operandType)
            {
                case "card":
                    return "nat0";

            }
            return "nil";
        }




        /*
        *論理回路のようにトークンをスキャンする
        *リレーショナル演算子，ロジカル演算子のみ
        *その他の複合型の演算子の場合は，それなりに
        */
        public void TCGStart(string formula)
        {
            // The constants true and false need no values, so they end the recursion.
            if (formula.Equals("true") || formula.Equals("false"))
            {

            }
            else
            {



                // formula must be a symbol. Its stored text is split, and the last token, the
                // operator, selects the handling by its opInfo category.
                string condition = operandTable.GetValueFromName(formula);
                string[] tokens = condition.Split(' ');

                string opCategory = opInfo.GetCategory(tokens.Last());


                if (opCategory.Equals("rel"))
                {
                    // Only relational symbols are recorded, since these are the units that Retry
                    // reorders. Their stored text must be exactly operand, operand, operator.
                    alfList.Add(formula);
                    TCGfromRelationalOp(tokens[0], tokens[1], tokens[2]);

                }
                else if (opCategory.Equals("log"))
                {

                    TCGfromLogicalOp(formula, true);
                }
                else
                {
                    //判別できない記号を打ち込んでいる
                    Println("述語になってない" + GetFormalyConditionEXCcomp(formula, operandTable));
                }

            }
        }



        /*
         *引数として演算子記号とアサーションシンボルを設定して再帰的に
         *得られた値を返却出来るようにする．
         *渡された引数から型を判別して適切なメソッドに渡す
         *
         */

        private string GenerateTC(string relation, string value)
        {
            // relation is a symbol, and value is the result its operation must produce. The chosen
            // handler fills in the operands so that the operation yields value, and returns the
            // value it used.
            string condition = operandTable.GetValueFromName(relation);

            string[] tokens = condition.Split(' ');


            //コンポジットタイプのどのオペレータかをトークン配列に入れて来る
            string opCategory = opInfo.GetCategory(tokens.Last());

            //引数達の名前が変数の名前とかぶってるとき
            Println(tokens[0] + " ," + tokens[1]);
            // Valued variables among the first two operands are replaced by their values, so
            // handlers see them as fixed literals. Symbols and unset variables keep their names
            // for the handler to assign. The stored text needs at least two tokens.
            if (operandTable.Keys.Contains(tokens[0]) && !(sym.IsAsSym(tokens[0])) && !(operandTable[tokens[0]].GetValue().Equals("nil")))
                tokens[0] = operandTable[tokens[0]].GetValue();

            if (operandTable.Keys.Contains(tokens[1]) && !(sym.IsAsSym(tokens[1])) && !(operandTable[tokens[1]].GetValue().Equals("nil")))
                tokens[1] = operandTable[tokens[1]].GetValue();
            Println(tokens[0] + " ," + tokens[1]);

            // num, set, seq and map go to their own handlers. comp, UnknowCategory and any
            // unlisted category go to TCGfromCompOp, while = returns the string Unknow without
            // assigning anything.
            switch (opCategory)
            {
                case "num":
                    return TCGfromNumOp(tokens, value);
                case "set":
                    return TCGfromSetOp(tokens, value);
                case "seq":
                    return TCGfromSeqOp(tokens, value);
                case "map":
                    return TCGfromMapOp(tokens, value);

                case "comp":
                    Println("COMP ??");
                    return TCGfromCompOp(tokens, value, relation);

                case "=":
                    return "Unknow";
                case "UnknowCategory":
                    Println("COMP ??");
                    return TCGfromCompOp(tokens, value, relation);
                default:
                    Println("COMP ??");
                    return TCGfromCompOp(tokens, value, relation);
                    
            }

        }



        /*
         *論理演算子が来たらtrueになるように前提条件を作り再帰計算する．
         */
        private void TCGfromLogicalOp(string rel, bool b)
        {
            string condition = operandTable.GetValueFromName(rel);
            string[] tokens = condition.Split(' ');
            string op = tokens.Last();

            // For not, the operand's subtree is negated in place, values are generated for it, and
            // then it is negated back. The two ReverseOperatorForAsmOperand calls must stay
            // paired, or the stored predicate remains negated when it is evaluated later.
            if (op.Equals("not"))
            {
                Println("before not:" + operandTable.GetValueFromName(tokens[0]).Split(' ').Last());
                ReverseOperatorForAsmOperand(tokens[0]);
                Println("after not:" + operandTable.GetValueFromName(tokens[0]).Split(' ').Last());
                TCGStart(tokens[0]);
                ReverseOperatorForAsmOperand(tokens[0]);
            }
            else if (op.Equals("and"))
            {

                // For and, both sides are generated in turn against the same table, so values
                // written for the first side are visible to the second.
                TCGStart(tokens[0]);
                TCGStart(tokens[1]);
            }
            else if (op.Equals("or"))
            {
                Println("or:" + tokens[0] + "|||,|||" + tokens[1]);
                Println("or:" + GetFormalyConditionEXCcomp(tokens[1], operandTable));
                // For or, each side is generated and checked on its own. The first side is
                // generated, arranged into composite values and evaluated, possibly through Retry,
                // before the table moves on for the second side.
                TCGStart(tokens[0]);

                operandTable.ArrangementValue(sym);
                Evaluate(tokens[0]);

                //TC値すべてをクリア

                alfList.Clear();

                // Moves the slot forward directly rather than through operandTable.Next, and there
                // is no matching Back afterwards; a boundary slot written by the first branch is
                // stepped over first.
                foreach (string str in operandTable.Keys)
                {
                    if (!sym.IsAsSym(str))
                    {
                        if (Setting.GenerateBoundaryCase) operandTable[str].NextMove();
                        operandTable[str].Next();
                    }
                }

                // alfList was emptied before this, so a Retry inside this Evaluate permutes only
                // the relations of the second side.
                TCGStart(tokens[1]);
                Evaluate(tokens[1]);
            }

        }




        /// <summary>
        /// Swaps &gt; with &lt; and == with &lt;&gt;, and returns any other operator unchanged. It
        /// differs from Reverse, which maps &gt; to &lt;=.
        /// </summary>
        private string Not(string op)
        {
            if (op.Equals(">"))
            {
                return "<";

            }
            else if (op.Equals("<"))
            {
                return ">";
            }
            else if (op.Equals("=="))
            {
                return "<>";
            }
            else if (op.Equals("<>"))
            {
                return "==";
            }
            else
            {
                return op;
            }
        }

        private void TCGfromRelationalOp(string operand1, string operand2, string op)
        {
            //反転するべきかの状態

            bool isReverse, isOpIsValue;


            string asmOperand;
            string valueOperand;
            bool b = true;

            Println(operand1 + ":" + operand2 + ":" + op);
            //無限ループが作られないようにするために<>を特別に扱う．
            if (op.Equals("<>"))
            {

                // Each try fills every named operand with a random value and keeps the values only
                // when the inequality holds, for at most Setting.tryTimes tries. After the last
                // failed try, those operands are left as "nil".
                for (int i = 0; i < Setting.tryTimes && RandomGenerate(operand1, operand2) == false; i++) { }


            }
            else
            {
                //paramがかりまたはシンボルテーブルに登録されていて、初期値が代入されていない場合
                if (!(operandTable.GetValueFromName(operand1).Equals("nil")) && !(sym.IsAsSym(operand1)))
                {
                    // A valued variable is replaced by its value. A symbol is replaced by
                    // ValueFromAsm, which gives the evaluated result when its subtree is fully
                    // determined and the symbol name otherwise.
                    operand1 = operandTable.GetValueFromName(operand1);
                }
                else if (sym.IsAsSym(operand1))
                {
                    operand1 = ValueFromAsm(operand1);
                }
                if (!(operandTable.GetValueFromName(operand2).Equals("nil")) && !(sym.IsAsSym(operand2)))
                {
                    operand2 = operandTable.GetValueFromName(operand2);
                }
                else if (sym.IsAsSym(operand2))
                {
                    operand2 = ValueFromAsm(operand2);
                }

                // isReverse is true when operand1 is a literal, and isOpIsValue when operand2 is.
                // A name in operandTable, or a symbol, does not count as a literal.
                isReverse = IsConcValue(operand1);
                isOpIsValue = IsConcValue(operand2);


                asmOperand = null;
                valueOperand = null;
                b = true;

                Println("L723: operand1:" + operand1 + " , operand2:" + operand2 + " , op:" + op);
                //それぞれがまだ値がないもの
                //適当に値を代入して、ランダムに代入を行う
                if (!isReverse && !isOpIsValue)
                {
                    // Neither side is a literal, so a random value of operand2's type is chosen
                    // and the other side is built to match it. A symbol side takes the value as
                    // its result through SetNameSymValue and GenerateTC, and AddTestCase then
                    // applies the relation to the other side.
                    valueOperand = generator.GenerateRandomValueFromCompListType(operandTable.GetTypeFromName(operand2), compositeTypeTable);
                    TextControl.Print("L718: Value " + valueOperand + "\n" + operandTable.GetTypeFromName(operand2) + "\n");

                    if (sym.IsAsSym(operand1))
                    {
                        operandTable.SetNameSymValue(operand1, valueOperand);
                        valueOperand = GenerateTC(operand1, valueOperand);
                        AddTestCase(operand2, b, valueOperand, op);
                    }
                    else if (sym.IsAsSym(operand2))
                    {
                        // Setting b to false marks the value as standing on the right of op, so
                        // AddTestCase applies op without reversing it.
                        b = false;
                        operandTable.SetNameSymValue(operand2, valueOperand);
                        valueOperand = GenerateTC(operand2, valueOperand);
                        AddTestCase(operand1, b, valueOperand, op);
                    }
                    else
                    {
                        // With two plain variables, operand1 takes the random value and operand2
                        // is set relative to it.
                        addTestCase(operand1, valueOperand);
                        AddTestCase(operand2, b, valueOperand, op);
                    }
                }
                else
                {
                    // A literal side becomes the value and the other side becomes the target. b
                    // stays true when the literal is on the left, and if both sides are literals
                    // the left one is taken.
                    if (isReverse)
                    {
                        valueOperand = operand1;
                        asmOperand = operand2;

                    }
                    else if (isOpIsValue)
                    {
                        b = false;
                        valueOperand = operand2;
                        asmOperand = operand1;
                    }

                    if (sym.IsAsSym(operand1))
                    {

                        // Example with genMethod 0: for p > 3, where p is a symbol, b is false and
                        // the required result becomes 4. GenerateTC then makes p's operation
                        // produce 4.
                        valueOperand = GetStValue(b, valueOperand, op);

                        operandTable.SetNameSymValue(operand1, valueOperand);
                        AddTestCase(operand2, b, valueOperand, op);
                        GenerateTC(operand1, valueOperand);

                        // With boundary generation on, every variable steps forward, a second
                        // result from GetStValueForLValue is pushed into the subtree, and the
                        // variables then step back.
                        if (Setting.GenerateBoundaryCase)
                        {
                            ReadyGenOpValueNextTC();
                            GenerateTC(operand1, GetStValueForLValue(b, valueOperand, op));
                            ReadyGenOpValueBackTC();

                        }

                    }
                    else if (sym.IsAsSym(operand2))
                    {
                        valueOperand = GetStValue(b, valueOperand, op);

                        operandTable.SetNameSymValue(operand2, valueOperand);
                        AddTestCase(operand1, b, valueOperand, op);
                        GenerateTC(operand2, valueOperand);
                    }
                    else
                    {

                        // When neither side is a symbol, the variable side is set directly.
                        // Example with genMethod 0: x > 3 gives x = 4. For 3 < x, b is true, so op
                        // is reversed to >= and x is again 4.
                        AddTestCase(asmOperand, b, valueOperand, op);
                    }

                }


            }


        }

        private void AddTestCase(string relation, bool reverse, string value, string op)
        {
            // Writes the main value first. With boundary generation, the entry is stepped forward,
            // given the value from GetStValueForLValue and stepped back, so the main value stays
            // current.
            addTestCase(relation, GetStValue(reverse, value, op));
            if (Setting.GenerateBoundaryCase)
            {
                operandTable.Next(relation);
                addTestCase(relation, GetStValueForLValue(reverse, value, op));
                operandTable.Back(relation);
            }
        }
        private string ValueFromAsm(string asm)
        {

            // Expands the symbol fully. If any token still names a table entry, part of the
            // subtree is unset and the symbol name is returned unchanged; otherwise the expansion
            // is evaluated and its result is returned.
            string reg = GetFormalyCondition(asm, operandTable);
            foreach (KeyValuePair<string, TypeValueInfo> typeNameValue in operandTable)
            {
                if (reg.Split(' ').Contains(typeNameValue.Key))
                {
                    return asm;
                }
            }
            return readConditon.Read(reg);
        }

        public bool RandomGenerate(string operand1, string operand2)
        {
            // The inequality is expanded first, so only names that are still present after
            // substitution receive random values.
            string postFSF = GetFormalyCondition(operand1 + " " + operand2+ " <>",operandTable);

            Println("fs:"+ postFSF);


            string generatedValue;



            List<string> replacedOperand = new List<string>();

            foreach (KeyValuePair<string, TypeValueInfo> NameValue in operandTable)
            {
                if (postFSF.Split(' ').Contains(NameValue.Key))
                {
                    generatedValue = generator.GenerateRandomValueFromCompListType(operandTable.GetTypeFromName(NameValue.Key), compositeTypeTable);
                    // Only whole tokens are replaced, so a name that is part of another name is
                    // left alone.
                    postFSF = string.Join(" ", postFSF.Split(' ').Select(token => token == NameValue.Key ? generatedValue : token));
                    replacedOperand.Add(NameValue.Key);
                    // For a variable, addTestCase writes the value into the table. For a symbol,
                    // it pushes the value into the symbol's subtree through GenerateTC.
                    addTestCase(NameValue.Key, generatedValue);
                }
            }

            ReadCondition readJudge = new ReadCondition();
            // Having nothing to replace counts as success, which ends the <> loop in
            // TCGfromRelationalOp. On failure, every name set here goes back to "nil" for the next
            // try.
            if (readJudge.Read(postFSF) == "true" || replacedOperand.Count() == 0)
            {

                return true;
            }
            else
            {
                foreach (string NameKey in replacedOperand)
                {
                    operandTable[NameKey].SetValue("nil");
                }

                return false;
            }
        }


        //generateMethodの肥大化を避けるために，表生成モジュールに任せるべき処理を追い出す
        /*        *等号不等号によって値を変える    
         */
        private string GetStValue(bool r, string value, string op)
        {

            // Strict bounds are stepped away from value by genBaseValue(), and >= or <= only when
            // genMethod is 1; any other operator returns value unchanged. The sign comes from op,
            // reversed when r is true, and value must parse as a number. Example with genMethod 0:
            // 3 with > gives 4, while with r true the reversal to <= gives 2.
            if (op.Equals(">") || op.Equals("<") || (genMethod == 1 && (op.Equals(">=") || op.Equals("<="))))
            {
                return (double.Parse(value) + genBaseValue() * GetPorM(ReverseOP(r, op))).ToString();

            }
            else
            {
                return value;
            }




        }
        //モデルによって係数をランダムに生成するか
        private int genBaseValue()
        {
            if(genMethod == 0)
            {
                return 1;
            }
            else
            {
                // Random.Next(n) returns 0 to n - 1, so the step ranges from 1 to
                // Setting.GenValue.
                return generator.random.Next(Setting.GenValue) + 1;
            }
        }
        private string GetStValueForLValue(bool r, string value, string op)
        {
            // For boundary values, <= and >= are handled as their strict forms, and the step is
            // always the full Setting.GenValue. Example: if Setting.GenValue is 5, x >= 3 gives 8
            // and x < 3 gives -2.
            if (op.Equals("<="))
            {
                op = "<";
            }
            else if (op.Equals(">="))
            {
                op = ">";
            }

            if (op.Equals(">") || op.Equals("<"))
            {
                return (double.Parse(value) + Setting.GenValue * GetPorM(ReverseOP(r, op))).ToString();
            }
            else
            {
                return value;
            }




        }
        /*
         *オペランドが反転しているかどうかで処理を判断する
         */
        private string ReverseOP(bool r, string op)
        {
            // When r is true, the value stands on the left of op, so the step direction comes from
            // the negated operator instead.
            if (r)
            {
                return Reverse(op);
            }
            else
            {
                return op;
            }

        }
        /*
         *大小記号によって加減算を判断
         *定義変更する時はここを弄る
         */
        private int GetPorM(string op)
        {
            // Returns plus for > and >=, and minus for every other operator, including = and <>,
            // where the callers do not step.
            if (op.Equals(">") || op.Equals(">="))
            {
                return 1;
            }
            else
            {
                return -1;
            }

        }
        /*
         *式の一番最後の演算子を反対に返す．
         *反転演算子の記号変更時はここを弄る．
         */
        private string Reverse(string op)
        {
            // Used both for negation under not and, through ReverseOP, for the step direction.
            // Operators without a pair, including not, are returned unchanged.
            if (op.Equals(">"))
            {
                return "<=";

            }
            else if (op.Equals("<"))
            {
                return ">=";
            }
            else if (op.Equals("<="))
            {
                return ">";
            }
            else if (op.Equals(">="))
            {
                return "<";

            }
            else if (op.Equals("="))
            {
                return "<>";
            }
            else if (op.Equals("<>"))
            {
                return "=";
            }
            else if (op.Equals("and"))
            {
                return "or";

            }
            else if (op.Equals("or"))
            {
                return "and";
            }
            else
            {
                return op;
            }


        }



        //int型に関する演算子を扱うメソッド
        private string TCGfromNumOp(string[] tokens, string value)
        {

            TCGenerationFromNumericTypeRelationOperations tcgNum = new TCGenerationFromNumericTypeRelationOperations(generator);
            TestCase getTestCase = new TestCase();

            // typeLevel picks the widest numeric kind among both operands and the result: any real
            // gives 2, otherwise any int gives 1, otherwise nat0. Example: operand x of type nat0
            // with "-2" and result "5" gives int, because judgeType("-2") is int.
            int typeLevel = 0;

            //tokens[2] 演算子 
            string[] argType = { judgeType(tokens[0]), judgeType(tokens[1]), judgeType(value) };
            foreach (string str in argType)
            {
                if (str.Equals("real"))
                {
                    typeLevel = 2;
                    break;
                }
                else if (str.Equals("int") && typeLevel == 0)
                {
                    typeLevel = 1;
                }
            }

            switch (typeLevel)
            {
                case 0:

                    getTestCase = tcgNum.TCGFromNat0TypeRelation(tokens[0], tokens[2], tokens[1], value);
                    break;
                case 1:

                    getTestCase = tcgNum.TCGFromIntTypeRelation(tokens[0], tokens[2], tokens[1], value);
                    break;

                case 2:

                    getTestCase = tcgNum.TCGFromRealTypeRelation(tokens[0], tokens[2], tokens[1], value);
                    break;


            }


            // The helper's two operands are assigned to tokens[0] and tokens[1], and the required
            // value is returned unchanged.
            AddTC(tokens[0], tokens[1], getTestCase);
            return value;
        }
        //型判別
        private string judgeType(string input)
        {
            // Names in operandTable report their declared type. Other text is tested from the
            // widest pattern to the narrowest, so the last match wins: "2.5" is real, "-4" is int,
            // "7" is nat0, and anything else stays string.
            string type = "string";
            if (operandTable.Keys.Contains(input))
            {
                return operandTable.GetTypeFromName(input);
            }
            else
            {
                if (isRealValue(input))
                {
                    type = "real";
                }
                if (isIntValue(input))
                {
                    type = "int";
                }
                if (isNat0Value(input))
                {
                    type = "nat0";
                }
                return type;

            }

        }
        //intかどうか判別
        private bool isIntValue(string input)
        {

            // Allows an optional minus and no leading zeros, so "007" and "+3" do not match.
            if (Regex.IsMatch(input, @"^(-)?(0|[1-9][0-9]*)$",
                             RegexOptions.ECMAScript))
                return true;
            else
                return false;
        }
        //realかどうか判別
        private bool isRealValue(string input)
        {
            // The int pattern with an optional fraction of at least one digit, so "3." and ".5" do
            // not match.
            if (Regex.IsMatch(input, @"^(-)?([1-9]\d*|0)(\.\d+)?$",
                            RegexOptions.ECMAScript))
                return true;
            else
                return false;
        }

        //nat0かどうか判別
        private bool isNat0Value(string input)
        {
            // Digits only with no sign, and 0 is the only value allowed to start with 0.
            if (Regex.IsMatch(input, @"^(0|[1-9]\d*)$",
                            RegexOptions.ECMAScript))
                return true;
            else
                return false;
        }


        //set型に関する演算子を扱うメソッド
        private string TCGfromSetOp(string[] tokens, string result)
        {
            //@パラメータ1,集合型　パラメータ2,なんでもオペレーター　パラメータ3,集合型 or int or setof集合型 パラメータ4,結果の集合型文字列 
            TestCase getTestCase;
            // The element type of the first operand's set type configures the helper, and the
            // operands are all tokens except the operator.
            string operandType = TextControl.getT_fromSetorSeq(operandTable.GetTypeFromName(tokens[0]));


            string[] argParams = getArgs(tokens);

            //演算子の型に対してメソッドの人数が変化する．
            string op = tokens.Last();
            TCGenerationFromSetTypeRelationOperations tcs = new TCGenerationFromSetTypeRelationOperations(operandType, compositeTypeTable);
            //tokens[2] 演算子 
            getTestCase = tcs.TCGenerateFromOp(op, result, argParams);
            // For binary operators both generated operands are assigned. For any other operand
            // count, only the first one is assigned.
            if (opInfo[op].operatorNum == 2)
            {
                AddTC(argParams[0], argParams[1], getTestCase);

            }
            else
            {
                AddTC(argParams[0], getTestCase);
            }
            return result;
        }


        //sequence型に関する演算子を扱うメソッド
        private string TCGfromSeqOp(string[] tokens, string result)
        {
            //@パラメータ1,集合型　パラメータ2,なんでもオペレーター　パラメータ3,集合型 or int or setof集合型 パラメータ4,結果の集合型文字列 

            TestCase getTestCase;

            string[] argParams = getArgs(tokens);
            string op = tokens.Last();
            string operandType = TextControl.getT_fromSetorSeq(operandTable.GetTypeFromName(tokens[0]));


            TCGenerationFromSequenceTypeRelationOperations tcs = new TCGenerationFromSequenceTypeRelationOperations(operandType, compositeTypeTable);
            // String-specific generation is used when the first operand's type is string, or for
            // dconc on a seqofstring.
            if ((op.Equals("dconc") && operandTable.GetTypeFromName(tokens[0]).Equals("seqofstring")) || operandTable.GetTypeFromName(tokens[0]).Equals("string"))
            {
                getTestCase = tcs.TCGenerateFromStringSeqOp(op, result, argParams);
            }
            else
            {
                getTestCase = tcs.TCGenerateFromOp(op, result, argParams);

            }

            if (opInfo[op].operatorNum == 2)
            {
                AddTC(argParams[0], argParams[1], getTestCase);

            }
            else
            {
                AddTC(argParams[0], getTestCase);
            }
            return result;
        }


        //map型に関する演算子を扱うメソッド
        private string TCGfromMapOp(string[] tokens, string result)
        {
            //@パラメータ1,集合型　パラメータ2,なんでもオペレーター　パラメータ3,集合型 or int or setof集合型 パラメータ4,結果の集合型文字列 

            string[] argParams = getArgs(tokens);
            string op = tokens.Last();
            TestCase getTestCase;

            string operandType;


            // For app and the domain and range restriction operators, the key and value types come
            // from the second operand's map type. For every other operator they come from the
            // first operand's.
            if (op.Equals("app") || op.Equals("domrt") || op.Equals("domrb") || op.Equals("rngrt") || op.Equals("rngrb"))
            {
                operandType = TextControl.getKV_fromMap(operandTable.GetTypeFromName(tokens[1]));
            }
            else
            {
                operandType = TextControl.getKV_fromMap(operandTable.GetTypeFromName(tokens[0]));
            }

            Println("op " + op + " before  " + argParams[0] + ", " + result + "type " + TextControl.getKV_fromMap(operandTable.GetTypeFromName(tokens[1])));


            TCGenerationFromMapTypeRelationOperations tcs = new TCGenerationFromMapTypeRelationOperations(operandType, compositeTypeTable);
            //tokens[2] 演算子 
            getTestCase = tcs.TCGenerateFromOp(op, result, argParams);
            getTestCase.showTestCase();
            // With two operands, the helper's first result goes to tokens[1] and its second to
            // tokens[0], which is the opposite of the set and sequence handlers.
            if (tokens.Count() == 3)
            {
                AddTC(tokens[1], tokens[0], getTestCase);

            }
            else
            {
                AddTC(tokens[0], getTestCase);
            }
            return result;
        }
        private string TCGfromCompOp(string[] tokens, string result, string relation)
        {
            //answerを分解して挿入していくだけ
            string op = tokens.Last();
            Println("From Comp OP: " + result);
            string temp = "";
            // For modify and mk_, result is a bracketed record text. Its first and last characters
            // are removed and the fields are split on commas, one slot per field. For the dot
            // operator, result is a field value, so temp stays empty.
            if (!op.Equals("."))
            {
                temp = result.Remove(0, 1);
                temp = temp.Remove(temp.Length - 1, 1);

            }


            string[] answer = TextControl.mysplit2(temp, ',');
            if (op == "modify")
            {
                // The record variable takes the whole result first, and the field and value pairs
                // then overwrite their own slots.
                addTestCase(tokens[0], result);



                // modify tokens come in field and value pairs after the record. A value that names
                // a variable gets a fresh random value of that field's type, which the variable
                // also takes, while a literal value is used as it stands.
                for (int i = 1; i < tokens.Count() - 1; i += 2)
                {
                    string type = GetTypeFromField(GetTypeFromName(tokens[0]), tokens[i]);
                    if (operandTable.Keys.Contains(tokens[i + 1]))
                    {
                        string newValue = GenValue(type);
                        addTestCase(tokens[i + 1], newValue);
                        answer[GetIdxFromField(GetTypeFromName(tokens[0]), tokens[i])] = newValue;
                    }
                    else
                    {
                        answer[GetIdxFromField(GetTypeFromName(tokens[0]), tokens[i])] = tokens[i + 1];
                    }
                }
                // The symbol keeps the record text rebuilt after all pairs have been applied.
                operandTable.SetNameSymValue(relation, TextControl.GetStringArray(answer));
            }
            else if (Get_mk().Contains(op))
            {
                // Constructor arguments map onto fields by position. A variable argument gets a
                // fresh random value of its own type, and a literal is kept. The symbol value is
                // updated at every step, so after the loop it holds the full record.
                for (int i = 0; i < tokens.Count() - 1; i++)
                {
                    if (operandTable.Keys.Contains(tokens[i]))
                    {
                        string newValue = GenValue(operandTable.GetTypeFromName(tokens[i]));
                        addTestCase(tokens[i], newValue);
                        answer[i] = newValue;
                    }
                    else
                    {
                        answer[i] = tokens[i];
                    }
                    operandTable.SetNameSymValue(relation, TextControl.GetStringArray(answer));
                }
            }
            else
            {

                // For field access, result is the required field value. A random record of the
                // record's type is generated, stripped of its brackets and split, and the named
                // field's slot is set to result. Example: with the field at index 1, fields a, b,
                // c become a, result, c, and the record variable takes that text.
                string newValue = GenValue(operandTable.GetTypeFromName(tokens[0]));

                newValue = newValue.Remove(0, 1);
                newValue = newValue.Remove(newValue.Length - 1, 1);
                Println("Selected " + newValue + " :: " + tokens[0]);


                answer = TextControl.mysplit2(newValue, ',');
                answer[GetIdxFromField(GetTypeFromName(tokens[0]), tokens[1])] = result;
                addTestCase(tokens[0], TextControl.GetStringArray(answer));
                return result;
            }
            result = TextControl.GetStringArray(answer);
            return result;
        }

        private void AddTC(string op1, string op2, TestCase tc)
        {
            addTestCase(op1, tc.getOperand1());
            addTestCase(op2, tc.getOperand2());
        }
        private void AddTC(string op, TestCase tc)
        {
            addTestCase(op, tc.getOperand1());
        }
        private string GetStringTC(string operand1, List<string> getOperand)
        {
            // Formats generated elements for the operand's type: a sequence, set or map literal,
            // or just the first element for any other type.
            string newValue;
            if (TextControl.IsSeqType(operandTable.GetTypeFromName(operand1)))
            {
                newValue = TextControl.GetStringSeqFromList(getOperand);
            }
            else if (TextControl.IsSetType(operandTable.GetTypeFromName(operand1)))
            {
                newValue = TextControl.GetStringSetFromList(getOperand);
            }
            else if (TextControl.IsMapType(operandTable.GetTypeFromName(operand1)))
            {
                newValue = TextControl.GetStringMapFromList(getOperand);
            }
            else
            {
                newValue = getOperand[0];
            }

            return newValue;
        }

        private void addTestCase(string operand1, List<string> getOperand)
        {

            string newValue;


            // A symbol receives the formatted value as its required result. A variable is written
            // only while it is still "nil", so an earlier value is kept. Names that are neither
            // are ignored.
            if (sym.IsAsSym(operand1))
            {
                newValue = GetStringTC(operand1, getOperand);
                GenerateTC(operand1, newValue);
            }
            else if (operandTable.Keys.Contains(operand1) && operandTable[operand1].GetValue().Equals("nil"))
            {
                newValue = GetStringTC(operand1, getOperand);
                AddModifyVarList(operand1);
                operandTable.SetNameValue(operand1, newValue);
            }
        }
        private void addTestCase(string operand1, string getOperand)
        {
            string newValue;


            // Unlike the list overload, this overwrites a variable even when it already has a
            // value. Literals and unknown names are ignored.
            if (sym.IsAsSym(operand1))
            {
                newValue = getOperand;
                GenerateTC(operand1, newValue);
            }
            else if (operandTable.Keys.Contains(operand1))
            {

                newValue = getOperand;
                AddModifyVarList(operand1);
                operandTable.SetNameValue(operand1, newValue);
                Println("addTestcase " + operand1 + ":" + newValue);

            }



        }
        //modifyVarList に入った変数の値をリセットしていく．
        private void AddModifyVarList(string operand)
        {
            if (!modifyVarList.Contains(operand))
            {
                modifyVarList.Add(operand);
            }
        }

        //値がconcかシンボルであるかを判定する
        //true→conc  なんの値でもない  false→シンボル  アサーションシンボルか他の事前定義された変数の返り値
        private bool IsConcValue(string operand)
        {
            // Anything that is neither a symbol nor a table name counts as concrete, for example a
            // literal such as "3". An unset variable does not.
            if (sym.IsAsSym(operand) || operandTable.Keys.Contains(operand))
            {
                return false;
            }
            return true;
        }
        private string[] getArgs(string[] tokens)
        {
            // Copies every token before the last one, which is the operator.
            string[] ret = new string[tokens.Count() - 1];
            //引数の配列を分ける．
            for (int i = 0; i < tokens.Count() - 1; i++)
            {
                ret[i] = tokens[i];
            }
            return ret;
        }

    }
}
