using UnityEngine;

namespace ZenvaTix.Events.Animations
{
    /// <summary>
    /// A playable listener which changes the fade color of a camera.
    /// </summary>
    public sealed class Camera2DFadeColorListener : PlayableListener
    {
        /// <summary>
        /// The camera to manipulate.
        /// </summary>
        public Camera2D Target;

        /// <summary>
        /// Sets <see cref="Camera2D.FadeColor"/> to the value defined in the playable instance.
        /// </summary>
        /// <param name="to"></param>
        /// <param name="loopMode"></param>
        public override void Listen(Playable to, LoopMode loopMode)
        {
            bool apply;

            // With ListenToChangesOnly set, the colour is written only when progress has moved
            // since the last call.
            if (ListenToChangesOnly)
            {
                apply = to.PreviousProgress != to.Progress;
            }
            else
            {
                apply = true;
            }

            if (apply)
            {
                // Expects a Color clip; any other playable fails this cast.
                Target.FadeColor = ((Clip<Color>)to).Value;
            }
        }
    }
}
