/*
 * Holds one operand's type and a growable list of values with a cursor idx; most reads and writes
 * act on the slot under the cursor. A new instance has one slot holding the given value. Next
 * appends a "nil" slot and steps forward, while NextMove and Back only move the cursor. Reset and
 * SetClearValue shrink the list back to one "nil" slot. isSym and isSymValue carry a flag and a
 * symbolic value text that NTVTable prints and clears.
 */
using System.Collections.Generic;

namespace TypeInfomation
{
    public class TypeValueInfo
    {
        public string type;
        public List<string> values;
        private int idx;
        public bool isSym;
        public string isSymValue;


        public TypeValueInfo(string type, string value, bool isSym)
        {
            values = new List<string>();
            idx = 0;
            this.type = type;
            this.values.Add(value);
            this.isSym = isSym;
            this.isSymValue = "nil";
        }

        public string GetValue()
        {
            return this.values[idx];
        }

        public string GetValue(int id)
        {
            return this.values[id];
        }

        public string GetValues()
        {
            return TextControl.GetStringArray(values.ToArray());
        }

        public void SetValue(string value)
        {
            values[idx] = value;
        }

        /// <summary>
        /// Concatenates onto the current slot's text, e.g. "ab" followed by "c" gives "abc".
        /// </summary>
        public void ConnectValue(string value)
        {
            values[idx] += value;
        }

        /// <summary>
        /// テスト値をnilクリアする
        /// </summary>
        public void SetClearValue()
        {
            // The index goes back to the single remaining slot.
            idx = 0;
            values.Clear();
            values.Add("nil");
        }

        /// <summary>
        /// InSymValueが入っていたらnilに戻す
        /// </summary>
        public void ClearValueInIdx()
        {
            values[idx] = "nil";
        }

        public void Next()
        {
            this.idx++;
            values.Add("nil");
        }

        public void NextMove()
        {
            this.idx++;
        }

        /// <summary>
        /// There is no bound check, so the cursor must stay within the list for the next access at
        /// the cursor to succeed.
        /// </summary>
        public void Back()
        {
            this.idx--;
        }

        public void Reset()
        {
            this.idx = 0;
            values.Clear();
            values.Add("nil");
        }
    }
}
