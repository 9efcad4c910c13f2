/*
 * Drives the form without showing it. Generating before opening shows the prompt, opening the
 * sample fills the process list, and selecting the first process fills the head and condition.
 * Generating then prints Withdraw's values as name : type : [value] lines, and amount must be
 * positive.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TestCaseGenerationTool.Tests
{
	public class WindowTests : EngineTest{
		[Fact]
		public void OpensTheSampleAndShowsGeneratedValues(){
			using (TestCaseGeneration window = new TestCaseGeneration()) {
				window.GenerateAll();
				Assert.Equal("Open a specification first.", window.outputBox.Text);

				window.OpenSpecification(SAMPLE);
				Assert.Equal(new[] {"Withdraw", "Deposit", "CheckPin", "SelectNote"}, window.processBox.Items.Cast<string>());
				window.processBox.SelectedIndex = 0;
				Assert.Equal("(amount:Amount,balance:Amount)newBalance:Amount", window.headBox.Text);
				Assert.StartsWith("pre amount > 0", window.conditionBox.Text);

				window.GenerateAll();
				Match amount = Regex.Match(window.outputBox.Text, @"process Withdraw\s+(?:\S+ : \S+ : \[\d+\]\s+)*amount : nat0 : \[(\d+)\]");
				Assert.True(amount.Success, window.outputBox.Text);
				Assert.True(int.Parse(amount.Groups[1].Value) > 0);
			}
		}
	}
}
