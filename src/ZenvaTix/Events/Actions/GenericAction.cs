using UnityEngine.Events;

namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// A generic action which executes handlers attached on a Unity event.
    /// </summary>
    public sealed class GenericAction : ActionBase
    {
        /// <summary>
        /// The tasks to execute.
        /// </summary>
        public UnityEvent Tasks;

        /// <summary>
        /// Invokes handlers attached on <see cref="Tasks"/>.
        /// </summary>
        public override void Execute()
        {
            // Handlers run before base.Execute, the reverse of the actions that call base first.
            Tasks.Invoke();
            base.Execute();
        }
    }
}
