/*
 * In-game menu with quit, speed-up and pause buttons, all routed through one click handler that
 * tells them apart by name. Quit saves data and returns to the main menu after a fade. Speed-up
 * toggles Time.timeScale between 1 and 3. Pause hands over to LevelManager.PauseGame and
 * ResumeGame, and deactivates the other two buttons while paused.
 */
using UnityEngine;
using System.Collections;

public class SUIMenu : SUI
{
    public SUIRoot rootRef;
    public Button2D btnQuit;
    public Button2D btnSpeedUp;
    public Button2D btnPause;

    void OnEnable()
    {
        StartCoroutine("Init");
    }

    void Start ()
	{
        visiblePosition = StartPosition3D;
        hiddenPosition = new Vector3(-Width, StartPosition3D.y, StartPosition3D.z);

        btnQuit.Click += HandleClick;
        btnSpeedUp.Click += HandleClick;
		btnPause.Click += HandleClick;

        Hide();
	}

    void HandleClick(Button2D btn)
    {
        if (btn.name.Contains("quit"))
        {
            FadeScreen.Instance.FadeIn();
            StartCoroutine("HandleFadeComplete");
        }
        else if (btn.name.Contains("speed"))
        {
            btn.Enable = !btn.Enable;
            btn.collider2D.enabled = true;
            // Enable on means speed 1 and Enable off means speed 3; each click flips it.
            if (btn.Enable) Time.timeScale = 1;
            else Time.timeScale = 3;
        }
        else if (btn.name.Contains("pause"))
        {
            // Enable is read before it is flipped, so an enabled pause button pauses and a
            // disabled one resumes. Because LevelManager restores the time scale saved at pause, a
            // 3x speed survives a pause.
            if (btn.Enable) 
            { 
                btnQuit.Active = false;
                btnSpeedUp.Active = false;
                LevelManager.Instance.PauseGame();
            }
            else 
            { 
                btnQuit.Active = true;
                btnSpeedUp.Active = true;
                LevelManager.Instance.ResumeGame();
            }
            btn.Enable = !btn.Enable;
            btn.collider2D.enabled = true;
        }
    }

    IEnumerator HandleFadeComplete()
    {
        // Data is saved before the one-second fade wait, and then the main menu loads.
        DataManager.Instance.SetDataSaved();

        yield return new WaitForSeconds(1f);        
        
        Application.LoadLevel("0_main_menu");
    }

    IEnumerator Init()
    {
        yield return new WaitForSeconds(.1f);
        ShowWithMotion();
    }

    void OnDestroy()
    {
        btnQuit.Click -= HandleClick;
        btnSpeedUp.Click -= HandleClick;
        btnPause.Click -= HandleClick;
    }
}
