/*
 * Slides down a panel that lists the next level's gold, rock and wood cost, along with a
 * next-level button. The button is active only while SUIAdvance.CheckResources holds; this is
 * re-checked shortly after enabling and on each ResourcesChanged event. Clicking the button opens
 * the winner screen, or the victory screen once Bastion reaches 20.
 */
using UnityEngine;
using System.Collections;

public class SUIAdvancePanel : SUI
{
    public SUIAdvance parentRef;
    public Label2D txtTitle;
    public Label2D txtGold;
    public Label2D txtRock;
    public Label2D txtWood;
    public Button2D btnNextLevel;

    void OnEnable ()
    {
        StartCoroutine("Init");
    }
	
	void Start ()
    {        
        // The visible position is one panel height below the start and the hidden position is at y
        // 0, so showing moves the panel down.
        visiblePosition = new Vector3(StartPosition3D.x, -this.Height / pixelsPerUnit, StartPosition3D.z);
        hiddenPosition = new Vector3(StartPosition3D.x, 0, StartPosition3D.z);

        DataManager.Instance.ResourcesChanged += HandleResourcesChanged;
        
        btnNextLevel.Click += HandleClick;
        btnNextLevel.Active = false;

        Hide();
    }

    IEnumerator Init()
    {
        yield return new WaitForSeconds(.1f);
        btnNextLevel.Active = parentRef.CheckResources();
    }

    void HandleResourcesChanged(DataManager.ResourceType type, int val)
    {
        btnNextLevel.Active = parentRef.CheckResources();
    }

    void HandleClick(Button2D btn)
    {

        // Bastions below 20 go to the winner screen; 20 and above go to the victory screen.
        if (DataManager.Instance.Bastion < 20)
        {
            parentRef.rootRef.winnerRef.Active = true;

        }
        else
        {
            parentRef.rootRef.victoryRef.Active = true;
        }
    }

    public void ShowWithMotion()
    {
        // The labels are filled from the current NextLevel and message text before the base
        // slide-in starts, so opening the panel always shows the latest costs.
        txtTitle.Text = string.Empty + Messages.Instance.ingame_BTN_NEXT_LEVEL;
        txtGold.Text = string.Empty + DataStorage.Instance.NextLevel.resource.gold;
        txtRock.Text = string.Empty + DataStorage.Instance.NextLevel.resource.rock;
        txtWood.Text = string.Empty + DataStorage.Instance.NextLevel.resource.wood;
        base.ShowWithMotion();
    }

    void OnDestroy()
    {
        btnNextLevel.Click -= HandleClick;

        DataManager.Instance.ResourcesChanged -= HandleResourcesChanged;
    }
}
