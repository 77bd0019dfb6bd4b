/*
 * Shows the slide-in button that opens the next-level cost panel. The button's Enable state
 * follows whether gold, rock and wood cover the next level's cost; it is refreshed on every
 * ResourcesChanged event and after each click. Clicking toggles SUIAdvancePanel in or out. The
 * panel also calls CheckResources to decide whether its own button is active.
 */
using UnityEngine;
using System.Collections;

public class SUIAdvance : SUI
{
    public SUIRoot rootRef;
    public SUIAdvancePanel panelRef;
    public Button2D btnAdvance;

    private bool showTooltip = false;

    void OnEnable()
    {
        StartCoroutine("Init");
    }

    void Start()
    {
        visiblePosition = StartPosition3D;
        // When hidden, the panel is shifted left by its own width in world units.
        hiddenPosition = new Vector3(-this.Width / pixelsPerUnit, StartPosition3D.y, StartPosition3D.z);
    
        DataManager.Instance.ResourcesChanged += HandleResourcesChanged;
        
        btnAdvance.Click += HandleClick;
        btnAdvance.Enable = false;
        btnAdvance.GetComponent<BoxCollider2D>().enabled = true;

        Hide();
    }

    void HandleResourcesChanged(DataManager.ResourceType type, int val)
    {
        btnAdvance.Enable = CheckResources(); 
    }

    void HandleClick(Button2D btn)
    {
        // showTooltip tracks whether the panel is out, so consecutive clicks alternate between
        // showing and hiding it.
        if (!showTooltip) 
        {
            panelRef.ShowWithMotion();
        }
        else 
        {
            panelRef.HideWithMotion();
        }
        showTooltip = !showTooltip;

        btn.Enable = CheckResources();
        // The collider is switched on again after Enable is set, so the button keeps receiving
        // clicks even when it shows that the cost is not met.
        btn.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Unlike the check in SUIResources, a zero requirement counts as met here. Each resource must
    /// be at least its cost, so 50 gold against a cost of 50 passes.
    /// </summary>
    public bool CheckResources()
    {
        if (DataManager.Instance.Gold >= DataStorage.Instance.NextLevel.resource.gold &&
            DataManager.Instance.Rock >= DataStorage.Instance.NextLevel.resource.rock &&
            DataManager.Instance.Wood >= DataStorage.Instance.NextLevel.resource.wood)
        {
            return true;
        }
        return false;
    }

    IEnumerator Init()
    {
        yield return new WaitForSeconds(.05f);
        ShowWithMotion();
        btnAdvance.Enable = CheckResources();
        btnAdvance.GetComponent<BoxCollider2D>().enabled = true;
    }

    void OnDestroy()
    {
        btnAdvance.Click -= HandleClick;

        DataManager.Instance.ResourcesChanged -= HandleResourcesChanged;
    }
}
