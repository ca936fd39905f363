/*
 * Copies a color clip's Value onto every Image in the array on each notification; playables that
 * are not Clip<Color>, and a null array, are ignored.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;
    using UnityEngine.UI;

    public sealed class ImageColorListener : PlayableListener
    {
        public Image[] Images = new Image[0];

        public override void Listen(Playable to, LoopMode loopMode)
        {
            var tween = to as Clip<Color>;

            if (tween != null && this.Images != null)
            {
                var length = this.Images.Length;
                for (int i = 0; i < length; ++i)
                {
                    this.Images[i].color = tween.Value;
                }
            }
        }
    }
}
