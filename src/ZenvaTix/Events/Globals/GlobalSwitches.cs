using System.Collections.Generic;

namespace ZenvaTix.Events.Globals
{
    /// <summary>
    /// Game-wide switches, kept for the whole run across scene loads; each starts off.
    /// </summary>
    public static class GlobalSwitches
    {
        private static readonly HashSet<GlobalSwitch> _Active = new HashSet<GlobalSwitch>();

        public static bool Get(GlobalSwitch globalSwitch)
        {
            return _Active.Contains(globalSwitch);
        }

        public static void Activate(GlobalSwitch globalSwitch)
        {
            _Active.Add(globalSwitch);
        }

        public static void Deactivate(GlobalSwitch globalSwitch)
        {
            _Active.Remove(globalSwitch);
        }

        public static void Toggle(GlobalSwitch globalSwitch)
        {
            if (!_Active.Remove(globalSwitch))
            {
                _Active.Add(globalSwitch);
            }
        }
    }
}
