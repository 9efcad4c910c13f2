/*
 * Reads RPN.txt as Shift_JIS, passes each line through FixRPNline, gathers the results in memory
 * and appends them as UTF-8 to Fixed_RPN11.txt, creating it if needed. Errors are printed to the
 * console, not thrown.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;

namespace ConsoleApplication1
{
	public class FixRPN{
		
		public void GenFixRPN() {
			StreamReader rdr = null;
			StringBuilder fixed_rpn = new StringBuilder();

			try {
				rdr = new StreamReader("RPN.txt", Encoding.GetEncoding("Shift_JIS"));

				while (!rdr.EndOfStream) {
					fixed_rpn.Append(FixRPNline(rdr.ReadLine()));
				}
				
				using (StreamWriter sw = new StreamWriter("Fixed_RPN11.txt", true, Encoding.UTF8)) {
					sw.Write(fixed_rpn.ToString());
				}
			}catch(IOException e){
				Console.WriteLine(e.Message);
			}catch(Exception e){
				Console.WriteLine(e.Message);
				Console.WriteLine(e.TargetSite);
				Console.WriteLine(e.StackTrace);
			}
			finally{
				// Closing here releases the reader even when reading or writing fails.
				if(rdr != null)	rdr.Close();
			}
		}

		private string FixRPNline(string line) {
			return "???";
		}		

		
	}
}
