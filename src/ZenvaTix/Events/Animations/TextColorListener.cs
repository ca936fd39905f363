/*
 * Sets the UI Text's color to a color clip's Value on each notification; other playables leave it
 * unchanged.
 */
namespace ZenvaTix.Events.Animations
{
    using UnityEngine.UI;

    public sealed class TextColorListener : PlayableListener
    {
        public Text Text;

        public override void Listen(Playable to, LoopMode loopMode)
        {
            if (to is Clip<UnityEngine.Color>)
            {
                this.Text.color = (to as Clip<UnityEngine.Color>).Value;
            }
        }
    }
}
