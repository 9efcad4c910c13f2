/// <summary>
/// operandTable, compositeTypeTableからなるテストデータの単位
/// </summary>
namespace TypeInfomation
{
    public class TestData
    {
        /// <summary>
        /// Both fields keep the table objects passed to the constructor, so edits made through this
        /// object reach the tables the caller holds.
        /// </summary>
        public NTVTable operandTable;
        public CompositeTypeTable compositeTypeTable;

        public TestData(NTVTable operandTable, CompositeTypeTable compositeTypeTable)
        {
            this.operandTable = operandTable;
            this.compositeTypeTable = compositeTypeTable;
        }
    }
}
