namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// An action which executes a collection of actions for the first time.
    /// </summary>
    public sealed class RunOnceAction : ActionBase
    {
        /// <summary>
        /// The actions to execute for the first time.
        /// </summary>
        public Requestable[] Items = new Requestable[0];
        private bool _RanAtLeastOnce;

        /// <summary>
        /// Executes actions in <see cref="Items"/> if it haven't ran at least once before.
        /// </summary>
        public override void Execute()
        {
            if (!_RanAtLeastOnce)
            {
                foreach (var item in Items)
                {
                    item.Request();
                }

                // Set even when Items is empty, so later runs request nothing until Invalidate is
                // called.
                _RanAtLeastOnce = true;
            }

            // base.Execute runs on every call, not only the first.
            base.Execute();
        }

        /// <summary>
        /// Reinitializes the action to allow repeated first-time execution.
        /// </summary>
        public void Invalidate()
        {
            _RanAtLeastOnce = false;
        }
    }
}
