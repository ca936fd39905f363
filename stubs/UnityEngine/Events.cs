// A plain stand-in for the Unity engine's events, which can't be had here: see README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Its listeners stand for the ones an inspector wires, so a clone keeps them.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_Calls.Add(call);
        }

        public void Invoke()
        {
            foreach (var call in m_Calls.ToArray())
            {
                call();
            }
        }
    }
}
