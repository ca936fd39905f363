using UnityEngine;

namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// An action which repeats a collection of actions a certain number of times.
    /// </summary>
    public sealed class RepeatAction : ActionBase
    {
        /// <summary>
        /// The amount of times to repeat.
        /// </summary>
        public int Times = 3;

        /// <summary>
        /// The actions to repeat.
        /// </summary>
        public Requestable[] Items = new Requestable[0];

        /// <summary>
        /// Repeats and executes actions defined in <see cref="Items"/> for the number
        /// defined in <see cref="Times"/>.
        /// </summary>
        public override void Execute()
        {
            base.Execute();

            if (Items != null)
            {
                // A Times value of zero or less runs nothing.
                for (var i = 0; i < Times; ++i)
                {
                    foreach (var item in Items)
                    {
                        // Calls Execute directly rather than Request, so every repetition happens
                        // inside this call: 3 times over 2 items is 6 executions.
                        item.Execute();
                    }
                }
            }
        }
    }
}
