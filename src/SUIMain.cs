/*
 * Main menu panel whose four buttons share one click handler. A click destroys any object named
 * housead, slides the message window out and branches on the button's tag. Story and help hide
 * this panel and activate their own panel. Survival either loads its scene or shows the message
 * window, and quit fades the screen and exits.
 */
using UnityEngine;
using System.Collections;

public class SUIMain : SUI
{
    public SUIMMRoot rootRef;
    public Button2D btnStory;
    public Button2D btnSurvival;
    public Button2D btnHelp;
    public Button2D btnQuit;
    Button2D lastPressedBtn;
	
    //#################### MONOBEHAVIOUR #####################
	
    void OnEnable()
    {
        StartCoroutine("Init");
    }
	
    void Start()
    {
        btnStory.Click += HandleClick;
        btnSurvival.Click += HandleClick;
        btnHelp.Click += HandleClick;
        btnQuit.Click += HandleClick;
        
        visiblePosition = StartPosition3D;
        // Hidden y is above the screen by half the panel height plus 100 pixels, all in units; a
        // screen height of 720 and a panel height of 200 give (720 + 100 + 100) / pixelsPerUnit.
        hiddenPosition = new Vector3(StartPosition3D.x, (Camera2D.Instance.Screen2D.Height + (Height / 2.0f) + 100) / pixelsPerUnit, StartPosition3D.z);
		
        Hide();
    }
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        ShowWithMotion();
        btnStory.Text = Messages.Instance.menu_STORY;
        btnSurvival.Text = Messages.Instance.menu_SURVIVAL;
        btnHelp.Text = Messages.Instance.menu_HELP;
        btnQuit.Text = Messages.Instance.menu_QUIT;
    }
	
    //#################### PRIVATE #####################
	
    void HandleClick(Button2D btn)
    {
        Destroy(GameObject.Find("housead"));
        rootRef.msgWinRef.HideWithMotion();
        // StartCoroutine runs the coroutine up to its first yield at once, so the switch reads
        // this click's button.
        lastPressedBtn = btn;
        StartCoroutine("HandleFadeComplete");
    }

    IEnumerator HandleFadeComplete()
    {
        switch(lastPressedBtn.Tag) {
            case Button2D.Tags.Story: 
                // Activating storyRef fires its OnEnable, which slides it in and brings up the
                // back panel.
                rootRef.mainRef.HideWithMotion();
                rootRef.storyRef.Active = true;
                break;
            case Button2D.Tags.Survival: 
                // Survival needs TopBastion above 20; with 20 or fewer, the message window is
                // activated, and its OnEnable shows the warning.
                if(DataManager.Instance.TopBastion > 20) {
                    FadeScreen.Instance.FadeIn(1);
                    // Waits out the one-second fade before the scene load.
                    yield return new WaitForSeconds(1);
                    Application.LoadLevel("2_survival");
                }
                else {
                    rootRef.msgWinRef.Active = true;
                }
                break;
            case Button2D.Tags.Helper: 
                rootRef.mainRef.HideWithMotion();
                rootRef.helpRef.Active = true;
                break;
            case Button2D.Tags.Quit: 
                // Quit fades first and exits only after the same one-second wait.
                FadeScreen.Instance.FadeIn(1);
                yield return new WaitForSeconds(1);
                Application.Quit();
                break;
        }
    }
	
    void OnDestroy()
    {
        btnStory.Click -= HandleClick;
        btnSurvival.Click -= HandleClick;
        btnHelp.Click -= HandleClick;
        btnQuit.Click -= HandleClick;
    }
}
