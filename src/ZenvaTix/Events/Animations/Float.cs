/*
 * Float versions of the from-to clip, keyframe, timeline and timelined clip, each blending
 * linearly as (1 - t) * a + t * b.
 */
namespace ZenvaTix.Events.Animations
{
    public sealed class FloatFromToClip : FromToClip<float, float>
    {
        public override void UpdateValue(LoopMode loopMode)
        {
            base.UpdateValue(loopMode);
            // From 2 to 6 with EasedProgress 0.25 gives 0.75 * 2 + 0.25 * 6 = 3.
            this.Value = (1 - this.EasedProgress) * this.From + this.EasedProgress * this.To;
        }
    }

    public sealed class FloatKeyframe : Keyframe<float>
    {
        public float Value;

        public override float GetValue() => this.Value;
    }

    public sealed class FloatTimeline : Timeline<float>
    {
    }

    [UnityEngine.RequireComponent(typeof(FloatTimeline))]
    public sealed class FloatTimelinedClip : TimelinedClip<float, float>
    {
        protected override float LerpValue(float from, float to, float progress) => (1 - progress) * from + progress * to;
    }
}
