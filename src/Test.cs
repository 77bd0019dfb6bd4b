/*
 * Logs a message when the default half-second FadeScreen fade-in finishes; relies on FadeScreen's
 * Awake having already set Instance.
 */
using UnityEngine;
using System.Collections;

public class Test : MonoBehaviour
{

	void Awake ()
    {
	
	}

    void HandleFadeComplete()
    {
        Debug.Log("Fade complete!");
    }

    IEnumerator Start ()
    {
        FadeScreen.Instance.FadeComplete += HandleFadeComplete;
        FadeScreen.Instance.FadeIn();
        yield return new WaitForSeconds(0);
    }
}
