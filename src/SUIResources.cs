/*
 * Top resource bar for gold, rock and wood. Each ResourcesChanged event flashes and rewrites the
 * matching label. In Story mode it also checks whether the totals now cover the next level's cost,
 * opening the winner screen, or the victory screen from Bastion 20 on. Shortly after enabling,
 * Init fills all three labels through the same handler, shows or hides the cost labels and their
 * backgrounds by game mode, then slides the bar in.
 */
using UnityEngine;
using System.Collections;

public class SUIResources : SUI
{
    public SUIRoot rootRef;
    public Label2D goldRef;
    public Label2D rockRef;
    public Label2D woodRef;
    public Label2D goldNextRef;
    public Label2D rockNextRef;
    public Label2D woodNextRef;

    public SpriteRenderer[] sBgs;
    public SpriteRenderer[] sArrows;

    private bool _showArrows = false;
    /// <summary>
    /// Setting this stores the flag and shows or hides every arrow sprite along with it.
    /// </summary>
    public bool ShowArrows
    {
        get { return _showArrows; }
        set
        {
            _showArrows = value;
            foreach (var item in sArrows)
            {
                item.gameObject.SetActive(value);
            }
        }
    }
	
	void OnEnable()
	{
        StartCoroutine("Init");
	}
	
	void Start ()
	{
		
		DataManager.Instance.ResourcesChanged += HandleResourcesChanged;
		
		visiblePosition = StartPosition3D;
        // The hidden position is the bar's height plus 100 above its start, converted to world
        // units.
        hiddenPosition = new Vector3(StartPosition3D.x, StartPosition3D.y + (Height + 100) / pixelsPerUnit, StartPosition3D.z);
		
		Hide();
	}
	
	IEnumerator Init ()
	{
		yield return new WaitForSeconds(.1f);
		
        // Going through the handler flashes each label green, and it can already open the winner
        // screen if the starting resources cover the cost.
        HandleResourcesChanged(DataManager.ResourceType.Gold, DataManager.Instance.Gold);
        HandleResourcesChanged(DataManager.ResourceType.Rock, DataManager.Instance.Rock);
        HandleResourcesChanged(DataManager.ResourceType.Wood, DataManager.Instance.Wood);


        // Cost labels and their backgrounds appear only in Story mode; other modes hide the
        // backgrounds and blank the cost text.
        if (LevelManager.Instance.gameMode == LevelManager.GameMode.Story)
        {
            foreach (var sprite in sBgs)
            {
                sprite.gameObject.SetActive(true);
            }

            goldNextRef.Text = string.Empty + DataStorage.Instance.NextLevel.resource.gold;
            rockNextRef.Text = string.Empty + DataStorage.Instance.NextLevel.resource.rock;
            woodNextRef.Text = string.Empty + DataStorage.Instance.NextLevel.resource.wood;
        }
        else
        {
            foreach (var sprite in sBgs)
            {
                sprite.gameObject.SetActive(false);
            }

            goldNextRef.Text = string.Empty;
            rockNextRef.Text = string.Empty;
            woodNextRef.Text = string.Empty;
        }

        ShowWithMotion();
    }
	
	void HandleResourcesChanged (DataManager.ResourceType type, int val)
	{
		switch (type)
		{			
		case DataManager.ResourceType.Gold:
			// Every change is highlighted green, whether the amount went up or down.
			goldRef.Highlight(Color.green);
			goldRef.Text =  string.Empty + val;
			break;
		case DataManager.ResourceType.Rock:
			rockRef.Highlight(Color.green);
			rockRef.Text =  string.Empty + val;
			break;
		case DataManager.ResourceType.Wood:
			woodRef.Highlight(Color.green);
			woodRef.Text =  string.Empty + val;
			break;
		}

        // The win check runs after every change to any resource, not only the one just updated.
        if (CheckResources() && LevelManager.Instance.gameMode == LevelManager.GameMode.Story)
        {
            if (DataManager.Instance.Bastion < 20)
            {
                rootRef.winnerRef.Active = true;
            }
            else
            { 
                rootRef.victoryRef.Active = true;
            }
           
        }			
	}

    bool CheckResources()
    {
        // A zero cost in any resource never counts as reached, so a next level with such a cost
        // opens no winner screen from here.
        if ( DataStorage.Instance.NextLevel.resource.gold == 0 ||
            DataStorage.Instance.NextLevel.resource.rock == 0 ||
            DataStorage.Instance.NextLevel.resource.wood == 0)
        {
            return false;
        }

        // For example, a cost of 100 gold, 50 rock and 50 wood is met by 120/50/60 but not by
        // 120/49/60.
        if ( DataManager.Instance.Gold >= DataStorage.Instance.NextLevel.resource.gold &&
            DataManager.Instance.Rock >= DataStorage.Instance.NextLevel.resource.rock &&
            DataManager.Instance.Wood >= DataStorage.Instance.NextLevel.resource.wood)
        {
            return true;
        }
        return false;
    }

    void OnDestroy()
	{		
		DataManager.Instance.ResourcesChanged -= HandleResourcesChanged;
	}
}
