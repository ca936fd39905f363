/*
 * Clip that blends two fixed Vector3 values axis by axis; From (0,0,0) to (4,8,0) at EasedProgress
 * 0.25 gives (1,2,0).
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public sealed class Vector3FromToClip : FromToClip<Vector3, Vector3>
    {
        public override void UpdateValue(LoopMode loopMode)
        {
            base.UpdateValue(loopMode);

            var unlerpProgress = 1 - this.EasedProgress;

            this.Value = new Vector3(
                unlerpProgress * this.From.x + this.EasedProgress * this.To.x,
                unlerpProgress * this.From.y + this.EasedProgress * this.To.y,
                unlerpProgress * this.From.z + this.EasedProgress * this.To.z
            );
        }
    }
}
