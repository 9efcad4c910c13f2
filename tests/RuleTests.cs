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
		[Theory]
		[InlineData("x + y * 2 > z", "x y 2 * + z >")]
		[InlineData("(x + y) * 2 = z", "x y + 2 * z =")]
		[InlineData("x - y + z = 1", "x y - z + 1 =")]
		[InlineData("x > -5", "x 0 5 - >")]
		[InlineData("x > 1 or y > 2 and z > 3", "x 1 > y 2 > z 3 > and or")]
		[InlineData("card(s) = 2 and not hd(q) = 1", "s card 2 = q hd 1 = not and")]
		public void ConditionBecomesRPN(string condition, string rpn){
			Assert.Equal(rpn, new ReadSpecification().GetRPN(condition));
		}

		[Fact]
		public void ConditionSplitsIntoTestAndDefinitionConditions(){
			ReadSpecification rs = new ReadSpecification(SAMPLE);
			rs.ReadProcesses();
			Assert.Equal(new[] {"pin = 1234", "tries >= 3"}, rs.GetTestConditions()[2]);
			Assert.Equal(new[] {"accepted = true", "accepted = false"}, rs.GetDefConditions()[2]);

			rs = new ReadSpecification(SAMPLE);
			rs.ReadOnlyOneProcess("Withdraw", "pre amount > 0 or balance = 0 post newBalance = balance and amount < 5");
			Assert.Equal(new[] {"amount > 0 and amount < 5", "balance = 0 and amount < 5"}, rs.GetTestConditions()[0].Select(c => Regex.Replace(c, " +", " ")));
			Assert.Equal(new[] {"newBalance = balance"}, rs.GetDefConditions()[0]);
		}

		[Fact]
		public void FixRPNCancelsDoubleNotAndSplitsFields(){
			File.WriteAllLines("RPN.txt", new[] {"not x 1 > not", "x 1 > not", "r.x 1 >", "", "a.b.c 2 ="});
			new Manager().GenFixRPN();
			Assert.Equal(new[] {"x 1 >", "x 1 > not", "r x . 1 >", "", "a b c . . 2 ="}, File.ReadAllLines("Fix_RPN11.txt"));
		}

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
		[InlineData("{a -> 1} {a -> 2, b -> 3} override", "{a -> 1, b -> 3}")]
		[InlineData("{a -> x} {x -> 5} comp dom", "{a}")]
		public void EvaluatesEachOperatorFamily(string rpn, string result){
			Assert.Equal(result, new ReadCondition().Read(rpn));
		}
	}
}
