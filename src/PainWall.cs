using UnityEngine;

public class PainWall : MonoBehaviour {
    public bool isActive;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (isActive)
        {

        }
	}
}
