/*
 * Starts the tool. Main runs the Windows Forms interface with a TestCaseGeneration form as its
 * main window and returns only when that form closes. TestReadXML and TestProcess exercise ReadXML
 * and Process on fixed inputs and print their results to the console.
 */
using TestCaseGenerationTool;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace TestCaseGenerationTool
{
	public class Main_Program
	{


		/// <summary>
		/// Windows Forms needs the UI thread in a single-threaded apartment for features such as
		/// the clipboard and common dialogs.
		/// </summary>
		[STAThread]
		static void Main()	{
			RunGUI();
		}

		private static void RunGUI()	{
			
			Application.EnableVisualStyles();
			// This has to be called before the first window is created, or it throws.
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new TestCaseGeneration());
		}
		
		private static void TestReadXML()	{
			ReadXML reader = new ReadXML();
			reader.readFModule("Register_Suica_Card.fModule");
			Console.WriteLine("aaaaaaaa "+reader.GetElementsByTagName("typeDeclaration")[0].InnerText);
			Console.WriteLine("aaaaaaaa "+reader.GetProcessCondition("ReserveForHotel"));
			reader.Save("sample.xml");
		}

		private static void TestProcess()	{
			TypeInfomation.NTVTable nvTable = new TypeInfomation.NTVTable();
			TypeInfomation.Process process = new TypeInfomation.Process(nvTable);
			
			List<string> tc = new List<string>{	"x > 0"	,
				"x = 0"	,
				"x < 0"	};
			process.testCondition = tc;
			
			List<string> dc = new List<string>{	"y = x + 1"	,
				"y = 0"	,
				"y = x - 1"	};
			process.defCondition = dc;
			
			Console.WriteLine(process.genConditionFromFS());
			
		}

		
	}
}
