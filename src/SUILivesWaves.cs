/*
 * Keeps the wave counter and town life readout current by polling twice a second while enabled,
 * and ends the game once the town's current life drops to zero or below.
 */
using UnityEngine;
using System.Collections;

public class SUILivesWaves : SUI
{
    public SUIRoot rootRef;
    public Label2D txtLives;
    public Label2D txtWaves;

    public int Waves
    {
        get { return TDWave.waveCount; }
    }

    public string Life
    {
        // Formatted as current/initial, for example 12/20.
        get { return DataStorage.Instance.CurrentLevel.townLife.current + "/" + DataStorage.Instance.CurrentLevel.townLife.init; }
    }
	
	void OnEnable ()
	{
        StartCoroutine("Init");
        // Cancelling first keeps repeated enables from stacking several Refresh loops.
        CancelInvoke("Refresh");
        InvokeRepeating("Refresh", 0, 0.5f);
    }
    void Start ()
    {
        visiblePosition = StartPosition3D;
        hiddenPosition = new Vector3(-(Width + 50) / pixelsPerUnit, StartPosition3D.y, StartPosition3D.z);
        Hide();
    }

    IEnumerator Init()
    {
        yield return new WaitForSeconds(.1f);
        ShowWithMotion();
    }

	void Refresh ()
	{
		txtWaves.Text = string.Empty + Waves;
		txtLives.Text = Life;

        if (DataStorage.Instance.CurrentLevel.townLife.current <= 0)
        {
            GameOver();
		}
	}

	void GameOver ()
	{
        // Stopping the poll means GameOver runs only once, rather than every half second while
        // life stays at zero.
        CancelInvoke("Refresh");
        rootRef.HideSUI();
        rootRef.losserRef.Active = true;
	}
}
