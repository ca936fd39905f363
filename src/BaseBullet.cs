/*
 * When the bullet is destroyed, it spawns bulletEndType at the bullet's position and rotation,
 * unless the pause screen reports quitting. Subclasses set the type.
 */
using UnityEngine;

public class BaseBullet : MonoBehaviour {

    public float bulletSpeed;
    public GameObject bulletEndType;
    public PauseScreen pauseScreenScript;

    public void OnDestroy()
    {
        if (!pauseScreenScript.quiting) 
        {
            Instantiate(bulletEndType, transform.position, transform.rotation);
        }

    }
}
