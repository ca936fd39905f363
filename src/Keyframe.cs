/*
 * Holds a time and a value that a timeline reads through GetValue.
 */
using UnityEngine;

public abstract class Keyframe<T> : MonoBehaviour
{
    public float Time;

    public abstract T GetValue();
}
