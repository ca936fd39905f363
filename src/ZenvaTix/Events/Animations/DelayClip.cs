/*
 * Clip whose Value is the eased elapsed time in seconds; with Length 2 and linear easing, Progress
 * 0.5 gives 1.
 */
namespace ZenvaTix.Events.Animations
{
    public sealed class DelayClip : Clip<float>
    {
        public float Length = 1f;

        public override void UpdateDuration() => this.Duration = this.Length;

        public override void UpdateValue(LoopMode loopMode)
        {
            base.UpdateValue(loopMode);
            this.Value = this.EasedProgress * this.Duration;
        }
    }
}
