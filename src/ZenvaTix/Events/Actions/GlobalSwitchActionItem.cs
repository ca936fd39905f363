/*
 * Pairs a GlobalSwitch with a task: activate, deactivate or toggle.
 */
using ZenvaTix.Events.Globals;
using System;

namespace ZenvaTix.Events.Actions
{
    [Serializable]
    public struct GlobalSwitchActionItem
    {
        public GlobalSwitch Switch;
        public GlobalSwitchActionTask Task;
    }
}
