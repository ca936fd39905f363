using UnityEngine;

namespace ZenvaTix.Events
{
    /// <summary>
    /// Something that executes once for each request, or on every update while it is automatic.
    /// </summary>
    public abstract class Requestable : MonoBehaviour
    {
        private bool _Requested;

        /// <summary>
        /// Whether to execute on every update without waiting for requests.
        /// </summary>
        protected abstract bool IsAutomatic { get; }

        /// <summary>
        /// Asks for one execution at the next update.
        /// </summary>
        public void Request()
        {
            _Requested = true;
        }

        /// <summary>
        /// Clears the request, so one request gives one execution.
        /// </summary>
        public virtual void Execute()
        {
            _Requested = false;
        }

        /// <summary>
        /// Runs on updates that execute nothing.
        /// </summary>
        protected abstract void Idle();

        /// <summary>
        /// Executes when automatic or requested since the last execution, and idles otherwise.
        /// </summary>
        protected void GenericUpdate()
        {
            if (IsAutomatic || _Requested)
            {
                Execute();
            }
            else
            {
                Idle();
            }
        }
    }
}
