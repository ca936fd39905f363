/*
 * Base for anything that advances through time. Step and MoveTo refresh Duration, turn seconds
 * into a desired progress, and fold or clamp it into 0..1 by loop mode in UpdateProgress. The
 * subclass then computes its value, and each listener is notified. Progress, the loop count and
 * the seconds overshot past either end are shared state that listeners and Director read.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public abstract class Playable : MonoBehaviour
    {
        public PlayableListener[] Listeners = new PlayableListener[0];
        public float Progress { get; protected set; }
        public float Duration { get; protected set; }

        public float PreviousProgress { get; protected set; }
        public float DesiredProgress { get; protected set; }

        public float TimeOverflow { get; protected set; }

        public int Loops { get; protected set; }

        protected virtual void Awake() => this.UpdateDuration();

        public void UpdateProgress(float desiredProgress, LoopMode loopMode = LoopMode.None)
        {
            // The earlier progress is kept so that listeners such as PlayableEvent can tell which
            // span was crossed.
            this.PreviousProgress = this.Progress;
            this.DesiredProgress = desiredProgress;

            if (this.DesiredProgress < 0)
            {
                // Example: Duration 2 and desired -0.25 give an overflow of -0.5 seconds.
                this.TimeOverflow = this.Duration * this.DesiredProgress;
                switch (loopMode)
                {
                    case LoopMode.Repeat:
                        // The cast truncates toward zero: -0.25 gives Loops 0 and Progress 0.75,
                        // after which Loops becomes -1; -1.25 gives Progress 0.75 and Loops -2.
                        this.Loops = (int)this.DesiredProgress;

                        this.Progress = 1f + this.DesiredProgress - this.Loops;

                        this.Loops--;
                        break;
                    case LoopMode.Yoyo:
                        // The truncated count is offset by one: -0.25 gives Loops -1, which is odd
                        // because C# % returns -1, so Progress is 0.25, mirrored back from the
                        // start. -1.25 gives Loops -2 and Progress 0.75.
                        this.Loops = (int)this.DesiredProgress - 1;

                        if (this.Loops % 2 == 0)
                        {
                            this.Progress = 1f + this.DesiredProgress - (this.Loops + 1);
                        }
                        else
                        {
                            this.Progress = -1f * this.DesiredProgress + (this.Loops + 1);
                        }
                        break;
                    default:
                        // Without looping, progress pins at 0; -0.25 still records Loops -1.
                        this.Loops = (int)(this.DesiredProgress - 1f);
                        this.Progress = 0f;
                        break;
                }
            }
            else if (this.DesiredProgress > 1f)
            {
                // The overflow is in seconds past the end: Duration 2 and desired 1.25 give 0.5.
                this.TimeOverflow = (this.DesiredProgress - 1f) * this.Duration;
                switch (loopMode)
                {
                    case LoopMode.Repeat:
                        // 2.3 gives Loops 2 and Progress 0.3; exactly 2 gives Progress 0.
                        this.Loops = (int)this.DesiredProgress;
                        this.Progress = this.DesiredProgress - this.Loops;
                        break;
                    case LoopMode.Yoyo:
                        // Even counts run forward and odd counts run backward: 2.3 gives 0.3,
                        // while 1.3 gives 1 - 0.3 = 0.7.
                        this.Loops = (int)this.DesiredProgress;

                        if (this.Loops % 2 == 0)
                        {
                            this.Progress = this.DesiredProgress - this.Loops;
                        }
                        else
                        {
                            this.Progress = 1f - (this.DesiredProgress - this.Loops);
                        }

                        break;
                    default:
                        // Without looping, progress pins at 1 while Loops still counts the whole
                        // durations passed.
                        this.Loops = (int)this.DesiredProgress;
                        this.Progress = 1f;
                        break;
                }
            }
            else
            {
                // Inside 0..1, including exactly 0 and 1, nothing wraps and the overflow clears,
                // which ends Director's completed states.
                this.Loops = 0;
                this.Progress = this.DesiredProgress;
                this.TimeOverflow = 0f;
            }
        }

        public void UpdateListeners(LoopMode loopMode)
        {
            foreach (var listener in this.Listeners)
            {
                listener.Listen(this, loopMode);
            }
        }

        /// <summary>
        /// Adds time in seconds to the current Progress. Duration is refreshed first so that a
        /// changed Length or child list is used, and the value is computed before listeners run
        /// because they read it. A Duration of 0 makes the quotient infinite, or NaN when time is
        /// also 0.
        /// </summary>
        public void Step(float time, LoopMode loopMode = LoopMode.None)
        {
            this.UpdateDuration();

            this.UpdateProgress(this.Progress + time / this.Duration, loopMode);
            this.UpdateValue(loopMode);
            this.UpdateListeners(loopMode);
        }

        /// <summary>
        /// Steps without looping, but when moving back from past the end, or forward from before
        /// the start, the step also covers the stored overshoot. For example, TimeOverflow 0.5 and
        /// time -0.2 step by -0.5 - 0.3 = -0.8 seconds. A time of 0 does nothing.
        /// </summary>
        public void StepBounce(float time)
        {
            if (time < 0)
            {
                if (this.TimeOverflow > 0)
                {
                    this.Step(-this.TimeOverflow - Mathf.Abs(Mathf.Abs(this.TimeOverflow) + time), LoopMode.None);
                }
                else
                {
                    this.Step(time, LoopMode.None);
                }
            }
            else if (time > 0)
            {
                if (this.TimeOverflow < 0)
                {
                    this.Step(-this.TimeOverflow + Mathf.Abs(time + this.TimeOverflow), LoopMode.None);
                }
                else
                {
                    this.Step(time, LoopMode.None);
                }
            }
        }

        /// <summary>
        /// Jumps to an absolute time in seconds instead of adding to Progress; the value and
        /// listeners are refreshed as in Step.
        /// </summary>
        public void MoveTo(float time, LoopMode loopMode = LoopMode.None)
        {
            this.UpdateDuration();
            this.UpdateProgress(time / this.Duration, loopMode);
            this.UpdateValue(loopMode);
            this.UpdateListeners(loopMode);
        }

        public abstract void UpdateDuration();
        public abstract void UpdateValue(LoopMode loopMode);
    }
}
