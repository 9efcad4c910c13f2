/*
 * Holds a module's processes and its type declaration, and renders them as module text: a "type"
 * line, the declaration, then each process's own text in insertion order.
 */
using System.Collections.Generic;
using System.Text;
using TypeInfomation;

namespace TestCaseGenerationTool
{
	public class Module{
		private List<Process> processList = new List<Process>();
		private string typeDeclaration = "";

		public List<Process> GetProcessList(){
			return processList;
		}

		public void AddProcess(Process process){
			processList.Add(process);
		}

		public void SetTypeDeclaration(string typeDeclaration){
			this.typeDeclaration = typeDeclaration;
		}

		public string GetTypeDeclaration(){
			return typeDeclaration;
		}

		public Process GetProcess(string name){
			// Find returns the first process with this name, or null when none matches, so a later
			// duplicate is never returned.
			return processList.Find(process => process.name == name);
		}

		public string GetModuleText(){
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("type");
			sb.AppendLine(typeDeclaration);
			foreach(Process process in processList){
				sb.AppendLine(process.GetProcessText());
			}
			return sb.ToString();
		}
	}
}
