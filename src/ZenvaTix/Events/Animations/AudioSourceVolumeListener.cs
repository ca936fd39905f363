using UnityEngine;

namespace ZenvaTix.Events.Animations
{
    /// <summary>
    /// A playable listener which changes the volume of an audio source.
    /// </summary>
    public sealed class AudioSourceVolumeListener : PlayableListener
    {
        /// <summary>
        /// The audio source to edit the volume value.
        /// </summary>
        public AudioSource AudioSource;

        /// <summary>
        /// Changes the <see cref="UnityEngine.AudioSource.volume"/> property.
        /// </summary>
        /// <param name="to"></param>
        /// <param name="loopMode"></param>
        public override void Listen(Playable to, LoopMode loopMode)
        {
            // Playables that are not float clips are ignored, and the clip value goes straight to
            // the volume.
            if (to is Clip<float>)
            {
                AudioSource.volume = ((Clip<float>)to).Value;
            }
        }
    }
}
