/*
 * Maps struct type names to their Comp descriptions. FieldAndValues looks up field types here,
 * including other struct types, to build nested values. printTable lists each key followed by its
 * fields.
 */
using System.Collections.Generic;

namespace TypeInfomation
{
    //struct属性のテーブルを管理するテーブル作成クラス
    public class CompositeTypeTable : Dictionary<string, Comp>, ITable
    {
        public CompositeTypeTable() : base()
        {
        }

        public void printTable()
        {
            TextControl.Println("------Composite Table------");
            foreach (KeyValuePair<string, Comp> tt in this)
            {
                TextControl.Println("key = " + tt.Key);
                tt.Value.showField();
            }
        }

        public string getTable()
        {
            string result = "";
            foreach (KeyValuePair<string, Comp> tt in this)
            {
            }
            return result.TrimEnd(',');
        }

    }
}
