/*
 * Defines four enums: DirectorState bit flags, Easing curve kinds, three loop modes and three
 * PlayableEventClusivity values.
 */
namespace ZenvaTix.Events.Animations
{
    /// <summary>
    /// Every member is its own power of two, so states combine with bitwise or; Playing |
    /// GoingRight is 33, and zero has no name.
    /// </summary>
    [System.Flags]
    public enum DirectorState
    {
        Playing = 1,

        CompletedLeft = 2,
        CompletedRight = 4,

        InProgress = 8,

        GoingLeft = 16,
        GoingRight = 32,
    }
    /// <summary>
    /// Ten curve families follow Linear, each in In, Out, InOut order, so Linear is 0 and
    /// QuadraticIn is 1.
    /// </summary>
    public enum Easing
    {
        Linear,

        QuadraticIn,
        QuadraticOut,
        QuadraticInOut,

        CubicIn,
        CubicOut,
        CubicInOut,

        QuarticIn,
        QuarticOut,
        QuarticInOut,

        QuinticIn,
        QuinticOut,
        QuinticInOut,

        SineIn,
        SineOut,
        SineInOut,

        ExponentialIn,
        ExponentialOut,
        ExponentialInOut,

        CircularIn,
        CircularOut,
        CircularInOut,

        ElasticIn,
        ElasticOut,
        ElasticInOut,

        BackIn,
        BackOut,
        BackInOut,

        BounceIn,
        BounceOut,
        BounceInOut,
    }
    public enum LoopMode
    {
        None,
        Repeat,
        Yoyo,
    }
    public enum PlayableEventClusivity
    {
        OO,
        XO,
        OX,
    }
}
