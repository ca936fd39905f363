using UnityEngine;
using System.Collections.Generic;

namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// An action which randomly selects a collectionn of actions and requests them for execution.
    /// </summary>
    public sealed class RandomAction : ActionBase
    {
        /// <summary>
        /// The action options.
        /// </summary>
        public RandomActionItem[] Items = new RandomActionItem[0];
        /// <summary>
        /// Buffer reused across executions and cleared after each pick so selections don't pile up.
        /// </summary>
        private List<Requestable[]> _SelectedItems = new List<Requestable[]>();

        /// <summary>
        /// Selects and executes a collection of actions from <see cref="Items"/>.
        /// </summary>
        public override void Execute()
        {
            base.Execute();

            // One roll serves all items. An item qualifies when its Probability is at least the
            // roll, so Probability 1 always qualifies.
            var limit = Random.Range(0f, 1f);

            foreach (var item in Items)
            {
                if (limit <= item.Probability)
                {
                    _SelectedItems.Add(item.Requestables);
                }
            }

            if (_SelectedItems.Count > 0)
            {
                // The integer overload excludes its upper bound, so each qualifying group has the
                // same chance.
                var selected = _SelectedItems[
                    Random.Range(0, _SelectedItems.Count)];

                foreach (var item in selected)
                {
                    item.Request();
                }

                _SelectedItems.Clear();
            }
        }
    }
}
