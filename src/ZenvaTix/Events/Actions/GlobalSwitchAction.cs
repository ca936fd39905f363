using ZenvaTix.Events.Globals;

namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// An action which turns a global switch on or off.
    /// </summary>
    public sealed class GlobalSwitchAction : ActionBase
    {
        /// <summary>
        /// The tasks to perform on global switches.
        /// </summary>
        public GlobalSwitchActionItem[] Items = new GlobalSwitchActionItem[0];

        /// <summary>
        /// Performs tasks defined on <see cref="Items"/> on targeted switch assets.
        /// </summary>
        public override void Execute()
        {
            base.Execute();

            // Items apply in array order, so two Toggle items on the same switch cancel each
            // other.
            foreach (var data in Items)
            {
                // A task value outside these three cases leaves its switch unchanged.
                switch (data.Task)
                {
                    case GlobalSwitchActionTask.Activate:
                        GlobalSwitches.Activate(data.Switch);
                        break;
                    case GlobalSwitchActionTask.Deactivate:
                        GlobalSwitches.Deactivate(data.Switch);
                        break;
                    case GlobalSwitchActionTask.Toggle:
                        GlobalSwitches.Toggle(data.Switch);
                        break;
                }
            }
        }
    }
}
