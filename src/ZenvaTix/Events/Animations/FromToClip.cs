/*
 * Base for clips that blend between From and To over Length seconds; Awake sets Duration, then
 * computes Value at Progress 0.
 */
namespace ZenvaTix.Events.Animations
{
    public abstract class FromToClip<TInput, TOutput> : Clip<TOutput>
    {
        public TInput From;
        public TInput To;
        public float Length = 1f;

        protected override void Awake()
        {
            base.Awake();

            this.UpdateValue(LoopMode.None);
        }

        public override void UpdateDuration() => this.Duration = this.Length;
    }
}
