/*
 * Upgrade cost panel inside the workshop. SetData picks the town hall, stone mine or lumber mill
 * from the button name, shows its upgrade cost and remembers that building. The upgrade button
 * checks stock against the cost, subtracts it, upgrades the building and disables itself for ten
 * seconds. SetData must run before the first click, since the click reads the remembered building.
 */
using UnityEngine;
using System.Collections;

public class SUIWorkshopUpgrade : MonoBehaviour
{
    public SUIWorkshop workshopRef;
    public Label2D txtGold;
    public Label2D txtRock;
    public Label2D txtWood;
    public Label2D txtCosts;
    public Button2D btnUpgrade;
	
    /// <summary>
    /// Null until the first SetData call; it then keeps the last building matched.
    /// </summary>
    TDBuilding lastSelectedBuilding;
	
    void OnEnable()
    {
        // Each enable starts with the button on; SetData then adjusts it for the chosen building.
        btnUpgrade.Enable = true;
    }
	
    void Start()
    {
        btnUpgrade.Click += HandleClick;
    }
	
    public void SetData(Button2D btn, TDTownBase town)
    {
        txtCosts.Text = Messages.Instance.menu_COSTS;
        // Names are matched by substring, checking gold, then rock, then wood. A name matching
        // none leaves the previously selected building in place.
        if(btn.name.Contains("gold")) {
            txtGold.Text = string.Empty + town.TownHall.building.needsForUpgrade.gold;
            txtRock.Text = string.Empty + town.TownHall.building.needsForUpgrade.rock;
            txtWood.Text = string.Empty + town.TownHall.building.needsForUpgrade.wood;
            lastSelectedBuilding = town.TownHall;
        }
        else if(btn.name.Contains("rock")) {
            txtGold.Text = string.Empty + town.StoneMine.building.needsForUpgrade.gold;
            txtRock.Text = string.Empty + town.StoneMine.building.needsForUpgrade.rock;
            txtWood.Text = string.Empty + town.StoneMine.building.needsForUpgrade.wood;
            lastSelectedBuilding = town.StoneMine;
        }
        else if(btn.name.Contains("wood")) {
            txtGold.Text = string.Empty + town.LumberMill.building.needsForUpgrade.gold;
            txtRock.Text = string.Empty + town.LumberMill.building.needsForUpgrade.rock;
            txtWood.Text = string.Empty + town.LumberMill.building.needsForUpgrade.wood;
            lastSelectedBuilding = town.LumberMill;
        }
		
        // The upgrade button stays off while the selected building is upgrading or has had its one
        // upgrade.
        if(lastSelectedBuilding.IsUpgrading || !lastSelectedBuilding.CanUpgrade) {
            btnUpgrade.Enable = false;
        }
        else {
            btnUpgrade.Enable = true;
        }
    }
	
    void HandleClick(Button2D btn)
    {	
        // The check repeats at click time, because HideButton or OnEnable can turn the button back
        // on.
        if(!lastSelectedBuilding.CanUpgrade) return;
        // All three stocks must cover the cost. A cost of 50 gold with 40 in stock shows the
        // not-enough message and spends nothing.
        if(lastSelectedBuilding.building.needsForUpgrade.gold > DataManager.Instance.Gold || lastSelectedBuilding.building.needsForUpgrade.rock > DataManager.Instance.Rock || lastSelectedBuilding.building.needsForUpgrade.wood > DataManager.Instance.Wood) {
            workshopRef.rootRef.messagesRef.Message = Messages.Instance.msg_NOT_ENOUGHT_RESOURCES;
            return;
        }
        
        // Costs are subtracted only after the whole check passes, so stock is never partly spent.
        DataManager.Instance.Gold -= lastSelectedBuilding.building.needsForUpgrade.gold;
        DataManager.Instance.Rock -= lastSelectedBuilding.building.needsForUpgrade.rock;
        DataManager.Instance.Wood -= lastSelectedBuilding.building.needsForUpgrade.wood;
        
        lastSelectedBuilding.Upgrade();
        
        // Disables the button for ten seconds; a SetData call during that time can change its
        // state again.
        StartCoroutine("HideButton");
    }
	
    IEnumerator HideButton()
    {
        btnUpgrade.Enable = false;
        yield return new WaitForSeconds(10);
        btnUpgrade.Enable = true;
    }
	
    void OnDestroy()
    {
        btnUpgrade.Click -= HandleClick;
    }
}
