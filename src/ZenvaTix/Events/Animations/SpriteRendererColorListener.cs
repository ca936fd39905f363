/*
 * Sets the target sprite's color to a color clip's Value on each notification; other playables
 * leave it unchanged.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine;

    public sealed class SpriteRendererColorListener : PlayableListener
    {
        public SpriteRenderer Target;

        public override void Listen(Playable to, LoopMode loopMode)
        {
            if (to is Clip<Color>)
            {
                this.Target.color = (to as Clip<Color>).Value;
            }
        }
    }
}
