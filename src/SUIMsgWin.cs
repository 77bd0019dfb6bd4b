/*
 * Notice window that slides in from the right with the survival-locked message each time it is
 * enabled. It slides back out after three seconds, and disabling it cancels a pending close.
 */
using UnityEngine;
using System.Collections;

public class SUIMsgWin : SUI
{
    public Label2D txt;
	
    void OnEnable()
    {
        StartCoroutine("Init");
    }
	
    void Start()
    {
        visiblePosition = StartPosition3D;
        // Hidden x is the screen width plus the window's own width, so the window sits fully past
        // the right edge.
        hiddenPosition = new Vector3((Camera2D.Instance.Screen2D.Width + Width) / pixelsPerUnit, StartPosition3D.y, StartPosition3D.z);
		
        Hide();
    }
	
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        txt.LengthMax = 15;
        txt.Text = Messages.Instance.msg_SURVIVAL_EXCEPTION;
        ShowWithMotion();
        // CloseWin is called by name after three seconds unless OnDisable cancels it first.
        Invoke("CloseWin", 3.0f);
    }
	
    void CloseWin()
    {
        HideWithMotion();
    }
	
    void OnDisable()
    {
        CancelInvoke();
    }
}
