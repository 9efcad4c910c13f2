/*
 * Maps an operand name to a TypeValueInfo: its type plus a list of values with a cursor, where the
 * value at the cursor is the current one. Entries are created holding "nil" and then given a
 * value. Names can be copied from another table, cleared, removed, or have their cursor moved.
 * ArrangementValue and ReadyNextGen work on every name not in the sym list. Each first finds the
 * longest value list among those names, then pads or advances the others against that length.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace TypeInfomation
{
    public class NTVTable : Dictionary<string, TypeValueInfo>, ITable
    { //型の情報を管理するテーブルクラス
        public NTVTable() : base()
        {
        }

        /// <summary>
        /// Uses the base Dictionary.Add, so registering a name that already exists throws
        /// ArgumentException; AddTable behaves the same way.
        /// </summary>
        public void SetNameType(string name, string type)
        {
            TypeValueInfo tvi = new TypeValueInfo(type, "nil", false);
            Add(name, tvi);
        }

        public void SetNameType(string name, string type, bool isSym)
        {
            TypeValueInfo tvi = new TypeValueInfo(type, "nil", isSym);
            Add(name, tvi);
        }

        /// <summary>
        /// Writes at the entry's cursor; the name must already exist.
        /// </summary>
        public void SetNameValue(string name, string value)
        {
            this[name].SetValue(value);
        }

        public void SetNameSymValue(string name, string symValue)
        {
            this[name].isSymValue = symValue;
        }

        /// <summary>
        /// Returns "nil" for an unknown name, the same text used for an unset value.
        /// </summary>
        public string GetTypeFromName(string name)
        {
            if (Keys.Contains(name))
            {
                return this[name].type;
            }
            else
            {
                return "nil";
            }

        }

        public string GetValueFromName(string name)
        {
            if (Keys.Contains(name))
            {
                return this[name].GetValue();
            }
            else
            {
                return "nil";
            }
        }

        public string getTable()
        {
            return "";
        }

        public void printTable()
        {
            TextControl.Println("------NTV Table------");
            foreach (KeyValuePair<string, TypeValueInfo> kvp in this)
            {

                if (kvp.Value.isSym == true)
                {
                    TextControl.Println(kvp.Key + " : " + kvp.Value.type + " : " + kvp.Value.GetValues() + " : " + kvp.Value.isSymValue);
                }
                else
                {
                    TextControl.Println(kvp.Key + " : " + kvp.Value.type + " : " + kvp.Value.GetValues());
                }
            }
            TextControl.Println("------  end  ------");
        }


        //他のテーブルのコピーを生成するメソッド
        public void AddTableContents(NTVTable table)
        {
            // Copies only each entry's current value into a fresh single-value entry here,
            // dropping the rest of the list, the symbolic flag and isSymValue.
            foreach (string key in table.Keys)
            {
                AddTable(key, table[key].type, table[key].GetValue());
            }
        }

        /// <summary>
        /// Same copy, but takes the value at index count from every entry, so count must be within
        /// range for each list.
        /// </summary>
        public void AddTableContents(NTVTable table, int count)
        {
            foreach (string key in table.Keys)
            {
                AddTable(key, table[key].type, table[key].GetValue(count));
            }
        }

        //テーブルのKey（テスト操作名）を指定して，初期値を設定する
        public void AddTable(string name, string type, string value)
        {
            SetNameType(name, type);
            SetNameValue(name, value);
        }
        //初期化済み
        public void AddTable(string name, string type, string value, bool isSym)
        {
            SetNameType(name, type, isSym);
            SetNameValue(name, value);
        }

        /// <summary>
        /// Puts "nil" in each listed name's current slot only, leaving the list length and cursor
        /// as they are; every listed name must exist.
        /// </summary>
        public void ClearValues(List<string> modifyVars)
        {
            foreach (string var in modifyVars)
            {
                this[var].ClearValueInIdx();
                this[var].isSymValue = "nil";
            }
        }

        /// <summary>
        /// Unlike ClearValues, shrinks every list back to one "nil" slot and moves the cursor to 0.
        /// </summary>
        public void ClearValuesAll()
        {

            foreach (KeyValuePair<string, TypeValueInfo> tvi in this)
            {
                tvi.Value.Reset();
                tvi.Value.isSymValue = "nil";
            }
        }

        /// <summary>
        /// Names that are not present are passed over, since Dictionary.Remove just returns false
        /// for them.
        /// </summary>
        public void RemoveSym(List<string> sym)
        {
            foreach (string var in sym)
            {
                this.Remove(var);
            }
        }

        /// <summary>
        /// Next adds a "nil" slot and steps onto it; unknown names are ignored here and in Back.
        /// </summary>
        public void Next(string name)
        {
            if (this.ContainsKey(name))
            {
                this[name].Next();
            }
        }

        public void Back(string name)
        {
            if (this.ContainsKey(name))
            {
                this[name].Back();
            }
        }

        //要素数が違うと，連結なしで変換するときおかしくなる
        //だから要素数を一様にしたいがしかし，ほかのテストケースが出力ができなくなる
        public void ArrangementValue(List<string> sym)
        {
            // max ends as the longest value list among names outside sym.
            int max = -1;
            foreach (string key in this.Keys)
            {
                if (!sym.Contains(key))
                {
                    if (this[key].values.Count() > max) max = this[key].values.Count();
                }
            }

            //要素数が同じになるように
            foreach (string key in this.Keys)
            {
                if (!sym.Contains(key))
                {
                    // Each pass appends a slot with Next, writes the value that was current before
                    // padding into the slot under the cursor, and steps back. With max 3 and b =
                    // [x] at cursor 0, b becomes [x, x, x] with its cursor still at 0. The copy
                    // lands in the new slot only when the cursor is on the last element.
                    string value = this[key].GetValue();
                    Console.WriteLine(key + ", " + value + ", " + this[key].values.Count());
                    // The padding made for a list of length n is max - n slots.
                    for (int i = this[key].values.Count(); i < max; i++)
                    {
                        this[key].Next();
                        Console.WriteLine(key + ", " + value + ", " + this[key].values.Count());
                        this[key].SetValue(value);
                        this[key].Back();
                    }
                }
            }
        }

        //文字列の広げるときにおかしくならないように，戻らないでIndex進めることのみを行う
        public void ReadyNextGen(List<string> sym)
        {
            //この計算のかけ方はおそい
            int max = -1;
            foreach (string key in this.Keys)
            {
                if (!sym.Contains(key))
                {
                    if (this[key].values.Count() > max) max = this[key].values.Count();
                }
            }

            //要素数が同じになるように
            foreach (string key in this.Keys)
            {
                if (!sym.Contains(key))
                {
                    string value = this[key].GetValue();
                    // Moves the cursor max - 1 places without adding slots, then Next appends a
                    // "nil" and steps onto it. With max 3, a three-element list and cursor 0, the
                    // cursor ends at 3 on a new "nil" slot.
                    for (int i = 0; i < max - 1; i++)
                    {
                        this[key].NextMove();

                    }
                    this[key].Next();
                }
            }
        }
    }
}
