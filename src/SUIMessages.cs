/*
 * Drops a one-line message panel in from above the screen. Each assignment to Message shows the
 * panel, sets the text with LengthMax 30, and schedules the panel to slide out three seconds
 * later.
 */
using UnityEngine;

public class SUIMessages : SUI
{
    public SUIRoot rootRef;
    public Label2D txt;

    void Start ()
    {
        visiblePosition = StartPosition3D;
        // The hidden position is half the panel's height above the top of the screen, in world
        // units.
        hiddenPosition = new Vector3(StartPosition3D.x, (Camera2D.Instance.Screen2D.Height + Height / 2f) / pixelsPerUnit, StartPosition3D.z);

        Hide();
    }

    public string Message
    {
        set 
        {
            ShowWithMotion();
            txt.LengthMax = 30;
            txt.Text = value;
            // Each message replaces the pending hide with its own, three seconds later.
            CancelInvoke("Deactivate");
            Invoke("Deactivate", 3);
        }
    }

    void Deactivate ()
	{
        HideWithMotion();
	}
}
