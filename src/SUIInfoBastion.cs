/*
 * Announces the level: half a second after being enabled it slides in showing the level label and
 * Bastion number, then slides back out two seconds later.
 */
using UnityEngine;
using System.Collections;

public class SUIInfoBastion : SUI
{
    public Label2D txt;

    void OnEnable()
    {
        StartCoroutine("Init");
    }

    void Start()
    {
        visiblePosition = StartPosition3D;
        // The hidden position is the screen height plus 5% of it, converted to world units.
        hiddenPosition = new Vector3(StartPosition3D.x, (Camera2D.Instance.Screen2D.Height + Camera2D.Instance.Screen2D.Height * 0.05f) / pixelsPerUnit, StartPosition3D.z);

        Hide();
    }

    IEnumerator Init ()
	{
        yield return new WaitForSeconds(.5f);
        ShowWithMotion();
		txt.Text = Messages.Instance.menu_LEVEL + " " + DataManager.Instance.Bastion;

		yield return new WaitForSeconds(2);
        HideWithMotion();
	}
}
