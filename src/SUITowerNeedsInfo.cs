/*
 * Shows the gold, rock and wood cost of a tower picked in the towers menu and slides the panel
 * over that tower's button. Start subscribes to the menu's HideTowers event and to each SUITower's
 * selection event: a selection fills the labels and animates in, while HideTowers slides the panel
 * out. lastTower is the shared state, anchoring every show and hide position, and its ClickCount
 * is cleared whenever another tower is picked or the panel is hidden.
 */
using UnityEngine;

public class SUITowerNeedsInfo : SUI {
	
	public SUIRoot rootRef;
	
	public Label2D gold;
	public Label2D rock;
	public Label2D wood;
	public GameObject2D sprite;
	
	// indica cual fue la ultuma torre seleccionada
	private SUITower lastTower;
	
	// Use this for initialization
	private void Start ()
	{
		rootRef.towersRef.HideTowers += HandleHideTowers;
		foreach ( SUITower tower in rootRef.towersRef.towers ) {
			tower.SelectedTowerSUI += HandleSelectedTowerSUI;
		}
		Hide();
	}
	
	private void HandleHideTowers ()
	{
		// HideWithMotion reads lastTower's position, so before any tower has been picked the panel
		// is placed hidden at once instead of animated.
		if(lastTower != null){
			HideWithMotion();
		}
		else{
			Hide();
		}
	}

	private void HandleSelectedTowerSUI ( SUITower tower )
	{
		// Picking a different tower restarts the count, while picking the same one again keeps
		// counting; two taps on one tower leave ClickCount at 2.
		if(lastTower != null && lastTower != tower)
		  lastTower.ClickCount = 0;
		lastTower = tower;
		tower.ClickCount++;
		gold.Text = string.Empty + tower.dataTower.resource.gold;
		rock.Text = string.Empty + tower.dataTower.resource.rock;
		wood.Text = string.Empty + tower.dataTower.resource.wood;
		ShowWithMotion();
	}
	
	public new void ShowWithMotion()
	{
		Active = true;
		inTransition = true;
		// When the panel sits below the screen it first jumps to just under the chosen tower's x,
		// so the tween rises from beneath that button rather than sliding sideways.
		if(Position.y < 0f){
			Position = new Vector2(lastTower.Position.x, -Height);
		}
		// OJO: Aca se los coloca encima de cada torre del menu
		iTween.MoveTo(gameObject, iTween.Hash(
			"position", lastTower.transform.position,
			"time", animDuration,
			"easetype", iTween.EaseType.easeInBack,
			"oncomplete", "CompleteShow",
			"oncompletetarget", gameObject
		));
	}
	
	public new void Show()
	{
		visiblePosition = lastTower.transform.position;
		base.Show ();
	}
	
	public new void HideWithMotion()
	{
		hiddenPosition = new Vector3(lastTower.transform.position.x,
			-(lastTower.transform.position.y + 1f),
			lastTower.transform.position.z);
		base.HideWithMotion ();
	}
	
	public new void Hide()
	{
		if(lastTower != null){
			lastTower.ClickCount = 0;
			Position = new Vector2(lastTower.Position.x, -Height);
		}
		else{
			Position = new Vector2(0, -Height);
		}
		CompleteHide();
	}
	
	private void OnDestroy()
	{
		foreach ( SUITower tower in rootRef.towersRef.towers ) {
			tower.SelectedTowerSUI -= HandleSelectedTowerSUI;
		}
	}
}
