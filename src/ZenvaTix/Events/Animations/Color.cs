// Color

namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public sealed class ColorFromToClip : FromToClip<Color, Color>
    {
        public override void UpdateValue(LoopMode loopMode)
        {
            base.UpdateValue(loopMode);

            // Blends each channel of From and To, alpha included, with no clamping. An eased value
            // outside 0..1, as Back and Elastic produce, pushes channels past the ends: 1.1 from
            // black to white gives 1.1 per channel.
            var unlerpProgress = 1 - this.EasedProgress;

            this.Value = new Color(
                unlerpProgress * this.From.r + this.EasedProgress * this.To.r,
                unlerpProgress * this.From.g + this.EasedProgress * this.To.g,
                unlerpProgress * this.From.b + this.EasedProgress * this.To.b,
                unlerpProgress * this.From.a + this.EasedProgress * this.To.a
            );
        }
    }

    public sealed class ColorKeyframe : Keyframe<Color>
    {
        public Color Color = Color.white;

        public override Color GetValue() => this.Color;
    }

    /// <summary>
    /// Empty subclass that gives Timeline&lt;Color&gt; a concrete component type, which
    /// ColorTimelinedClip requires on the same GameObject.
    /// </summary>
    public sealed class ColorTimeline : Timeline<Color>
    {
    }

    [RequireComponent(typeof(ColorTimeline))]
    public sealed class ColorTimelinedClip : TimelinedClip<Color, Color>
    {
        protected override Color LerpValue(Color from, Color to, float progress)
        {
            // progress is the local position between the two surrounding keyframes that
            // TimelinedClip computes: 0 at from and 1 at to.
            var unlerpProgress = 1 - progress;

            return new Color(
                unlerpProgress * from.r + progress * to.r,
                unlerpProgress * from.g + progress * to.g,
                unlerpProgress * from.b + progress * to.b,
                unlerpProgress * from.a + progress * to.a
            );
        }
    }
}
