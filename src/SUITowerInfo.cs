using UnityEngine;
using System;

/// <summary>
/// Side panel for the selected placed tower: shows its stats, the cost to upgrade and the refund
/// for demolishing, and applies either one to the player's resources.
/// </summary>
public class SUITowerInfo : SUI {
	
	public SUIRoot rootRef;
	
	public Button2D btnDestroy;
	public Button2D btnUpgrade;
	public Button2D btnClose;
	
	public SpriteRenderer iconTower;
	public Label2D txtDestroyGold;
	public Label2D txtDestroyRock;
	public Label2D txtDestroyWood;
	public Label2D txtUpgradeGold;
	public Label2D txtUpgradeRock;
	public Label2D txtUpgradeWood;
	public Label2D txtRate;
	public Label2D txtDamage;
	public Label2D txtRay;
	public Label2D txtDescription;
	
    // On destroy and upgrade we need to change the tuple list Skills data
    private DataStorage.Skills upSkill;
    // Required resources by UpgradeTower
    private DataStorage.Resource upResource;
    // Obtain resources by Destroying the tower
    private DataStorage.Resource downResource;
    private TDTower cTower;
	
	// Use this for initialization
	private void Start () {
		// Hidden position sits one panel width to the right of the visible one, so the panel
		// slides off the right edge.
		visiblePosition = StartPosition3D;
		hiddenPosition = new Vector3(
			StartPosition3D.x + Width / pixelsPerUnit,
			StartPosition3D.y,
			StartPosition3D.z);
		
		Hide();
		
		// Subscriptions made here are removed in OnDestroy; keep the two lists matching or a
		// destroyed panel keeps receiving events.
		DataStorage.Instance.SelectionTower += HandleSelectionTower;
		btnDestroy.Click += HandleClick;
		btnUpgrade.Click += HandleClick;
		btnClose.Click += HandleClick;
	}
	
	/// <summary>
	/// All three buttons share this handler and are told apart by name substring, so renaming a
	/// button object in the scene changes which action runs.
	/// </summary>
	private void HandleClick ( Button2D btn )
	{
		if(btn.name.Contains("close")){
			HideWithMotion();
		}
		else if(btn.name.Contains("upgrade")){
			Upgrade();
		}
		else if(btn.name.Contains("destroy")){
			Destroy();
		}
	}

	/// <summary>
	/// A null tower hides the panel. A tower with Enable false leaves the panel and buttons in
	/// their current state.
	/// </summary>
	private void HandleSelectionTower ( TDTower tower )
	{
		cTower = tower;
		if(tower == null){
			HideWithMotion();
		}
		if(tower != null && tower.Enable){
			CalcAndDisplay();
			ShowWithMotion();
			SetBtnsState(true);
		}
	}
	
	/// <summary>
	/// Prices come from the tower's stored resource cost scaled by the upgrade percentage. With
	/// cost 100 and resources percentage 20, upgrade shows -120 and demolish shows +80.
	/// </summary>
	private void CalcAndDisplay()
	{
		// Calcular el precio teniendo en cuenta el porcentaje de mejora
		float up_p = DataStorage.Instance.percentageUpgradeValues.resources / 100f;
		float up_s = DataStorage.Instance.percentageUpgradeValues.skills / 100f;
		// Hacer uso del Text Component para mostrar la animacion de Teleprint
		txtDescription.LengthMax = 15;
		txtDescription.Text = cTower.tower.title;
		iconTower.sprite = cTower.icon.sprite;
		txtRate.Text = cTower.tower.skill.fireRate.current.ToString();
		txtDamage.Text = cTower.tower.skill.damage.current.ToString();
		txtRay.Text = cTower.tower.skill.range.current.ToString();
		// Calculate the utils for UpgradeTower
		upSkill.fireRate.current = cTower.tower.skill.fireRate.current;
		// Fire rate is carried over unchanged; only damage and range grow on upgrade.
		upSkill.damage.current = DataStorage.Instance.IncreaseSkillFormulaUpTower(cTower.tower.upgradeLevel, cTower.tower.skill.damage.current);
		upSkill.range.current = Mathf.RoundToInt(cTower.tower.skill.range.current + cTower.tower.skill.range.current * up_s);
		// The labels keep a leading sign on purpose: Upgrade and Destroy parse these strings back
		// into amounts, so the displayed text must stay a plain signed integer.
		txtUpgradeGold.Text = "-" + Mathf.RoundToInt(cTower.tower.resource.gold + cTower.tower.resource.gold * up_p);
		txtUpgradeRock.Text = "-" + Mathf.RoundToInt(cTower.tower.resource.rock + cTower.tower.resource.rock * up_p);
		txtUpgradeWood.Text = "-" + Mathf.RoundToInt(cTower.tower.resource.wood + cTower.tower.resource.wood * up_p);
		// Calc the reward of destroy
		txtDestroyGold.Text = "+" + Mathf.RoundToInt(cTower.tower.resource.gold - cTower.tower.resource.gold * up_p);
		txtDestroyRock.Text = "+" + Mathf.RoundToInt(cTower.tower.resource.rock - cTower.tower.resource.rock * up_p);
		txtDestroyWood.Text = "+" + Mathf.RoundToInt(cTower.tower.resource.wood - cTower.tower.resource.wood * up_p);
	}
	
	private void Upgrade()
	{
		// Check the player have enought resources for UpgradeTower
		int _gold = Mathf.Abs(Convert.ToInt32(txtUpgradeGold.Text));
		int _rock = Mathf.Abs(Convert.ToInt32(txtUpgradeRock.Text));
		int _wood = Mathf.Abs(Convert.ToInt32(txtUpgradeWood.Text));
		// The upgrade runs only if all three resources cover the cost; otherwise nothing is
		// charged and nothing changes.
		if(_gold <= DataManager.Instance.Gold &&
			_rock <= DataManager.Instance.Rock &&
			_wood <= DataManager.Instance.Wood){
			// Remove the resources for Upgrade
			DataManager.Instance.Gold -= _gold;
			DataManager.Instance.Rock -= _rock;
			DataManager.Instance.Wood -= _wood;
			// Setting high the tower
			cTower.Upgrade();
			// Update the values of next level
			cTower.tower.skill.fireRate.current = upSkill.fireRate.current;
			cTower.tower.skill.damage.current = upSkill.damage.current;
			cTower.tower.skill.range.current = upSkill.range.current;
			// this is important for Destroy()
			cTower.tower.resource.gold = _gold;
			cTower.tower.resource.rock = _rock;
			cTower.tower.resource.wood = _wood;
			// show new information of upgradeTower
			CalcAndDisplay();
			// Started by name so it can be stopped by name. Buttons stay disabled for the tower's
			// build time, which blocks chained upgrades during construction.
			StartCoroutine("HideButtons");
		}
	}
	
	private System.Collections.IEnumerator HideButtons()
	{
		SetBtnsState(false);
		yield return new WaitForSeconds(cTower.tower.skill.timeToBuild);
		SetBtnsState(true);
	}
	
	private void SetBtnsState(bool state)
	{
		btnDestroy.Enable = state;
		btnUpgrade.Enable = state;
	}
	
	private void Destroy()
	{
		// Return the resources when Destroy the Tower
		DataManager.Instance.Gold += Convert.ToInt32(txtDestroyGold.Text);
		DataManager.Instance.Rock += Convert.ToInt32(txtDestroyRock.Text);
		DataManager.Instance.Wood += Convert.ToInt32(txtDestroyWood.Text);
		// Destroy the Tower
		cTower.Destroy();
		// Nullify the tower selected
		DataStorage.Instance.SelectedTower = null;
	}
	
	private void OnDestroy()
	{
		DataStorage.Instance.SelectionTower -= HandleSelectionTower;
		btnDestroy.Click -= HandleClick;
		btnUpgrade.Click -= HandleClick;
		btnClose.Click -= HandleClick;
	}
}
