using UnityEngine;

namespace ZenvaTix.Events.Conditions
{
    /// <summary>
    /// A condition that a <see cref="ConditionGroupItem"/> joins into its group.
    /// </summary>
    public abstract class ConditionBase : MonoBehaviour
    {
    }
}
