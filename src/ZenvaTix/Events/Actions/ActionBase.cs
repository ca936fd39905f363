using UnityEngine;

namespace ZenvaTix.Events.Actions
{
    /// <summary>
    /// A generic action which requests and executes requested actions.
    /// </summary>
    public abstract class ActionBase : Requestable
    {
        /// <summary>
        /// Whether to update all the actions automatically or just wait for requests.
        /// </summary>
        public bool Automatic;

        /// <summary>
        /// Whether the action will execute each frame automatically.
        /// </summary>
        protected override bool IsAutomatic
        {
            get
            {
                // Exposes the inspector field as the switch for automatic execution.
                return Automatic;
            }
        }

        /// <summary>
        /// Idle by default.
        /// </summary>
        protected override void Idle()
        {
        }

        /// <summary>
        /// Handles the execution of the actions if <see cref="IsAutomatic"/> is true.
        /// </summary>
        protected void LateUpdate()
        {
            // LateUpdate runs after every Update, so automatic actions see state already changed
            // this frame.
            GenericUpdate();
        }
    }
}
