/*
 * Collects keyframe components from its GameObject and children, sorts them by time and drops
 * duplicates. It forces the first keyframe to time 0 and takes the last time as Duration.
 * FindFromTo then returns the pair of keyframes around a time, for TimelinedClip to blend.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    using System;

    public abstract class Timeline<T> : MonoBehaviour
    {
        /// <summary>
        /// Only the first Count entries are valid, because removing duplicates shifts entries left
        /// without shrinking the array.
        /// </summary>
        protected Keyframe<T>[] _Keyframes;

        public int Count { get; protected set; }
        public float Duration { get; protected set; }

        public bool UpdatedKeyframesAtLeastOnce { get; protected set; }

        private void Awake()
        {
            if (!this.UpdatedKeyframesAtLeastOnce) this.UpdateKeyframes();
        }

        public void UpdateKeyframes()
        {
            this.UpdatedKeyframesAtLeastOnce = true;
            this._Keyframes = this.GetComponentsInChildren<Keyframe<T>>();
            // Count first holds the last index and is raised back to a count at the end. Times
            // 0.5, 1, 1, 3 give index 3, then 2 after one duplicate, then Count 3, with the first
            // time set to 0 and Duration 3.
            this.Count = this._Keyframes.Length - 1;

            Array.Sort(this._Keyframes, CompareKeyframes);

            for (var i = 0; i < this.Count;)
            {
                // Of two keyframes with equal times, the later one in the sorted array is kept.
                // Array.Sort is not stable, so which component that is can vary.
                if (this._Keyframes[i].Time == this._Keyframes[i + 1].Time)
                {
                    for (var j = i + 1; j <= this.Count; ++j)
                    {
                        this._Keyframes[j - 1] = this._Keyframes[j];
                    }

                    this.Count--;
                }
                else
                {
                    i++;
                }
            }

            // With no keyframes Count is -1 here, so Duration keeps its earlier value and Count
            // ends at 0.
            if (this.Count >= 0)
            {
                // Writes into the keyframe component itself, changing that keyframe's Time field.
                this._Keyframes[0].Time = 0;
                this.Duration = this._Keyframes[this.Count].Time;
            }

            this.Count++;
        }

        public void FindFromTo(float time, out Keyframe<T> from, out Keyframe<T> to)
        {
            from = null; to = null;
            // With a single keyframe, from and to are the same.
            if (this.Count == 1)
            {
                from = this._Keyframes[0];
                to = from;
            }
            else
            {
                // Count is lowered to the last index for the pair loop and restored afterwards;
                // with no keyframes the loop never runs and both outputs stay null. Times 0, 1, 3
                // with time 2 give the pair (1, 3), and a time past the last keyframe also ends on
                // the final pair.
                this.Count--;
                for (var i = 0; i < this.Count; ++i)
                {
                    from = this._Keyframes[i];
                    to = this._Keyframes[i + 1];

                    if (to.Time >= time) break;
                }

                this.Count++;
            }
        }

        public static int CompareKeyframes(Keyframe<T> keyframeA, Keyframe<T> keyframeB)
        {
            if (keyframeA.Time < keyframeB.Time) return -1;
            if (keyframeA.Time > keyframeB.Time) return 1;
            return 0;
        }
    }
}
