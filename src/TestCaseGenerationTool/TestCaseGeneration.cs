/*
 * Windows Forms front end over Manager and ReadXML. It opens an XML specification, lists its
 * processes, lets the user edit a process's name, head and condition, and runs generation with the
 * chosen options. Every job that can throw goes through Run, so an exception's message lands in
 * the output box and does not escape the event. OpenSpecification must come first, because it
 * stores the file name that saving, generating and checking read. Options reach the static Setting
 * class and the manager only through ApplyOptions, right before generation.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using ConsoleApplication1;
using TypeInfomation;

namespace TestCaseGenerationTool
{
	public class TestCaseGeneration : Form	{
		private Manager manager = new Manager();
		private ReadXML reader = new ReadXML();
		/// <summary>
		/// Null until OpenSpecification loads a file; GenerateAll checks it before doing anything.
		/// </summary>
		private string fileName;

		/// <summary>
		/// WindowTests reads and sets processBox, headBox, conditionBox and outputBox directly.
		/// </summary>
		internal ListBox processBox = new ListBox();
		internal TextBox nameBox = new TextBox();
		internal TextBox headBox = new TextBox();
		internal TextBox conditionBox = new TextBox();
		internal TextBox outputBox = new TextBox();
		internal CheckBox errorCaseBox = new CheckBox();
		internal CheckBox boundaryCaseBox = new CheckBox();
		internal NumericUpDown genValueBox = new NumericUpDown();
		internal NumericUpDown tryTimesBox = new NumericUpDown();
		internal ComboBox methodBox = new ComboBox();
		internal ComboBox readingBox = new ComboBox();

		public TestCaseGeneration()	{
			Text = "Test Case Generation";
			Width = 900;
			Height = 650;

			FlowLayoutPanel buttons = new FlowLayoutPanel();
			buttons.Dock = DockStyle.Top;
			buttons.AutoSize = true;
			AddButton(buttons, "Open", OpenClick);
			AddButton(buttons, "Save process", (s, e) => Run(SaveProcess));
			AddButton(buttons, "Save as NEW.xml", (s, e) => Run(SaveAsNew));
			AddButton(buttons, "Generate all", (s, e) => Run(GenerateAll));
			AddButton(buttons, "Generate process", (s, e) => Run(GenerateProcess));
			AddButton(buttons, "Module text", (s, e) => Run(ShowModuleText));
			AddButton(buttons, "Text to XML", TextToXMLClick);
			AddButton(buttons, "Save CSV", SaveCSVClick);
			AddButton(buttons, "Check process", (s, e) => Run(CheckProcess));

			FlowLayoutPanel options = new FlowLayoutPanel();
			options.Dock = DockStyle.Top;
			options.AutoSize = true;
			errorCaseBox.Text = "Error cases";
			errorCaseBox.AutoSize = true;
			boundaryCaseBox.Text = "Boundary cases";
			boundaryCaseBox.AutoSize = true;
			genValueBox.Width = 60;
			// NumericUpDown keeps its default range of 0 to 100 here, so Setting.GenValue must lie
			// in that range when the window is built, or assigning Value throws.
			genValueBox.Value = Setting.GenValue;
			tryTimesBox.Width = 60;
			// Maximum is raised before Value is set, because a Value outside Minimum..Maximum
			// throws; tryTimes up to 1000 is then accepted.
			tryTimesBox.Maximum = 1000;
			tryTimesBox.Value = Setting.tryTimes;
			methodBox.DropDownStyle = ComboBoxStyle.DropDownList;
			methodBox.Items.AddRange(new object[] {"Fixed step", "Random step"});
			// Index 0 is Fixed step and index 1 is Random step, so manager.genMethod must be 0 or
			// 1 here.
			methodBox.SelectedIndex = manager.genMethod;
			readingBox.DropDownStyle = ComboBoxStyle.DropDownList;
			readingBox.Width = 160;
			readingBox.Items.AddRange(new object[] {"Split pre and post", "Whole condition"});
			// Index 0 makes GenerateAll use GenRPNfromXML, and index 1 uses GenFSFfromXML.
			readingBox.SelectedIndex = 0;
			options.Controls.AddRange(new Control[] {errorCaseBox, boundaryCaseBox, new Label {Text = "Step", AutoSize = true}, genValueBox,
				new Label {Text = "Tries", AutoSize = true}, tryTimesBox, methodBox, readingBox});

			processBox.Dock = DockStyle.Left;
			processBox.Width = 180;
			// Choosing a process copies its name, head and condition into the edit boxes.
			processBox.SelectedIndexChanged += (s, e) => Run(ShowProcess);

			nameBox.Dock = DockStyle.Top;
			headBox.Dock = DockStyle.Top;
			conditionBox.Dock = DockStyle.Top;
			conditionBox.Multiline = true;
			conditionBox.Height = 90;
			conditionBox.ScrollBars = ScrollBars.Vertical;
			outputBox.Dock = DockStyle.Fill;
			outputBox.Multiline = true;
			outputBox.ReadOnly = true;
			outputBox.ScrollBars = ScrollBars.Both;
			outputBox.WordWrap = false;

			Panel process = new Panel();
			process.Dock = DockStyle.Fill;
			// Docked controls are laid out from the end of the collection backwards, so nameBox
			// sits on top, headBox and conditionBox follow below it, and outputBox fills the rest.
			process.Controls.AddRange(new Control[] {outputBox, conditionBox, headBox, nameBox});

			// Same rule: buttons go on top, options below them, processBox to the left, and the
			// process panel fills what remains.
			Controls.AddRange(new Control[] {process, processBox, options, buttons});
		}

		private void AddButton(FlowLayoutPanel panel, string text, EventHandler click)	{
			Button button = new Button();
			button.Text = text;
			button.AutoSize = true;
			button.Click += click;
			panel.Controls.Add(button);
		}

		/// <summary>
		/// A failing job stops where it threw and shows only its message; the window stays open.
		/// </summary>
		private void Run(Action job)	{
			try {
				job();
			}catch(Exception e) {
				outputBox.Text = e.Message;
			}
		}

		private void Show(string text)	{
			// CRLF is first turned into LF, then every LF into Environment.NewLine, so mixed input
			// such as "a\r\nb\nc" shows as three lines.
			outputBox.Text = text.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
		}

		private string SelectedProcess()	{
			// Null when nothing is selected; the cast holds because OpenSpecification only ever
			// adds strings.
			return (string)processBox.SelectedItem;
		}

		private void OpenClick(object sender, EventArgs e)	{
			using (OpenFileDialog dialog = new OpenFileDialog()) {
				dialog.Filter = "XML (*.xml)|*.xml";
				// The job runs inside the using block, so dialog.FileName is read before the
				// dialog is disposed.
				if(dialog.ShowDialog() == DialogResult.OK)	Run(() => OpenSpecification(dialog.FileName));
			}
		}

		internal void OpenSpecification(string file)	{
			// The file is loaded before fileName changes, so a load that throws leaves the
			// previously opened file in use.
			reader.readFModule(file);
			fileName = file;
			processBox.Items.Clear();
			foreach(XmlNode process in reader.GetprocessList()) {
				// The first attribute of each process node is shown as its name; the XML in the
				// tests puts name first.
				processBox.Items.Add(process.Attributes[0].Value);
			}
			Show(file);
		}

		private void ShowProcess()	{
			if(SelectedProcess() == null)	return;
			nameBox.Text = SelectedProcess();
			headBox.Text = reader.GetProcessHead(SelectedProcess());
			conditionBox.Text = reader.GetProcessCondition(SelectedProcess());
		}

		private void SaveProcess()	{
			string name = SelectedProcess();
			// Content and head are written under the old name, and the rename comes last so those
			// writes still find the process.
			reader.SetProcessContent(name, conditionBox.Text, fileName);
			reader.SetProcessHead(name, headBox.Text, fileName);
			if(nameBox.Text != name)	reader.SetProcessName(name, nameBox.Text, fileName);
			// Reloading rebuilds the list from the file, so the selection is restored by the new
			// name; setting SelectedItem fires SelectedIndexChanged and refills the edit boxes.
			OpenSpecification(fileName);
			processBox.SelectedItem = nameBox.Text;
		}

		private void SaveAsNew()	{
			// MakeXML gets only the edit boxes' content; the status shown is the fixed name
			// NEW.xml.
			new ReadSpecification().MakeXML(nameBox.Text, headBox.Text, conditionBox.Text);
			Show("NEW.xml");
		}

		/// <summary>
		/// Setting is static, so these values stay in force for every later run and for
		/// ShowTestCases' choice of whether to print error cases.
		/// </summary>
		private void ApplyOptions()	{
			Setting.GenerateErrorCase = errorCaseBox.Checked;
			Setting.GenerateBoundaryCase = boundaryCaseBox.Checked;
			Setting.GenValue = (int)genValueBox.Value;
			Setting.tryTimes = (int)tryTimesBox.Value;
			manager.genMethod = methodBox.SelectedIndex;
		}

		internal void GenerateAll()	{
			if(fileName == null) {
				Show("Open a specification first.");
				return;
			}
			ApplyOptions();
			ReadSpecification rs = new ReadSpecification(fileName);
			// GenFixRPN must run after either reader and before TCGfromModuleInfo; it rewrites
			// RPN.txt into Fix_RPN11.txt.
			if(readingBox.SelectedIndex == 0)	manager.GenRPNfromXML(rs);
			else	manager.GenFSFfromXML(rs);
			manager.GenFixRPN();
			string result = manager.TCGfromModuleInfo();
			// Any result other than "OK" is an error text, shown in place of test cases.
			if(result != "OK")	Show(result);
			else	ShowTestCases();
		}

		private void GenerateProcess()	{
			if(SelectedProcess() == null) {
				Show("Open a specification and choose a process first.");
				return;
			}
			ApplyOptions();
			// Uses the condition as edited, not as saved; a selected process means
			// OpenSpecification ran, so fileName is set.
			manager.TCGfromProcess(SelectedProcess(), conditionBox.Text, fileName);
			ShowTestCases();
		}

		private void ShowTestCases()	{
			StringBuilder sb = new StringBuilder();
			foreach(Process process in manager.GetModule().GetProcessList()) {
				sb.AppendLine("process " + process.name);
				AppendTable(sb, process.GetTable());
				// Error case tables are printed only while Setting.GenerateErrorCase is on.
				if(Setting.GenerateErrorCase) {
					sb.AppendLine("error cases");
					AppendTable(sb, process.GetErrorCaseTable());
				}
				sb.AppendLine();
			}
			Show(sb.ToString());
		}

		private void AppendTable(StringBuilder sb, NTVTable table)	{
			foreach(var nameAndValue in table) {
				// Each line reads as "  name : type : values", for example "  amount : nat0 :
				// [5]", the shape WindowTests matches.
				sb.AppendLine("  " + nameAndValue.Key + " : " + nameAndValue.Value.type + " : " + nameAndValue.Value.GetValues());
			}
		}

		private void ShowModuleText()	{
			Show(manager.GetModule().GetModuleText());
		}

		private void TextToXMLClick(object sender, EventArgs e)	{
			using (OpenFileDialog open = new OpenFileDialog())
			using (SaveFileDialog save = new SaveFileDialog()) {
				open.Filter = "Text (*.txt)|*.txt";
				save.Filter = "XML (*.xml)|*.xml";
				// Short-circuiting means the save dialog opens only after the open dialog
				// succeeded, and cancelling either one ends the job before any conversion.
				if(open.ShowDialog() != DialogResult.OK || save.ShowDialog() != DialogResult.OK)	return;
				Run(() => {
					string result = manager.TextToXML(open.FileName, save.FileName);
					// The new XML is opened only on success; the result text then replaces the
					// path that OpenSpecification showed.
					if(result == "OK")	OpenSpecification(save.FileName);
					Show(result);
				});
			}
		}

		private void SaveCSVClick(object sender, EventArgs e)	{
			using (SaveFileDialog dialog = new SaveFileDialog()) {
				dialog.Filter = "CSV (*.csv)|*.csv";
				if(dialog.ShowDialog() != DialogResult.OK)	return;
				string result = manager.SaveTC_AsCSVfile(dialog.FileName);
				// Success shows the chosen path; otherwise the returned message is shown.
				Show(result == "OK" ? dialog.FileName : result);
			}
		}

		private void CheckProcess()	{
			Process process = manager.GetModule().GetProcess(SelectedProcess());
			// Needs a generated process of this name and at least one record, because the last
			// record supplies the composite type table.
			if(process == null || manager.GetRecord().Count == 0) {
				Show("Generate test cases for the chosen process first.");
				return;
			}
			// Outputs are filled at random first, then the edited condition is evaluated against
			// the inputs and those outputs.
			manager.GenerateOutputValueByRandom(process.GetOutputTable());
			string result = manager.Evaluate(conditionBox.Text, process.GetTable(), process.GetOutputTable(), manager.GetRecord().Last().compositeTypeTable, 0);
			StringBuilder sb = new StringBuilder();
			// Shows the random outputs that were used, followed by the evaluation result.
			AppendTable(sb, process.GetOutputTable());
			sb.AppendLine(result);
			Show(sb.ToString());
		}
	}
}
