/*
 * Workshop building that sets the upgrade yields and costs of the other three town buildings
 * whenever it is clicked. It replaces the base Start and Update, so it is enabled at once, binds
 * the workshop data without waiting, and runs no generation or collection cycle.
 */
using UnityEngine;


public class TDWorkShoop : TDBuilding
{
	private void Start ()
	{
		Enable = true;
		building = DataStorage.Instance.WorkShop;
	}
	
	private void Update ()
	{
		
	}
	
	public void RecalculateNeedsForUpgrade ()
	{
		// Yields are computed first, because the costs are derived from amountOfResourceUpgrade.
		CalculatedValuesAfterUpgrade();
		CalculatedNeedsForUpgrade();
	}
	
	private void CalculatedValuesAfterUpgrade()
	{
		// The upgraded yield is the current yield plus the workshop bonus, so 10 plus a gold bonus
		// of 5 gives 15.
		townBaseRef.TownHall.building.amountOfResourceUpgrade = townBaseRef.TownHall.building.amountOfResource + DataStorage.Instance.Workshop.gold;
		townBaseRef.StoneMine.building.amountOfResourceUpgrade = townBaseRef.StoneMine.building.amountOfResource + DataStorage.Instance.Workshop.rock;
		townBaseRef.LumberMill.building.amountOfResourceUpgrade = townBaseRef.LumberMill.building.amountOfResource + DataStorage.Instance.Workshop.wood;
	}
	
	private void CalculatedNeedsForUpgrade ()
	{
		// All three costs of a building share one factor, and the town hall's use the gold factor,
		// so a yield of 15 with a factor of 4 costs 60 of each resource.
		townBaseRef.TownHall.building.needsForUpgrade.gold 	= townBaseRef.TownHall.building.amountOfResourceUpgrade 	* DataStorage.Instance.NeedsForUpgradeWorkshop.gold;
		townBaseRef.TownHall.building.needsForUpgrade.rock 	= townBaseRef.TownHall.building.amountOfResourceUpgrade 	* DataStorage.Instance.NeedsForUpgradeWorkshop.gold;
		townBaseRef.TownHall.building.needsForUpgrade.wood 	= townBaseRef.TownHall.building.amountOfResourceUpgrade 	* DataStorage.Instance.NeedsForUpgradeWorkshop.gold;
		
		townBaseRef.StoneMine.building.needsForUpgrade.gold = townBaseRef.StoneMine.building.amountOfResourceUpgrade 	* DataStorage.Instance.NeedsForUpgradeWorkshop.rock;
		townBaseRef.StoneMine.building.needsForUpgrade.rock = townBaseRef.StoneMine.building.amountOfResourceUpgrade 	* DataStorage.Instance.NeedsForUpgradeWorkshop.rock;
		townBaseRef.StoneMine.building.needsForUpgrade.wood = townBaseRef.StoneMine.building.amountOfResourceUpgrade 	* DataStorage.Instance.NeedsForUpgradeWorkshop.rock;
		
		townBaseRef.LumberMill.building.needsForUpgrade.gold = townBaseRef.LumberMill.building.amountOfResourceUpgrade 	* DataStorage.Instance.NeedsForUpgradeWorkshop.wood;
		townBaseRef.LumberMill.building.needsForUpgrade.rock = townBaseRef.LumberMill.building.amountOfResourceUpgrade 	* DataStorage.Instance.NeedsForUpgradeWorkshop.wood;
		townBaseRef.LumberMill.building.needsForUpgrade.wood = townBaseRef.LumberMill.building.amountOfResourceUpgrade 	* DataStorage.Instance.NeedsForUpgradeWorkshop.wood;
	}
	
	private void OnMouseDown()
	{
		// Costs are refreshed before the base click handler publishes this building as selected.
		RecalculateNeedsForUpgrade();
		base.OnMouseDown();
	}
}
