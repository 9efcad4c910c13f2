/*
 * Declares a table that can print itself and return its content as text.
 */
namespace TypeInfomation
{
    public interface ITable
    {
        void printTable();
        string getTable();
    }
}
