/*
 * Button state flags; Triggered is 6, the Down bit 2 plus bit 4.
 */
namespace ZenvaTix.Events.Input
{
    [System.Flags]
    public enum InputButtonState
    {
        Up = 0,
        Released = 1,
        Down = 2,

        Triggered = 6
    }
}
