/*
 * Plays two splash screens in turn: first this object's CanvasGroup, then the one on
 * "CompanyLogo". Each fades in by alphaAmount per frame, holds for screenTimerMaxValue seconds at
 * full alpha, then fades out. After the second fade it locks and counts the timer down at double
 * speed, then destroys the black screen image. MainMenu waits for that image to be gone.
 */
using UnityEngine;
using UnityEngine.UI;

public class VFSLogo : MonoBehaviour
{

    bool finished;
    CanvasGroup mainCanvas;
    CanvasGroup vfsCanvas;
    float screenTimer;
    public float screenTimerMaxValue;
    CanvasGroup logoCanvas;
    /// <summary>
    /// The amount is added per frame. The exact checks against 1 and 0 work because
    /// CanvasGroup.alpha clamps to the 0 to 1 range. For example, 0.3 per frame goes 0.3, 0.6, 0.9,
    /// then clamps at 1.
    /// </summary>
    public float alphaAmount;
    bool fadeDown;
    public bool locked;
    public Image blackScreen;

    // Start is called before the first frame update
    void Start()
    {
        vfsCanvas = GetComponent<CanvasGroup>();
        logoCanvas = GameObject.Find("CompanyLogo").GetComponent<CanvasGroup>();
        logoCanvas.alpha = 0;
        vfsCanvas.alpha = 0;
        screenTimer = screenTimerMaxValue;
        // The group currently being faded. It starts as this object's group and switches to the
        // logo after the first fade-out.
        mainCanvas = vfsCanvas;
        blackScreen = GameObject.Find("BlackScreen").GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if(!locked) {
            if(!fadeDown && !finished) {
                mainCanvas.alpha += alphaAmount;
            }

            if(mainCanvas.alpha == 1 && !fadeDown && !finished) {
                // The hold timer counts down only while fully visible and not yet fading down.
                screenTimer -= Time.deltaTime;
                if(screenTimer < 0) {
                    fadeDown = true;
                }
            }

            if(fadeDown) {
                mainCanvas.alpha -= alphaAmount;
                if(mainCanvas.alpha == 0) {
                    finished = true;
                }
            }

            if(finished) {
                // On the first finish, this only switches to the logo. On the second, with the
                // logo already current, it locks.
                if(mainCanvas == logoCanvas) {
                    locked = true;
                    screenTimer = screenTimerMaxValue;
                }
                mainCanvas = logoCanvas;

                fadeDown = false;
                finished = false;
                screenTimer = screenTimerMaxValue;
            }
        } else {
            // With a maximum of 2 s, this reaches zero after about 1 s.
            screenTimer -= Time.deltaTime * 2;
            if(screenTimer < 0) {
                Destroy(blackScreen);
            }
        }


    }
}
