/*
 * Plays its children one after another: Duration is their sum, and each child gets the elapsed
 * time minus the durations before it.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public sealed class Track : Playable
    {
        public Playable[] Playables;

        public override void UpdateDuration()
        {
            this.Duration = 0;

            foreach (var playable in this.Playables)
            {
                playable.UpdateDuration();
                this.Duration += playable.Duration;
            }
        }

        public override void UpdateValue(LoopMode loopMode)
        {
            var time = this.Progress * this.Duration;
            var offset = 0f;

            foreach (var playable in this.Playables)
            {
                // Earlier children clamp to 1 and later ones to 0. With children of 1 and 2
                // seconds at 1.5 seconds, the first gets 1.5, held at 1, and the second gets 0.25.
                // Every child updates and notifies its listeners on each call.
                playable.UpdateProgress((time - offset) / playable.Duration, LoopMode.None);
                playable.UpdateValue(loopMode);
                playable.UpdateListeners(loopMode);

                offset += playable.Duration;
            }
        }
    }
}
