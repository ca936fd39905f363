/*
 * Main menu: input is held back until VFSLogo has destroyed its black screen. Unity's null check
 * then reports the destroyed image as null. Pause starts a timed load of the game scene, and
 * Return quits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public AudioSource menuSounds;
    public AudioClip cyberneticLizard;
    public AudioClip startSound;
    public AudioClip bioroid;
    VFSLogo vfsScript;
    public bool canStart;

    // Start is called before the first frame update
    void Start()
    {
        vfsScript = GameObject.Find("VFS Screen").GetComponent<VFSLogo>();
        // WaitForSeconds in LoadGame runs on scaled time, so a scale left at 0 would stop the load
        // from ever finishing.
        Time.timeScale = 1;
        canStart = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(vfsScript.blackScreen == null) {
            // canStart is false only on the first frame after the black screen goes, so the
            // bioroid clip plays once.
            if(!canStart) {
                menuSounds.PlayOneShot(bioroid);
            }
            canStart = true;
        }
        
        if(Input.GetButtonDown("Pause") && canStart)
            {
            StartCoroutine(LoadGame());
                
        }

        if (Input.GetButtonDown("Return") && canStart)
        {
            Application.Quit();

        }
    }

    IEnumerator LoadGame(){
        menuSounds.Stop();
        menuSounds.PlayOneShot(startSound, .6f);
        // The start sound, a 0.4 s wait, the second clip and a 1 s wait give about 1.4 s before
        // the scene loads.
        yield return new WaitForSeconds(.4f);
        menuSounds.PlayOneShot(cyberneticLizard);
        yield return new WaitForSeconds(1);
        SceneManager.LoadScene("Main Scene");
    }
}
