/*
 * Base class that resets shared state before each test: the working directory and the static
 * Setting options. Tests run one at a time because they share that state and the files.
 */
using System;
using System.IO;
using System.Linq;
using TestCaseGenerationTool;
using TypeInfomation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TestCaseGenerationTool.Tests
{
	public abstract class EngineTest{
		protected const string SAMPLE = "Files/SYSTEM-ATM.xml";

		protected EngineTest(){
			// Relative sample and output paths then resolve against the test binaries' folder.
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			Setting.GenerateErrorCase = false;
			Setting.GenerateBoundaryCase = false;
			Setting.GenValue = 10;
			Setting.tryTimes = 10;
		}

		protected static int[] Values(Process process, string name){
			return process.GetTable()[name].values.Select(int.Parse).ToArray();
		}
	}
}
