/*
 * Dictionary of strings whose Add replaces an existing key instead of throwing. Its lookup returns
 * the text "Unknow" for a missing key rather than throwing. It is the base class of FieldAndValues
 * and the field type table of Comp.
 */
using System.Collections.Generic;
using System.Linq;

namespace TypeInfomation
{
    //文字列のキーと値を管理するテーブルクラス
    public class StringTable : Dictionary<string, string>, ITable
    {
        public StringTable() : base()
        {
        }

        public string GetValue(string key)
        {
            if (Keys.Contains(key))
            {
                return this[key];
            }
            else
            {
                return "Unknow";
            }
        }

        public void printTable()
        {
            TextControl.Println("------String Table------");
            foreach (KeyValuePair<string, string> kvp in this)
            {
                TextControl.Println(kvp.Key + " : " + kvp.Value);
            }
        }

        /// <summary>
        /// Gives key:value pairs joined by commas without brackets, e.g. a:1,b:2; an empty table
        /// gives an empty string.
        /// </summary>
        public string getTable()
        {
            string result = "";
            foreach (KeyValuePair<string, string> kvp in this)
            {
                result += kvp.Key + ":" + kvp.Value + ",";
            }
            return result.TrimEnd(',');
        }

        public new void Add(string name, string value)
        {
            if (Keys.Contains(name))
            {
                Remove(name);
                base.Add(name, value);
            }
            else
            {
                base.Add(name, value);
            }
        }
    }
}
