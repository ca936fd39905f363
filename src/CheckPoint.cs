/*
 * When the player enters this trigger, it marks the first checkpoint as reached and saves the
 * checkpoint's position to PlayerPrefs.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {
    public static CheckPoint instance;
    public static bool reachedFirstCheckpoint;
    public Transform startingSpawnPointPos;
    public static Transform spawnPoint;

    void Awake () {
        // With several checkpoints, the last one to wake holds the static reference.
        instance = this;
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            reachedFirstCheckpoint = true;
             PlayerPrefs.SetFloat("SpawnX", transform.position.x);
             PlayerPrefs.SetFloat("SpawnY", transform.position.y);
        }
    }
}
