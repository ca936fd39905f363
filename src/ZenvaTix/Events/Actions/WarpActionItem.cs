/*
 * Holds two serializable Transform references, From and To.
 */
using System;
using UnityEngine;

namespace ZenvaTix.Events.Actions
{
    [Serializable]
    public struct WarpActionItem
    {
        public Transform From;
        public Transform To;
    }
}
