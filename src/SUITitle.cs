/*
 * Title panel placed hidden above the screen at start; 0.1 seconds after each enable it slides
 * down to its start position.
 */
using UnityEngine;
using System.Collections;

public class SUITitle : SUI
{
    void OnEnable()
    {
        StartCoroutine("Init");
    }
	
    void Start()
    {
        visiblePosition = StartPosition3D;
        // Hidden y is the screen height plus the panel's own height, in units.
        hiddenPosition = new Vector3(StartPosition3D.x, (Camera2D.Instance.Screen2D.Height + Height) / pixelsPerUnit, StartPosition3D.z);
		
        Hide();
    }
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        ShowWithMotion();
    }
}
