/*
 * Groups the four town buildings and shows or hides them together. It opens the workshop panel
 * when the workshop is selected and closes it for any other building. It subscribes to
 * DataStorage's selection event in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class TDTownBase : MonoBehaviour 
{
	public TDBuilding WorkShoop;
	public TDBuilding StoneMine; 
	public TDBuilding LumberMill; 
	public TDBuilding TownHall;

	public SUIRoot suiRef;
	
	public int Life
	{
		get{return DataStorage.Instance.CurrentLevel.townLife.current;}
	}
	
	public bool Enable
	{
		get
		{
			// A bool hashes to 1 for true and 0 for false, so the product is nonzero only when all
			// four buildings are visible.
			if( WorkShoop.Visible.GetHashCode() * 
			    StoneMine.Visible.GetHashCode() * 
			    LumberMill.Visible.GetHashCode() * 
			    TownHall.Visible.GetHashCode() == 0) return false; 
			else
				return true;
		}
		set
		{
			WorkShoop.Visible = value;
			StoneMine.Visible = value; 
			LumberMill.Visible = value; 
			TownHall.Visible = value;
		}
	}
	
	private void Awake()
	{
		Enable = false;
	}
	
	private void Start ()
	{
		DataStorage.Instance.SelectionBuilding += HandleSelectionBuilding;
	}
	
	private void HandleSelectionBuilding (TDBuilding building)
	{
		if(building == null) return;
		if(building.type == DataStorage.TownBuilding.WorkShop)
		{
			suiRef.workshopRef.ShowWithMotion();
		} 
		else
		{
			suiRef.workshopRef.HideWithMotion();
		}
	}
	
	private void OnDestroy()
	{
		DataStorage.Instance.SelectionBuilding -= HandleSelectionBuilding;
	}
}
