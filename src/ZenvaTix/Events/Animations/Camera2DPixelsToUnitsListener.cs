namespace ZenvaTix.Events.Animations
{
    /// <summary>
    /// A playable listener which changes the pixels to units scale of the camera.
    /// </summary>
    public sealed class Camera2DPixelsToUnitsListener : PlayableListener
    {
        /// <summary>
        /// The camera to manipulate.
        /// </summary>
        public Camera2D Target;

        /// <summary>
        /// Sets <see cref="Camera2D.PixelsToUnits"/> to the value defined in instance.
        /// </summary>
        /// <param name="to"></param>
        /// <param name="loopMode"></param>
        public override void Listen(Playable to, LoopMode loopMode)
        {
            // Non-float playables are ignored. Unlike the fade listener, the value is applied on
            // every call, changed or not.
            if (to is Clip<float>)
            {
                Target.PixelsToUnits = ((Clip<float>)to).Value;
            }
        }
    }
}
