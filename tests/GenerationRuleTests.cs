/*
 * Tests the per-type generators directly: numeric relations, set and map operations, composite
 * types read from text, record and power-set values, value tables and error printing. Output
 * captures console text around an action, and Within fails any generation that runs longer than
 * five seconds, so a test never hangs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AutoTestCaseGeneration;
using TypeInfomation;
using Xunit;

namespace TestCaseGenerationTool.Tests
{
	public class GenerationRuleTests : EngineTest{
		/// <summary>
		/// Console.Out is swapped for a StringWriter and restored in finally, so a throwing action
		/// still leaves the console as it was.
		/// </summary>
		private static string Output(Action action){
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try {
				action();
			}finally {
				Console.SetOut(console);
			}
			return output.ToString();
		}

		private static T Within<T>(Func<T> generate){
			// Wait(5000) returns false after five seconds, and the assertion then fails while the
			// task may keep running in the background.
			Task<T> task = Task.Run(generate);
			Assert.True(task.Wait(5000), "generation did not end");
			return task.Result;
		}

		[Fact]
		public void NumericRelationsSolveZeroAndDivCases(){
			TCGenerationFromNumericTypeRelationOperations num = new TCGenerationFromNumericTypeRelationOperations(new TextGenerator());
			// Arguments are left operand, operator, right operand and result: x * 0 = 0 must give
			// one value for x, and 0 / x = 0 must give a nonzero divisor.
			Assert.Single(num.TCGFromIntTypeRelation("x", "*", "0", "0").getOperand1());
			Assert.NotEqual(0, int.Parse(num.TCGFromIntTypeRelation("0", "/", "x", "0").getOperand2().Single()));
			Assert.NotEqual(float.NaN, float.Parse(num.TCGFromRealTypeRelation("x", "*", "0", "0").getOperand1().Single()));
			Assert.NotEqual(float.NaN, float.Parse(num.TCGFromRealTypeRelation("0", "/", "x", "0").getOperand2().Single()));
			// Repeated because the values are random: every generated pair must satisfy x div y =
			// 3 under integer division, for example 7 div 2 = 3.
			for(int i = 0; i < 10; i++) {
				TestCase div = num.TCGFromRealTypeRelation("x", "div", "y", "3");
				Assert.Equal(3, int.Parse(div.getOperand1()[0]) / int.Parse(div.getOperand2()[0]));
			}
			// With 6 fixed, only the divisor is generated, and 2 is the only integer with 6 div x
			// = 3.
			TestCase divisor = num.TCGFromRealTypeRelation("6", "div", "x", "3");
			Assert.Empty(divisor.getOperand1());
			Assert.Equal("2", divisor.getOperand2().Single());

			// "x 5 >" is RPN for x > 5, and its smallest nat0 solution, 6, is printed by
			// showTestcases before the second relation is read.
			num.setVariableType("x", "nat0");
			string output = Output(() => {
				num.readRelation("x 5 >");
				num.showTestcases();
				num.readRelation("x x + 8 =");
			});
			Assert.Contains("x = 6", output);
		}

		[Fact]
		public void SetAndMapOperationsGiveTheRequestedResult(){
			TCGenerationFromMapTypeRelationOperations map = new TCGenerationFromMapTypeRelationOperations("bool", "bool");
			for(int i = 0; i < 10; i++) {
				// For rng of a bool-to-bool map to equal {true, false}, both values must appear;
				// sorted, they read false, true.
				Dictionary<string, string> rng = TextControl.GetMapFromString(map.TCGenerateFromOp("rng", "{true, false}").getOperand1()[0]);
				Assert.Equal(new[] {"false", "true"}, rng.Values.OrderBy(v => v));
			}

			// Run under Within, so an inter generator that never finds an answer fails instead of
			// hanging.
			TestCase inter = Within(() => new TCGenerationFromSetTypeRelationOperations("bool").TCGenerateFromOp("inter", "{true, false}"));
			Assert.Equal(new[] {"true", "false"}, inter.getOperand1());
		}

		[Fact]
		public void CompositeTypesInAnIndentedTypeSectionAreKnown(){
			// Writes text06.txt into the working directory with an indented type section; the
			// printed output must report parameter a as Composite.
			File.WriteAllText("text06.txt", "type\n  Point = composedof\n    x:int\n  end\nprocess f(a:Point){\ncondition pre true post true\nend_process\n");
			TCGenerationFromCompositeTypeRelationOperations composite = new TCGenerationFromCompositeTypeRelationOperations();
			string output = Output(() => {
				composite.test();
				composite.readTextTest();
			});
			Assert.Contains("a : Composite", output);
		}

		[Fact]
		public void RecordsPowerSetsAndValueListsKeepTheirShape(){
			CompositeTypeTable types = new CompositeTypeTable();
			Comp point = new Comp("P");
			point.addField("x", "int");
			Comp route = new Comp("R");
			// R has four fields of type P, so its values need nested P records, and none of them
			// may come out nil.
			for(int i = 1; i <= 4; i++)	route.addField("p" + i, "P");
			types.Add("P", point);
			types.Add("R", route);
			Assert.DoesNotContain("nil", new FieldAndValues(route, new TextGenerator(), types).Values);

			TextGenerator generator = new TextGenerator();
			Assert.Equal(8, TextControl.GetListOfList(generator.GenerateRandomPowerSetValue(8, "setofnat0", null)).Count);
			// A bool set has only four subsets, so asking for eight must end in nil rather than
			// loop.
			Assert.Equal("nil", Within(() => generator.GenerateRandomPowerSetValue(8, "setofbool", null)));

			NTVTable table = new NTVTable();
			table.AddTable("a", "nat0", "1");
			table.AddTable("b", "nat0", "2");
			// After three Next calls b holds four values; ArrangementValue then gives a four
			// values as well.
			for(int i = 0; i < 3; i++)	table["b"].Next();
			table.ArrangementValue(new List<string>());
			Assert.Equal(4, table["a"].values.Count);

			// SetClearValue leaves b reading as nil.
			table["b"].SetClearValue();
			Assert.Equal("nil", table["b"].GetValue());
		}

		[Fact]
		public void ErrorMessagesKeepStandardErrorOpen(){
			TextWriter error = Console.Error;
			StringWriter messages = new StringWriter();
			// Console.Error is swapped and restored in finally; both messages must arrive in
			// order, each ending with Environment.NewLine, and the sequence generator may add more
			// text after them.
			Console.SetError(messages);
			try {
				TextControl.PrintError("first");
				TextControl.PrintError("second");
				TCGenerationFromSequenceTypeRelationOperations seq = new TCGenerationFromSequenceTypeRelationOperations("nat0");
				seq.TCGenerateFromOp("sub", "[5, 6]", "1", "1");
				seq.TCGenerateFromOp("sub", "[5, 6]", "1", "1");
			}finally {
				Console.SetError(error);
			}
			Assert.StartsWith("first" + Environment.NewLine + "second" + Environment.NewLine, messages.ToString());
		}
	}
}
