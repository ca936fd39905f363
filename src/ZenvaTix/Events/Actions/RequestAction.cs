namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// An action item which requests a collection of actions for execution.
    /// </summary>
    public sealed class RequestAction : ActionBase
    {
        /// <summary>
        /// The actions to request.
        /// </summary>
        public Requestable[] Items = new Requestable[0];

        /// <summary>
        /// Requests actions defined in <see cref="Items"/> for execution.
        /// </summary>
        public override void Execute()
        {
            foreach (var item in Items)
            {
                // Items are requested here, unlike RepeatAction, which executes its items
                // directly.
                item.Request();
            }

            base.Execute();
        }
    }
}
