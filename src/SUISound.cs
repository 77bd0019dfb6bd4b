/*
 * Mute toggle that drops in from above the screen. On enable and on each click, it sets the button
 * sprite from DataManager.VolumeMobile. It then applies that volume to the AudioSource of each
 * object tagged Audio and restarts playback. A click flips the volume between 0 and 1.
 */
using UnityEngine;
using System.Collections;

public class SUISound : SUI
{
    public SUIMMRoot rootRef;
    public Sprite sMute;
    public Sprite sLoud;
    public Button2D button;
	
    //#################### MONOBEHAVIOUR #####################
	
    void OnEnable()
    {
        StartCoroutine("Init");
    }
	
    void Start()
    {
        button.Click += HandleClick;
        
        visiblePosition = StartPosition3D;
        // Hidden y is 5% of the screen height above the top edge, in units.
        hiddenPosition = new Vector3(StartPosition3D.x, (Camera2D.Instance.Screen2D.Height + (Camera2D.Instance.Screen2D.Height * 0.05f)) / pixelsPerUnit, StartPosition3D.z);
		
        Hide();
    }
	
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        ShowWithMotion();
        
        // Any volume above zero counts as sound on.
        if(DataManager.Instance.VolumeMobile > 0) {
            button.GetComponent<SpriteRenderer>().sprite = sLoud;
        }
        else {
            button.GetComponent<SpriteRenderer>().sprite = sMute;
        }
        
        // Objects tagged Audio that have no AudioSource are skipped.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Audio");
        foreach(GameObject go in gos) {
            if(go.audio != null) {
                go.audio.volume = DataManager.Instance.VolumeMobile;
                // Play restarts each source from the beginning, and does so even when the volume
                // is 0.
                go.audio.Play();
            }
        }
    }

    //#################### PRIVATE #####################
	
    void HandleClick(Button2D btn)
    {
        if(DataManager.Instance.VolumeMobile > 0) {
            // The toggle is binary: any nonzero volume goes to 0, and 0 goes to 1.0, so a
            // fractional stored volume is not restored.
            DataManager.Instance.VolumeMobile = 0.0f;
            button.GetComponent<SpriteRenderer>().sprite = sMute;
        }
        else {
            DataManager.Instance.VolumeMobile = 1.0f;
            button.GetComponent<SpriteRenderer>().sprite = sLoud;
        }
        
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Audio");
        foreach(GameObject go in gos) {
            if(go.audio != null) {
                go.audio.volume = DataManager.Instance.VolumeMobile;
                go.audio.Play();
            }
        }
    }
	
    void OnDestroy()
    {
        button.Click -= HandleClick;
    }
}
