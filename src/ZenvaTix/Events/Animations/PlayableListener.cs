/*
 * Base for components that a Playable notifies after each value update, passing itself and the
 * loop mode.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public abstract class PlayableListener : MonoBehaviour
    {
        public bool ListenToChangesOnly;

        public abstract void Listen(Playable to, LoopMode loopMode);
    }
}
