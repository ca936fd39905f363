// A plain stand-in for Unity's standard image effects, which can't be had here: see README.md.
namespace UnityStandardAssets.ImageEffects
{
    /// <summary>
    /// A camera effect that draws nothing here; scripts switch it on and off.
    /// </summary>
    public sealed class NoiseAndGrain : UnityEngine.MonoBehaviour
    {
    }
}
