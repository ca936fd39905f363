/*
 * Turns off two analyzer warnings, then defines three condition enums (assumption, filter and
 * logical operator), each with its first member as the zero default.
 */
# pragma warning disable CA1008
# pragma warning disable IDE0040
namespace ZenvaTix.Events.Conditions
{
    public enum ConditionAssumption
    {
        None,
        True,
        False,
    }
    public enum ConditionFilter
    {
        None,
        Negate,
        DidntChange,
        Changed,
        JustTurnedTrue,
        JustTurnedFalse,
    }
    public enum LogicalOperator
    {
        And,
        Or,
        Xor,
        Nand,
        Nor,
        Xnor,
    }
}
