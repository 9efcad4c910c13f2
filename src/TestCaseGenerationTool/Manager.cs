/*
 * Turns a specification into test data. The type declaration text is parsed into typeDefineTable
 * and compositeTypeTable, and each process in the specification becomes a Process with input,
 * output and error variable tables. GenFixRPN then rewrites RPN.txt into Fix_RPN11.txt, and the
 * TCG methods pair the n-th line of that file with the n-th process, so the type tables and
 * process list must be built first. Each line is run through a Generator, and the filled table is
 * stored in record and merged into varTable. A second path builds XML specifications from text by
 * adding type and process elements to the Files/BASE.xml template.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using ConsoleApplication1;

using TypeInfomation;

namespace TestCaseGenerationTool
{
	public class Manager{
		/// <summary>
		/// Maps a type name to its definition text with earlier aliases already substituted, or to
		/// "Composite" for types declared with "composed of".
		/// </summary>
		private StringTable typeDefineTable;
		private CompositeTypeTable compositeTypeTable;
		/// <summary>
		/// Holds the first value seen for each variable name across every readRPN call since the
		/// last TCG run cleared it. SaveTC_AsCSVfile writes it out.
		/// </summary>
		private NTVTable varTable;
		private OperatorInfo opInfo;
		/// <summary>
		/// Gets one TestData per readRPN call. No method here clears it, so it keeps growing across
		/// runs.
		/// </summary>
		private List<TestData> record;
		
		private Module module;
		/// <summary>
		/// Copied into every Generator that readRPN creates.
		/// </summary>
		public int genMethod = 0;
		/// <summary>
		/// GenFixRPN writes this file and the TCG methods read it.
		/// </summary>
		private const string RPNFILENAME = "Fix_RPN11.txt";
		public Manager(){
			typeDefineTable = new StringTable();
			compositeTypeTable = new CompositeTypeTable();
			varTable = new NTVTable();
			module = new Module();
			opInfo = new OperatorInfo();
			record = new List<TestData>();
			
			readCSV();
		}

		/// <summary>
		/// Each line is name,category,num,rtype. A line such as "+,arith,1,2" becomes
		/// AddInfo("+","arith",1,2). Lines without exactly four fields are skipped. A non-integer
		/// third or fourth field throws FormatException.
		/// </summary>
		private void readCSV(){
			using (StreamReader sr = new StreamReader(@"Files\\operators01.csv")){
				while(!sr.EndOfStream){
					string line = sr.ReadLine();
					string[] values = line.Split(',');
					if(values.Count() == 4)
						opInfo.AddInfo(values[0],values[1],Int32.Parse(values[2]),Int32.Parse(values[3]));
				}
			}
		}

		/// <summary>
		/// 作成した Module ファイルを返す
		/// </summary>
		public Module GetModule()	{
			return module;
		}

		public List<TestData> GetRecord(){
			return record;
		}

		/// <summary>
		/// XMLファイルの情報から、テストケースを作成する
		/// </summary>
		public void TCGfromXML(string xmlFileName) {
			// The steps must run in this order: build the module and type tables, rewrite the RPN
			// file, then generate. Each step prints its own errors and does not throw, so later
			// steps run on whatever state is left.
			Console.WriteLine("Reading "+ xmlFileName);
			GenRPNfromXML(xmlFileName);
			Console.WriteLine("Reading RPNFILE");
			GenFixRPN();
			
			TCGfromModuleInfo();
			
			Console.WriteLine("Finish test case generation.");
		}
		
		/// <summary>
		/// Clears the process list and both type tables, then rebuilds them from only the named
		/// process. The generation step reads just the first line of the RPN file for it.
		/// </summary>
		public void TCGfromProcess(string name,string condition,string xmlFile){
			module.GetProcessList().Clear();
			typeDefineTable.Clear();
			compositeTypeTable.Clear();
			
			ReadSpecification rs = new ReadSpecification(xmlFile);
			rs.ReadOnlyOneProcess(name, condition);
			SetupOperandTableOnlyOneProcess(rs);
			
			GenFixRPN();
			
			TCGfromModuleProcess(name);
		}
		
		/// <summary>
		/// Unlike TCGfromProcess, this leaves the process list and type tables from the previous
		/// run in place. The named process is looked up in that existing module.
		/// </summary>
		public void TCGfromProcessNoUpdateOutTable(string name,string condition,string xmlFile){
			ReadSpecification rs = new ReadSpecification(xmlFile);
			rs.ReadOnlyOneProcess(name, condition);
			
			
			GenFixRPN();
			
			TCGfromModuleProcess(name);
		}





		/// <summary>
		/// XMLファイルを読み込み、RPN.txtを作る
		/// </summary>
		/// <param name="xmlfileName"></param>
		public void GenRPNfromXML(string xmlfileName) {
			try{
				
				// Clearing first stops a second call from mixing its processes and types with the
				// previous ones. If an exception is caught, the state is left partly filled.
				module.GetProcessList().Clear();
				typeDefineTable.Clear();
				compositeTypeTable.Clear();
				ReadSpecification rs = new ReadSpecification(xmlfileName);
				rs.ReadProcesses();
				SetupOperandTable(rs);
			}catch(Exception e){
				Console.WriteLine(e.Message);
				Console.WriteLine(e.TargetSite);
				Console.WriteLine(e.StackTrace);
			}
		}
		
		/// <summary>
		/// Same steps as the file-name overload, but with a reader the caller has already built.
		/// </summary>
		public void GenRPNfromXML(ReadSpecification getrpn){
			try{
				module.GetProcessList().Clear();
				typeDefineTable.Clear();
				compositeTypeTable.Clear();
				getrpn.ReadProcesses();
				SetupOperandTable(getrpn);
			}catch(Exception e){
				Console.WriteLine(e.Message);
				Console.WriteLine(e.TargetSite);
				Console.WriteLine(e.StackTrace);
			}
		}
		/// <summary>
		/// Same steps, but the processes are read through ReadDirectProcesses.
		/// </summary>
		public void GenFSFfromXML(ReadSpecification getrpn){
			try{
				module.GetProcessList().Clear();
				typeDefineTable.Clear();
				compositeTypeTable.Clear();
				getrpn.ReadDirectProcesses();
				SetupOperandTable(getrpn);
			}catch(Exception e){
				Console.WriteLine(e.Message);
				Console.WriteLine(e.TargetSite);
				Console.WriteLine(e.StackTrace);
			}
		}

		/// <summary>
		/// The type declaration is parsed first so that addTypeTable can resolve type names. For
		/// each index i, the i-th entries of the name, head, condition, definition and test lists
		/// form one process. External variables and the i-th input variables go into both nvTable
		/// and outTable, and the i-th output variables go into errTable.
		/// </summary>
		private void SetupOperandTable(ReadSpecification rs){
				module.SetTypeDeclaration(rs.GetTypeDeclarationText());
				var textReader = new StringReader(TextControl.PackSpace(module.GetTypeDeclaration()));
				ReadTypeDefinition(textReader);
				for(int i=0;i<rs.GetNameList().Count();i++){
					
					
					NTVTable nvTable = new NTVTable();
					NTVTable outTable = new NTVTable();
					NTVTable errTable = new NTVTable();
					Process process = new Process(nvTable,outTable,errTable);
					process.name = rs.GetNameList()[i];
					process.head = rs.GetHeadList()[i];
					process.condition = rs.GetConditionList()[i];
					process.defCondition=rs.GetDefConditions()[i];
					process.testCondition = rs.GetTestConditions()[i];
					
					if(rs.GetExtTable()	!= null){
						foreach(DictionaryEntry j in rs.GetExtTable() ){
							// Builds the "names:type" form that addTypeTable splits, for example
							// "a,b:Int".
							addTypeTable(j.Key+":"+TextControl.PackSpace(j.Value.ToString()),nvTable);
							addTypeTable(j.Key+":"+TextControl.PackSpace(j.Value.ToString()),outTable);
						}
					}if(rs.GetInputTable()	!= null){
						foreach(DictionaryEntry j in rs.GetInputsTable()[i]){
							addTypeTable(j.Key+":"+TextControl.PackSpace(j.Value.ToString()),nvTable);
							addTypeTable(j.Key+":"+TextControl.PackSpace(j.Value.ToString()),outTable);
						}
					}
					if(rs.GetOutputTable()	!= null){
						foreach(DictionaryEntry j in rs.GetOutputsTable()[i]){
							addTypeTable(j.Key+":"+TextControl.PackSpace(j.Value.ToString()),errTable);
						}
					}
					module.AddProcess(process);
				}
		}


			/// <summary>
			/// Same as SetupOperandTable, but only index 0 of every list is used, giving one
			/// process.
			/// </summary>
			private void SetupOperandTableOnlyOneProcess(ReadSpecification rs){
				module.SetTypeDeclaration(rs.GetTypeDeclarationText());
				var textReader = new StringReader(TextControl.PackSpace(module.GetTypeDeclaration()));
				ReadTypeDefinition(textReader);
				NTVTable nvTable = new NTVTable();
				NTVTable outTable = new NTVTable();
				NTVTable errTable = new NTVTable();
				Process process = new Process(nvTable,outTable,errTable);
				process.name = rs.GetNameList()[0];
				process.head = rs.GetHeadList()[0];
				process.condition = rs.GetConditionList()[0];
				process.defCondition = rs.GetDefConditions()[0];
				process.testCondition = rs.GetTestConditions()[0];
				
				if(rs.GetExtTable()	!= null){
					foreach(DictionaryEntry j in rs.GetExtTable() ){
						addTypeTable(j.Key+":"+TextControl.PackSpace(j.Value.ToString()),nvTable);
						addTypeTable(j.Key+":"+TextControl.PackSpace(j.Value.ToString()),outTable);
					}
				}if(rs.GetInputTable()	!= null){
					foreach(DictionaryEntry j in rs.GetInputsTable()[0]){
						addTypeTable(j.Key+":"+TextControl.PackSpace(j.Value.ToString()),nvTable);
						addTypeTable(j.Key+":"+TextControl.PackSpace(j.Value.ToString()),outTable);
					}
				}
				if(rs.GetOutputTable()	!= null){
					foreach(DictionaryEntry j in rs.GetOutputsTable()[0]){
						addTypeTable(j.Key+":"+TextControl.PackSpace(j.Value.ToString()),errTable);
					}
				}
				module.AddProcess(process);
		}
		
		
		/// <summary>
		/// First pass: for each process in list order, it reads the next line of the RPN file,
		/// writes that line with " not" appended to ERPN.txt (in postfix form this negates the
		/// whole expression), and generates data from the original line into the process table.
		/// Second pass: it reads ERPN.txt back and, when Setting.GenerateErrorCase is set,
		/// generates from the negated lines into the error-case tables. It returns "OK", a
		/// file-not-found message for IOException, or "error".
		/// </summary>
		public string TCGfromModuleInfo() {
			StreamReader sr = null;
			StreamWriter sw = null;
			try {
				varTable.Clear();
				sw = new StreamWriter("ERPN.txt", false, Encoding.GetEncoding("Shift_JIS"));
				sr = new StreamReader(RPNFILENAME, Encoding.GetEncoding("Shift_JIS"));
				string line;
				foreach(Process process in module.GetProcessList()) {
					line = sr.ReadLine();
					sw.WriteLine(line + " not");
					readRPN(line, process.GetTable());
				}
				
				// The writer has to be closed before ERPN.txt is reopened, so that every negated
				// line is on disk when it is read back.
				sw.Close();
				sr.Close();
				
				sr = new StreamReader("ERPN.txt", Encoding.GetEncoding("Shift_JIS"));
				foreach(Process process in module.GetProcessList()) {
					line = sr.ReadLine();
					if(Setting.GenerateErrorCase)
						readRPN(line, process.GetErrorCaseTable());
				}
				sr.Close();
				
				return "OK";
			}catch(IOException e) {
				Console.WriteLine(e.Message);
				return "そんなファイルないぞ";
			}catch(Exception e) {
				Console.WriteLine(e.Message);
				Console.WriteLine(e.TargetSite);
				Console.WriteLine(e.StackTrace);
				return "error";
			}
			finally {
				// The finally block closes the streams again. Closing an already closed reader or
				// writer is harmless.
				if(sr != null)	sr.Close();
				if(sw != null)	sw.Close();
			}
		}
		/// <summary>
		/// Same two passes as TCGfromModuleInfo, but only for the first line of the RPN file and
		/// the named process.
		/// </summary>
		private void TCGfromModuleProcess(string name) {
			StreamReader sr = null;
			StreamWriter sw = null;
			try {
				varTable.Clear();
				sw = new StreamWriter("ERPN.txt", false, Encoding.GetEncoding("Shift_JIS"));
				sr = new StreamReader(RPNFILENAME, Encoding.GetEncoding("Shift_JIS"));
				string line ;
				line = sr.ReadLine();
				sw.WriteLine(line + " not");
				readRPN(line, module.GetProcess(name).GetTable());
				
				sw.Close();
				sr.Close();
				
				sr = new StreamReader("ERPN.txt", Encoding.GetEncoding("Shift_JIS"));
				line = sr.ReadLine();
				if(Setting.GenerateErrorCase)
					readRPN(line, module.GetProcess(name).GetErrorCaseTable());
				sr.Close();
				
			}catch(IOException e) {
				Console.WriteLine(e.Message);
				Console.WriteLine(e.TargetSite);
				Console.WriteLine(e.StackTrace);
			}catch(Exception e) {
				Console.WriteLine(e.Message);
				Console.WriteLine(e.TargetSite);
				Console.WriteLine(e.StackTrace);
			}
			finally {
				if(sr != null)	sr.Close();
				if(sw != null)	sw.Close();
			}
		}
		/// <summary>
		/// Generates from the RPN file for every process, with no error cases. The reader passed in
		/// is replaced by a new one on the RPN file.
		/// </summary>
		private void OnlyTCG(StreamReader sr) {
			sr = new StreamReader(RPNFILENAME, Encoding.GetEncoding("Shift_JIS"));
			string line;
			foreach(Process process in module.GetProcessList()) {
				line = sr.ReadLine();
				readRPN(line, process.GetTable());
			}
			sr.Close();
		}
		/// <summary>
		/// RPNからテストデータを生成し、recordに追加する
		/// </summary>
		/// <param name="rpn">RPN</param>
		/// <param name="table">RPNに登場する変数をテーブルに登録するためのテーブル</param>
		private void readRPN(string rpn,NTVTable table) {
			// A new Generator fills the given table from the RPN line. The table's contents are
			// then added into a new table, which is stored in record together with the shared
			// composite table. Names not yet in varTable are added, so the first value seen for a
			// name wins across processes.
			Generator gen = new Generator(typeDefineTable,compositeTypeTable,table,opInfo);
			gen.genMethod = genMethod;
			gen.StartGenerateTC(rpn);
			NTVTable newTable = new NTVTable();
			newTable.AddTableContents(table);
			record.Add(new TestData(newTable,compositeTypeTable));
			foreach(string key in newTable.Keys) {
				if(!varTable.ContainsKey(key))	varTable.Add(key, newTable[key]);
			}
		}
		/// <summary>
		/// Each non-empty line is a separate condition run through the same Generator. The reader
		/// is closed once all lines are read.
		/// </summary>
		private void readFSF(TextReader sr,NTVTable table) {
			Generator gen = new Generator(typeDefineTable,compositeTypeTable,table,opInfo);
			while(sr.Peek() > -1) {
				string designCS = sr.ReadLine();
				if(designCS=="")	continue;
				gen.StartGenerateTC(designCS);
			}
			sr.Close();
		}
		/// <summary>
		/// Replaces each variable name found in the condition with its value and recurses after
		/// each replacement, so values that contain other names are expanded too. For example, with
		/// x = "y+1" and y = "2", "x&gt;0" becomes "y+1&gt;0" and then "2+1&gt;0".
		/// </summary>
		private string GetFormalyCondition(string condition,NTVTable values) {
			foreach(var keyValuePair in values) {
				if(condition.Contains(keyValuePair.Key)) {
					condition = condition.Replace(keyValuePair.Key,keyValuePair.Value.GetValue());
					condition = GetFormalyCondition(condition, values);
				}
			}
			return condition;
		}
		/// <summary>
		/// typeTableにvariableの変数を加える。
		/// </summary>
		/// <param name="variable">定義</param>
		/// <param name="typeTable">型情報を保きたいテーブル</param>
		private void addTypeTable(string variable,NTVTable typeTable) {
			
			// For input "a,b:Int", each of a and b gets the type. If the whole type is a known
			// non-composite alias, it is replaced by its definition. Otherwise every known
			// non-composite alias inside the type text is substituted, so "seq of Age" with Age =
			// int becomes "seq of int". Composite names stay as they are. An empty string is
			// ignored.
			if(variable.Length!=0){
				string[] split1 = variable.Split(':');
				
				string[] split2 = split1[0].Split(',');
				foreach(string str in split2){
					if(typeDefineTable.Keys.Contains(split1[1]) && typeDefineTable[split1[1]] != "Composite" ) {
						typeTable.SetNameType(str, typeDefineTable[split1[1]]);
					}else {
						foreach(var typeD in typeDefineTable)
						{
							if(split1[1].Contains(typeD.Key) && typeD.Value != "Composite")
							{
								split1[1] = split1[1].Replace(typeD.Key,typeD.Value);
							}
						}
						typeTable.SetNameType(str, split1[1]);
					}
				}
			}
		}

		/// <summary>
		/// Dispatches on the first space-separated word. Only "type" reads further input. "const",
		/// "var" and "inv" just print a marker, and "process" and unknown words do nothing.
		/// </summary>
		private void ReadCommand(string line,TextReader sr) {
			
			string cmd = line.Split(' ')[0];
			switch(cmd) {
				case "type":
					ReadTypeDefinition(sr);
					break;
				case "const":
					TextControl.Println("const!!!");
					break;
				case "var":
					TextControl.Println("var!!!");
					break;
				case "inv":
					TextControl.Println("inv!!!");
					break;
				case "process":
					break;
			}
		}
		
		/// <summary>
		/// Appends the following packed lines until the text ends with ';' or an empty line is
		/// read, then strips the trailing ';'. For example, "T=x" followed by "y;" gives "T=xy", if
		/// PackSpace leaves those lines unchanged.
		/// </summary>
		private string ReadUntilSC(string firstRead,TextReader sr){
			string con=firstRead;
			string line="???";
			while(line!=""&& !((con.Last()).Equals(';')))	{
				line	= TextControl.PackSpace(sr.ReadLine());
				con +=line;
			}
			return con.TrimEnd(';');
		}
		
		/// <summary>
		/// Works like ReadUntilSC, but it joins the raw lines with newlines and keeps the final
		/// ';'.
		/// </summary>
		private string ReadUntilSCNonPack(string firstRead,TextReader sr){
			string con=firstRead;
			string line="???";
			while(line!=""&& !((con.Last()).Equals(';')))	{
				line	= "\n"+sr.ReadLine();
				con +=line;
			}
			return con;
		}
		
		
		/// <summary>
		/// Reads one type definition per non-empty line until the reader ends or a line starts with
		/// "process" or "var". That line goes to ReadCommand and ends the type section.
		/// </summary>
		private void ReadTypeDefinition(TextReader sr) {
			string line;
			string[] otherType = {"process","var"};
			while(sr.Peek() > -1) {
				line = sr.ReadLine();
				if(otherType.Contains(line.Split(' ')[0])) {
					ReadCommand(line,sr);
					return;
				}
				if(line=="")	continue;
				line = TextControl.PackSpace(line);
				ReadOneTypeDefinition(line,sr);
			}
		}
		/// <summary>
		/// A definition containing "composedof" (after spaces are packed) registers its name as
		/// "Composite" first. It then reads "field:type" lines, with aliases substituted, until
		/// "end" or "end;", and stores the Comp. Any other definition is read up to ';' and stored
		/// as name to definition. Only types defined earlier get substituted, so definition order
		/// matters.
		/// </summary>
		private void ReadOneTypeDefinition(string tpDef,TextReader sr) {
			string key,val;
			string[] splitTypeDef;
			
			if(tpDef.Contains("composedof")) {
				splitTypeDef = tpDef.Split('=');
				Comp comp = new Comp(splitTypeDef[0]);
				key = splitTypeDef[0];
				typeDefineTable.Add(splitTypeDef[0],"Composite");
				while(true)	{
					string read = sr.ReadLine();
					read = TextControl.PackSpace(read);
					if(read=="end" || read=="end;")	{
						compositeTypeTable.Add(key,comp);
						break;
					}
					splitTypeDef = read.Split(':');
					val = ReplaceDfTypeName(splitTypeDef[1]);
					comp.addField(splitTypeDef[0], val);
				}
			}else {
				
				
				tpDef = ReadUntilSC(tpDef, sr);
				
				{
				splitTypeDef = tpDef.Split('=');
				
				/* 型は typeDefineTableにある場合置き換える*/
				val = ReplaceDfTypeName(splitTypeDef[1]);
				typeDefineTable.Add(splitTypeDef[0], val);
				}
			}
		}
		/// <summary>
		/// Substitutes each non-composite alias name in the text with its definition, in table
		/// order. For example, Age = int turns "seq of Age" into "seq of int".
		/// </summary>
		private string ReplaceDfTypeName(string containDfType)	{
			foreach(var typeD in typeDefineTable) {
				if(containDfType.Contains(typeD.Key) && typeD.Value != "Composite") {
					containDfType = containDfType.Replace(typeD.Key, typeD.Value);
				}
			}
			return containDfType;
		}
		//テスト用
		public void XMLToText(string fileName) {
			GenRPNfromXML(fileName);
			Console.WriteLine(module.GetModuleText());
		}
		public string TextToXML(string fileName,string saveFileName) {
			try {
				// An argument containing ".txt" is a Shift_JIS file path. Anything else is treated
				// as the specification text itself.
				if(fileName.Contains(".txt")){
					Console.WriteLine("fileName: "+fileName);
					using(StreamReader reader = new StreamReader(fileName,Encoding.GetEncoding("Shift_JIS")))
						readText(reader,saveFileName);
				}else {
					readText(new StringReader(fileName),saveFileName);
				}
				
				return "OK";
			}catch(IOException e) {
				Console.WriteLine(e.Message);
				return "そんなファイルないぞ";
			}catch(Exception e) {
				Console.WriteLine(e.Message);
				Console.WriteLine(e.TargetSite);
				Console.WriteLine(e.StackTrace);
				return "error";
			}
		}
		/// <summary>
		/// Starts from the Files/BASE.xml template, which must contain module/typeDeclaration and
		/// module/processList nodes. Each non-empty line is dispatched, and the filled document is
		/// saved to saveFileName.
		/// </summary>
		private void readText(TextReader sr,string saveFileName) {
			string line;
			XmlDocument doc = new XmlDocument();
			doc.Load("./Files/BASE.xml");
			while(sr.Peek() > -1) {
				line	= sr.ReadLine();
				if(line=="")	continue;
				ReadCommand2(doc,line,sr);
				
			}
			sr.Close();
			doc.Save(saveFileName);
		}
		/// <summary>
		/// For "type" or "const", it collects the following lines until one starts with const, type
		/// or process, adds the collected block, and then recurses on that line. For "process",
		/// Substring(8) drops "process ", so "process Foo(in a:A)" gives the name "Foo" and the
		/// head "(in a:A)". It returns false only for unrecognised commands.
		/// </summary>
		private bool ReadCommand2(XmlDocument doc,string line,TextReader sr) {
			string[]  cmdtype = {"const","type","process"};
			string cmd =line.Split(' ')[0];
			string pName,head,condition,processText;
			StringBuilder strb;
			
			condition ="";
			switch(cmd) {
				case "type":case "const":
					strb = new StringBuilder();
					strb.AppendLine("");
					while(sr.Peek() > -1) {
						line	= sr.ReadLine();
						if(line=="")	continue;
						cmd = line.Split(' ')[0];
						if(cmdtype.Contains(cmd)) {
							AddTypeD(doc,strb.ToString());
							ReadCommand2(doc,line,sr);
							break;
						}
						TextControl.Println(line);
						strb.AppendLine(line);
					}
					return true;
					
				case "process":
					processText = line.Substring(8,line.Length-8);
					TextControl.Println(processText.Split('(')[0]);
					pName = processText.Split('(')[0];
					TextControl.Println("("+processText.Split('(')[1]);
					head = "("+processText.Split('(')[1];
					
					while(sr.Peek() > -1) {
						line	= sr.ReadLine();
						// Condition lines are joined with a space until a line containing
						// "end_process".
						if(line.Contains("end_process")) {
							AddProcess(doc,pName,head,condition);
							break;
						}
						TextControl.Println(line);
						condition+=(condition=="" ? "" : " ")+line;
					}
					return true;
			}
			return false;
		}
		/// <summary>
		/// XML文書にprocessを追加する。
		/// </summary>
		/// <param name="doc">XMLDocument</param>
		/// <param name="processName">プロセス名</param>
		/// <param name="head">(in a:A,out b:B)</param>
		/// <param name="condition">制約式</param>
		public void AddProcess(XmlDocument doc,string processName,string head,string condition) {
			// Appends a process element with name and head attributes, holding the condition text,
			// under module/processList.
			XmlNode pL = doc.SelectSingleNode("module/processList");
			XmlElement proc = doc.CreateElement("process");
			proc.InnerText = condition;
			proc.SetAttribute("name",processName);
			proc.SetAttribute("head", head);
			pL.AppendChild(proc);
		}
		
		/// <summary>
		/// XML文書に型定義を追加する
		/// </summary>
		/// <param name="doc">XMLDocument</param>
		/// <param name="td">型定義</param>
		public void AddTypeD(XmlDocument doc,string td) {
			// Each call appends to the declaration text, so every type and const block read is kept.
			XmlNode typeD = doc.SelectSingleNode("module/typeDeclaration");
			typeD.InnerText += td;
		}
		
		
		
		//RPN --> Fix_RPN
		public void GenFixRPN() {
			// Blank lines stay blank, so line n of Fix_RPN11.txt still matches process n. The
			// output is written as UTF-8 and overwrites the old file.
			StreamReader sr = null;
			StringBuilder sb = new StringBuilder();
			try {
				
				sr = new StreamReader("RPN.txt", Encoding.GetEncoding("Shift_JIS"));
				while(!sr.EndOfStream){
					string str = sr.ReadLine();
					if(!str.Equals(""))	{
						sb.Append(FixRPNline(str));
						sb.Append('\n');
					}else {
						sb.Append('\n');
					}
				}
				sr.Close();
				using (StreamWriter swriter = new StreamWriter(RPNFILENAME, false, Encoding.UTF8)) {
					swriter.Write(sb.ToString());
					swriter.Close();
				}
				
			}catch(IOException e) {
				Console.WriteLine(e.Message);
			}catch(Exception e) {
				Console.WriteLine(e.Message);
				Console.WriteLine(e.TargetSite);
				Console.WriteLine(e.StackTrace);
			}
			finally {
				if(sr != null)	sr.Close();
			}
		}
		
		/// <summary>
		/// Splits the line on spaces and drops "," and "-&gt;". Tokens containing '.' are expanded
		/// by ToRPNforPeriod. notCount counts each "not" that starts the line or follows another
		/// "not", and those are dropped. A "not" right after a kept token is emitted only when
		/// notCount is even at that point, and it resets notFlag. For example, "a not not b not"
		/// becomes "a not b": the first "not" is emitted, the second makes notCount 1, and the last
		/// is dropped because 1 is odd.
		/// </summary>
		private string FixRPNline(string line) {
			string[] array = line.Split(' ');
			StringBuilder sb = new StringBuilder();
			bool flag = true;
			bool notFlag = true;
			int notCount = 0;
			
			for(int i =0; i< array.Count(); i++) {
				if((array[i]).Equals(","))	flag = false;
				if((array[i]).Equals("->"))	flag = false;
				if((array[i]).Equals("not"))	{
					if(notFlag){
						notCount++;
						flag = false;
					}else {
						if(notCount % 2==0)	{
							sb.Append("not");
							sb.Append(" ");
						}
						flag = false;
						notFlag =true;
					}
				}
				if(flag) {
					if(array[i].Contains(".")) {
						sb.Append(ToRPNforPeriod(array[i]));
					}else {
						sb.Append(array[i]);
					}
					sb.Append(" ");
					notFlag = false;
				}else {
					flag = true;
					continue;
				}
			}
			return sb.ToString().TrimEnd(' ');
		}
		
		/// <summary>
		/// Turns a field access into postfix form: "r.x" becomes "r x ." and "a.b.c" becomes "a b c
		/// . .".
		/// </summary>
		private string ToRPNforPeriod(string line) {
			StringBuilder sb = new StringBuilder();
			string[] array = line.Split('.');
			for(int i = 0; i< array.Count(); i++) {
				sb.Append(array[i]);
				sb.Append(" ");
			}
			for(int i = 0; i< array.Count()-1; i++) {
				sb.Append(". ");
			}
			return sb.ToString().TrimEnd(' ');
		}
		
		
		/// <summary>
		/// Gives every variable in the table a random value generated from its type, using the
		/// composite type table.
		/// </summary>
		public void GenerateOutputValueByRandom(NTVTable table) {
			TextGenerator text = new TextGenerator();
			string str;
			foreach(var keyValue in table) {
				str = text.GenerateRandomValueFromCompListType(table.GetTypeFromName(keyValue.Key),compositeTypeTable);
				table.SetNameValue(keyValue.Key, str);
			}
		}
		/// <summary>
		/// The condition is converted to RPN by a fresh ReadSpecification and evaluated against the
		/// table.
		/// </summary>
		public string Evaluate(string condtion,NTVTable table) {
			Generator gen = new Generator(typeDefineTable,compositeTypeTable,table,opInfo);
			ReadSpecification rs = new ReadSpecification();
			return gen.EvaluateTable(rs.GetRPN(condtion),table);
		}
		/// <summary>
		/// Evaluates against a merged table of the inputs and the outputs. count is passed on to
		/// the merge of the output table.
		/// </summary>
		public string Evaluate(string condtion,NTVTable inputT,NTVTable outT,CompositeTypeTable compT,int count) {
			NTVTable table = new NTVTable();
			table.AddTableContents(inputT);
			table.AddTableContents(outT,count);
			Generator gen = new Generator(typeDefineTable,compT,table,opInfo);
			ReadSpecification rs = new ReadSpecification();
			Console.WriteLine(condtion);
			return gen.EvaluateTable(rs.GetRPN(condtion),table);
		}
		
		/// <summary>
		/// Evaluates against a copy of the input table only.
		/// </summary>
		public string Evaluate(string condtion, NTVTable inputT,CompositeTypeTable compT) {
			NTVTable table = new NTVTable();
			table.AddTableContents(inputT);
			Generator gen = new Generator(typeDefineTable,compT,table,opInfo);
			ReadSpecification rs = new ReadSpecification();
			Console.WriteLine("condition  --- "+condtion);
			return gen.EvaluateTable(rs.GetRPN(condtion),table);
		}
		
		public string GetInputsforCondition(string condtion,NTVTable table) {
			Generator gen = new Generator(typeDefineTable,compositeTypeTable,table,opInfo);
			return gen.GetInputsforCondition(condtion,table);
		}
		
		/// <summary>
		/// Writes one "name, type, value" line per varTable entry and overwrites the file. It
		/// returns "OK", or the exception message on failure.
		/// </summary>
		public string SaveTC_AsCSVfile(string csvFileName) {
			try{
				bool	append = false;
				using (StreamWriter sw = new StreamWriter(csvFileName, append)) {
					foreach(var keyAndVal in varTable) {
						sw.WriteLine("{0}, {1}, {2}",keyAndVal.Key,keyAndVal.Value.type,keyAndVal.Value.GetValue());
					}
				}
				return "OK";
			}catch(Exception  e){
				Console.WriteLine(e.Message);
				return e.Message;
			}
		}
	}
}
