/*
 * Maps a name to the generated field values of one struct instance. Adding under a name that
 * already exists replaces the old instance instead of throwing. CopyFVContent overwrites one
 * instance's fields with another's.
 */
using System.Collections.Generic;
using System.Linq;

namespace TypeInfomation
{
    //struct属性の値を管理するテーブル作成クラス
    //struct属性のoperandのために，CompositeTypeTableを参照して値を生成する
    public class CompositeValueTable : Dictionary<string, FieldAndValues>, ITable
    {
        public CompositeValueTable() : base()
        {
        }

        public void printTable()
        {
            TextControl.Println("---------CompsiteValue Table---------");
            foreach (KeyValuePair<string, FieldAndValues> tt in this)
            {
                TextControl.Print(tt.Key + " : " + tt.Value.getCompTypeName() + " ");
                tt.Value.printTable();
            }
            TextControl.Println("-------------------------------------");
        }

        public string getTable()
        {
            string result = "";
            foreach (KeyValuePair<string, FieldAndValues> tt in this)
            {
                // Each entry is written as the key followed directly by the instance's bracketed
                // text, e.g. p[x:int:1,y:int:2], and entries are separated by commas.
                result += tt.Key + tt.Value.getTable() + ",";
            }
            return result.TrimEnd(',');
        }

        //struct属性ごとにテーブルのkeyを申請するメソッド
        public new void Add(string name, FieldAndValues value)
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

        /// <summary>
        /// Both names must already be present, since the indexer throws otherwise. Each source
        /// field goes through changeValue, so fields missing from the destination's type are
        /// reported and skipped. Destination fields absent from the source keep their values.
        /// </summary>
        public void CopyFVContent(string destination, string copybase)
        {
            FieldAndValues des = this[destination];
            FieldAndValues mot = this[copybase];

            foreach (KeyValuePair<string, string> kvp in mot)
            {
                des.changeValue(kvp.Key, kvp.Value);
            }
        }
    }
}
