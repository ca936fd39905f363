/*
 * Drives one Playable each frame: Update steps it by PlaybackSpeed times the frame time, and flips
 * the speed on odd Yoyo loops. The other methods pause, rewind, skip or query direction and
 * completion.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public sealed class Director : MonoBehaviour
    {
        public Playable Playable;
        public LoopMode LoopMode;
        public bool IsPlaying = true;

        public float PlaybackSpeed = 1f;

        private void Update()
        {
            if (this.IsPlaying && this.Playable != null)
            {
                this.Playable.Step(this.PlaybackSpeed * Time.deltaTime, this.LoopMode);

                // C# % keeps the sign of a negative loop count, so Abs lets -1 count as odd as
                // well.
                if (this.LoopMode == LoopMode.Yoyo && Mathf.Abs(this.Playable.Loops % 2) == 1) this.PlaybackSpeed *= -1;
            }
        }

        public void Stop()
        {
            this.IsPlaying = false;
            // Rewinding through MoveTo also recomputes the value and notifies listeners, so the
            // targets go back to their start state.
            if (this.Playable != null) this.Playable.MoveTo(0f, LoopMode.None);
        }

        public void Pause() => this.IsPlaying = false;

        public void Play() => this.IsPlaying = true;

        public void Skip() => this.Playable.MoveTo(this.Playable.Duration, LoopMode.None);

        public void SetPlaybackSpeed(float playbackSpeed) => this.PlaybackSpeed = playbackSpeed;

        public bool HasState(DirectorState state)
        {
            switch (state)
            {
                case DirectorState.Playing: return this.IsPlaying;
                // Both completed states depend on TimeOverflow, which stays non-zero only while
                // the last progress update landed outside 0..1.
                case DirectorState.CompletedLeft: return this.PlaybackSpeed < 0f && this.Playable.TimeOverflow < 0f;
                case DirectorState.CompletedRight: return this.PlaybackSpeed > 0f && this.Playable.TimeOverflow > 0f;
                case DirectorState.GoingRight: return this.PlaybackSpeed > 0f;
                case DirectorState.GoingLeft: return this.PlaybackSpeed < 0f;
                default: return false;
            }
        }
    }
}
