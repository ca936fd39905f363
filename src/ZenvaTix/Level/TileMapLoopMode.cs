/*
 * Flags for a tile map's edges: bits 1 and 2 clamp, bits 4 and 8 repeat, horizontally then
 * vertically.
 */
namespace ZenvaTix.Level
{
    [System.Flags]
    public enum TileMapLoopMode
    {
        None = 0,

        ClampHorizontally = 1,
        ClampVertically = 2,

        ClampBoth = ClampHorizontally | ClampVertically,

        RepeatHorizontally = 4,
        RepeatVertically = 8,

        RepeatBoth = RepeatHorizontally | RepeatVertically,

        /// <summary>
        /// Mixed modes take one flag per axis, e.g. 1 | 8 is 9.
        /// </summary>
        ClampHorizontallyRepeatVertically = ClampHorizontally | RepeatVertically,
        RepeatHorizontallyClampVertically = RepeatHorizontally | ClampVertically,
    }
}
