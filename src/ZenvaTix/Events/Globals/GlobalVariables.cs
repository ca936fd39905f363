using System.Collections.Generic;

namespace ZenvaTix.Events.Globals
{
    /// <summary>
    /// Game-wide numbers, kept for the whole run across scene loads; each starts at 0.
    /// </summary>
    public static class GlobalVariables
    {
        private static readonly Dictionary<GlobalVariable, float> _Values = new Dictionary<GlobalVariable, float>();

        public static float Get(GlobalVariable variable)
        {
            float value;
            return _Values.TryGetValue(variable, out value) ? value : 0f;
        }

        public static void Set(GlobalVariable variable, float value)
        {
            _Values[variable] = value;
        }
    }
}
