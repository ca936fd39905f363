/*
 * Defines two enums: seven arithmetic operations from Set to ToThePowerOf, and three switch tasks.
 */
namespace ZenvaTix.Events.Actions
{
    public enum ArithmeticOperation
    {
        Set,
        Add,
        Subtract,
        Divide,
        Multiply,
        Mod,
        ToThePowerOf,
    }
    public enum GlobalSwitchActionTask
    {
        Activate,
        Deactivate,
        Toggle,
    }
}
