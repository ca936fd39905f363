using System;
using UnityEngine;

namespace ZenvaTix.Other
{
    [Serializable]
    public struct PoolManagerItem
    {
        public GameObject Prefab;
        /// <summary>
        /// How many copies of Prefab the pool holds.
        /// </summary>
        public int Quantity;
    }
}
