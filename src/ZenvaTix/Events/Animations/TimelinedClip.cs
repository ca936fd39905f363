/*
 * Clip whose Value is blended from the Timeline on the same GameObject. The eased progress becomes
 * seconds, the surrounding keyframe pair is found, and the subclass interpolates between their
 * values.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public abstract class TimelinedClip<TInput, TOutput> : Clip<TOutput>
    {
        protected Timeline<TInput> _Timeline;

        protected override void Awake()
        {
            // The timeline must be fetched and loaded before base.Awake, because that calls
            // UpdateDuration, which reads the timeline's Duration.
            this._Timeline = this.GetComponent<Timeline<TInput>>();

            if (!this._Timeline.UpdatedKeyframesAtLeastOnce) this._Timeline.UpdateKeyframes();

            base.Awake();

            this.UpdateValue(LoopMode.None);
        }

        public override void UpdateDuration() => this.Duration = this._Timeline.Duration;

        public override void UpdateValue(LoopMode loopMode)
        {
            base.UpdateValue(loopMode);

            // Keyframes at 0 and 2 with a time of 0.5 give a local progress of 0.25; only an empty
            // timeline returns no pair.
            var time = this.EasedProgress * this.Duration;

            Keyframe<TInput> from, to;

            this._Timeline.FindFromTo(time, out from, out to);

            if (from == null)
            {
                this.Value = default(TOutput);
            }
            else
            {
                this.Value = this.LerpValue(
                    from.GetValue(),
                    to.GetValue(),
                    // A single keyframe is both ends, and gives its own value.
                    from == to ? 0f : (time - from.Time) / (to.Time - from.Time)
                );
            }
        }

        protected abstract TOutput LerpValue(TInput from, TInput to, float progress);
    }
}
