/*
 * Base for clips that turn a playable's linear Progress into EasedProgress and expose a typed
 * Value. Subclasses call UpdateValue here first, then build Value from EasedProgress.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public abstract class Clip<TOutput> : Playable
    {
        public Easing Easing;
        public bool UseCustomEasing;

        public AnimationCurve CustomEasing = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        public float EasedProgress { get; protected set; }
        public TOutput Value { get; protected set; }

        public override void UpdateValue(LoopMode loopMode)
        {
            if (this.UseCustomEasing) { this.EasedProgress = this.CustomEasing.Evaluate(this.Progress); }
            else { this.EasedProgress = EasingExtensions.Function(this.Easing).Invoke(this.Progress); }
        }
    }
}
