/*
 * Clicking the terrain clears the cell, tower and building currently selected in DataStorage.
 */
using UnityEngine;

public class TDTerrain : MonoBehaviour {

	void OnMouseDown()
	{
		if (DataStorage.Instance.SelectedCell != null)
		{
			DataStorage.Instance.SelectedCell = null;
		}
		if (DataStorage.Instance.SelectedTower != null)
		{
			DataStorage.Instance.SelectedTower = null;
		}
		if (DataStorage.Instance.SelectedBuilding != null)
		{
			DataStorage.Instance.SelectedBuilding = null;
		}
	}
}
