using ZenvaTix.Events.Globals;

namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// An action which performs an arithmetic operation using global variables.
    /// </summary>
    public sealed class GlobalVariableAction : FloatArithmeticAction
    {
        /// <summary>
        /// The global variable targeted in the operation.
        /// </summary>
        public GlobalVariable Variable;

        /// <summary>
        /// The value used in the operation.
        /// </summary>
        public float Value;

        /// <summary>
        /// Gets the starting value of the operation, which is from the global variable asset.
        /// </summary>
        /// <returns></returns>
        protected override float GetLHS()
        {
            // The current value is read on each execution: with 10 stored, Value 4 and Subtract, 6
            // is written back.
            return GlobalVariables.Get(Variable);
        }

        /// <summary>
        /// Gets the ending value of the operation, which is defined by the action item.
        /// </summary>
        /// <returns></returns>
        protected override float GetRHS()
        {
            return Value;
        }

        /// <summary>
        /// Stores the result of the operation in the global variable asset.
        /// </summary>
        /// <param name="result"></param>
        protected override void SetResult(float result)
        {
            // The result replaces the stored value, which is why Set ignores what was there
            // before.
            GlobalVariables.Set(Variable, result);
        }
    }
}
