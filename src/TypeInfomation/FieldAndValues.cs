/*
 * Holds one generated instance of a struct: a map from field name to value text, with the field
 * types taken from the struct's Comp. Construction fills every field at once. Built-in types get a
 * value from the TextGenerator. A struct-typed field gets a nested FieldAndValues, and that
 * instance's bracketed text is stored as the field's value. appearList and appearCount carry the
 * chain of struct types already being built, which stops a self-referencing struct from nesting
 * without end. The stored text can be read back with its types (getTable), as plain values
 * (GetValues), or pushed into a TestCase.
 */
using System.Collections.Generic;
using System.Linq;

namespace TypeInfomation
{
    /// <summary>
    /// structの値を管理する
    /// 構造体の各型に対するランダムテスト生成に対応
    /// </summary>
    public class FieldAndValues : StringTable
    {
        private string compName;//struct属性の名前
        private StringTable myValueTypeTable;//struct属性のフィールド名, フィールドタイプのテーブル
        private CompositeTypeTable globalCompTypeTable;//他のstruct属性を参照するためのテーブル
        private TextGenerator generator;//ランダム値の作成を任せるクラス
        /// <summary>
        /// Counts how many times a repeated struct type has been entered again on this nesting
        /// path; at 2, the repeated field becomes "nil".
        /// </summary>
        public int appearCount = 0;
        /// <summary>
        /// Comma-terminated list of struct type names on the current path, e.g. "Node,"; it is
        /// split on commas for membership checks.
        /// </summary>
        public string appearList = "";

        public FieldAndValues(Comp comp, TextGenerator generator, CompositeTypeTable globalCompTypeTable)
        {
            this.compName = comp.getName();
            myValueTypeTable = comp.typeTable;
            this.generator = generator;
            this.globalCompTypeTable = globalCompTypeTable;
            generateRandomValues();
        }

        public FieldAndValues(Comp comp, TextGenerator generator, CompositeTypeTable globalCompTypeTable, string appearList,
            int appearCount)
        {
            this.compName = comp.getName();
            myValueTypeTable = comp.typeTable;
            this.generator = generator;
            this.globalCompTypeTable = globalCompTypeTable;
            this.appearList = appearList;
            this.appearCount = appearCount;
            generateRandomValues();
        }

        //ランダムに各フィールドの値を生成する
        public void generateRandomValues()
        {
            // The path starts with this struct's own name unless the caller passed one in; if the
            // struct has no fields, the list stays empty.
            foreach (string field in myValueTypeTable.Keys)
            {
                //最初の構文解析の記録
                if (this.appearList == "") this.appearList = compName + ",";
                generateDefaultRandomValue(field);
            }
        }

        //フィールドの型に振り分けて，generatorにランダム値の作成を任せるメソッド
        public void generateDefaultRandomValue(string fieldName)
        {
            // Throws KeyNotFoundException if fieldName is not one of this struct's fields.
            string fieldType = myValueTypeTable[fieldName];
            string value = generator.GenerateRandomValueFromType(fieldType);

            //フィールドが組み込み型以外の場合
            if (!TextControl.IsSingleType(fieldType))
            {
                // A self-referencing struct, e.g. Node with a field next:Node, nests twice. The
                // top Node (list "Node,", count 0) builds a Node with count 1, which builds a Node
                // with count 2, whose next is set to "nil".
                if (this.appearList.Split(',').Contains(fieldType))
                {
                    if (this.appearCount == 2) Add(fieldName, "nil");
                    else
                    {
                        // The deeper level tracks only the repeated type, one count higher; this
                        // record's own list and count stay for its other fields.
                        FieldAndValues custom = new FieldAndValues(globalCompTypeTable[fieldType], generator,
                            globalCompTypeTable, fieldType + ",", this.appearCount + 1);
                        Add(fieldName, custom.getTable());
                    }
                }
                else if (globalCompTypeTable.Keys.Contains(fieldType))
                {
                    //自分のテーブルに入る値はstringのテーブルにして扱う
                    FieldAndValues custom = new FieldAndValues(globalCompTypeTable[fieldType], generator,
                        globalCompTypeTable, this.appearList + fieldType + ",", this.appearCount);
                    Add(fieldName, custom.getTable());
                }
            }
            //組み込み型の場合
            else
            {
                Add(fieldName, value);
            }
        }


        //文字列に変換して出力するメソッド
        public new string getTable()
        {
            // Produces [field:type:value,...] in this table's enumeration order. Nested struct
            // values already have this form, so they appear bracketed inside it.
            string result = "[";

            foreach (KeyValuePair<string, string> kvp in this)
            {
                result += kvp.Key + ":" + myValueTypeTable[kvp.Key] + ":" + kvp.Value + ",";
            }


            result = result.TrimEnd(',') + "]";
            return result;
        }

        /// <summary>
        /// Drops field names and types. A struct-typed value is unpacked through the private
        /// overload, and a built-in value is copied as it is.
        /// </summary>
        public string GetValues()
        {
            string result = "[";

            foreach (KeyValuePair<string, string> kvp in this)
            {
                if (!TextControl.IsSingleType(myValueTypeTable[kvp.Key]))
                {
                    result += GetValues(kvp.Value) + ",";
                }
                //組み込み型の場合
                else
                {
                    result += kvp.Value + ",";
                }
            }
            result = result.TrimEnd(',') + "]";
            return result;
        }

        private string GetValues(string stringCompValue)
        {
            string result = "[";

            // Each entry split at ':' is taken as name, type and value, and only the value at
            // index 2 is kept, recursing when it starts with '['. An entry with fewer than three
            // parts makes str2[2] throw.
            List<string> list = TextControl.GetListFromString(stringCompValue, ',');
            foreach (string str in list)
            {
                List<string> str2 = TextControl.GetListFromString(str, ':');
                if (str2[2].StartsWith("["))
                {
                    result += GetValues(str2[2]) + ",";
                }
                else
                {
                    result += str2[2] + ",";
                }

            }

            result = result.TrimEnd(',') + "]";
            return result;

        }

        public string getCompTypeName()
        {
            return compName;
        }

        public StringTable getTypeTable()
        {
            return myValueTypeTable;
        }

        /// <summary>
        /// Assigns fieldValues by position in the type table's key order. The array needs at least
        /// one element per field, and extra elements are ignored.
        /// </summary>
        public void set(string[] fieldValues)
        {
            int i = 0;
            foreach (string field in myValueTypeTable.Keys)
            {
                Add(field, fieldValues[i]);
                i++;
            }

        }


        /// <summary>
        /// Hides Dictionary.Add so a repeated field name replaces its value instead of throwing;
        /// calls made through a Dictionary-typed reference still reach the base method.
        /// </summary>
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


        /// <summary>
        /// Returns 0 after storing the value. Returns -1 and prints a message when the struct has
        /// no such field, so unknown names never enter the table.
        /// </summary>
        public int changeValue(string fieldName, string fieldValue)
        {
            if (myValueTypeTable.Keys.Contains(fieldName))
            {
                Add(fieldName, fieldValue);
                return 0;
            }
            else
            {
                TextControl.Println("指定したフィールド" + fieldName + "が見つかりません");
                return -1;
            }
        }

        /// <summary>
        /// 生成したstructのランダムテストケースをOperandテーブルに入れる
        /// </summary>
        /// <param name="testcase"></param>
        public void setTestCase(TestCase testcase)
        {
            // Appends values in the type table's key order. Every field must have an entry,
            // because a missing one makes the indexer throw.
            foreach (string field in myValueTypeTable.Keys)
            {
                testcase.addOperand1(this[field]);
            }
        }
    }
}
