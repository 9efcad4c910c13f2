/*
 * Keeps one process's operand tables (normal, error-case and output) together with its name,
 * header text, condition text and the lists of condition strings derived for it. The tables arrive
 * through a constructor and are handed back unchanged. A constructor that omits a table leaves
 * that table's getter returning null. The condition lists are public and are not created here, so
 * callers must fill testCondition and defCondition before calling genConditionFromFS or
 * ShowTestCondition.
 */
using System.Collections.Generic;
using System.Text;

namespace TypeInfomation
{
    public class Process
    {
        NTVTable table;             //プロセスに使われるオペランド名, 型, 値のテーブル
        NTVTable errorCase_table;   //プロセスのエラーケースに使われるオペランド名, 型, 値のテーブル
        NTVTable output_table;
        public string name;//プロセス名
        public string head;
        public string condition;
        public List<string> testCondition;//要求関係から生成されたCの条件
        public List<string> spreCondition;//事前条件のC
        public List<string> guardCondition;//ガードのC
        public List<string> defCondition;//プロセスで定義されている関数の条件

        public Process(NTVTable table)
        {
            this.table = table;
        }

        public Process(NTVTable table, NTVTable errorCase_table)
        {
            this.table = table;
            this.errorCase_table = errorCase_table;
        }

        public Process(NTVTable table, NTVTable errorCase_table, NTVTable output_table)
        {
            this.table = table;
            this.errorCase_table = errorCase_table;
            this.output_table = output_table;
        }

        public NTVTable GetTable()
        {
            return this.table;
        }

        public NTVTable GetErrorCaseTable()
        {
            return this.errorCase_table;
        }

        public NTVTable GetOutputTable()
        {
            return this.output_table;
        }

        /// <summary>
        /// Joins condition i with its def condition using "and", leaving the def condition out when
        /// it is exactly "true", and separates cases with a newline and "or". For example, tests [x
        /// &gt; 0, x = 0] with defs [true, y = 1] give "pre true\npost x &gt; 0\n or x = 0 and y =
        /// 1". defCondition needs at least as many entries as testCondition.
        /// </summary>
        public string genConditionFromFS()
        {
            StringBuilder result = new StringBuilder();
            result.Append("pre true\n");
            result.Append("post ");
            for (int i = 0; i < testCondition.Count; i++)
            {
                result.Append(testCondition[i]);
                if (!defCondition[i].Equals("true"))
                {
                    result.Append(" and ");
                    result.Append(defCondition[i]);
                }

                if (i < testCondition.Count - 1) result.Append("\n or ");
            }
            return result.ToString();
        }

        //プロセス情報を出力
        public void ShowInfo()
        {
            TextControl.Println("process " + name + head);
            TextControl.Println(condition);
        }

        public string GetProcessText()
        {
            //プロセステキストを返す
            string text;
            // Same layout as the StringBuilder overload, but without the trailing blank line.
            text = "process " + name + head + "\n" + condition + "\nend_process;\n";
                
            return text;
        }

        /// <summary>
        /// Appends to the caller's builder and returns everything in it, including text added
        /// before this call, so repeated calls on one builder collect several processes.
        /// </summary>
        public string GetProcessText(StringBuilder sb)
        {
            sb.AppendLine("process " + name + head);
            sb.AppendLine(condition);
            sb.AppendLine("end_process;");
            sb.AppendLine("");
            return sb.ToString();
        }

        //要求関係で生成されたテストケースを出力する関数
        public void ShowTestCondition()
        {
            for (int i = 0; i < testCondition.Count; i++)
            {
                TextControl.Print("test-Condtion " + testCondition[i]);
                TextControl.Println(" Def-Condtion " + defCondition[i]);
            }
        }
    }
}
