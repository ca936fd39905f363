/*
 * Pairs a probability, held to 0–1 in the Unity inspector, with requestables.
 */
using System;
using UnityEngine;

namespace ZenvaTix.Events.Actions
{
    [Serializable]
    public struct RandomActionItem
    {
        [Range(0, 1)]
        public float Probability;
        public Requestable[] Requestables;
    }
}
