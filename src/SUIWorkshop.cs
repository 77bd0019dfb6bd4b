/*
 * Workshop panel for the town's resource buildings. On enable it finds the TownBase-tagged object
 * and fills in the title, the description and each building's resource amount with the gain an
 * upgrade adds. It then selects the gold row. Row buttons move the highlight and pass the choice
 * to the upgrade panel. Close clears the selected building, and the selection event hides the
 * panel when it reports null.
 */
using UnityEngine;
using System.Collections;

public class SUIWorkshop : SUI
{
    public SUIRoot rootRef;
    public Label2D txtTitle;
    public Label2D txtDescription;
    public Label2D txtGold;
    public Label2D txtRock;
    public Label2D txtWood;
    public Button2D btnClose;
    public Button2D btnGold;
    public Button2D btnRock;
    public Button2D btnWood;
    public SpriteRenderer selectBg;
    public SUIWorkshopUpgrade upgradeRef;

    TDTownBase townBaseRef;
	
    void OnEnable()
    {
        // Needs an object tagged TownBase that carries a TDTownBase; the lookup repeats on every
        // enable.
        townBaseRef = GameObject.FindWithTag("TownBase").GetComponent<TDTownBase>();
        StartCoroutine("Init");
    }
	
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.1f);
        txtTitle.Text = townBaseRef.WorkShoop.building.title;
        txtDescription.LengthMax = 25;
        txtDescription.Text = townBaseRef.WorkShoop.building.description;
        
        // Shows the current amount and the upgrade gain; amount 10 with an upgraded amount of 15
        // displays "10 +5".
        txtGold.Text = string.Empty + townBaseRef.TownHall.building.amountOfResource + " +" + (townBaseRef.TownHall.building.amountOfResourceUpgrade - townBaseRef.TownHall.building.amountOfResource);
        txtRock.Text = string.Empty + townBaseRef.StoneMine.building.amountOfResource + " +" + (townBaseRef.StoneMine.building.amountOfResourceUpgrade - townBaseRef.StoneMine.building.amountOfResource);
        txtWood.Text = string.Empty + townBaseRef.LumberMill.building.amountOfResource + " +" + (townBaseRef.LumberMill.building.amountOfResourceUpgrade - townBaseRef.LumberMill.building.amountOfResource);
        
        // Selecting gold by default fills the upgrade panel before any click.
        HandleClick(btnGold);
    }
	
    void Start()
    {
        btnClose.Click += HandleClick;
        btnGold.Click += HandleClick;
        btnRock.Click += HandleClick;
        btnWood.Click += HandleClick;
        
        DataStorage.Instance.SelectionBuilding += HandleSelectionBuilding;
        
        visiblePosition = StartPosition3D;
        // Hidden position is one panel width, in units, to the right of the start position.
        hiddenPosition = new Vector3(StartPosition3D.x + (Width / pixelsPerUnit), StartPosition3D.y, StartPosition3D.z);
		
        Hide();
    }
	
    void HandleSelectionBuilding(TDBuilding building)
    {
        if(building == null) {
            HideWithMotion();
        }
    }
	
    void HandleClick(Button2D btn)
    {
        // The button is identified by its object name: any name containing close takes this
        // branch, and every other button is treated as a row.
        if(btn.name.Contains("close")) {
            // Close does not slide the panel out itself; hiding happens only in
            // HandleSelectionBuilding on a null selection.
            DataStorage.Instance.SelectedBuilding = null;
        }
        else {
            // Only the highlight's y changes, lining it up with the clicked row.
            selectBg.transform.localPosition = new Vector3(selectBg.transform.localPosition.x, btn.transform.localPosition.y, selectBg.transform.localPosition.z);
            upgradeRef.SetData(btn, townBaseRef);
        }
    }
	
    void OnDestroy()
    {
        btnClose.Click -= HandleClick;
        btnGold.Click -= HandleClick;
        btnRock.Click -= HandleClick;
        btnWood.Click -= HandleClick;
        DataStorage.Instance.SelectionBuilding -= HandleSelectionBuilding;
    }
}
