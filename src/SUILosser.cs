/*
 * Defeat screen. Half a second after being enabled, it spawns the house ad, loads an ad, plays the
 * defeat music, writes the score into every score label, slides in, and halts creep waves and
 * towers. Its quit and replay buttons fade the screen, then load a scene chosen from the button's
 * name.
 */
using UnityEngine;
using System.Collections;

public class SUILosser : SUI
{
    public SUIRoot rootRef;
    public Button2D btnQuit;
    public Button2D btnReplay;
    public Label2D[] txtScore;

    void OnEnable()
    {
        StartCoroutine("Init");
    }

    IEnumerator Init()
    {
        yield return new WaitForSeconds(.5f);

		Instantiate(Resources.Load("housead"));  
		AdsHandler.Instance.LoadAd();

        SoundStorage.Instance.PlayMusic("defeated_survival", LevelManager.Instance.bgSoundRef, true);

        // Every label gets the same text: the score message followed by DataManager's score.
        foreach (var txt in txtScore) txt.Text = string.Empty + Messages.Instance.ingame_BTN_SCORE + " " + DataManager.Instance.Score;
        ShowWithMotion();
        LevelManager.Instance.wavesRef.StopWaveCreeps();
        LevelManager.Instance.StopTowersToShoot();
    }

    void Start()
    {
        visiblePosition = StartPosition3D;
        hiddenPosition = new Vector3(StartPosition3D.x, Camera2D.Instance.Screen2D.Height / pixelsPerUnit, StartPosition3D.z);

        btnQuit.Click += HandleClick;
        btnReplay.Click += HandleClick;

        Hide();
    }

    void HandleClick(Button2D btn)
    {        
        FadeScreen.Instance.FadeIn();

        // The button is passed along so the coroutine can pick the scene after the fade.
        StartCoroutine(HandleFadeComplete(btn));
    }

    IEnumerator HandleFadeComplete(Button2D btn)
    {
        Debug.Log(btn.name);

        // The one-second wait gives FadeScreen time to run before the scene changes.
        yield return new WaitForSeconds(1f);
        
        // Buttons are told apart by name: a name containing quit goes to the main menu, and one
        // containing replay reloads the game scene.
        if (btn.name.Contains("quit"))
        {
            Application.LoadLevel("0_main_menu");
        }
        else if (btn.name.Contains("replay"))
        {
            // Any mode other than Story, including None, replays the survival scene.
            if (LevelManager.Instance.gameMode == LevelManager.GameMode.Story)
            {
                Application.LoadLevel("1_story");
            }
            else
            {
                Application.LoadLevel("2_survival");
            }
            
        }
    }

    void OnDestroy()
    {
        btnQuit.Click -= HandleClick;
        btnReplay.Click -= HandleClick;
    }
}
