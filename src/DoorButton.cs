/*
 * Opens a door once when its button is shot: it plays the hit sound, animates the button and door,
 * and turns off the collider on the DoorColliderMiddle child. Mega zapper doors ignore ordinary
 * zapper bullets.
 */
using UnityEngine;

public class DoorButton : MonoBehaviour
{
    public float doorOpenTime;
    private GameObject doorCollider;
    private GameObject door;
    private BoxCollider2D doorCollision;
    private Animator doorOpenAnimator;
    private Animator buttonAnimator;
    public bool isMegaZapperDoor;
    public AudioSource doorSounds;
    public AudioClip doorOpen;
    public AudioClip buttonHit;
    private bool canOpen;
	void Start ()
    {
        // Children named Door and DoorColliderMiddle must exist.
        door = transform.FindChild("Door").gameObject;
        doorCollider = transform.FindChild("DoorColliderMiddle").gameObject;
        buttonAnimator = GetComponent<Animator>();
        doorOpenAnimator = door.GetComponent<Animator>();
        canOpen = true;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Each listed bullet tag is destroyed on contact, which fires its end effect, even when it
        // opens nothing. An enemy bullet never opens the door.
        if (coll.gameObject.tag == "ZapperBullet" && isMegaZapperDoor == false)
        {
            Destroy(coll.gameObject);
            OpenDoor();
        }
        if (coll.gameObject.tag == "MegaZapperBullet")
        {
            Destroy(coll.gameObject);
            OpenDoor();

        }
        if (coll.gameObject.tag == "GakkoBullet")
        {
            Destroy(coll.gameObject);
        }
    }

    private void OpenDoor()
    {
        // canOpen makes every later hit do nothing.
        if (canOpen == true)
        {
            canOpen = false;
            doorSounds.PlayOneShot(buttonHit, 0.2f);
            buttonAnimator.SetBool("Activate", true);
            doorOpenAnimator.SetTrigger("DoorShot");
            doorCollider.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
