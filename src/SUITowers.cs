/*
 * Slides the tower-choice menu up when a map cell is selected and down when the selection clears,
 * showing only buttons whose towerType is listed in types, centred in a row. Start waits 0.1 s
 * before reading StartPosition3D and subscribing, then copies the level's tower types. Buttons are
 * disabled while the panel moves and enabled again in CompleteShow. Both hide paths raise
 * HideTowers first, so listeners such as the cost panel close with the menu.
 */
using UnityEngine;

public class SUITowers : SUI {
	
	public SUIRoot rootRef;
	
	/// <summary>
	/// Array de torres
	/// </summary>
	public SUITower[] towers;
	
	/// <summary>
	/// Tipos de torres del mapa seleccionado
	/// </summary>
	public DataStorage.TowerType[] types;
	
	// Use this for initialization
	private System.Collections.IEnumerator Start () {
		yield return new WaitForSeconds(0.1f);
		visiblePosition = StartPosition3D;
		hiddenPosition = new Vector3(
			StartPosition3D.x,
			- (Height + 75f) / pixelsPerUnit,
			StartPosition3D.z
			// ^ Esto es necesario para que desaparezca completamente el panel
		);
		
		DataStorage.Instance.SelectionCell += HandleSelectionCell;
		types = LevelManager.Instance.towers;
		
		base.Hide();
	}
	
	private void HandleSelectionCell ( TDCell cell )
	{
		// A new cell is ignored while the panel is already shown or still moving. Clearing the
		// cell stops any running tween so the hide can begin at once.
		if(cell != null &&
            !isVisible &&
            !inTransition){
			foreach ( SUITower tower in towers ) {
				tower.Enable = false;
			}
			iTween.Stop(gameObject);
			ShowWithMotion();
		}
		if(cell == null && isVisible){
			if(inTransition)
			    iTween.Stop(gameObject);
            foreach ( SUITower tower in towers ) {
				tower.Enable = false;
			}
			HideWithMotion();
		}
	}
	
	public event hideTowers HideTowers;
	public delegate void hideTowers();
	
	public new void ShowWithMotion()
	{
		base.ShowWithMotion();
		// oculta todas las torres mostradas
		foreach ( SUITower tower in towers ) {
			tower.Active = false;
		}
		// muestra las torres adecuadas
		for( int i = 0; i < towers.Length; i++ ){
			for( int n = 0; n < types.Length; n++ ){
				if(towers[i].towerType == types[n]){
					towers[i].Active = true;
					// Buttons are spaced 3.6 units apart by the position n of their type in types,
					// centred on zero. With 4 types the first offset is -(7.2 - 1.8) = -5.4,
					// giving -5.4, -1.8, 1.8, 5.4. With 3, integer division gives 1, so the row is
					// -3.6, 0, 3.6.
					if(types.Length % 2 == 0){
						towers[i].transform.localPosition = new Vector3
						(
							-(3.6f * types.Length / 2f - 1.8f) + (3.6f * n),
							towers[i].transform.localPosition.y,
							0
						);
					}
					else{
						towers[i].transform.localPosition = new Vector3
						(
							-(3.6f * Mathf.RoundToInt(types.Length / 2)) + (3.6f * n),
							towers[i].transform.localPosition.y,
							0
						);
					}
				}
			}
		}
	}
	
	public new void HideWithMotion()
	{
		if ( HideTowers != null ) {
			HideTowers();
		}
		base.HideWithMotion();
	}
	
	public new void Hide()
	{
		if ( HideTowers != null ) {
			HideTowers();
		}
		base.Hide();
	}
	
	/// <summary>
	/// Buttons become clickable only after the show animation completes, so a tap can't land on a
	/// moving menu.
	/// </summary>
	new void CompleteShow ()
	{
		foreach ( SUITower tower in towers ) {
			tower.Enable = true;
		}
		base.CompleteShow ();
	}
	
	private void OnDestroy()
	{
		DataStorage.Instance.SelectionCell -= HandleSelectionCell;
	}
}
