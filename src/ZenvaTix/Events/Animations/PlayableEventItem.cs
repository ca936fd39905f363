/*
 * Holds a float Time and an array of requestables, serialized together.
 */
using System;

namespace ZenvaTix.Events.Animations
{
    [Serializable]
    public struct PlayableEventItem
    {
        public float Time;
        public Requestable[] Requestables;
    }
}
