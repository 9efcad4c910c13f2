using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;


namespace ConsoleApplication1
{
    public class ReadSpecification
    {
        /// <summary>
        /// GetChar refreshes this from msg[number], except at the end of input, where it keeps the
        /// last character read.
        /// </summary>
        private char ch;//当前读取字符
        /// <summary>
        /// OpeStack holds pending operators, each with a '#' suffix, above a "##" sentinel;
        /// VarStack receives operands with a '$' suffix plus every popped operator, so after a
        /// flush it holds the postfix order with the first token at the bottom.
        /// </summary>
        private CStack VarStack, OpeStack;//操作数栈，操作符栈
        /// <summary>
        /// Variables of module/variableDeclaration, or null when that section is blank (see
        /// Registerext).
        /// </summary>
        private VarTable extht;//extSHT
        /// <summary>
        /// The tables of the most recently read process; Registervar2 writes into whatever tables
        /// these two fields point at, so ExtractXml2 assigns them before parsing each head.
        /// </summary>
        private VarTable hinput, houtput;
        /// <summary>
        /// Indexes follow the order in which ExtractXml2 met process elements over all calls on
        /// this instance, which is the num that GenTestCondition uses to pick houtputs[num].
        /// </summary>
        private List<VarTable> hinputs; // input declaration per a process
        private List<VarTable> houtputs; // output declaration per a process
        /// <summary>
        /// nameList and headList grow in step with hinputs and houtputs and are never cleared, so
        /// each read appends; conditionList is replaced by each read.
        /// </summary>
        private List<String> nameList;
        private List<String> headList;
        private List<String> conditionList;
        /// <summary>
        /// flag is true right after InsertOpe and false after InsertVar or a closing bracket; it
        /// decides whether '-' is unary and whether '&lt;' opens an angle-bracket literal. flag1 is
        /// set while the arguments of modify(...) are being read.
        /// </summary>
        private bool flag = false, flag1 = false, flag2 = false;//是否操作一元负运算
        /// <summary>
        /// Index of ch in msg; it starts at -1 so the first increment lands on 0. Branches that
        /// read one character past their token step back with --number so the main loop's increment
        /// lands on that character again.
        /// </summary>
        int number = -1;
        /// <summary>
        /// Bracket depth while flag1 is set; it starts at 1, so getting back to 1 means the
        /// brackets opened inside modify are all closed.
        /// </summary>
        int count = 1;
        int count1 = 0;
        int itemnumber = 0;
        /// <summary>
        /// These numbers become the suffixes of the OpeN, VarN and ExpressionN elements WrXml
        /// appends; they keep rising across expressions until Init resets them, so names stay
        /// distinct within one 1.xml.
        /// </summary>
        private int OpeCount = 0; // for XML mode ( count of Operator token)
        private int VarCount = 0; // for XML mode ( count of Variable token)
        private int ExpressCount = 0; // for XML mode ( count of Expression )
        /// <summary>
        /// One entry is added to each of these four lists per MakeTestC call: the pre list, the
        /// guard list, the definition list and the combined test conditions.
        /// </summary>
        private List<List<String>> spreList;
        private List<List<String>> gcList;
        private List<List<String>> dcList;
        private List<List<String>> tcList;
        /// <summary>
        /// ExtractXml, ExtractXml2 and Registervar read this file; ExtractXml and Registervar also
        /// save it back after loading.
        /// </summary>
        private String xmlFileName;
        /// <summary>
        /// Text of module/typeDeclaration from the last parse, returned by GetTypeDeclarationText.
        /// </summary>
        private String typeDeclaration;

        /// <summary>
        /// Uses a fixed relative path for the specification file.
        /// </summary>
        public ReadSpecification()
        {
            VarStack = new CStack();
            OpeStack = new CStack();
            hinputs = new List<VarTable>();
            houtputs = new List<VarTable>();
            nameList = new List<string>();
            headList = new List<string>();
            conditionList = new List<string>();
            spreList = new List<List<String>>();
            gcList = new List<List<String>>();
            dcList = new List<List<String>>();
            tcList = new List<List<String>>();
            xmlFileName = @"Files\SYSTEM-ATM.xml";


            // Opening with append set to false creates or empties RPN.txt, so each instance starts
            // a fresh log that GetRP appends a line to per parse.
            using (StreamWriter sw = new StreamWriter("RPN.txt", false, Encoding.UTF8))
            {

            }
        }

        /// <summary>
        /// Same set-up as the parameterless constructor, with the specification path supplied by
        /// the caller.
        /// </summary>
        public ReadSpecification(String xmlFileName)
        {
            VarStack = new CStack();
            OpeStack = new CStack();
            hinputs = new List<VarTable>();
            houtputs = new List<VarTable>();
            nameList = new List<string>();
            headList = new List<string>();
            conditionList = new List<string>();
            spreList = new List<List<String>>();
            gcList = new List<List<String>>();
            dcList = new List<List<String>>();
            tcList = new List<List<String>>();

            this.xmlFileName = xmlFileName;

            using (StreamWriter sw = new StreamWriter("RPN.txt", false, Encoding.UTF8))
            {

            }
        }

        /// <summary>
        /// Resets the scanner and both stacks for a new condition; without it a second parse would
        /// start from the old index, flags and leftover operators. The per-process tables and the
        /// condition lists are left as they are.
        /// </summary>
        private void Init() // 초기화
        {
            flag = false;
            flag1 = false;
            flag2 = false;
            ch = '\x0';
            number = -1;
            count = 1;
            count1 = 0;
            VarStack.Clear();
            OpeStack.Clear();

            // for XML mode
            OpeCount = 0;
            VarCount = 0;
            ExpressCount = 0;

        }

        /// <summary>
        /// Runs ReadProcesses over every process in the file.
        /// </summary>
        public void GenRPNandVarInfo()
        {
            ReadProcesses();
        }
        /// <summary>
        /// Reads only the process whose first attribute equals name, but splits and parses the
        /// condition passed in rather than the text read from the file.
        /// </summary>
        public void ReadOnlyOneProcess(string name, string condition)
        {
            // Adds the matching process's tables to hinputs and houtputs. The last output table
            // therefore belongs to it.
            conditionList = ExtractXml2(name, @"module/processList/process");

            // houtputs.Count - 1 is the output table ExtractXml2 just appended; when no element
            // matched, it is the table of whichever process was read last.
            GenSpecInfo(CheckCondition(GenTestCondition(condition, houtputs.Count - 1)));
        }
        public void ReadProcesses()
        {


            // Creates the per-process tables and collects every condition text, in document order.
            conditionList = ExtractXml2(@"module/processList/process");
            // k follows the order in which ExtractXml2 appended tables, so it lines up with
            // houtputs only when this is the first read on this instance.
            int k = 0;
            foreach (String condition in conditionList)
            {
                // Each condition is split into test conditions, given a trailing blank and a
                // leading 0 when needed by CheckCondition, then tokenized and logged in postfix
                // form.
                GenSpecInfo(CheckCondition(GenTestCondition(condition, k)));
                k++;
            }
        }
        /// <summary>
        /// Treats each whole condition as one conjunction, with no pre/post split, and checks its
        /// conjuncts against the outputs of every process read so far.
        /// </summary>
        public void ReadDirectProcesses()
        {


            conditionList = ExtractXml2(@"module/processList/process");

            foreach (String condition in conditionList)
            {
                GenSpecInfo(CheckCondition(GenTestConditionFromFSF(condition)));
            }
        }
        /// <summary>
        /// Every condition is split against the first process's outputs (num 0), so at least one
        /// process must have been read.
        /// </summary>
        public void ReadProcesses(String[] conditions) // RPN를 로그로 보기 위한 함수
        {

            foreach (String con in conditions)
                ReadProcess(con);
        }
        public void ReadProcess(String condition)
        {
            GenSpecInfo(CheckCondition(GenTestCondition(condition, 0)));
        }

        /// <summary>
        /// Parses one condition into postfix form and appends it to RPN.txt. The order matters:
        /// Init and InitXmlProcess clear state and 1.xml, the "##" sentinel goes on before any
        /// operator, and Methods must be filled before ReadingTokens so declared function names are
        /// read as operators.
        /// </summary>
        public void GenSpecInfo(string condition) // condition을 읽는다
        {
            Init();
            InitXmlProcess(); // 1 xml 에서 Process 부분 지우기

            // Sentinel at the bottom of OpeStack; with its '#' stripped it ranks 20 in Hash, so
            // ComPriority never lets an operator ranked below 20 pop it, and WrXml stops popping
            // at it.
            OpeStack.Push("##");


            // attr. 추가
            ArrayList Methods = new ArrayList(20);
            // Starting values only; ReadingTokens gets its own copies and resets them itself.
            String StrToken = " ";
            String PointFunction = " ";
            // FSF의 functions 항목에 기술된 산술적 함수명 저장하기
            string methodList = ExtractXml(@"module/functions");
            // Declared method names make a following '(' or a dotted suffix an operator instead of
            // an operand.
            ScanXml(methodList, Methods);


            // typeDeclaration
            String TypeDeclarationText = ExtractXml(@"module/typeDeclaration");
            typeDeclaration = TypeDeclarationText;


            String msg = condition;
            int length = msg.Length;

            // input, output 변수 정보 확인
            extht = Registerext(@"module/variableDeclaration");

            // Null means the declaration section was blank; the condition is then tokenized
            // without the external table.
            if (extht != null)
            {
                RegisterextNum(extht); // input SHT의 type을 number로 바꾼다.

                // for test
                foreach (DictionaryEntry de in extht)
                {

                    Console.Write("ext " + de.Key + ":");
                    Console.Write(de.Value + "\n");

                }
            }

            //로그를 읽는다.
            ReadingTokens(Methods, StrToken, PointFunction, msg, length);

            // Reads 1.xml back, prints the postfix string and appends it to RPN.txt.
            GetRP();


        }

        /// <summary>
        /// Same steps as GenSpecInfo(string), but the postfix string is returned instead of printed
        /// and logged.
        /// </summary>
        public string GetRPN(string condition) // predicate를 후위연산식으로 변경해준다.
        {
            Init();
            InitXmlProcess(); // 1 xml 에서 Process 부분 지우기

            OpeStack.Push("##");


            // attr. 추가
            ArrayList Methods = new ArrayList(20);
            String StrToken = " ";
            String PointFunction = " ";
            // FSF의 functions 항목에 기술된 산술적 함수명 저장하기
            string methodList = ExtractXml(@"module/functions");
            ScanXml(methodList, Methods);


            // typeDeclaration
            String TypeDeclarationText = ExtractXml(@"module/typeDeclaration");
            typeDeclaration = TypeDeclarationText;


            String msg = condition;
            int length = msg.Length;

            // input, output 변수 정보 확인
            extht = Registerext(@"module/variableDeclaration");

            if (extht != null)
            {
                RegisterextNum(extht); // input SHT의 type을 number로 바꾼다.

                // for test
                foreach (DictionaryEntry de in extht)
                {

                    Console.Write("ext " + de.Key + ":");
                    Console.Write(de.Value + "\n");

                }
            }

            //로그를 읽는다.
            ReadingTokens(Methods, StrToken, PointFunction, msg, length);

            // Builds the result from the 1.xml that ReadingTokens just wrote.
            return GetRPNstring();

        }
        /// <summary>
        /// Parses the first process element's text directly, without Init or InitXmlProcess, so it
        /// continues from whatever scanner state, counters and 1.xml contents an earlier parse
        /// left. Registervar writes into the current hinput and houtput fields, which must already
        /// hold tables.
        /// </summary>
        public void GenSpecInfo() // process 정보를 가져온다.
        {
            // A further sentinel is pushed on top of whatever OpeStack still holds.
            OpeStack.Push("##");


            // attr. 추가
            ArrayList Methods = new ArrayList(20);
            String StrToken = " ";
            String PointFunction = " ";
            // FSF의 functions 항목에 기술된 산술적 함수명 저장하기
            string methodList = ExtractXml(@"module/functions");
            ScanXml(methodList, Methods);

            // typeDeclaration
            String TypeDeclarationText = ExtractXml(@"module/typeDeclaration");
            typeDeclaration = TypeDeclarationText;



            // Process부분을 처리
            String msg = ExtractXml(@"module/processList/process"); ;
            // The raw text still contains the words pre and post; ReadingTokens flushes at post,
            // so two expressions can reach 1.xml.
            int length = msg.Length;

            // input, output 변수 정보 확인
            Registervar(@"module/processList/process"); // 해당 process헤더에 쓰여진 input output을 hashtable에 저장
            // Loaded after the head so both sets of variables are known before tokenizing.
            extht = Registerext(@"module/variableDeclaration");

            if (extht != null)
            {
                RegisterextNum(extht); // input SHT의 type을 number로 바꾼다.


                foreach (DictionaryEntry de in extht)
                {

                    Console.Write("ext " + de.Key + ":");
                    Console.Write(de.Value + "\n");

                }
            }

            //로그를 읽는다.
            ReadingTokens(Methods, StrToken, PointFunction, msg, length);

            // With both a pre and a post expression, GetRP joins them with and.
            GetRP();
        }

        // Method : parsing the MSL , 단어 단독으로만 수행
        private void ReadingTokens(ArrayList Methods, String StrToken, String PointFunction, String msg, int length)
        {
            // Scans msg one character per pass and routes each token: operands go to InsertVar,
            // operators and brackets to InsertOpe, and WrXml flushes the expression at post or at
            // the end of input. Characters that no branch handles, such as tabs, '!' outside
            // exist! or a '.' that does not follow a name, are skipped. The final flush relies on
            // the blank CheckCondition appends, because the blank loop reaches the end through
            // GetChar and then calls WrXml.
            while (number != length)
            {
                StrToken = "";
                number++;

                // Past the last character the empty token is pushed, which WrXml writes as a Var
                // element with empty text.
                if (number == length) // 값이 없을 때 
                {
                    InsertVar(StrToken);
                }

                else
                {
                    ch = msg[number];
                }




                // Only ' ' counts as blank here; stepping onto the end inside this loop triggers
                // the final WrXml flush.
                while (CheckBlank(ch))
                {
                    GetChar(msg, StrToken);
                    WrXml(StrToken, msg);
                    if (length == number)
                    {
                        break;
                    }
                }

                // Nothing follows the blanks, so the parse is complete.
                if (length == number)
                    return;

                // A name starts with a letter, '_' or '~'; its first character is taken before the
                // loop.
                if (Char.IsLetter(ch) || IsUnder(ch) || ch == '~') //변수 or 'mk_'
                {

                    StrToken = Connect(StrToken, ch);
                    GetChar(msg, StrToken);

                    // A one-character name at the very end was already pushed by GetChar, so only
                    // the flush remains.
                    if (number == length) // 값이 없을 때 
                    {
                        WrXml(StrToken, msg);
                        return;
                    }


                    // Letters, digits and '_' continue the name; '~' can only start one.
                    while (Char.IsDigit(ch) || Char.IsLetter(ch) || IsUnder(ch)) //연속문자
                    {

                        // Stops at the end of input; GetChar has already pushed the finished name
                        // there.
                        if (number == msg.Length)
                        {
                            break;
                        }

                        StrToken = Connect(StrToken, ch);
                        GetChar(msg, StrToken);

                        if (StrToken == "exist" && ch == '!') // exist! 를 쓸 경우 처리
                        {
                            StrToken = Connect(StrToken, ch);
                            GetChar(msg, StrToken);
                        }
                    }

                    if (number != msg.Length) // 사용 중인 로그파일에서는 이렇게 하지 않으면 무한루프가 돈다.
                    {
                        if (ch == '(') //다음 토큰이 (일 경우(앞에 문자에 _가 포함된다).
                        {

                            if (Reserve(StrToken) || Function(StrToken, Methods) || ((StrToken.Length >= 3) && (StrToken.Substring(0, 3) == "mk_")) || ((StrToken.Length >= 3) && (StrToken.Substring(0, 3) == "is_")))
                            {//함수명일 경우,예약어에 "mk_', "is_'가 되어 있다.
                                // The name goes on OpeStack and --number makes the next pass read
                                // the '(' itself, which opens a group above the name; the
                                // arguments are therefore emitted before the function, so "len(s)"
                                // becomes "s len".
                                InsertOpe(StrToken);
                                --number;
                                // modify switches on depth counting in the '(' and ')' branches.
                                if (StrToken == "modify") flag1 = true;
                            }

                            else
                            {
                                // Any other name with '(' is absorbed as a single operand, for
                                // example "a(i)" or "a(i).x", and is not split into an operator
                                // and arguments, unless its argument is an expression.
                                string name = StrToken;
                                // open is the index of '(', kept so the scan can rewind to it.
                                int open = number;
                                StrToken = Connect(StrToken, ch);
                                GetChar(msg, StrToken);
                                // Reads the argument, which is absorbed only if it is a plain name
                                // or number.
                                while (Char.IsDigit(ch) || Char.IsLetter(ch) || IsUnder(ch))
                                {
                                    StrToken = Connect(StrToken, ch);
                                    GetChar(msg, StrToken);
                                }

                                // A ')' right after the argument closes an indexed name such as
                                // "a(i)", which becomes one operand; a field after it, as in
                                // "a(i).x", joins the same operand.
                                if (ch == ')')
                                {
                                    StrToken = Connect(StrToken, ch);
                                    GetChar(msg, StrToken);

                                    if (ch == '.')
                                    {
                                        StrToken = Connect(StrToken, ch);
                                        GetChar(msg, StrToken);

                                        while (Char.IsDigit(ch) || Char.IsLetter(ch) || IsUnder(ch))
                                        {
                                            StrToken = Connect(StrToken, ch);
                                            GetChar(msg, StrToken);
                                        }

                                        // GetChar moved one past the token, so step back before
                                        // pushing it.
                                        --number;
                                        InsertVar(StrToken);
                                    }
                                    else
                                    {
                                        --number;
                                        InsertVar(StrToken);
                                        WrXml(StrToken, msg);
                                    }

                                }
                                else
                                {
                                    // An expression argument is read as the argument of an
                                    // operator, as for a declared method.
                                    StrToken = name;
                                    // Rewinds to the '(' and, after --number, re-reads it so it
                                    // opens a group above the name.
                                    number = open;
                                    InsertOpe(StrToken);
                                    --number;
                                }

                            }
                        }
                        else if (ch == '.')
                        {
                            // Dotted name: the whole text, such as "acc.deposit", becomes one
                            // token; only the characters after the dot are matched against the
                            // declared methods to choose operator or operand.
                            StrToken = Connect(StrToken, ch);
                            GetChar(msg, StrToken);

                            while (Char.IsDigit(ch) || Char.IsLetter(ch) || IsUnder(ch))
                            {
                                StrToken = Connect(StrToken, ch);
                                PointFunction = Connect(PointFunction, ch);
                                GetChar(msg, StrToken);
                            }

                            // Steps back onto the last character read so the next pass starts at
                            // the one that ended the name.
                            --number;
                            if (Function(PointFunction, Methods))
                            {
                                InsertOpe(StrToken);
                            }
                            else
                            {
                                InsertVar(StrToken);
                            }
                            // Cleared so the next dotted name starts empty.
                            PointFunction = "";

                        }
                        else
                        {

                            VarTable sht1 = Hash();

                            // Names ranked 20 in Hash (type names and constants such as true and
                            // nil) count as operands even though Reserve finds them; this local
                            // shadows the modify field flag1.
                            bool flag1 = sht1.Contains(StrToken) && (int)sht1[StrToken] == 20;

                            if (Reserve(StrToken) && !flag1)
                            {

                                // post followed by a blank ends the pre part: WrXml flushes it as
                                // its own expression and nothing is pushed for the keyword.
                                if (ch == ' ' && StrToken == "post")
                                {

                                    WrXml(StrToken, msg);
                                    continue;
                                }
                                else if (ch == ' ' && StrToken == "pre")
                                {

                                    // pre is dropped; continue leaves number on the blank, which
                                    // the next increment passes.
                                    continue;
                                }

                                // Every other reserved word is an operator; --number re-reads the
                                // character that ended the word.
                                InsertOpe(StrToken);

                                --number;
                            }
                            else
                            {

                                // seq, set and composed are not keys of Hash on their own, so they
                                // reach this branch; when " of" follows they merge into the
                                // two-word operator. number sits on the blank, so adding 2 lands
                                // on 'f' and the next pass starts after it.
                                if ((StrToken == "seq" || StrToken == "set" || StrToken == "composed") && msg.Substring(number, 3) == " of")
                                {
                                    // seq of, set of, map to 에 대한 처리가 필요하다.  왜냐하면 of는 reserved , to도 마찬가지
                                    StrToken += " of"; // seq of 를 예약어로 넣는다.
                                    InsertOpe(StrToken);
                                    number += 2;
                                }

                                else if (StrToken == "map" && msg.Substring(number, 3) == " to")
                                {
                                    StrToken += " to"; // map to 를 예약어로 넣는다.
                                    InsertOpe(StrToken);
                                    number += 2;
                                }

                                else
                                {

                                    // Any other name is an operand.
                                    InsertVar(StrToken);
                                    --number;
                                }
                            }
                        }
                    }

                    // Flushes only if this name reached the end of the input.
                    WrXml(StrToken, msg);

                    StrToken = ""; // 변수 할당 완료
                }

                else if (ch == '-') //-
                {
                    // '-' is either the "->" implication (rank 8) or minus.
                    StrToken = Connect(StrToken, ch);
                    GetChar(msg, StrToken);


                    if (ch == '>')
                    {
                        StrToken = Connect(StrToken, ch);
                        if (flag1)
                        {
                            InsertOpe(StrToken);
                        }

                        else
                        {
                            InsertOpe(StrToken);
                        }

                    }

                    else
                    {

                        // After an operator (flag true) a minus is unary; pushing the operand 0
                        // first makes it binary, so "(-x" yields "0 x -". At the start of the text
                        // flag is false, which is why CheckCondition puts the 0 in front instead.
                        if (flag)
                        {
                            InsertVar("0");
                        }

                        InsertOpe(StrToken);
                        --number;
                    }
                    StrToken = "";
                }

                else if (ch == '*') // 곱셈, 제곱 처리
                {
                    // "**" is the power operator; for a single '*' the scan steps back onto the
                    // next character.
                    StrToken = Connect(StrToken, ch);
                    GetChar(msg, StrToken);
                    if (ch == '*')
                    {
                        StrToken = Connect(StrToken, ch);
                    }
                    else
                    {
                        --number;
                    }
                    InsertOpe(StrToken);
                    StrToken = "";
                }

                else if (ch == '=')
                {
                    // '=' is read as a one-character operator.
                    StrToken = Connect(StrToken, ch);
                    InsertOpe(StrToken);
                    StrToken = "";
                }

                else if (ch == '/')
                {
                    StrToken = Connect(StrToken, ch);
                    InsertOpe(StrToken);
                    StrToken = "";
                }

                else if (ch == ':') // 지정
                {
                    // ':' is either a binding (rank 3) or the start of ":=".
                    StrToken = Connect(StrToken, ch);
                    GetChar(msg, StrToken);
                    if (ch == '=')
                    {
                        // ":=" is not a key of Hash, so ComPriority gives it the default rank 2.
                        StrToken = Connect(StrToken, ch);
                        InsertOpe(StrToken);
                        // GetChar and then --number leave number on '=', so the next pass moves
                        // past it.
                        GetChar(msg, StrToken);
                        --number;
                    }
                    else
                    {
                        --number;
                        InsertOpe(StrToken);
                    }
                    StrToken = "";
                }

                else if (char.IsDigit(ch)) // 상수 처리
                {
                    // Integer literal: only digits are read, so "1.5" yields the operands 1 and 5
                    // with the '.' skipped.
                    do
                    {
                        StrToken = Connect(StrToken, ch);
                        GetChar(msg, StrToken);
                        // A flush happens here if the literal ends the input.
                        WrXml(StrToken, msg);
                    } while (Char.IsDigit(ch) && (number != length));

                    InsertVar(StrToken);
                    --number;

                    StrToken = "";

                }
                else if (ch == '|') // 집합 | predicate
                {
                    // '|' is an operator ranked 14.
                    StrToken = Connect(StrToken, ch);
                    InsertOpe(StrToken);
                    StrToken = "";
                }
                else if (ch == ';') // 잠재적으로 or을 의미하나 문맥상 읽어서 처리해야 함
                {

                    // A ';' before end_case closes a case and emits nothing; otherwise it is read
                    // as or. Carriage returns and newlines after it are skipped only here.
                    GetChar(msg, StrToken);
                    while (ch == ' ' || ch == '\r' || ch == '\n') GetChar(msg, StrToken);
                    if (msg.Substring(number).StartsWith("end_case"))
                    {
                        // Skips the 8 characters of end_case and steps back unless at the end, so
                        // the main increment lands on the next character.
                        number += 8;
                        WrXml(StrToken, msg);
                        if (number != length) number--;
                    }
                    else
                    {
                        StrToken = "or";
                        InsertOpe(StrToken);
                        --number;
                    }
                    StrToken = "";
                }
                else if (ch == '+') // 덧셈
                {
                    StrToken = Connect(StrToken, ch);
                    InsertOpe(StrToken);
                    StrToken = "";
                }

                else if (ch == ',') // 집합 처리
                {
                    // ',' is an operator ranked 9, the same as the comparisons.
                    StrToken = Connect(StrToken, ch);
                    InsertOpe(StrToken);
                    StrToken = "";
                }
                else if (ch == ('"'))
                {
                    // The quoted text, quotes included, becomes one operand; the loop stops only
                    // at a closing quote.
                    do
                    {
                        StrToken = Connect(StrToken, ch);
                        GetChar(msg, StrToken);

                    } while (ch != ('"'));
                    StrToken = Connect(StrToken, ch);
                    InsertVar(StrToken);
                    // Moves past the closing quote, flushes if it was the last character, then
                    // steps back.
                    GetChar(msg, StrToken);
                    WrXml(StrToken, msg);
                    --number;
                    StrToken = "";
                }

                else if (ch == '(') // 괄호
                {
                    // Inside modify each '(' deepens the count; the bracket is pushed as an
                    // opening marker.
                    StrToken = Connect(StrToken, ch);
                    if (flag1)
                    {
                        count++;

                    }
                    InsertOpe(StrToken);

                    StrToken = "";
                }

                else if (ch == ')')
                {
                    // A closed group acts as an operand for the next '-' or '<'.
                    flag = false;
                    StrToken = Connect(StrToken, ch);

                    if (flag1)
                    {

                        // Leaving the last bracket of modify ends depth counting.
                        count--;
                        if (count == 1)
                        {

                            flag1 = false;
                        }
                    }

                    // GetChar sees the token ")" and calls InsertOpe, which moves operators back
                    // to the matching opening marker; the branch then steps back onto the next
                    // character.
                    GetChar(msg, StrToken);
                    WrXml(StrToken, msg);
                    --number;
                    StrToken = "";
                }

                else if (ch == '<') // <=  <>
                {


                    StrToken = Connect(StrToken, ch);

                    // After an operand, '<' is a comparison: <, <= or <>. After an operator it
                    // opens an angle-bracket literal, read up to the next '>' as one operand, so
                    // "x = <a>" gives the operand "<a>".
                    if (!flag)
                    {


                        GetChar(msg, StrToken);
                        if (ch == '=' || ch == '>')
                        {
                            StrToken = Connect(StrToken, ch);
                        }
                        else
                        {

                            --number;
                        }
                        InsertOpe(StrToken);
                    }

                    else
                    {


                        // Each step moves first and then appends, so the '>' is included and
                        // number is left on it.
                        do
                        {
                            GetChar(msg, StrToken);
                            StrToken = Connect(StrToken, ch);

                        } while (ch != ('>'));

                        InsertVar(StrToken);

                        WrXml(StrToken, msg);

                    }
                    StrToken = "";

                }

                else if (ch == '>') // >=
                {

                    // '>' alone or ">="; for '>' alone the scan steps back.
                    StrToken = Connect(StrToken, ch);
                    GetChar(msg, StrToken);
                    if (ch == '=')
                    {
                        StrToken = Connect(StrToken, ch);
                    }
                    else
                    {
                        --number;
                    }
                    InsertOpe(StrToken);
                    StrToken = "";
                }
                else if (ch == '[')
                {
                    // '[' opens a group like '('.
                    StrToken = Connect(StrToken, ch);
                    InsertOpe(StrToken);

                    StrToken = "";
                }
                else if (ch == ']')
                {
                    // ']' closes through GetChar like ')'. InsertOpe stops at the first opening
                    // marker of any kind, so a ']' also ends a group opened by '(' or '{'.
                    StrToken = Connect(StrToken, ch);
                    GetChar(msg, StrToken);

                    WrXml(StrToken, msg);
                    --number;
                    StrToken = "";
                }
                else if (ch == '{')
                {
                    // '{' opens a group like '('.
                    StrToken = Connect(StrToken, ch);

                    InsertOpe(StrToken);
                    StrToken = "";
                }

                else if (ch == '}')
                {
                    // '}' closes through GetChar like ')'.
                    StrToken = Connect(StrToken, ch);
                    GetChar(msg, StrToken);
                    WrXml(StrToken, msg);
                    --number;
                    StrToken = "";
                }

            }

        }

        /// <summary>
        /// Writes a single process into a copy of ./Files/BASE.xml saved as NEW.xml; BASE.xml is
        /// not changed, and each call overwrites NEW.xml.
        /// </summary>
        public void MakeXML(String processName, String head, String condition)
        {


            // 넘어온 input 을 통해 BASE.xml를 복제하고 값을 할당한다.
            XmlDocument XDoc = new XmlDocument();
            XDoc.Load("./Files/BASE.xml");

            XmlNode XN = XDoc.SelectSingleNode("module/processList");
            XmlElement XEle2 = XDoc.CreateElement("process");

            XEle2.InnerText = condition;
            XEle2.SetAttribute("name", processName);
            XEle2.SetAttribute("head", head);
            XN.AppendChild(XEle2);

            XDoc.Save("NEW.xml");

        }

        private void CheckXML()
        {
            XmlDocument XDoc = new XmlDocument();
            XDoc.Load(xmlFileName);


            // conditionList들을 모두 읽는 코드...
            XmlNodeList processNodes = XDoc.SelectNodes(@"module/processList");
            XmlNode processNode;
            foreach (XmlNode node in processNodes)
            {
                processNode = node.SelectSingleNode(@"process");
                processNode.InnerText = "aslkjfakshfa";
                if (!processNode.InnerText.Last().Equals(' '))
                {
                    processNode.InnerText += ' ';
                }
            }
        }

        /// <summary>
        /// Prepares a condition for ReadingTokens. The trailing blank lets the blank-skipping loop
        /// reach the end and trigger the final flush. A leading '-' gets a 0 in front ("-x &gt; 1"
        /// becomes "0-x &gt; 1 "), because flag is false at the start and the scanner would
        /// otherwise read a binary minus with no left operand.
        /// </summary>
        private String CheckCondition(String condition)
        {
            if (!condition.Last().Equals(' '))
            {
                condition += ' ';
            }

            if (condition.First().Equals('-'))
            {
                condition = '0' + condition;
            }

            return condition;
        }

        /// <summary>
        /// Empties module/processList in ./Files/1.xml so GetRP reads only tokens of the coming
        /// parse; RemoveAll also drops that element's attributes.
        /// </summary>
        private void InitXmlProcess()
        {
            XmlDocument XDoc = new XmlDocument();
            XDoc.Load(@"./Files/1.xml");

            XmlNode XN = XDoc.SelectSingleNode(@"module/processList");
            XN.RemoveAll();




            XDoc.Save(@"./Files/1.xml");
        }

        /// <summary>
        /// Streams the specification and, for every element named process at any depth, records its
        /// first two attributes by position as name and head, creates and appends fresh input and
        /// output tables, parses head into them and collects the element text. Matching is by
        /// element name alone.
        /// </summary>
        private List<String> ExtractXml2(string path)
        {
            List<string> conditionList = new List<string>();
            XmlTextReader xmlReader = new XmlTextReader(xmlFileName);
            while (xmlReader.Read())
            {
                XmlNodeType nType = xmlReader.NodeType;
                if (nType != XmlNodeType.Element) continue;
                if (!xmlReader.Name.Equals("process")) continue;
                // xml에서 process노드에 있는 어트리뷰트 중 name 과 head 값
                nameList.Add(xmlReader.GetAttribute(0));
                headList.Add(xmlReader.GetAttribute(1));

                // inputSHT와 outputSHT 초기화
                hinput = new VarTable();
                hinputs.Add(hinput);
                houtput = new VarTable();
                houtputs.Add(houtput);

                Registervar2(xmlReader.GetAttribute(1));


                // ReadString returns the element's text and moves the reader past it; newlines are
                // removed, while carriage returns and other whitespace remain.
                conditionList.Add(xmlReader.ReadString().Replace("\n", ""));
            }
            xmlReader.Close();

            return conditionList;
        }

        /// <summary>
        /// Same as the overload above, but only process elements whose first attribute equals name
        /// (compared case-sensitively) are taken; every match is appended.
        /// </summary>
        private List<String> ExtractXml2(string name, string path)
        {
            List<string> conditionList = new List<string>();
            XmlTextReader xmlReader = new XmlTextReader(xmlFileName);
            while (xmlReader.Read())
            {
                XmlNodeType nType = xmlReader.NodeType;
                if (nType != XmlNodeType.Element) continue;
                if (!xmlReader.Name.Equals("process")) continue;
                if (!xmlReader.GetAttribute(0).Equals(name)) continue;


                // xml에서 process노드에 있는 어트리뷰트 중 name 과 head 값
                nameList.Add(xmlReader.GetAttribute(0));
                headList.Add(xmlReader.GetAttribute(1));

                // inputSHT와 outputSHT 초기화
                hinput = new VarTable();
                hinputs.Add(hinput);
                houtput = new VarTable();
                houtputs.Add(houtput);
                Registervar2(xmlReader.GetAttribute(1));


                conditionList.Add(xmlReader.ReadString().Replace("\n", ""));
            }
            xmlReader.Close();

            return conditionList;
        }

        /// <summary>
        /// Splits a condition at the words pre and post, and each part into disjuncts at the word
        /// or. Every post disjunct is split again at " and ": conjuncts naming an output of
        /// houtputs[num] as a whole word form the definition condition, the rest form the guard,
        /// and either is "true" when empty. Example with output y: post "x &gt; 0 and y = x + 1"
        /// gives guard "x &gt; 0" and definition "y = x + 1". MakeTestC then combines the pre
        /// disjuncts with the guards.
        /// </summary>
        public string GenTestCondition(string condition, int num)
        {
            // A blank goes before every "post" so the keyword splits off even when it is glued to
            // the preceding word; the split is on single blanks, so doubled blanks give empty
            // words, which are kept.
            condition = condition.Replace("\n", "");
            condition = condition.Replace("post", " post");
            string msg = condition;
            // object variable 처리
            String[] temp = msg.Split(' ');
            StringBuilder sbPre = new StringBuilder();
            StringBuilder sbPost = new StringBuilder();
            List<StringBuilder> preConditionList = new List<StringBuilder>();
            List<StringBuilder> postConditionList = new List<StringBuilder>();
            StringBuilder newCondition = new StringBuilder();
            bool isPre = true;
            foreach (string i in temp)
            {
                // pre only switches mode; it does not start a new disjunct.
                if (i.Equals("pre"))
                {
                    isPre = true;
                }
                else if (i.Equals("post"))
                {

                    // post closes the pending pre disjunct unless nothing was collected.
                    if (newCondition.Length != 0)
                        preConditionList.Add(newCondition);
                    newCondition = new StringBuilder();
                    isPre = false;
                }
                else if (isPre)
                {
                    // or separates disjuncts only as a word of its own between blanks.
                    if (i.Equals("or"))
                    {
                        preConditionList.Add(newCondition);
                        newCondition = new StringBuilder();
                    }
                    else
                    {
                        newCondition.Append(i + " ");
                    }
                    sbPre.Append(i);
                }
                else
                {
                    if (i.Equals("or"))
                    {
                        postConditionList.Add(newCondition);
                        newCondition = new StringBuilder();
                    }
                    else
                    {
                        newCondition.Append(i + " ");
                    }
                    sbPost.Append(i + " ");
                }
            }


            // The last disjunct goes to whichever part was open at the end.
            if (isPre)
            {
                preConditionList.Add(newCondition);
            }
            else
            {
                postConditionList.Add(newCondition);
            }


            // 이후에 나오는 명세에대해 pre에 나올 수 있는 명세인지 판단해서 List에 넣어준다.
            // 나올 수 있으면 pre, 아니면 guard에 넣는다.


            List<string> preConditionSet = new List<string>();
            List<string> guardConditionSet = new List<string>();
            List<string> defConditionSet = new List<string>();
            StringBuilder sbpreConditionSet = new StringBuilder();
            StringBuilder sbguardConditionSet = new StringBuilder();


            foreach (StringBuilder sb in preConditionList)
            {
                StringBuilder tempSb = sb;
                preConditionSet.Add(tempSb.ToString());
            }

            bool tempFlag = false;
            bool searchPossible = false;

            // Without a post part, each pre disjunct gets the definition "true" and the guard list
            // stays empty, so MakeTestC uses the pre disjuncts alone.
            if (postConditionList.Count == 0)
            {
                for (int i = 0; i < preConditionList.Count; i++)
                {
                    defConditionSet.Add("true");
                }
            }
            else
            {

                foreach (StringBuilder sb in postConditionList)
                {
                    StringBuilder tempSb = sb;
                    string tempString = tempSb.ToString();
                    // Splits only on " and " with blanks on both sides.
                    foreach (string parseResult in tempString.Split(new string[] { " and " }, StringSplitOptions.None))
                    {
                        // Every output name of this process is tried against the conjunct.
                        foreach (string key in houtputs[num].Keys)
                        {
                            // Only a whole name matches, so an output named "y" does not match
                            // inside "yy" or "key".
                            if (System.Text.RegularExpressions.Regex.IsMatch(parseResult, @"\b" + key + @"\b"))
                            {
                                // searchPossible records that at least one conjunct of this
                                // disjunct names an output.
                                tempFlag = true;
                                searchPossible = true;
                            }
                        }

                        if (tempFlag)
                        {
                            // Each conjunct is trimmed and followed by " and "; the final " and "
                            // (5 characters) is cut off below.
                            sbpreConditionSet.Append(parseResult.TrimEnd(' ').TrimStart(' ') + " and ");
                            tempFlag = false;
                        }
                        else
                        {
                            sbguardConditionSet.Append(parseResult.TrimEnd(' ').TrimStart(' ') + " and ");
                        }
                    }
                    Console.WriteLine(sbguardConditionSet.ToString());
                    if (!searchPossible)
                    {
                        defConditionSet.Add("true");
                    }
                    else
                    {
                        // The trailing " and " is removed and the builder cleared for the next
                        // disjunct; guard and definition lists get exactly one entry per post
                        // disjunct, so they stay parallel.
                        defConditionSet.Add(sbpreConditionSet.Remove(sbpreConditionSet.Length - 5, 5).ToString());
                        sbpreConditionSet.Clear();
                        searchPossible = false;
                    }
                    if (sbguardConditionSet.Length > 0)
                    {
                        guardConditionSet.Add(sbguardConditionSet.Remove(sbguardConditionSet.Length - 5, 5).ToString());
                        sbguardConditionSet.Clear();
                    }
                    else
                    {
                        guardConditionSet.Add("true");
                    }



                }
            }

            string resultt = MakeTestC(preConditionSet, guardConditionSet, defConditionSet);

            return resultt;

        }

        /// <summary>
        /// Treats the whole condition as one conjunction: conjuncts naming an output of any table
        /// in houtputs form the definition, the rest the guard. pre is fixed to "true", so
        /// MakeTestC returns just the guard, or "true" when there is none.
        /// </summary>
        public string GenTestConditionFromFSF(string condition)
        {
            List<string> preConditionSet = new List<string>();
            List<string> guardConditionSet = new List<string>();
            List<string> defConditionSet = new List<string>();
            StringBuilder sbpreConditionSet = new StringBuilder();
            StringBuilder sbguardConditionSet = new StringBuilder();

            // object variable 처리
            bool tempFlag = false;


            // Splits only on " and " with blanks on both sides.
            foreach (string parseResult in condition.ToString().Split(new string[] { " and " }, StringSplitOptions.None))
            
            {
                foreach (VarTable tempSht in houtputs)
                {

                    foreach (string key in tempSht.Keys)
                    {
                        if (System.Text.RegularExpressions.Regex.IsMatch(parseResult, @"\b" + key + @"\b"))
                        {
                            tempFlag = true;

                        }
                    }
                }
                // A conjunct goes to the definition if any output of any process matched.
                if (tempFlag)
                {
                    sbpreConditionSet.Append(parseResult.TrimEnd(' ').TrimStart(' ') + " and ");
                    tempFlag = false;
                }
                else
                {
                    sbguardConditionSet.Append(parseResult.TrimEnd(' ').TrimStart(' ') + " and ");
                }
            }

            preConditionSet.Add("true");
            if (sbguardConditionSet.Length > 0)
            {
                guardConditionSet.Add(sbguardConditionSet.Remove(sbguardConditionSet.Length - 5, 5).ToString());
            }
            else
            {
                guardConditionSet.Add("true");
            }
            if (sbpreConditionSet.Length > 0)
            {
                defConditionSet.Add(sbpreConditionSet.Remove(sbpreConditionSet.Length - 5, 5).ToString());
            }
            else
            {
                defConditionSet.Add("true");
            }
            return MakeTestC(preConditionSet, guardConditionSet, defConditionSet);
        }

        /// <summary>
        /// With no pre disjuncts each guard is one test condition, with no guards each pre disjunct
        /// is one, and otherwise every pre/guard pair is one: a side whose text contains "true"
        /// anywhere is dropped, and two real sides are joined with and. Example: pre ["p"] and
        /// guards ["g", "true"] give "p and g or p". The inputs and the test conditions are
        /// appended to the four result lists, and the return value joins the test conditions with "
        /// or ".
        /// </summary>
        private string MakeTestC(List<string> pre, List<string> guard, List<string> defc)
        {
            List<string> tC = new List<string>();
            List<string> defC = new List<string>();
            StringBuilder sb = new StringBuilder();
            if (pre.Count == 0)
            {
                foreach (String g in guard)
                {
                    sb.Append(g);
                    tC.Add(g);
                    defC = defc;
                    sb.Append(" or ");
                }
            }
            else if (guard.Count == 0)
            {
                foreach (String p in pre)
                {
                    string tempP = p;
                    sb.Append(tempP);
                    tC.Add(tempP);
                    defC = defc;
                    sb.Append(" or ");
                }
            }
            else
            {
                foreach (String p in pre)
                {
                    string tempP = p;
                    for (int i = 0; i < guard.Count; i++)
                    {
                        // The pre side is checked first, so when both sides contain "true" the
                        // guard is kept.
                        if (tempP.Contains("true"))
                        {
                            sb.Append(guard[i]);
                            tC.Add(guard[i]);
                        }
                        else if (guard[i].Contains("true"))
                        {
                            sb.Append(tempP);
                            tC.Add(tempP);
                        }
                        else
                        {
                            sb.Append(tempP + " and " + guard[i]);
                            tC.Add(tempP + " and " + guard[i]);
                        }
                        // defc is indexed like guard; both callers build the two lists in pairs.
                        defC.Add(defc[i]);
                        sb.Append(" or ");
                    }
                }
            }


            tcList.Add(tC);
            spreList.Add(pre);
            gcList.Add(guard);
            dcList.Add(defc);

            // Cuts the trailing " or " (4 characters), which needs at least one test condition.
            string result = sb.Remove(sb.Length - 4, 4).ToString();
            String result1 = result.TrimEnd(' ');

            return result1;
        }

        /// <summary>
        /// Each getter returns the live list, with one entry per MakeTestC call in call order.
        /// </summary>
        public List<List<string>> GetSpreConditions()
        {
            return spreList;
        }

        public List<List<string>> GetGuardConditions()
        {
            return gcList;
        }

        public List<List<string>> GetDefConditions()
        {
            return dcList;
        }

        public List<List<string>> GetTestConditions()
        {
            return tcList;
        }

        /// <summary>
        /// Rebuilds the postfix string from ./Files/1.xml. WrXml stored each expression's tokens in
        /// reverse postfix order, so pushing every text node on a stack and popping restores
        /// postfix order. When two expressions both produced tokens they are joined with " and",
        /// and the later expression comes first: pre tokens "a b +" and post token "c" are stored
        /// as +, b, a, c and come out as "c a b + and". The result is printed and appended to
        /// RPN.txt; the return value is always empty.
        /// </summary>
        private string GetRP()
        {

            Stack<String> st = new Stack<String>();
            bool Ex1 = false;
            bool Ex2 = false;
            bool Start = false;


            XmlTextReader xReader = new XmlTextReader("./Files/1.xml");

            while (xReader.Read())
            {

                switch (xReader.NodeType)
                {
                    case XmlNodeType.Text: //node에 엘리먼트 값을 읽음


                        // Start is true once text has been seen since the last Expression marker;
                        // because each marker follows its own tokens, Ex1 and Ex2 record whether
                        // the first and second expressions had any tokens.
                        if (!Start)
                        {
                            Start = true;
                        }

                        st.Push(xReader.Value);



                        break;

                    case XmlNodeType.Element:

                        if (Start && xReader.Name.Equals("Expression1"))
                        {
                            Ex1 = true;
                            Start = false;
                        }

                        if (Start && xReader.Name.Equals("Expression2"))
                        {
                            Ex2 = true;
                            Start = false;
                        }

                        break;

                    case XmlNodeType.EndElement:
                        break;

                }

            }

            xReader.Close();

            string last = st.Last();
            StringBuilder sbb = new StringBuilder();


            String temp;



            int size = st.Count();

            for (int i = 0; i < size; i++)
            {
                temp = st.Pop();

                // Single blanks between tokens, none at the end.
                if (i < size - 1)
                {
                    sbb.Append(temp);
                    sbb.Append(" ");
                }

                else
                {
                    sbb.Append(temp);
                }
            }

            // Markers after the second expression do not affect the result.
            if (Ex1 && Ex2)
            {
                sbb.Append(" and");
            }
            Console.WriteLine(sbb.ToString());

            // Appends, so each parse adds one line to the file the constructor emptied.
            using (StreamWriter sw = new StreamWriter("RPN.txt", true, Encoding.UTF8))
            {
                sw.WriteLine(sbb.ToString());
                sw.Close();
            }

            return "";
        }

        /// <summary>
        /// Same reading as GetRP, but the string is returned instead of printed or logged.
        /// </summary>
        private String GetRPNstring()
        {
            Stack<String> st = new Stack<String>();
            bool Ex1 = false;
            bool Ex2 = false;
            bool Start = false;


            XmlTextReader xReader = new XmlTextReader("./Files/1.xml");

            while (xReader.Read())
            {

                switch (xReader.NodeType)
                {
                    case XmlNodeType.Text: //node에 엘리먼트 값을 읽음


                        if (!Start)
                        {
                            Start = true;
                        }

                        st.Push(xReader.Value);



                        break;

                    case XmlNodeType.Element:

                        if (Start && xReader.Name.Equals("Expression1"))
                        {
                            Ex1 = true;
                            Start = false;
                        }

                        if (Start && xReader.Name.Equals("Expression2"))
                        {
                            Ex2 = true;
                            Start = false;
                        }

                        break;

                    case XmlNodeType.EndElement:
                        break;

                }

            }

            xReader.Close();

            string last = st.Last();
            StringBuilder sbb = new StringBuilder();


            String temp;



            int size = st.Count();

            for (int i = 0; i < size; i++)
            {
                temp = st.Pop();

                if (i < size - 1)
                {
                    sbb.Append(temp);
                    sbb.Append(" ");
                }

                else
                {
                    sbb.Append(temp);
                }
            }

            if (Ex1 && Ex2)
            {
                sbb.Append(" and");
            }

            return sbb.ToString();
        }

        /// <summary>
        /// Arrays are snapshots in read order; later reads add to the lists behind them.
        /// </summary>
        public VarTable[] GetInputsTable()
        {
            return hinputs.ToArray();
        }

        public VarTable[] GetOutputsTable()
        {
            return houtputs.ToArray();
        }

        /// <summary>
        /// The tables most recently created by ExtractXml2, which Registervar also fills.
        /// </summary>
        public VarTable GetInputTable()
        {
            return hinput;
        }

        public VarTable GetOutputTable()
        {
            return houtput;
        }

        public VarTable GetExtTable()
        {
            return extht;
        }

        /// <summary>
        /// Snapshots of the accumulated lists; they match GetInputsTable and GetOutputsTable by
        /// index.
        /// </summary>
        public string[] GetNameList()
        {
            return nameList.ToArray();
        }

        public string[] GetHeadList()
        {
            return headList.ToArray();
        }
        public string[] GetConditionList()
        {
            return conditionList.ToArray();
        }

        public String GetTypeDeclarationText()
        {
            return typeDeclaration;
        }

        // FSF를 구성하는 xml 문서로부터 필요한 정보를 추출하여 반환

        private String ExtractXml(string path)
        {
            // Returns the inner text of the first node at path, or a single blank when there is
            // none, so callers can trim or scan the result without a null check. The document is
            // saved back to xmlFileName on every call.
            String result = " ";
            XmlDocument XDoc = new XmlDocument();
            XDoc.Load(xmlFileName);

            XmlNode XN = XDoc.SelectSingleNode(path);

            if (XN != null)
            {
                result = XN.InnerText;
            }


            XDoc.Save(xmlFileName);

            return result;
        }

        /// <summary>
        /// Reads the head attribute of the first node at path, removes every blank and parses it
        /// with Registervar2 into the current hinput and houtput.
        /// </summary>
        private void Registervar(string path) // 변수 정보 받기
        {

            XmlDocument XDoc = new XmlDocument();
            String result = " ";
            XDoc.Load(xmlFileName);
            XmlNode XN = XDoc.SelectSingleNode(path);

            if (XN != null)
            {
                result = XN.Attributes["head"].Value;
            }

            // 공백을 없애는 작업
            result = result.Replace(" ", "");
            Registervar2(result);


            XDoc.Save(xmlFileName);


        }

        /// <summary>
        /// Parses a head of the form "(inputs)outputs" into hinput and houtput. Names before ':'
        /// collect in list and take the type written after it; ',' after a type or '|' assigns that
        /// type and starts a new group, while ',' between names extends the group. Example:
        /// "(a,b:int|c:nat)r:bool" gives inputs a and b as int, c as nat, and output r as bool.
        /// Blanks never stay in a name or type (Connect trims each step and the output loop skips
        /// them), so "seq of nat" is stored as "seqofnat".
        /// </summary>
        private void Registervar2(string varinformation) // input, output head에 있는 변수명과 해당 타입을 해시테이블에 저장
        {
            string ids = "";
            String gets = "";
            int i = 1;
            Boolean flag = true;
            ArrayList list = new ArrayList(20);
            list.Clear();
            // A two-character head is treated as empty brackets and nothing is added.
            if (varinformation.Length == 2)
            {

                Console.WriteLine("Both the input and output list is null !");

            }
            else
            {
                // Index 0 is skipped as the opening bracket; the input part runs up to the first
                // ')'.
                while (varinformation[i] != ')')
                {
                    switch (varinformation[i])
                    {
                        case ':':
                            flag = false;
                            list.Add(ids);
                            ids = "";
                            break;
                        case '|':
                            flag = true;
                            gets = ids;
                            ids = "";
                            foreach (Object id in list)
                            {
                                String sid = (String)id;
                                hinput.AddVar(sid, gets);
                            }
                            list.Clear();
                            break;
                        case ',':
                            if (!flag)
                            {
                                flag = true;
                                gets = ids;
                                ids = "";
                                foreach (Object id in list)
                                {
                                    String sTempId = (String)id;
                                    hinput.AddVar(sTempId, gets);
                                }
                                list.Clear();
                            }
                            else
                            {
                                list.Add(ids);
                                ids = "";
                            }
                            break;
                        default:
                            ids = Connect(ids, varinformation[i]);
                            break;
                    }
                    ++i;
                }

                // If the input part is not empty, the last group takes the type collected last,
                // and i steps past ')'.
                if (varinformation[1] != ')')
                {
                    gets = ids;
                    foreach (Object id in list)
                    {
                        String sid = (String)id;
                        hinput.AddVar(sid, gets);
                    }
                    ids = "";
                    ++i; //현재 i는 :이 아닌 )
                    foreach (DictionaryEntry de in hinput)
                    {
                        Console.Write("input " + de.Key + ":");
                        Console.Write(de.Value + "\n");
                    }

                }

                else { Console.Write("input list is null!"); }

                flag = true;
                list.Clear();
                // Output part: everything after ')', read with the same grammar and with blanks
                // skipped.
                while (i != varinformation.Length)
                {

                    while (i != varinformation.Length && varinformation[i] == ' ')
                    {
                        ++i;
                    }
                    if (i == varinformation.Length) break;
                    switch (varinformation[i])
                    {
                        case ':':
                            flag = false;
                            list.Add(ids);
                            ids = "";
                            break;
                        case '|':
                            flag = true;
                            gets = ids;
                            ids = "";
                            foreach (Object id in list)
                            {
                                String sid = (String)id;
                                houtput.AddVar(sid, gets);
                            }
                            list.Clear();
                            break;
                        case ',':
                            if (!flag)
                            {
                                flag = true;
                                gets = ids;
                                ids = "";
                                foreach (Object id in list)
                                {
                                    String sTempId = (String)id;
                                    houtput.AddVar(sTempId, gets);
                                }
                                list.Clear();
                            }
                            else
                            {
                                list.Add(ids);
                                ids = "";
                            }
                            break;
                        default:
                            ids = Connect(ids, varinformation[i]);
                            break;
                    }
                    ++i;
                }
                // The final output group takes the last collected type.
                gets = ids;
                foreach (Object id in list)
                {
                    String sid = (String)id;
                    houtput.AddVar(sid, gets);
                }
                ids = "";
                foreach (DictionaryEntry de in houtput)
                {
                    Console.Write("output " + de.Key + ":");
                    Console.Write(de.Value + "\n");
                }

                // Types are then looked up against the Hash keys (see RegisterextNum).
                if (hinput != null) RegisterextNum(hinput);
                if (houtput != null) RegisterextNum(houtput);
            }
        }

        /// <summary>
        /// Parses module/variableDeclaration into a name-to-type table, or returns null when that
        /// text is blank. Names gather in list until ':', and the type runs up to the next " rd "
        /// or " wr ", or to the end. A bare rd or wr word followed by a span without ':' records
        /// that span as one name with a null type. Example: "ext rd a,b: nat wr c: int" gives a and
        /// b as nat and c as int.
        /// </summary>
        private VarTable Registerext(string path) // ext SHT 생성
        {

            string varInput = ExtractXml(path);
            int nLength = varInput.Length;


            if (varInput.Trim() == "") { Console.WriteLine("ext list is null!"); return null; }

            VarTable ht = new VarTable(); // <ext name, type> variable list
            ArrayList list = new ArrayList(20);
            String ids = "";
            int i = 0;

            // Skips leading blanks, then three characters ("ext" in the example), then blanks
            // again.
            while (varInput[i] == ' ') { i++; }
            i += 3;
            while (varInput[i] == ' ') { i++; }

            while (i < nLength) // nLength : used when all the case processed in condition has been read
            {

                switch (varInput[i])
                {
                    case ':':
                        list.Add(ids);
                        ids = "";

                        i++;
                        while (varInput[i] == ' ') { i++; }
                        // The type ends at the nearer of " rd " and " wr ", whichever exist.
                        int nIndexRd = varInput.IndexOf(" rd ", i);
                        int nIndexWr = varInput.IndexOf(" wr ", i);

                        if (nIndexRd == -1 && nIndexWr == -1) // ext : a, b, c;
                        {
                            ids = varInput.Substring(i, nLength - i).Trim();
                        }
                        else if (nIndexRd == -1 || nIndexWr == -1) // rd, wr 중 하나만 뒤에 있는 경우
                        {
                            int nLastIndex;
                            // With only one found, the larger index is the one that exists, since
                            // the other is -1.
                            if (nIndexRd > nIndexWr)
                            {
                                nLastIndex = nIndexRd;
                            }
                            else
                            {
                                nLastIndex = nIndexWr;
                            }

                            ids = varInput.Substring(i, nLastIndex - i).Trim();
                            // i moves to the start of the rd or wr word, so the following words
                            // are read as a new group.
                            i = nLastIndex + 1;
                        }
                        else
                        {

                            int nLastIndex2;
                            if (nIndexRd > nIndexWr)
                            {
                                nLastIndex2 = nIndexWr;
                            }
                            else
                            {
                                nLastIndex2 = nIndexRd;
                            }
                            ids = varInput.Substring(i, nLastIndex2 - i).Trim();
                            i = nLastIndex2 + 1;
                        }

                        // Every name gathered before ':' gets the same type.
                        foreach (string id in list) ht.Add(id, ids);

                        list.Clear();
                        ids = "";
                        break;



                    case ',':
                        // ',' ends a name and keeps gathering names for the next type.
                        list.Add(ids);
                        ids = "";
                        ++i;
                        break;
                    case ' ': // 공백이 있는 상태는 ";"가 끝이 날 때 쯤이다.
                        if (ids == "wr" || ids == "rd") // ids == "" 조건을 쓰지 않은 까닭은... 앞에 이미 일치 되는 문자가 있어도 interval 한칸은 있기 때문이다.
                        {
                            // Looks ahead from the mode word: the text up to the next mode word,
                            // or to the end, is a typeless name only if it holds no ':'.
                            int nIndexWr2 = varInput.IndexOf(" rd ", i);
                            int nIndexRd2 = varInput.IndexOf(" wr ", i);
                            if (nIndexWr2 == -1 && nIndexRd2 == -1)
                            {
                                if (varInput.IndexOf(":", i, nLength - i) == -1)
                                {
                                    ids = varInput.Substring(i, nLength - i).Trim();
                                    ht.Add(ids, null);
                                }
                            }
                            else if (nIndexWr2 == -1 || nIndexRd2 == -1)
                            {
                                int nLastIndex3;
                                if (nIndexWr2 > nIndexRd2)
                                {
                                    nLastIndex3 = nIndexWr2;
                                }
                                else
                                {
                                    nLastIndex3 = nIndexRd2;
                                }
                                if (varInput.IndexOf(":", i, nLastIndex3 - i) == -1)
                                {
                                    ids = varInput.Substring(i, nLastIndex3 - i).Trim();
                                    ht.Add(ids, null);
                                }
                            }
                            else
                            {

                                int nLastIndex4;
                                if (nIndexWr2 > nIndexRd2)
                                {
                                    nLastIndex4 = nIndexRd2;
                                }
                                else
                                {
                                    nLastIndex4 = nIndexWr2;
                                }
                                if (varInput.IndexOf(":", i, nLastIndex4 - i) == -1)
                                {
                                    ids = varInput.Substring(i, nLastIndex4 - i).Trim();
                                    ht.Add(ids, null);
                                }
                            }
                        }

                        // A blank ends any other word, so ids is cleared.
                        ids = "";
                        ++i;
                        break;

                    default:
                        ids = ids + varInput[i].ToString();
                        ++i;
                        break;
                }

            }
            return ht;
        }

        // 변수와 해당 타입을 SHT에 번호로 바꿔 저장
        private void RegisterextNum(VarTable ht) // input SHT에 있는 타입 번호로 바꿔 주는 과정
        {
            // Looks up each variable's type text among the keys of Hash and records its position
            // in that key list, working on li2, a pair of lists built from ht's keys and values.
            // Null types stay null; two-word types starting with "seq of ", "set of " or "composed
            // of " go through Translate, and other unmatched types keep their text.
            VarTable sht = Hash();
            ArrayList sht1 = new ArrayList(sht.Keys); // 예약어
            int length1 = ht.Count;

            ArrayList sht2 = new ArrayList(ht.Keys); //input,output에 있는 변수
            ArrayList sht3 = new ArrayList(ht.Values); //input,output에 있는 타입
            List<ArrayList> li2 = new List<ArrayList>(); // 위에 두 리스트 합친것   
            li2.Add(sht2);
            li2.Add(sht3);

            for (int j = 0; j < length1; j++)
            {
                bool flag = false;
                // Variables without a type are left as they are.
                if (li2[1][j] == null)
                {
                    li2[1][j] = null;
                }
                else
                {
                    string temp = li2[1][j].ToString(); // temp는 ex) nat, seq of nat 등의 타입
                    for (int i = 0; i < sht1.Count; i++)
                    {
                        flag = false;
                        // The recorded number is the key's position in Hash's key enumeration.
                        if (object.Equals(temp, sht1[i]))
                        {
                            li2[1][j] = i;
                            flag = true;
                            break;
                        }
                    }
                    if (!flag)
                    {

                        // A one-word type that is not a key keeps its text.
                        if (temp.IndexOf(" ") == -1) // set와 seq같은 추가 예약어가 없을 때
                        {
                            continue;
                        }
                        else
                        {
                            string temp1 = "";
                            if (!(temp.IndexOf("seq of ", 0, 7) == -1)) // seq of 이 있을 때
                            {
                                li2 = Translate(li2, temp1, "seq of", temp, j, sht1);
                            }
                            else if (!(temp.IndexOf("set of ", 0, 7) == -1)) // set of 이 있을 때
                            {
                                li2 = Translate(li2, temp1, "set of", temp, j, sht1);
                            }
                            else if (!(temp.IndexOf("composed of ", 0, 12) == -1)) // composed of 이 있을 때
                            {
                                li2 = Translate(li2, temp1, "composed of", temp, j, sht1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Encodes a constructed type as "i,j": i is the position of the constructor (such as "seq
        /// of") among the Hash keys, and j is that of the element type, or the element type's own
        /// text when it is not a key, so "set of Account" becomes the constructor's position, a
        /// comma and "Account". The result replaces the type at li2[1][j].
        /// </summary>
        private List<ArrayList> Translate(List<ArrayList> li2, string temp1, string sysmbol, string temp, int j, ArrayList sht3) // RegisterExtNum()의 일부 실행부 재활용
        {
            for (int i = 0; i < sht3.Count; i++) // seq 횟수 만큼 seq 숫자 추가
            {
                if (object.Equals(sysmbol, sht3[i]))
                {
                    temp1 = temp1 + i + ",";
                    break;
                }
            }
            // Drops the constructor text; the element type follows after trimming.
            string temp2 = temp.Substring(sysmbol.Length, temp.Length - sysmbol.Length); // 공백 제거
            temp2 = temp2.Trim();
            bool flag = false;
            for (int i = 0; i < sht3.Count; i++)
            {
                if (object.Equals(temp2, sht3[i]))
                {
                    temp1 = temp1 + i;
                    li2[1][j] = temp1;
                    flag = true;
                    temp1 = "";
                    break;
                }
            }
            if (!flag)
            {
                temp1 = temp1 + temp2;
                li2[1][j] = temp1;
                temp1 = "";
            }

            return li2;
        }

        // Method가 functions 항목에 있으면 있으면 Methods 리스트에 저장하는 함수
        private void ScanXml(string FXml, ArrayList Methods)
        {
            // Collects method names from the functions text: after each "method " that is not the
            // tail of "end_method", blanks are skipped and the name runs up to '('. Example:
            // "method add(x:int) ... end_method" adds "add". sXml starts as a blank, which Trim
            // removes.
            String sXml = " ";

            int CI = 0;

            // Ends when IndexOf finds no further "method ".
            while (CI != -1)
            {
                CI = FXml.IndexOf("method ", CI);
                // The tail of "end_method" is not the start of a method.
                if (CI > 0 && FXml[CI - 1] == '_')
                {
                    CI = CI + 7;
                }
                else if (CI != -1)
                {
                    CI = CI + 7;
                    // The name must be followed by '(' within the text.
                    while (FXml[CI] == ' ')
                    {
                        ++CI;
                    }
                    while (FXml[CI] != '(')
                    {
                        sXml = sXml + FXml[CI]; CI++;
                    }
                    sXml = sXml.Trim();
                    Methods.Add(sXml);
                    sXml = "";
                }
            }
        }

        /// <summary>
        /// Advances one character and also closes brackets: when the finished token is ")", "]" or
        /// "}", InsertOpe moves operators back to its opening marker. At the end of input the
        /// pending token is pushed as an operand unless it is a closer or the current character is
        /// a blank, and ch keeps its old value.
        /// </summary>
        private void GetChar(string msg, string StrToken)
        {
          
                ++number;

                if (StrToken == ")" || StrToken == "]" || StrToken == "}") InsertOpe(StrToken);
                if (number == msg.Length)
                {

                    if (StrToken != ")" && StrToken != "]" && StrToken != "}" && ch != ' ') InsertVar(StrToken);
                }

                else
                {
                    ch = msg[number];
                }
        }

        private bool CheckBlank(char ch)
        {
            if (ch == ' ') return true;
            else return false;
        }

        /// <summary>
        /// Appends and trims, so blanks never stay at either end of a token, and a blank between
        /// words is lost.
        /// </summary>
        private string Connect(string StrToken, char ch)
        {
            StrToken += ch;
            StrToken = StrToken.Trim();
            return StrToken;
        }

        /// <summary>
        /// Shunting-yard step; the '#' suffix lets WrXml tell operators from '$' operands. Opening
        /// brackets push a marker; a closing bracket moves operators to VarStack until the first
        /// opening marker of any kind and deletes that marker. Any other operator goes straight on
        /// top of an opening marker; otherwise it first pops the operators ComPriority says bind at
        /// least as tightly.
        /// </summary>
        private void InsertOpe(string StrToken) // 스택에 연산자 넣기
        {
            string spe1 = "(#", spe2 = "[#", spe3 = "{#";
            flag = true;
            if (StrToken == "(" || StrToken == "[" || StrToken == "{")
            {
                StrToken += '#';
                OpeStack.Push(StrToken);

            }
            else if (StrToken == ")" || StrToken == "]" || StrToken == "}")
            {
                // A closed group counts as an operand for the next token.
                flag = false;
                while ((!spe1.Equals(OpeStack.Peek()) && !spe2.Equals(OpeStack.Peek()) && !spe3.Equals(OpeStack.Peek())))
                {

                    VarStack.Push(OpeStack.Pop());
                }
                OpeStack.DelPeek(); // 괄호 제거

            }
            else
            {
                // Inside a fresh group nothing is popped.
                if ((spe1.Equals(OpeStack.Peek()) || spe2.Equals(OpeStack.Peek()) || spe3.Equals(OpeStack.Peek())))
                {
                    StrToken += '#';
                    OpeStack.Push(StrToken);
                }
                else
                {
                    if (ComPriority(OpeStack.Peek(), StrToken))
                    {
                        do
                        {
                            VarStack.Push(OpeStack.Pop());
                        } while ((ComPriority(OpeStack.Peek(), StrToken)) && (!spe1.Equals(OpeStack.Peek()) && !spe2.Equals(OpeStack.Peek()) && !spe3.Equals(OpeStack.Peek())));
                        StrToken += '#';
                        OpeStack.Push(StrToken);
                    }
                    else
                    {
                        StrToken += '#';
                        OpeStack.Push(StrToken);
                    }
                }
            }
        }

        /// <summary>
        /// Operands go straight to VarStack with a '$' suffix and mark that an operand came last.
        /// </summary>
        private void InsertVar(string StrToken) // 스택에 변수 연산자 넣기  // String to Object (top)
        {
            flag = false;
            StrToken += '$';
            VarStack.Push(StrToken);
        }

        /// <summary>
        /// Decides whether the operator on top of OpeStack (s, with its '#' stripped) pops before
        /// StrToken is pushed. Smaller Hash numbers bind tighter; the top pops when its number is
        /// not larger than the incoming one, so equal ranks pop and evaluate left to right. Names
        /// that are not keys rank 2 (car2). Example: top "*" (4) before "+" (7) pops; top "+"
        /// before "*" stays. The sentinel "##" becomes "#" (20), so it stays for every incoming
        /// operator ranked below 20.
        /// </summary>
        private Boolean ComPriority(Object s, string StrToken) // 우선순위 비교
        {
            int car2 = 2;
            String sTemp = (String)s;
            sTemp = sTemp.Substring(0, sTemp.Length - 1);
            VarTable sht = Hash();
            if (sht.Contains(StrToken))
            {
                if (sht.Contains(sTemp))
                {
                    if ((int)sht[sTemp] > (int)sht[StrToken])
                        return false;
                    else
                        return true;
                }
                else
                {
                    if (car2 > (int)sht[StrToken])
                        return false;
                    else
                        return true;
                }
            }
            else
            {
                if (sht.Contains(sTemp))
                {
                    if ((int)sht[sTemp] > car2) return false;
                    else return true;
                }
                else
                {
                    return true;
                }

            }
        }

        /// <summary>
        /// Builds the reserved-word and priority table anew on every call, which happens for every
        /// name and operator. Lower numbers bind tighter: brackets and abs, floor and new 1, most
        /// keywords and set or sequence operators 2, arithmetic 4 to 7, comparisons and ',' 9,
        /// equality 10, not 11, and 12, or 13, then case, let and if up to 19. Rank 20 holds type
        /// names and constants, which ReadingTokens treats as operands, and "#", the sentinel's
        /// rank.
        /// </summary>
        private VarTable Hash()
        {
            // SHT*가 null일 경우는 없으니 고려하지 않는다. 
            VarTable sht = new VarTable();

            //괄호-우수 1
            sht.Add("(", 1);
            sht.Add(")", 1);
            sht.Add("[", 1);
            sht.Add("]", 1);
            sht.Add("{", 1);
            sht.Add("}", 1);

            sht.Add("abs", 1);
            sht.Add("floor", 1);
            sht.Add("new", 1);
            //점-우수 2
            sht.Add("mk_", 2);
            sht.Add("is_", 2);
            sht.Add("**", 2);
            //상수-우수 20
            sht.Add("nat0", 20);
            sht.Add("nat", 20);
            sht.Add("int", 20);
            sht.Add("real", 20);
            sht.Add("char", 20);
            sht.Add("bool", 20);
            sht.Add("string", 20);
            sht.Add("begin", 20);
            sht.Add("decom", 20);
            sht.Add("undefined", 20);
            sht.Add("sign", 20);
            sht.Add("nil", 20);
            sht.Add("given", 20);
            sht.Add("universal", 20);
            sht.Add("true", 20);
            sht.Add("false", 20);
            //예약어-우수 2
            sht.Add("seq of", 2);
            sht.Add("composed of", 2);
            sht.Add("map to", 2);
            sht.Add("set of", 2);
            sht.Add("class", 2);
            sht.Add("module", 2);
            sht.Add("type", 2);
            sht.Add("var", 2);
            sht.Add("inv", 2);
            sht.Add("behave", 2);
            sht.Add("process", 2);
            sht.Add("ext", 2);
            sht.Add("rd", 2);
            sht.Add("wr", 2);
            sht.Add("pre", 2);
            sht.Add("post", 2);
            sht.Add("end_process", 2);
            sht.Add("end_class", 2);
            sht.Add("method", 2);
            sht.Add("end_method", 2);
            sht.Add("comment", 2);
            sht.Add("end", 2);
            sht.Add("explicit", 2);
            sht.Add("forall", 2);
            sht.Add("exist", 2);
            sht.Add("exist!", 2);
            sht.Add("subset", 2);
            sht.Add("inset", 3);
            sht.Add("notin", 2);
            sht.Add("not", 11);
            sht.Add("bound", 2);
            sht.Add("hold", 2);
            sht.Add("card", 2);
            sht.Add("psubset", 2);
            sht.Add("get", 2);
            sht.Add("union", 2);
            sht.Add("inter", 2);
            sht.Add("diff", 2);
            sht.Add("dunion", 2);
            sht.Add("dinter", 2);
            sht.Add("power", 2);
            sht.Add("len", 2);
            sht.Add("hd", 2);
            sht.Add("tl", 2);
            sht.Add("elems", 2);
            sht.Add("inds", 2);
            sht.Add("conc", 2);
            sht.Add("dconc", 2);
            sht.Add("modify", 2);
            sht.Add("dom", 2);
            sht.Add("rng", 2);
            sht.Add("domrt", 2);
            sht.Add("rngrt", 2);
            sht.Add("domrb", 2);
            sht.Add("rngrb", 2);
            sht.Add("override", 2);
            sht.Add("inverse", 2);
            sht.Add("comp", 2);
            sht.Add("this", 2);


            // 결속만 처리 우선순위를 낮춘다.
            sht.Add(":", 3);
            // 곱셈-우수 4
            sht.Add("/", 4);
            sht.Add("*", 4);
            // 제수, 나머지-우수 5
            sht.Add("div", 5);
            // 나머지 연산자 추가
            sht.Add("rem", 6);
            sht.Add("mod", 6);
            // 덧셈-우수 7
            sht.Add("+", 7);
            sht.Add("-", 7);
            //함의기호
            sht.Add("->", 8);
            sht.Add(",", 9);
            sht.Add(">", 9);
            sht.Add(">=", 9);
            sht.Add("<", 9);
            sht.Add("<=", 9);
            sht.Add("=", 10);
            sht.Add("<>", 10);
            sht.Add("and", 12);
            sht.Add("or", 13);

            sht.Add("|", 14);
            sht.Add("=:", 14);

            sht.Add("case", 15);
            sht.Add("of", 16);
            sht.Add("let", 15);
            sht.Add("in", 16);

            sht.Add("if", 17);
            sht.Add("then", 18);
            sht.Add("else", 19);
            sht.Add("#", 20); // #은 다른 연산자와 다르게 다룬다.

            return sht;
        }

        /// <summary>
        /// Flushes the current expression when the token is post followed by a blank, or when the
        /// scanner has reached the end of msg; otherwise it does nothing. Remaining operators down
        /// to the "##" sentinel move to VarStack, which is then popped top first into 1.xml as OpeN
        /// or VarN elements chosen by the suffix, so the file holds the postfix tokens in reverse,
        /// followed by an empty ExpressionN marker. The sentinel stays, so the post part builds on
        /// it.
        /// </summary>
        private void WrXml(string StrToken, string msg)
        {
            if ((StrToken == "post" && CheckBlank(ch)) || (msg.Length == number))
                {
                    while (OpeStack.Peek() != "##")
                    {
                        VarStack.Push(OpeStack.Pop());
                    }
                string tempStr = null;

                

                    // load, create, append Node
                    XmlDocument XDoc = new XmlDocument();
                    XDoc.Load("./Files/1.xml");

                    XmlNode XN = XDoc.SelectSingleNode("module/processList");


                    // Popping Varstack to Node
                    while (!VarStack.IsNull())
                    {
                        tempStr = VarStack.Pop().ToString();

                        // The suffix picks the element name and is stripped from the stored text.
                        if (tempStr[tempStr.Length - 1] == '#') {
                            OpeCount++;
                            string st = tempStr.Substring(0, tempStr.Length - 1);
                            XmlElement XEle = XDoc.CreateElement("Ope" + OpeCount);

                            // Append to XmlNode
                            XN.AppendChild(XEle);
                            XEle.InnerText = st;
                            // Node 추가 "Ope", OpeCount 값 증가

                        } else if(tempStr[tempStr.Length-1] == '$') {
                            VarCount++;
                        string st = tempStr.Substring(0, tempStr.Length - 1);
                        XmlElement XEle = XDoc.CreateElement("Var" + VarCount);
                            XN.AppendChild(XEle);
                            XEle.InnerText = st;
                            // Node 추가 "Var", VarCount 값 증가
                        }
                    }
                    // The empty Expression element marks where this expression's tokens end.
                    ExpressCount++;
                    XmlElement XEle1 = XDoc.CreateElement("Expression" + ExpressCount);

                    XN.AppendChild(XEle1);

                    // Saved on each flush, since GetRP and GetRPNstring read the file.
                    XDoc.Save("./Files/1.xml");
                    // Expression 값 증가
                    StrToken = "";
                }
        
        }

        // 주어진 단어가 ReservedWord Table에 존재 하면 true, 아니라면 false 반환
        private bool Reserve(string StrToken)
        {
            // Any key of Hash counts, including the rank-20 type names and constants.
            VarTable sht = Hash();

            if (sht.Contains(StrToken))
                return true;
            else
                return false;
        }

        //주어진 단어가 Methods 리스트에 존재하면 true, 아니라면 false 반환
        private bool Function(string s1, ArrayList Methods)
        {

            // Exact, case-sensitive match against the names ScanXml collected.
            foreach (Object ol in Methods)
                while (ol.Equals(s1))
                    return true;

            return false;
        }

        private bool IsUnder(char ch)
        {
            if (ch == '_')
                return true;
            else
                return false;
        }
    }
}
