/*
 * Destroys its own object when DestroyObject is called; nothing here calls it.
 */
using UnityEngine;

public class BulletEnd : MonoBehaviour {

    private void DestroyObject()
    {
        Destroy(gameObject);
    }
}
