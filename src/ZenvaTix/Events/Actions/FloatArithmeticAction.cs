using UnityEngine;

namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// An base implementation of a <c>float</c>-based arithmetic action
    /// where float values can be obtained, operated and set.
    /// </summary>
    public abstract class FloatArithmeticAction : ArithmeticAction
    {
        /// <summary>
        /// Gets the left-hand value of the operation.
        /// </summary>
        /// <returns></returns>
        protected abstract float GetLHS();

        /// <summary>
        /// Gets the right-hand value of the operation.
        /// </summary>
        /// <returns></returns>
        protected abstract float GetRHS();

        /// <summary>
        /// Sets the result of the operation.
        /// </summary>
        /// <param name="result"></param>
        protected abstract void SetResult(float result);

        /// <summary>
        /// Performs the action operation and retrieves and sets data using
        /// <see cref="GetLHS"/>, <see cref="GetRHS"/>, and <see cref="SetResult(float)"/> accordingly.
        /// </summary>
        public override void Execute()
        {
            // base.Execute runs before either operand is read.
            base.Execute();

            float result;

            switch (Operation)
            {
                case ArithmeticOperation.Set:
                    // Set reads only the right-hand value and never calls the left-hand getter.
                    result = GetRHS();
                    break;
                case ArithmeticOperation.Add:
                    result = GetLHS() + GetRHS();
                    break;
                case ArithmeticOperation.Subtract:
                    result = GetLHS() - GetRHS();
                    break;
                case ArithmeticOperation.Multiply:
                    result = GetLHS() * GetRHS();
                    break;
                case ArithmeticOperation.Divide:
                    // This is float division, so a zero right-hand value gives infinity, or NaN
                    // when both are zero, instead of throwing.
                    result = GetLHS() / GetRHS();
                    break;
                case ArithmeticOperation.Mod:
                    // The result keeps the sign of the left-hand value: 7 % 3 is 1 and -7 % 3 is
                    // -1.
                    result = GetLHS() % GetRHS();
                    break;
                default:
                    // Power and any operation not listed above end up here; 2 and 3 give 8.
                    result = Mathf.Pow(GetLHS(), GetRHS());
                    break;
            }

            SetResult(result);
        }
    }
}
