namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// An action which warps a target to a defined location.
    /// </summary>
    public sealed class WarpAction : ActionBase
    {
        /// <summary>
        /// The action items.
        /// </summary>
        public WarpActionItem[] Items = new WarpActionItem[0];

        /// <summary>
        /// Warps items defined in <see cref="Items"/> to their designated target location.
        /// </summary>
        public override void Execute()
        {
            foreach (var data in Items)
            {
                // Only position is copied; rotation, scale and parent stay as they are. Items move
                // in order, so a later item sees earlier moves.
                data.From.position = data.To.position;
            }

            base.Execute();
        }
    }
}
