/*
 * Records one struct type's name with a map from field name to field type name. The map is a
 * StringTable, so adding a field again replaces its type. Lookups return a field's type or the
 * marker "UnDefined", or the field's position in enumeration order or -1. The fields can be
 * printed one per line or joined into one "name:type,name:type" string. FieldAndValues reads the
 * public typeTable directly to know which fields it must fill.
 */
using System.Linq;

namespace TypeInfomation
{
    //struct属性の名前とフィールド名, フィールドタイプを管理するクラス
    public class Comp
    {
        private string name;
        public StringTable typeTable;

        public Comp(string name)
        {
            this.name = name;
            typeTable = new StringTable();
        }

        public void addField(string fieldName, string fieldtype)
        {
            typeTable.Add(fieldName, fieldtype);
        }

        public void showField()
        {
            foreach (string field in typeTable.Keys)
            {
                TextControl.Println(field + ":" + typeTable[field]);
            }
        }

        public string getName()
        {
            return name;
        }

        public string GetStringField()
        {
            string result = "";
            foreach (string field in typeTable.Keys)
            {
                result += field + ":" + typeTable[field] + ",";
            }
            return result.TrimEnd(',');
        }

        public int getFieldLength()
        {
            return typeTable.Keys.Count;
        }

        public string getTypeNameFromField(string FieldName)
        {
            if (typeTable.Keys.Contains(FieldName))
            {
                return typeTable[FieldName];
            }
            else
            {
                return "UnDefined";
            }
        }

        /// <summary>
        /// Walks the keys with ElementAt, so the position matches foreach order over typeTable;
        /// with fields a:int and b:char, asking for b gives 1.
        /// </summary>
        public int GetTypeIdx(string FieldName)
        {
            for (int i = 0; i < typeTable.Count(); i++)
            {
                if (typeTable.Keys.ElementAt(i).Equals(FieldName))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
