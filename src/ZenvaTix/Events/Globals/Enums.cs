/*
 * Defines GlobalSwitch and GlobalVariable, each with a single member.
 */
namespace ZenvaTix.Events.Globals
{
    public enum GlobalSwitch
    {
        DESTROYED_WALL_1
    }
    public enum GlobalVariable
    {
        MaxPlayerHealth
    }
}
