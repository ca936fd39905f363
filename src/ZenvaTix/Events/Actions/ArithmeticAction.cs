namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// A generic action which performs a customized arithmetic operation.
    /// </summary>
    public abstract class ArithmeticAction : ActionBase
    {
        /// <summary>
        /// The arithmetic operation to perform.
        /// </summary>
        public ArithmeticOperation Operation;
    }
}
