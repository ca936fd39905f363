/*
 * Transform-driven animation: keyframes and from-to clips read positions and rotations live from
 * other Transforms, and listeners write a clip's Vector3 or Quaternion value onto a target
 * Transform.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public sealed class TransformKeyframe : Keyframe<Transform>
    {
        /// <summary>
        /// Returns the keyframe's own Transform, so moving that object during play changes the
        /// blended result.
        /// </summary>
        public override Transform GetValue() => this.transform;
    }

    public sealed class TransformPositionFromToClip : FromToClip<Transform, Vector3>
    {
        public override void UpdateValue(LoopMode loopMode)
        {
            base.UpdateValue(loopMode);

            var unlerpProgress = 1 - this.EasedProgress;

            // Positions are read on every update, so From and To can move while the clip plays;
            // EasedProgress 0.3 from (0,0,0) to (10,0,0) gives (3,0,0).
            var posA = this.From.position;
            var posB = this.To.position;

            this.Value = new Vector3(
                unlerpProgress * posA.x + this.EasedProgress * posB.x,
                unlerpProgress * posA.y + this.EasedProgress * posB.y,
                unlerpProgress * posA.z + this.EasedProgress * posB.z
            );
        }
    }

    public sealed class TransformPositionListener : PlayableListener
    {
        public Transform Target;

        public override void Listen(Playable to, LoopMode loopMode)
        {
            // Expects a Clip<Vector3>; for any other playable the as cast yields null, and reading
            // Value throws NullReferenceException.
            this.Target.transform.position = (to as Clip<Vector3>).Value;
        }
    }

    public class TransformRotationListener : PlayableListener
    {
        public Transform Target;

        public override void Listen(Playable to, LoopMode loopMode)
        {
            // Same precondition as the position listener, with Clip<Quaternion>.
            this.Target.rotation = (to as Clip<Quaternion>).Value;
        }
    }

    public sealed class TransformTimeline : Timeline<Transform>
    {
    }

    [RequireComponent(typeof(TransformTimeline))]
    public sealed class TransformRotationTimelinedClip : TimelinedClip<Transform, Quaternion>
    {
        protected override Quaternion LerpValue(Transform from, Transform to, float progress)
        {
            var quaternionFrom = from.rotation;
            var quaternionTo = to.rotation;
            // Blends the four quaternion components linearly; progress 0 returns from's rotation
            // and progress 1 returns to's.
            var unlerpProgress = 1 - progress;

            return new Quaternion(
                unlerpProgress * quaternionFrom.x + progress * quaternionTo.x,
                unlerpProgress * quaternionFrom.y + progress * quaternionTo.y,
                unlerpProgress * quaternionFrom.z + progress * quaternionTo.z,
                unlerpProgress * quaternionFrom.w + progress * quaternionTo.w
            );
        }
    }
}
