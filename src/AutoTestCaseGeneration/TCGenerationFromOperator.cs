/*
 * Defines one call that turns an operator, its expected result and operands into a TestCase.
 */
using TypeInfomation;

namespace AutoTestCaseGeneration
{
    public interface TCGenerationFromOperator
    {
        TestCase TCGenerateFromOp(string Operator, string result, params string[] operands);
    }
}
