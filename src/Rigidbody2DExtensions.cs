using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Turns a body's gravity off and back on, keeping the gravity scale it had.
/// </summary>
public static class Rigidbody2DExtensions
{
    private static readonly ConditionalWeakTable<Rigidbody2D, object> savedScales = new ConditionalWeakTable<Rigidbody2D, object>();

    /// <summary>
    /// false remembers the gravity scale and sets it to 0; true puts the remembered scale back.
    /// </summary>
    public static void SetUseGravity(this Rigidbody2D body, bool useGravity)
    {
        object saved;
        if (!useGravity && body.gravityScale != 0)
        {
            savedScales.AddOrUpdate(body, body.gravityScale);
            body.gravityScale = 0;
        }
        else if (useGravity && body.gravityScale == 0 && savedScales.TryGetValue(body, out saved))
        {
            body.gravityScale = (float)saved;
        }
    }
}
