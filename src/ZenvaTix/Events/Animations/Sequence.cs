/*
 * Plays its children in parallel: Duration is the longest child's, and each update gives every
 * child the same elapsed seconds.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public sealed class Sequence : Playable
    {
        public Playable[] Playables;

        public override void UpdateDuration()
        {
            this.Duration = 0;

            foreach (var playable in this.Playables)
            {
                playable.UpdateDuration();
                this.Duration = Mathf.Max(this.Duration, playable.Duration);
            }
        }

        public override void UpdateValue(LoopMode loopMode)
        {
            var time = this.Progress * this.Duration;

            foreach (var playable in this.Playables)
            {
                // Children get no looping, so a shorter child holds at its end. For example,
                // Duration 4 at Progress 0.5 gives 2 seconds, which a 1-second child clamps to
                // Progress 1.
                playable.UpdateProgress(time / playable.Duration, LoopMode.None);
                playable.UpdateValue(loopMode);
                playable.UpdateListeners(loopMode);
            }
        }
    }
}
