/*
 * Finds operand values that satisfy arithmetic and comparison relations over int, nat0 and real
 * numbers, by solving each operation backwards from a chosen result. start reads a Shift_JIS file
 * in line pairs: readArgs records the declared types, and readRelation walks the postfix relation,
 * storing each arithmetic step under a temporary name and passing each comparison to readEq.
 * readEq picks and adjusts a target, generateTestCase solves the step with the int, nat0 or real
 * solver, and addTestCase records the values or solves nested steps again. init clears the three
 * shared tables before each relation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TypeInfomation;
using System.Text.RegularExpressions;
using System.IO;

namespace AutoTestCaseGeneration
{

    /// <summary>
    /// Keeps typeTable, relationTable and valueTable between calls. The TCGFrom solvers read none
    /// of them. readRelation, readEq, generateTestCase and addTestCase fill and consult them for
    /// the current relation.
    /// </summary>
    public class TCGenerationFromNumericTypeRelationOperations
    {
        /// <summary>
        /// Source of every random draw in this class, through its random member.
        /// </summary>
        private TextGenerator generator;

        //型と値の情報テーブル
        Dictionary<String, String> typeTable;
        //関係と値の情報テーブル
        Dictionary<String, String> relationTable;
        //値と値の情報テーブル
        Dictionary<String, String> valueTable;

        //コンストラクタ
        public TCGenerationFromNumericTypeRelationOperations(TextGenerator generator)
        {
            this.generator = generator;
            init();
        }

        /// <summary>
        /// Replaces all three tables with empty ones. The constructor, setResultValue and start
        /// call it, so names and values from one relation never carry into the next.
        /// </summary>
        private void init()
        {
            typeTable = new Dictionary<String, String>();
            relationTable = new Dictionary<string, string>();
            valueTable = new Dictionary<String, String>();
        }

        //数値型Int型についての型演算関係から生成
        public TestCase TCGFromIntTypeRelation(string operand1, string Operator, string operand2, string result)
        {
            TestCase testcase = new TestCase();
            int lv1, lv2;

            // An operand counts as a variable when it starts with a letter (see isVariable).
            // Anything else, such as 3 or -2, is parsed as an int constant. Solved values are
            // stored only for variable operands.
            bool op1isv = isVariable(operand1);
            bool op2isv = isVariable(operand2);
            //一番簡単な以下の場合を作る
            //x:int y:int 
            //z:int relation z:=x+y
            if (result.Equals("nil"))
            {
                //ランダムに数値を生成

                //op1が変数なら
                if (op1isv)
                {
                    // With result "nil" there is nothing to solve. Each variable operand gets its
                    // own value from 1 to 10, constants are parsed but not stored, and the
                    // operator is ignored.
                    lv1 = generator.random.Next(10) + 1;
                    testcase.addOperand1("" + lv1);
                }
                else
                {
                    lv1 = int.Parse(operand1);
                }

                //op2が変数なら
                if (op2isv)
                {
                    lv2 = generator.random.Next(10) + 1;
                    testcase.addOperand2("" + lv2);
                }
                else
                {
                    lv2 = int.Parse(operand2);
                }

                //result if(nil)なら終了
                return testcase;
            }

            // From here result must be an integer literal. The first branch handles two variables
            // and the second one variable and one constant. With two constants nothing is stored.
            int res = int.Parse(result);

            //引数が両方とも変数のとき
            if (op1isv && op2isv)
            {
                //成立する右辺の値を生成
                lv2 = generator.random.Next(Math.Abs(res)) + 1;

                //op1が変数のとき
                switch (Operator)
                {
                    // Both operands are variables, so lv2 was drawn from 1 to |res| and lv1 is
                    // solved from it. With res 0, Random.Next(0) gives 0, so lv2 is 1. For res 10
                    // and lv2 3, "+" gives lv1 7.
                    case "+":
                        lv1 = res - lv2;
                        break;
                    case "-":
                        // x - y = res gives x = res + y, so res 10 and lv2 3 give 13.
                        lv1 = res + lv2;
                        break;
                    case "*":
                        // lv2 is drawn again until it divides res exactly, so lv1 * lv2 equals
                        // res. For res 12 a draw of 5 is rejected and a draw of 4 gives lv1 3. A
                        // draw of 1 always divides, so the loop can end.
                        while (res % lv2 != 0)
                        {
                            lv2 = generator.random.Next(Math.Abs(res)) + 1;
                        }
                        lv1 = res / lv2;
                        break;
                    case "/":
                        // x / y = res is met by x = y * res. For example, lv2 3 and res 4 give 12,
                        // and 12 / 3 is 4.
                        lv1 = lv2 * res;
                        break;
                    default:
                        // Any other operator stores 9999, which is not a solved value.
                        lv1 = 9999;
                        break;
                }

                // add stores both values at once: lv1 for the first operand and lv2 for the
                // second.
                testcase.add("" + lv1, "" + lv2);
                return testcase;
            }
            else if (op1isv || op2isv)
            {
                // Exactly one operand is a variable. lv2 holds the constant, whichever side it is
                // on, and lv1 becomes the variable's value.
                if (op1isv)
                {
                    lv2 = int.Parse(operand2);
                }
                else
                {
                    lv2 = int.Parse(operand1);
                }

                switch (Operator)
                {
                    case "+":
                        // Addition commutes, so either side gives x = res - c. For example, 3 + x
                        // = 10 gives 7.
                        lv1 = res - lv2;
                        break;

                    case "-":
                        if (op1isv)
                        {
                            lv1 = res + lv2;
                        }
                        else
                        {
                            // Here the constant is on the left, c - x = res, so x = c - res. For
                            // example, 10 - x = 3 gives 7.
                            lv1 = lv2 - res;
                        }
                        break;

                    case "*":
                        if (lv2 != 0 || (lv2 == 0 && res == 0))
                        {
                            // This is integer division. For example, res = 12 and a constant of 4
                            // give 3. With a constant of 0 and res = 0 any value solves it.
                            lv1 = lv2 != 0 ? res / lv2 : generator.random.Next(10) + 1;
                        }
                        else
                        {
                            // c * x = res has no solution when c is 0 and res is not 0. The text
                            // "no answer" is then stored on the variable's side instead of a
                            // number.
                            return addTestCase(op1isv, testcase, "no answer");
                        }
                        break;

                    case "/":
                        if (op1isv)
                        {
                            if (lv2 != 0)
                            {
                                // x / c = res gives x = res * c, so x / 4 = 3 gives 12. A zero
                                // divisor stores "no answer".
                                lv1 = res * lv2;
                            }
                            else
                            {
                                return addTestCase(op1isv, testcase, "no answer");
                            }
                        }
                        else
                        {
                            // When c / x must equal 0 and the constant is not 0, "no answer" is
                            // stored.
                            if (res == 0 && lv2 != 0)
                            {
                                return addTestCase(op1isv, testcase, "no answer");
                            }
                            else
                            {
                                // The constant is the dividend here, so c / x = res gives x = c /
                                // res. For example, 12 / x = 3 gives x = 4. With c = 0 and res = 0
                                // any non-zero x solves it.
                                lv1 = res != 0 ? lv2 / res : generator.random.Next(10) + 1;
                            }
                        }
                        break;

                    default:
                        lv1 = 9999;
                        break;
                }

                // The value goes to operand1 or operand2, depending on which side holds the
                // variable.
                return addTestCase(op1isv, testcase, "" + lv1);
            }

            // Reached only when both operands are constants, so the test case holds no values.
            return testcase;
        }

        //数値型Nat0についての型演算関係から生成
        public TestCase TCGFromNat0TypeRelation(string operand1, string Operator, string operand2, string result)
        {
            // Solves the relation as int, then checks the first value on each side and replaces a
            // negative one with "nil". For 2 - x = 5 the int solver gives x = -3, which becomes
            // "nil". Text that is not a number, such as "no answer", stays as it is.
            TestCase testcase = TCGFromIntTypeRelation(operand1, Operator, operand2, result);
            if (testcase.getOperand1().Count() > 0)
            {
                int value;
                if (int.TryParse(testcase.getOperand1()[0], out value) && value < 0) testcase.getOperand1()[0] = "nil";
            }
            if (testcase.getOperand2().Count() > 0)
            {
                int value;
                if (int.TryParse(testcase.getOperand2()[0], out value) && value < 0) testcase.getOperand2()[0] = "nil";
            }
            return testcase;
        }




        //数値型Realについての型演算関係から生成
        public TestCase TCGFromRealTypeRelation(string operand1, string Operator, string operand2, string result)
        {
            TestCase testcase = new TestCase();
            // Same structure as the int solver, but in float. There is no "nil" case, because
            // result is always parsed as a number.
            float lv1, lv2;

            bool op1isv = isVariable(operand1);
            bool op2isv = isVariable(operand2);

            float res = float.Parse(result);

            //引数が両方とも変数のとき
            if (op1isv && op2isv)
            {
                //成立する右辺の値を生成
                lv2 = generateFloatValue(10);

                //op1が変数のとき
                switch (Operator)
                {
                    // With two variables lv2 comes from generateFloatValue(10), one of 0.1 to 1.0
                    // in steps of 0.1. It is never zero, so "*" can divide by it without a check.
                    // For res 2 and lv2 0.5, "+" gives lv1 1.5.
                    case "+":
                        lv1 = res - lv2;
                        break;

                    case "-":
                        lv1 = res + lv2;
                        break;

                    case "*":
                        // x * y = res gives x = res / y, so res 2 and lv2 0.5 give 4.
                        lv1 = res / lv2;
                        break;

                    case "/":
                        lv1 = lv2 * res;
                        break;

                    case "div":
                        // "div" stores both operands as int: the divisor is drawn from 1..10 and the
                        // first is the divisor times res, truncated.
                        lv2 = generator.random.Next(10) + 1;
                        // For example, res 2.5 and a divisor of 4 store 10 and 4.
                        testcase.add("" + ((int)((int)lv2 * res)), "" + (int)lv2);
                        return testcase;

                    default:
                        // Any other operator stores 99, which is not a solved value.
                        lv1 = 99;
                        break;
                }

                testcase.add("" + lv1, "" + lv2);
            }
            else if (op1isv || op2isv)
            {
                // One variable: lv2 is the constant from whichever side, as in the int solver.
                if (op1isv)
                {
                    lv2 = float.Parse(operand2);
                }
                else
                {
                    lv2 = float.Parse(operand1);
                }

                switch (Operator)
                {
                    case "+":
                        lv1 = res - lv2;
                        break;

                    case "-":
                        if (op1isv)
                        {
                            lv1 = res + lv2;
                        }
                        else
                        {
                            lv1 = lv2 - res;
                        }
                        break;

                    case "*":
                        if (lv2 != 0.0 || (lv2 == 0 && res == 0))
                        {
                            // c * x = res gives x = res / c. When c and res are both 0 any value
                            // works, so a random one from 0.1 to 1.0 is used.
                            lv1 = lv2 != 0.0 ? res / lv2 : generateFloatValue(10);
                        }
                        else
                        {
                            return addTestCase(op1isv, testcase, "no answer");
                        }
                        break;

                    case "/":
                        if (op1isv)
                        {
                            if (lv2 != 0.0)
                            {
                                lv1 = res * lv2;
                            }
                            else
                            {
                                return addTestCase(op1isv, testcase, "no answer");
                            }
                        }
                        else
                        {
                            if (res == 0 && lv2 != 0.0)
                            {
                                return addTestCase(op1isv, testcase, "no answer");
                            }
                            else
                            {
                                // c / x = res gives x = c / res. With res 0 this branch is reached
                                // only for a zero constant, and a random non-zero x from 0.1 to
                                // 1.0 is used.
                                lv1 = res != 0 ? lv2 / res : generateFloatValue(10);
                            }
                        }
                        break;

                    case "div":
                        if (op1isv)
                        {
                            // With one constant, "div" stores only the truncated solution on the
                            // variable's side and returns at once.
                            testcase.addOperand1("" + (int)(res * lv2));
                        }
                        else
                        {
                            // c div x = res stores (int)(c / res), so 12 div x = 4 stores 3.
                            testcase.addOperand2("" + (int)(lv2 / res));
                        }
                        return testcase;

                    default:
                        lv1 = 999;
                        break;
                }

                return addTestCase(op1isv, testcase, "" + lv1);
            }
            // Both operands are constants, so nothing is stored.
            return testcase;
        }

        //単項relationから実数型演算で生成
        public TestCase TCGFromRealTypeUnaryRelation(string operand1, string Operator, string result)
        {
            // Solves a one-operand relation op(x) = result for x. operand1 is not read, so only
            // the operator and the result matter.
            TestCase testcase = new TestCase();

            float lv1;

            float res = float.Parse(result);

            switch (Operator)
            {
                case "-":
                    // -x = res gives x = -res, so res 4 gives -4.
                    lv1 = res * -1;
                    break;

                case "abs":
                    // The non-negative |res| is stored, so res -3 stores 3.
                    lv1 = (float)Math.Abs(res);
                    break;

                case "floor":
                    // floor stores Math.Floor of res and returns at once, so 4.7 gives 4.
                    testcase.addOperand1("" + Math.Floor((double)res));
                    return testcase;

                default:
                    // An unknown operator stores -9999 and prints a message.
                    lv1 = -9999;
                    Console.WriteLine(Operator + " is not defined.");
                    break;
            }

            testcase.addOperand1("" + lv1);
            return testcase;
        }

        //引数の値をどちらの値に加えるかを判定する
        private TestCase addTestCase(bool operand1IsVariable, TestCase testcase, String testcaseValue)
        {
            // Puts the value on the variable's side: operand1 when it is the variable, otherwise
            // operand2. Both solvers use this, so a one-variable solution never lands on the
            // constant.
            if (operand1IsVariable)
            {
                testcase.addOperand1(testcaseValue);
            }
            else
            {
                testcase.addOperand2(testcaseValue);
            }

            return testcase;
        }

        //実数値をトレースしやすい値で生成
        private float generateFloatValue(int range)
        {
            // Gives a float with one decimal place, from 0.1 up to range / 10. For example, range
            // 10 gives 0.1 to 1.0 and range 50 gives 0.1 to 5.0.
            return (float)((generator.random.Next(range) + 1) / 10d);
        }
        private float generateFloatValue(float range)
        {
            // This overload scales range by 10 and truncates it first, so range 2.5 gives 0.1 to
            // 2.5.
            return (float)((generator.random.Next((int)(range * 10)) + 1) / 10d);
        }

        //与えられた文字列が変数か値かを返す
        private bool isVariable(String input)
        {
            // A variable name starts with an ASCII letter, followed by letters, digits or
            // underscores. "x1" and "nil" match; "1x" and "-3" do not.
            if (Regex.IsMatch(input, @"^([a-zA-Z])([a-zA-Z0-9_]*)$",
               RegexOptions.ECMAScript))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //operand1,2を辞書に追加
        private void addTestCase(String operand1, String operand2, TestCase testcase)
        {
            // An operand that names an intermediate relation is solved again, using the value just
            // found as its result. An operand with a declared type has its value recorded, and a
            // name that already has a value takes the new one.
            Console.WriteLine("op1 = " + operand1 + " op2 = " + operand2);
            //operand1がrelationTableに登録されているかどうか
            if (relationTable.ContainsKey(operand1))
            {
                Console.WriteLine("R = " + operand1 + " = " + relationTable[operand1]);
                // The value just found for this step becomes the result its own relation is solved
                // for. For x y + z * 20 =, B = "A z *" is solved for 20, and then the value found
                // for A is the result that "x y +" is solved for.
                generateTestCase(relationTable[operand1], testcase.getOperand1()[0]);
            }
            else if(typeTable.Keys.Contains(operand1))
            {
                //valueTableに型と値のペアを追加 typeTableに登録されているかどうか
                Console.WriteLine("add " + operand1 + " = " + testcase.getOperand1()[0]);
                valueTable[operand1] = testcase.getOperand1()[0];
            }

            //operand2
            if (relationTable.ContainsKey(operand2))
            {
                Console.WriteLine("R = " + operand2 + " = " + relationTable[operand2]);
                generateTestCase(relationTable[operand2], testcase.getOperand2()[0]);
            }
            else if(typeTable.Keys.Contains(operand2))
            {
                //valueTableに型と値のペアを追加
                Console.WriteLine("add " + operand2 + " = " + testcase.getOperand2()[0]);
                valueTable[operand2] = testcase.getOperand2()[0];
            }
        }

        //operand1,2から 数値の型を決定する　"int" "real" "nat0"
        private string judgeType(string operand1, string operand2)
        {
            // Combines two operand types. real wins over int, and int wins over anything else, so
            // an int x with 2.5 gives real. Any other pair, including two "string" results, ends
            // as nat0.
            string tmp1 = judgeType(operand1);
            string tmp2 = judgeType(operand2);

            if (tmp1.Equals("real") || tmp2.Equals("real")) return "real";
            else if (tmp1.Equals("int") || tmp2.Equals("int")) return "int";
            else return "nat0";
        }

        //入力された文字列が実数値か整数値か判定
        private string judgeType(string input)
        {
            // A name in typeTable returns its declared type unchanged. Otherwise the checks run in
            // order and each match overwrites the last: "3" matches real, int and nat0 and ends as
            // nat0, "-3" ends as int, "2.5" as real, and an unknown name keeps "string".
            string type = "string";
            //もし、変数の型がわかっているなら
            if (typeTable.Keys.Contains(input))
            {
                return typeTable[input];
            }
            else
            {
                if (isRealValue(input)) type = "real";
                if (isIntValue(input)) type = "int";
            }

            //自然数型かどうか
            if (isNat0Value(input)) type = "nat0";
            return type;
        }

        //relationを記述した文字列からテストケースを生成するメソッド
        public void generateTestCase(String relation, String result)
        {
            // relation is "operand1 operand2 operator", as readRelation builds it, and result is
            // the value the step must equal. For this reason index 2 is passed to the solvers as
            // the operator.
            Console.WriteLine(relation + " ~~~ " + result);
            //入力された文字列をスペースを区切りに配列に格納
            string[] splitResult = relation.Split(' ');
            TestCase testcase = new TestCase();

            //型の優先度を決定
            int typePeriority = 0;
            // The priority comes from both operands and the result. Any real sets it to 2 and
            // stops the loop, any int sets it to 1, and otherwise it stays 0 and the nat0 solver
            // is used. For x:int, 3 and 5 it is 1.
            foreach (var i in new string[] { judgeType(splitResult[0]), judgeType(splitResult[1]), judgeType(result) })
            {
                if (i.Equals("real"))
                {
                    typePeriority = 2;
                    break;
                }
                else if (i.Equals("int") && typePeriority == 0)
                {
                    typePeriority = 1;
                }
            }

            //各型のテストケース生成メソッドに投げる
            switch (typePeriority)
            {
                // The solved values are then handed back to the operand names by addTestCase,
                // which may call this method again for nested steps.
                case 0://nat0
                    testcase = TCGFromNat0TypeRelation(splitResult[0], splitResult[2], splitResult[1], result);
                    break;
                case 1://int
                    testcase = TCGFromIntTypeRelation(splitResult[0], splitResult[2], splitResult[1], result);
                    break;
                case 2://real
                    testcase = TCGFromRealTypeRelation(splitResult[0], splitResult[2], splitResult[1], result);
                    break;
            }

            //リストにTestCaseを登録する
            addTestCase(splitResult[0], splitResult[1], testcase);
        }

        //gnuplotで実装されていたread_eq(s1,s2,rgt)関数
        private void readEq(string operand1, string operand2, string relationalOperator)
        {
            // Handles one comparison op1 rop op2. The side that names an arithmetic step is
            // solved, and the other side gives the target. When the step is on the right, the
            // operator is mirrored, so 5 < A is handled as A > 5.
            Console.WriteLine("eq " + operand1 + " = " + operand2);
            string result = "";
            string type = "";
            string valueResult = "";
            string relation = "";
            //operand1がrelationTableに存在するかどうか
            if (relationTable.Keys.Contains(operand1))
            {
                relation = relationTable[operand1];
                result = operand2;
            }
            else if (relationTable.Keys.Contains(operand2))
            {
                relation = relationTable[operand2];
                result = operand1;
                relationalOperator = reverseROP(relationalOperator);
            }
            else
            {
                // With no arithmetic relation, operand1 is itself the variable that is compared.
                result = operand2;
            }

            //collect=(x:int<10,y=12)とかがきた場合の処理
            if (typeTable.Keys.Contains(result))
            {
                // A typed target, such as z in A = z with z:int, first gets a random value, which
                // is also recorded for z. Temporary step names are in typeTable too, so A = B
                // gives B a value that both steps are then solved for.
                valueResult = result;
                type = typeTable[valueResult];
                result = genResultFromType(result, type);
            }
            else
            {
                // A literal target keeps its text. Its type only decides between int and float
                // arithmetic below.
                type = judgeType(result);
            }

            // For > the target goes up by one, and for < and <> it goes down by one, so the strict
            // comparison holds. =, >= and <= keep it. With no step, the adjusted value is stored
            // for operand1, so x 5 > gives x = 6.
            result = genResultFromRelationalOperator(result, type, relationalOperator);

            //発見したrelationからtestcase生成
            if (relation == "")
                valueTable[operand1] = result;
            else
                generateTestCase(relation, result);
            // If the target was itself a temporary step, that step is also solved for the same
            // value.
            if (relationTable.Keys.Contains(valueResult))
            {
                generateTestCase(relationTable[valueResult], result);
            }
        }

        //関係演算子を逆にする
        private string reverseROP(string relationalOperator)
        {
            // Mirrors the order operators for swapped sides. =, <> and unknown operators come back
            // unchanged.
            switch (relationalOperator)
            {
                case ">":
                    return "<";
                case "<":
                    return ">";
                case ">=":
                    return "<=";
                case "<=":
                    return ">=";
            }

            return relationalOperator;
        }

        //型に応じて結果の値を生成する
        private string genResultFromType(string resultName, string type)
        {
            // Draws a target for a named result: 1 to 5 for int and nat0, or 0.1 to 5.0 for real,
            // and records it in valueTable. Add throws ArgumentException if the name already has a
            // value. Any other type returns an empty string and records nothing.
            string result = "";
            switch (type)
            {
                case "int":
                    result = "" + (generator.random.Next(5) + 1);
                    valueTable.Add(resultName, result);
                    break;

                case "nat0":
                    result = "" + (generator.random.Next(5) + 1);
                    valueTable.Add(resultName, result);
                    break;

                case "real":
                    result = "" + generateFloatValue(50);
                    valueTable.Add(resultName, result);
                    break;
            }
            return result;
        }

        //関係演算子 ">"のとき演算対象の値を+1
        private string genResultFromRelationalOperator(string result, string type, string relationalOperator)
        {
            // Real targets are shifted as float. All other types must parse as int.
            switch (relationalOperator)
            {
                case ">":
                    if (type == "real")
                    {
                        result = "" + (float.Parse(result) + 1);
                    }
                    else
                    {
                        result = "" + (int.Parse(result) + 1);
                    }
                    break;

                // <> uses the same shift as <, so 5 becomes 4, which differs from 5.
                case "<":
                case "<>":
                    if (type == "real")
                    {
                        result = "" + (float.Parse(result) - 1);
                    }
                    else
                    {
                        result = "" + (int.Parse(result) - 1);
                    }
                    break;
            }

            return result;
        }


        //relationを読み取る
        public void readRelation(String input)
        {
            //入力をスペース区切りにする
            String[] splitInput = input.Split(' ');
            // The relation is in postfix form, with tokens separated by single spaces. For x y +
            // 10 =, it pushes x and y, turns + into step A = "x y +", pushes A, and then compares
            // A with 10.
            Stack<string> stack = new Stack<string>();
            // Temporary names for arithmetic steps, used in order. One relation can hold at most
            // five arithmetic operators before the index passes E.
            string[] t = { "A", "B", "C", "D", "E" };
            int t_c = 0;

            //Relationに記述された①演算子,関係演算子,型を格納,②値,変数を格納
            for (int i = 0; i < splitInput.Length; i++)
            {
                switch (splitInput[i])
                {
                    //①
                    case "+":
                    case "-":
                    case "*":
                    case "/":
                        // The right operand is on top of the stack, so it is popped first.
                        string op2 = stack.Pop();
                        string op1 = stack.Pop();
                        stack.Push(t[t_c]);
                        // The step's type is the wider type of its operands. The temporary name is
                        // pushed so that an outer step or a comparison can use it as an operand.
                        typeTable.Add(t[t_c], judgeType(op1, op2));
                        relationTable.Add(t[t_c], op1 + " " + op2 + " " + splitInput[i]);
                        t_c++;
                        break;

                    case "=":
                    case ">":
                    case "<":
                    case ">=":
                    case "<=":
                    case "<>":
                        // A comparison consumes both operands and pushes nothing. readEq fills the
                        // values at once, so steps are solved as soon as their comparison is read.
                        op2 = stack.Pop();
                        op1 = stack.Pop();

                        //リレーションからテストケースを生成する
                        readEq(op1, op2, splitInput[i]);
                        break;

                    //②
                    default:
                        // Any other token, a name or a literal, is an operand.
                        stack.Push(splitInput[i]);
                        break;
                }
            }
        }

        //型と値のペアを直接設定する
        public void setResultValue(string name, string type, string value)
        {
            // init runs first, so this clears every earlier type, step and value. It must be
            // called before setVariableType or readRelation.
            init();
            typeTable.Add(name, type);
            valueTable.Add(name, value);
        }

        //型と変数名のペアを設定する
        public void setVariableType(string name, string type)
        {
            // Add throws ArgumentException if the name already has a type.
            typeTable.Add(name, type);
        }

        //整数値なら→true
        private bool isIntValue(String input)
        {
            //正規表現を使用した整数値正誤判定処理（符号付、記号無し）
            if (Regex.IsMatch(input, @"^(-)?(0|[1-9][0-9]*)$", RegexOptions.ECMAScript))
            {
                // Optional minus, then 0 or digits without a leading zero: "-12" and "0" match,
                // while "012" and "+1" do not.
                return true;
            }
            else
            {
                return false;
            }
        }

        //実数値なら→true
        private bool isRealValue(String input)
        {
            //正規表現を使用した実数値正誤判定処理（符号付、記号無し）
            if (Regex.IsMatch(input, @"^(-)?([1-9]\d*|0)(\.\d+)?$", RegexOptions.ECMAScript))
            {
                // The same integer part with an optional fraction: "2.5" and "-0.75" match, while
                // ".5" and "2." do not.
                return true;
            }
            else
            {
                return false;
            }
        }

        //自然数なら→true
        private bool isNat0Value(String input)
        {
            //正規表現を使用した自然数整数値正誤判定処理（符号無し）
            if (Regex.IsMatch(input, @"^(0|[1-9]\d*)$", RegexOptions.ECMAScript))
            {
                // No sign is allowed: "0" and "12" match, while "-1" does not.
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Prints each name and value in valueTable, which is the test case for the current
        /// relation.
        /// </summary>
        public void showTestcases()
        {
            foreach (var item in valueTable)
            {
                Console.Write(item.Key + " = ");
                Console.WriteLine(valueTable[item.Key]);
            }
        }

        //メイン
        public void start()
        {
            String line1, line2;
            StreamReader sr = null;


            try
            {
                // Reads text01.txt from the working directory as Shift_JIS. Each non-empty line is
                // an argument line followed by a relation line, for example "x:int,y:int" and then
                // "x y + 10 =". An empty line only prints a blank line.
                sr = new StreamReader("text01.txt", Encoding.GetEncoding("Shift_JIS"));
                while (sr.Peek() > -1)
                {
                    // The tables are cleared for each pair, so each relation is solved on its own.
                    init();
                    line1 = sr.ReadLine();
                    if (line1.Equals(""))
                    {
                        Console.WriteLine("");
                    }
                    else
                    {
                        line2 = sr.ReadLine();
                        Console.WriteLine(line1);
                        Console.WriteLine(line2);

                        //第1引数の仕様を確認 入力の型の取得
                        readArgs(line1);

                        //第2引数のrelation, operationを確認
                        readRelation(line2);

                        showTestcases();
                        Console.WriteLine();
                    }
                }
            }
            catch (Exception e)
            {
                // The loop is inside the try, so the first exception prints its message and ends
                // processing of the rest of the file.
                Console.WriteLine(e.Message);
            }
            finally
            {
                // The reader is closed whether the loop ended normally or through an exception.
                if (sr != null) sr.Close();
            }
        }

        //変数の型を取得(aa:nat,bb:int)
        private void readArgs(string line)
        {
            // Splits an argument line into name:type groups. A comma after a type closes the
            // group, while a comma before any colon stays in it. For example, "a,b:int,c:real"
            // gives the groups "a,b:int" and "c:real".
            bool isReadType = false;
            string tmp = "";

            foreach (char c in line)
            {
                switch (c)
                {
                    case ':':
                        isReadType = true;
                        tmp += c;
                        break;

                    //"aa:int,bb:nat"
                    case ',':
                        if (isReadType)
                        {
                            isReadType = false;
                            addTypeTable(tmp);
                            tmp = "";
                        }
                        else
                        {
                            tmp += c;
                        }
                        break;
                    default:
                        tmp += c;
                        break;
                }
            }

            // The last group has no trailing comma, so it is added here.
            addTypeTable(tmp);
        }


        //辞書に変数の型を追加する
        private void addTypeTable(string variable)
        {
            string[] splitedA, splitedB;
            string tmpStr;

            // The names before the colon are split on commas, and all of them get the type after
            // it: "a,b:int" gives a:int and b:int. A duplicate name makes Add throw.
            splitedA = variable.Split(':');
            splitedB = (splitedA[0]).Split(',');

            foreach (string str in splitedB)
            {
                tmpStr = str;
                typeTable.Add(tmpStr, splitedA[1]);
                Console.WriteLine(tmpStr + " : " + splitedA[1]);
            }
        }

        /// <summary>
        /// Integer arithmetic on two literals. / truncates toward zero, so 7 / 2 is 3, and an
        /// unknown operator returns an empty string.
        /// </summary>
        private string calc(string operand1, string Operator, string operand2)
        {
            int opratnd1 = int.Parse(operand1);
            int ope_rand2 = int.Parse(operand2);

            switch (Operator)
            {
                case "+":
                    return "" + (opratnd1 + ope_rand2);

                case "-":
                    return "" + (opratnd1 - ope_rand2);

                case "*":
                    return "" + (opratnd1 * ope_rand2);

                case "/":
                    return "" + (opratnd1 / ope_rand2);

            }

            return "";
        }

        /// <summary>
        /// Expects operand1, operator, operand2 and result. The int solver's values replace the
        /// variable names in args, which is the caller's array if one is passed. calc then
        /// recomputes the operation so the output can be compared with args[3]: for x + 3 = 10 it
        /// sets x to 7 and returns 10.
        /// </summary>
        private string callTCG(params string[] args)
        {
            System.Console.WriteLine(args[0] + "," + args[1] + "," + args[2] + "," + args[3]);
            TestCase testcase = TCGFromIntTypeRelation(args[0], args[1], args[2], args[3]);
            testcase.showTestCase();

            if (testcase.getOperand1().Count > 0)
            {
                args[0] = testcase.getOperand1()[0];
            }

            if (testcase.getOperand2().Count > 0)
            {
                args[2] = testcase.getOperand2()[0];
            }

            return calc(args[0], args[1], args[2]);
        }

        //テストケース生成メソッドを呼び出し
        public TestCase selectTypeforTCG(string input)
        {
            // The first token picks the solver. For the two-operand kinds the tokens are read as
            // kind, operand1, operator, operand2, result, with the result at index 4. For unary
            // the operator is at index 1 and the result at index 3.
            String[] splitInput = input.Split(' ');
            TestCase testcase;
            switch (splitInput[0])
            {
                case "unary":
                    //"unary floor #FF0000 =  456" unary演算 floor算
                    System.Console.WriteLine(splitInput[0] + " : " + splitInput[1] + " " + splitInput[2] + " = " + splitInput[3]);
                    testcase = TCGFromRealTypeUnaryRelation(splitInput[2], splitInput[1], splitInput[3]);
                    return testcase;
                case "int":
                    //intの演算にジャンプ
                    //"int arg1 + arg2 = result"
                    System.Console.WriteLine(splitInput[0] + " : " + splitInput[1] + " " + splitInput[2] + " " + splitInput[3] + " = " + splitInput[4]);
                    testcase = TCGFromIntTypeRelation(splitInput[1], splitInput[2], splitInput[3], splitInput[4]);
                    return testcase;
                case "real":
                    //realの演算にジャンプ
                    //"real arg1 + arg2 = result"
                    System.Console.WriteLine(splitInput[0] + " : " + splitInput[1] + " " + splitInput[2] + " " + splitInput[3] + " = " + splitInput[4]);
                    testcase = TCGFromRealTypeRelation(splitInput[1], splitInput[2], splitInput[3], splitInput[4]);
                    return testcase;
                case "nat0":
                    //nat0の演算にジャンプ
                    System.Console.WriteLine(splitInput[0] + " : " + splitInput[1] + " " + splitInput[2] + " " + splitInput[3] + " = " + splitInput[4]);
                    testcase = TCGFromNat0TypeRelation(splitInput[1], splitInput[2], splitInput[3], splitInput[4]);
                    return testcase;
            }

            // An unknown first token returns null.
            return null;
        }
    }
}
