/*
 * Shows a TextMesh label that starts hidden and appears when a collider tagged playerTag enters
 * its trigger. It then rises with slowing speed and destroys itself after disappearTimer seconds.
 */
using UnityEngine;

public class npcText : MonoBehaviour
{

    public bool hasEntered = false;
    private string dialog;
    private TextMesh txm;
    private MeshRenderer msr;
    public string playerTag = "Player";
    private bool canActivate = false;
    public float disappearTimer;
    private bool timerStart = false;
    public float raiseSpeed;
    public float raiseSlow;

    // Use this for initialization
    void Start()
    {

        canActivate = true;
        txm = this.gameObject.GetComponent<TextMesh>();
        msr = this.gameObject.GetComponent<MeshRenderer>();
        // Sorting order 10 draws the text above other sprites on the same layer.
        msr.sortingOrder = 10;
        // The text authored in the scene is kept and written back when the label appears.
        dialog = txm.text;
        msr.enabled = false;
        timerStart = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (timerStart == true)
        {
            // The countdown starts only on activation, so disappearTimer measures time since the
            // player arrived.
            disappearTimer = disappearTimer - Time.deltaTime;
            if (disappearTimer < 0)
            {
                Destroy(this.gameObject);
            }
        }

        if (msr.enabled == true)
        {
            // The rise slows by raiseSlow each frame until raiseSpeed reaches zero, where it stays.
            transform.Translate(Vector2.up * (raiseSpeed));
            if (raiseSpeed > 0)
            {
                raiseSpeed = Mathf.Max(raiseSpeed - raiseSlow, 0);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        // canActivate is set in Start and never cleared.
        if (collider.tag == playerTag && canActivate == true)
        {
            txm.text = dialog;
            txm.alignment = TextAlignment.Center;
            msr.enabled = true;
            timerStart = true;
        }
    }
}
