/*
 * Tests the reading rules: conditions into RPN, splitting a process condition into test and
 * definition conditions, reading module XML, fixing RPN lines, and evaluating RPN for each
 * operator family.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ConsoleApplication1;
using FSF_Evaluation;
using TestCaseGenerationTool;
using Xunit;

namespace TestCaseGenerationTool.Tests
{
	public class RuleTests : EngineTest{
		/// <summary>
		/// Worked cases: * binds before +, - and + run left to right, a unary minus becomes 0 minus
		/// the number, and binds before or, a function follows its argument, and ; joins two
		/// conditions like or.
		/// </summary>
		[Theory]
		[InlineData("x + y * 2 > z", "x y 2 * + z >")]
		[InlineData("(x + y) * 2 = z", "x y + 2 * z =")]
		[InlineData("x - y + z = 1", "x y - z + 1 =")]
		[InlineData("x > -5", "x 0 5 - >")]
		[InlineData("x > 1 or y > 2 and z > 3", "x 1 > y 2 > z 3 > and or")]
		[InlineData("card(s) = 2 and not hd(q) = 1", "s card 2 = q hd 1 = not and")]
		[InlineData("f(x + 1) = y", "x 1 + f y =")]
		[InlineData("x = 1; y = 2", "x 1 = y 2 = or")]
		[InlineData("x :=y", "x y :=")]
		public void ConditionBecomesRPN(string condition, string rpn){
			Assert.Equal(rpn, new ReadSpecification().GetRPN(condition));
		}

		[Fact]
		public void ConditionSplitsIntoTestAndDefinitionConditions(){
			ReadSpecification rs = new ReadSpecification(SAMPLE);
			rs.ReadProcesses();
			// Index 2 is CheckPin: each or branch of its post condition splits into a test part on
			// inputs and a definition part on the output accepted.
			Assert.Equal(new[] {"pin = 1234", "tries >= 3"}, rs.GetTestConditions()[2]);
			Assert.Equal(new[] {"accepted = true", "accepted = false"}, rs.GetDefConditions()[2]);

			rs = new ReadSpecification(SAMPLE);
			// An or in pre is distributed, so each branch gets the post conjuncts that mention no
			// output (here amount < 5), and newBalance = balance becomes a definition; runs of
			// spaces are collapsed before comparing.
			rs.ReadOnlyOneProcess("Withdraw", "pre amount > 0 or balance = 0 post newBalance = balance and amount < 5");
			Assert.Equal(new[] {"amount > 0 and amount < 5", "balance = 0 and amount < 5"}, rs.GetTestConditions()[0].Select(c => Regex.Replace(c, " +", " ")));
			Assert.Equal(new[] {"newBalance = balance"}, rs.GetDefConditions()[0]);

			rs = new ReadSpecification(SAMPLE);
			// newBalanceCap begins with the output name newBalance but is a different name, so its
			// conjunct stays a test condition.
			rs.ReadOnlyOneProcess("Withdraw", "pre amount > 0 post newBalance = brand and newBalanceCap > amount");
			Assert.Equal(new[] {"amount > 0 and newBalanceCap > amount"}, rs.GetTestConditions()[0].Select(c => Regex.Replace(c, " +", " ")));
			Assert.Equal(new[] {"newBalance = brand"}, rs.GetDefConditions()[0]);
		}

		[Fact]
		public void ReadsMethodsExtNamesAndHeadsOfAModuleFile(){
			// Methods in functions become known function names, so B(n) gives n B; ext variables
			// enter the ext table, and the space after the head's output type does not stay in the
			// type.
			File.WriteAllText("parts.xml", "<module name=\"M\"><functions>method A(x:nat0)y:nat0 post y = x end_method method B(x:nat0)y:nat0 post y = x end_method </functions>"
				+ "<typeDeclaration></typeDeclaration><variableDeclaration>ext rd x wr y: nat0</variableDeclaration><processList>"
				+ "<process name=\"P\" head=\"(n:nat0)m:nat0 \">pre n &gt; 0 post m = n</process></processList></module>");
			ReadSpecification rs = new ReadSpecification("parts.xml");
			Assert.Equal("n B 2 >", rs.GetRPN("B(n) > 2"));
			Assert.True(rs.GetExtTable().ContainsKey("x"));

			rs.ReadProcesses();
			Assert.Equal("nat0", rs.GetOutputsTable()[0]["m"]);
		}

		[Fact]
		public void ModuleDocumentKeepsEmptyAndNestedElements(){
			// Self-closing elements and a nested note element must not break lookups by tag name
			// or by head.
			File.WriteAllText("empty.xml", "<module name=\"M\"><functions/><processList><process name=\"A\" head=\"(x:nat0)y:nat0\"/>"
				+ "<process name=\"B\" head=\"(x:nat0)y:nat0\">pre x &gt; 0<note/></process></processList></module>");
			ReadXML xml = new ReadXML();
			xml.readFModule("empty.xml");
			Assert.Equal(1, xml.GetElementsByTagName("functions").Count);
			Assert.Equal("(x:nat0)y:nat0", xml.GetProcessHead("A"));
			Assert.Equal("(x:nat0)y:nat0", xml.GetProcessHead("B"));
		}

		[Fact]
		public void FixRPNCancelsDoubleNotAndSplitsFields(){
			// GenFixRPN reads RPN.txt and writes Fix_RPN11.txt line for line: a leading not
			// cancels a trailing one, a single not stays, dotted fields become postfix dot
			// operators (a.b.c gives a b c . .), and empty lines are kept.
			File.WriteAllLines("RPN.txt", new[] {"not x 1 > not", "x 1 > not", "r.x 1 >", "", "a.b.c 2 ="});
			new Manager().GenFixRPN();
			Assert.Equal(new[] {"x 1 >", "x 1 > not", "r x . 1 >", "", "a b c . . 2 ="}, File.ReadAllLines("Fix_RPN11.txt"));
		}

		/// <summary>
		/// Each family is worked once: arithmetic, text comparison, logic, sets, sequences and
		/// maps; conc joins both sequences and plain strings, and empty sequences and maps are
		/// accepted.
		/// </summary>
		[Theory]
		[InlineData("3 4 + 2 * 14 =", "true")]
		[InlineData("1.5 2 * 3 =", "true")]
		[InlineData("abc abd <>", "true")]
		[InlineData("true false and not", "true")]
		[InlineData("{1, 2} {2, 3} union card", "3")]
		[InlineData("{1, 2} {2, 3} diff", "{1}")]
		[InlineData("{1} {1, 2} subset", "true")]
		[InlineData("[1, 2] [3] conc tl", "[2, 3]")]
		[InlineData("abc len", "3")]
		[InlineData("{a -> 1} {a -> 2, b -> 3} override", "{a -> 2, b -> 3}")]
		[InlineData("ab cd conc", "abcd")]
		[InlineData("[ab, cd] dconc", "abcd")]
		[InlineData("[] [1] conc", "[1]")]
		[InlineData("{1, 2} {2, 1} psubset", "false")]
		[InlineData("{{1, 2}, {3}} card", "2")]
		[InlineData("{} dom", "{}")]
		[InlineData("{a -> {b -> 1}} rng", "{{b->1}}")]
		[InlineData("{a -> x} {x -> 5} comp dom", "{a}")]
		public void EvaluatesEachOperatorFamily(string rpn, string result){
			Assert.Equal(result, new ReadCondition().Read(rpn));
		}
	}
}
