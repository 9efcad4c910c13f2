/*
 * Runs Manager end to end on the sample ATM module and on small XML modules written into the
 * working directory. It checks that generated values satisfy each process's condition and that
 * error cases break it. Each test builds a fresh Manager, but Setting is static, so options set
 * here last until the next EngineTest constructor resets them.
 */
using System.IO;
using System.Linq;
using System.Text;
using ConsoleApplication1;
using TestCaseGenerationTool;
using TypeInfomation;
using Xunit;

namespace TestCaseGenerationTool.Tests
{
	public class ManagerJobTests : EngineTest{
		[Fact]
		public void GeneratesValuesSatisfyingEachProcessOfTheSample(){
			Manager manager = new Manager();
			manager.TCGfromXML(SAMPLE);
			Module module = manager.GetModule();

			// Processes keep the order they have in the sample file.
			Assert.Equal(new[] {"Withdraw", "Deposit", "CheckPin", "SelectNote"}, module.GetProcessList().Select(p => p.name));
			Process withdraw = module.GetProcess("Withdraw");
			// The head declares amount as Amount, so nat0 here means the table stores the resolved
			// base type.
			Assert.Equal("nat0", withdraw.GetTable()["amount"].type);
			int amount = Values(withdraw, "amount")[0], balance = Values(withdraw, "balance")[0];
			// Only the first row is checked: withdrawing needs 0 < amount <= balance.
			Assert.True(amount > 0 && amount <= balance);
			Assert.True(Values(module.GetProcess("Deposit"), "balance")[0] >= 0);

			NTVTable pin = module.GetProcess("CheckPin").GetTable();
			// One row per branch of CheckPin's condition: row 0 meets pin = 1234 and row 1 meets
			// tries >= 3.
			Assert.Equal("1234", pin["pin"].values[0]);
			Assert.True(int.Parse(pin["tries"].values[1]) >= 3);

			string notes = module.GetProcess("SelectNote").GetTable()["notes"].GetValue();
			Assert.Equal(2, TextControl.GetListFromString(notes).Count);
		}

		[Fact]
		public void ErrorCasesBreakTheCondition(){
			Setting.GenerateErrorCase = true;
			Manager manager = new Manager();
			manager.TCGfromXML(SAMPLE);

			NTVTable pin = manager.GetModule().GetProcess("CheckPin").GetErrorCaseTable();
			// Error values must make each test condition false: a pin other than 1234, tries below
			// 3, and a notes list whose length is not 2.
			Assert.NotEqual("1234", pin["pin"].GetValue());
			Assert.True(int.Parse(pin["tries"].GetValue()) < 3);
			string notes = manager.GetModule().GetProcess("SelectNote").GetErrorCaseTable()["notes"].GetValue();
			Assert.NotEqual(2, TextControl.GetListFromString(notes).Count);

			// In raw XML, > is written &gt;. Negating not (x > 5) and y > 2 breaks one conjunct
			// per row, which gives x > 5 in row 0 and y <= 2 in row 1.
			File.WriteAllText("neg.xml", "<module name=\"M\"><typeDeclaration></typeDeclaration><processList>"
				+ "<process name=\"Neg\" head=\"(x:nat0,y:nat0)z:nat0\">pre not (x &gt; 5) and y &gt; 2 post z = x</process></processList></module>");
			manager.TCGfromXML("neg.xml");
			NTVTable neg = manager.GetModule().GetProcess("Neg").GetErrorCaseTable();
			Assert.True(int.Parse(neg["x"].values[0]) > 5);
			Assert.True(int.Parse(neg["y"].values[1]) <= 2);
		}

		[Fact]
		public void UnsolvableAndVariableFreeConditionsLeaveValuesNil(){
			Setting.GenerateErrorCase = true;
			File.WriteAllText("misc.xml", "<module name=\"M\"><typeDeclaration></typeDeclaration><processList>"
				+ "<process name=\"Pick\" head=\"(s:seqofnat0)h:nat0\">pre len(s) = 3 post h = hd(s)</process>"
				+ "<process name=\"Inc\" head=\"(x:nat0)y:nat0\">pre true post y = x + 1</process>"
				+ "<process name=\"Half\" head=\"(n:nat0)h:nat0\">pre n &gt; 1 post h = n div 2</process>"
				+ "</processList></module>");
			Manager manager = new Manager();
			manager.TCGfromXML("misc.xml");
			Module module = manager.GetModule();

			// len(s) = 3 yields a sequence of three items.
			Assert.Equal(3, TextControl.GetListFromString(module.GetProcess("Pick").GetTable()["s"].GetValue()).Count);
			// pre true constrains no input, so x stays nil.
			Assert.Equal("nil", module.GetProcess("Inc").GetTable()["x"].GetValue());
			// n > 1 over nat0 gives the single smallest value 2, and its error case gives the
			// boundary 1.
			Assert.Equal(new[] {2}, Values(module.GetProcess("Half"), "n"));
			Assert.Equal("1", module.GetProcess("Half").GetErrorCaseTable()["n"].GetValue());

			// Reading whole conditions through GenFSFfromXML must also succeed, with GenFixRPN run
			// in between, as GenerateAll does.
			manager.GenFSFfromXML(new ReadSpecification(SAMPLE));
			manager.GenFixRPN();
			Assert.Equal("OK", manager.TCGfromModuleInfo());
			Assert.NotEqual("1234", manager.GetModule().GetProcess("CheckPin").GetErrorCaseTable()["pin"].GetValue());
		}

		[Fact]
		public void GeneratesOneProcessFromAConditionText(){
			Manager manager = new Manager();
			// Only this process is generated, from the given text instead of the file's condition,
			// so the module holds just that process.
			manager.TCGfromProcess("Withdraw", "pre amount > 100 and balance = amount post newBalance = 0", SAMPLE);

			Process withdraw = manager.GetModule().GetProcessList().Single();
			Assert.True(Values(withdraw, "amount")[0] > 100);
			Assert.Equal(Values(withdraw, "amount")[0], Values(withdraw, "balance")[0]);

			// A step of 1 with random steps (genMethod 1) must still reach amount > 100.
			Setting.GenValue = 1;
			manager.genMethod = 1;
			manager.TCGfromProcess("Withdraw", "pre amount > 100 and balance = amount post newBalance = 0", SAMPLE);
			Assert.True(Values(manager.GetModule().GetProcess("Withdraw"), "amount")[0] > 100);

			// The names x and xy share a prefix, yet x <> xy must still give them different
			// values.
			File.WriteAllText("overlap.xml", "<module name=\"M\"><typeDeclaration></typeDeclaration><processList>"
				+ "<process name=\"Differ\" head=\"(x:nat0,xy:nat0)c:nat0\">pre x &lt;&gt; xy post c = x</process></processList></module>");
			manager.TCGfromProcess("Differ", "pre x <> xy post c = x", "overlap.xml");
			Process differ = manager.GetModule().GetProcess("Differ");
			Assert.NotEqual(Values(differ, "x")[0], Values(differ, "xy")[0]);
		}

		[Fact]
		public void ModifyGivesItsVariableTheNewFieldValue(){
			// Point is a composite of x and y; modify(p, x -> v) = r forces the first field of r
			// to equal v.
			File.WriteAllText("modify.xml", "<module name=\"M\"><typeDeclaration>\nPoint = composed of\nx: nat0\ny: nat0\nend;\n</typeDeclaration><processList>"
				+ "<process name=\"Move\" head=\"(p:Point,v:nat0,r:Point)q:Point\">pre modify(p, x -&gt; v) = r post q = r</process></processList></module>");
			Manager manager = new Manager();
			manager.TCGfromXML("modify.xml");

			NTVTable move = manager.GetModule().GetProcess("Move").GetTable();
			Assert.Equal(TextControl.GetListFromString(move["r"].GetValue())[0], move["v"].GetValue());
		}

		[Fact]
		public void RegeneratesOneProcessOfTheLoadedModuleWithErrorCases(){
			Setting.GenerateErrorCase = true;
			Manager manager = new Manager();
			manager.TCGfromXML(SAMPLE);
			// Regenerates CheckPin inside the loaded module with a new condition; its error case
			// must break tries < 100.
			manager.TCGfromProcessNoUpdateOutTable("CheckPin", "pre tries < 100 post accepted = true", SAMPLE);

			Assert.True(int.Parse(manager.GetModule().GetProcess("CheckPin").GetErrorCaseTable()["tries"].GetValue()) >= 100);
		}

		[Fact]
		public void BoundaryCasesKeepEveryBranchOfAnOr(){
			Setting.GenerateBoundaryCase = true;
			Manager manager = new Manager();
			// With boundary cases on, every or branch keeps its rows: pin 1234 in row 0, and for
			// tries >= 3 the boundary 3 in row 2 and 13 in row 3, which is 3 plus the step of 10
			// that EngineTest sets.
			manager.TCGfromProcess("CheckPin", "pre true post pin = 1234 and accepted = true or tries >= 3 and accepted = false", SAMPLE);

			NTVTable table = manager.GetModule().GetProcess("CheckPin").GetTable();
			Assert.Equal("1234", table["pin"].values[0]);
			Assert.Equal(3, int.Parse(table["tries"].values[2]));
			Assert.Equal(13, int.Parse(table["tries"].values[3]));
		}

		[Fact]
		public void ConvertsShiftJisTextAndStringToXmlThatGenerates(){
			string text = "const\nLimit = 100;\ntype\n金額 = nat0;\nprocess Pay(price:金額,paid:金額)change:金額\npre paid >= price and price > 0 \npost change = paid - price\nend_process;\n";
			// The text is written in Shift_JIS with a non-ASCII type name; TextToXML must read it
			// and keep the const section in the XML.
			File.WriteAllText("pay.txt", text, Encoding.GetEncoding("Shift_JIS"));
			Manager manager = new Manager();

			Assert.Equal("OK", manager.TextToXML("pay.txt", "pay.xml"));
			Assert.Contains("Limit = 100;", File.ReadAllText("pay.xml"));
			manager.TCGfromXML("pay.xml");
			Process pay = manager.GetModule().GetProcess("Pay");
			Assert.Equal("nat0", pay.GetTable()["price"].type);
			Assert.True(Values(pay, "paid")[0] >= Values(pay, "price")[0]);

			// TextToXML also takes the text itself in place of a path and must produce the same
			// XML.
			Assert.Equal("OK", manager.TextToXML(text, "pay2.xml"));
			Assert.Equal(File.ReadAllText("pay.xml"), File.ReadAllText("pay2.xml"));
		}

		[Fact]
		public void EvaluatesAConditionOnGivenValues(){
			Manager manager = new Manager();
			NTVTable table = new NTVTable();
			table.AddTable("amount", "nat0", "5");
			table.AddTable("balance", "nat0", "10");
			// Returns the truth value as text: 5 > 0 and 5 <= 10 gives "true", and after the
			// change 11 <= 10 gives "false".
			Assert.Equal("true", manager.Evaluate("amount > 0 and amount <= balance", table));

			table.SetNameValue("amount", "11");
			Assert.Equal("false", manager.Evaluate("amount > 0 and amount <= balance", table));
		}

		[Fact]
		public void SavesGeneratedValuesAsCsv(){
			Manager manager = new Manager();
			manager.TCGfromXML(SAMPLE);
			manager.SaveTC_AsCSVfile("tc.csv");

			// Each CSV line holds the variable name, then its type, then the first value.
			string amount = File.ReadAllLines("tc.csv").Single(line => line.StartsWith("amount,"));
			string[] fields = amount.Split(',');
			Assert.Equal("nat0", fields[1].Trim());
			Assert.True(int.Parse(fields[2]) > 0);
		}
	}
}
