/*
 * Runs a town building that fills up with one resource over time and pays it out when clicked.
 * Start binds the shared building data by type. Update then grows a time bar and an amount while
 * generating, turns the icon red when full, and after a click floats the icon away, adds the
 * rounded amount to DataManager and restarts. Upgrade disables clicks and switches Update into a
 * timed upgrade phase that also pays out what was held. Each payout is followed by Reset, which
 * restarts the timer and clears the amount.
 */
using UnityEngine;
using System.Collections;

public class TDBuilding : MonoBehaviour 
{
	// PUBLIC
	public TDTownBase townBaseRef;
	public DataStorage.TownBuilding type;
	public DataManager.ResourceType typeResource;
	public SpriteRenderer sResourceIcon;
	public Sprite[] resourceIcons;
	public SpriteRenderer sTimeBar;
	public GameObject hightlight;
	public ParticleSystem upgradeEffect;
	public GameObject arrow;
	public AudioClip pickUpSound;

	public DataStorage.Building building;

	// PRIVATE
	private bool _isUpgrading = false;
	private int _upgradeLevel = 0;
	
	private float cAmount = 0f;
	public float cTime { get; set; }

	private bool isGenerating = false;
	private bool wasSelected;
	private bool collectAtUpgrade = false;

	public bool Visible
	{
		get{return gameObject.activeSelf;}
		set{gameObject.SetActive(value);}
	}
	/// <summary>
	/// True only at level 0, so a building can be upgraded once.
	/// </summary>
	public bool CanUpgrade
	{
		get
		{
			if(_upgradeLevel < 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
	}
	public bool Select
	{
		get{return hightlight.activeSelf;}
		set{hightlight.SetActive(value);}
	}
	public bool IsUpgrading
	{
		get{return _isUpgrading;}
		// Starting an upgrade stops generation and shows the highlight; ending it through this
		// setter does the reverse.
		set
		{
			_isUpgrading = value;
			isGenerating = !value;
			Select = value;
		}
	}
	public int UpgradeLevel
	{
		get{return _upgradeLevel;}
		set{_upgradeLevel = value;}
	}
	
	public bool Enable
	{
		get{return collider.enabled;}
		// The collider gates OnMouseDown clicks, and turning it off also clears the highlight.
		set
		{
			collider.enabled = value;
			if(!value)
			{
				Select = false;
			}
		}
	}
	
	
	private void Awake ()
	{
		// Clicks stay off until Start has bound the building data and reset the bar.
		Enable = false;
	}
	
	
	protected IEnumerator Start()
	{
		
		Select = false;
		sResourceIcon.sprite = resourceIcons[(int)type];
		
		yield return new WaitForSeconds(0.1f); // ждём, пока отработает DataStorage.Start()
		
		if(type == DataStorage.TownBuilding.TownHall)
		{
			building = DataStorage.Instance.TownHall;
		}
		else if(type == DataStorage.TownBuilding.StoneMine)
		{
			building = DataStorage.Instance.StoneMine;
		}
		else if(type == DataStorage.TownBuilding.LumberMill)
		{
			building = DataStorage.Instance.LumberMill;
		}

		Reset();
		isGenerating = true;
		Enable = true;
		if(LevelManager.Instance.gameMode == LevelManager.GameMode.Survival || DataManager.Instance.Bastion > 1)
		{
			HideArrow();
		}
	}
	
	
	protected void Update ()
	{
		if(_isUpgrading)
		{
			// The bar grows by 1/upgradeDelay per second, so it fills as the delay ends; with a 4
			// s delay it gains 0.25 per second.
			if(cTime + building.upgradeDelay >= Time.time)
			{
				sTimeBar.color = Color.green;
				if(sTimeBar.transform.localScale.x <= 1)
					sTimeBar.transform.localScale = 
						new Vector3(sTimeBar.transform.localScale.x + (1f / building.upgradeDelay) * Time.deltaTime, 1, 1);
			}
			else
			{
				// The upgrade is finished, so generation restarts from a fresh Reset and the
				// highlight and particle emission are turned off.
				_isUpgrading = false;
				isGenerating = true;
				Enable = true;
				Reset();
				upgradeEffect.enableEmission = false;
				Select = false;
			}
			
			//FX появляющиеся при постройки/улучшении здания
			sResourceIcon.transform.localPosition = 
				Vector3.Lerp(sResourceIcon.transform.localPosition, 
					new Vector3(sResourceIcon.transform.localPosition.x, 10f, sResourceIcon.transform.localPosition.z), 0.15f);
			
			sResourceIcon.color = Color.Lerp(sResourceIcon.color, sResourceIcon.color * new Color(1,1,1,0),0.15f);
			
			// collectAtUpgrade, set by Upgrade, makes the resource held at upgrade time be added
			// exactly once when the icon reaches height 10.
			if(Mathf.RoundToInt(sResourceIcon.transform.localPosition.y) == 10 && collectAtUpgrade == true)
			{
				collectAtUpgrade = false;
				Add();
				// Reset restarts cTime, so the upgrade's start time is put back to keep the
				// upgrade running to its original end.
				float upgradeStart = cTime;
				Reset();
				cTime = upgradeStart;
			}
		}
		
		// Upgrade sets Enable to false, so generation and collection are skipped until the upgrade
		// finishes.
		if(!Enable) return;
		//~ FX
		if(isGenerating)
		{
			if(cTime + building.regenerateDelay >= Time.time)
			{
				sTimeBar.color = Color.green;
				
				if(sTimeBar.transform.localScale.x <= 1)
					sTimeBar.transform.localScale = 
						new Vector3(sTimeBar.transform.localScale.x + (1f / building.regenerateDelay) * Time.deltaTime, 1, 1);
				
				// Accrues amountOfResource evenly over regenerateDelay: 50 over 10 s adds 5 per
				// second, so a full cycle holds about 50.
				cAmount += (building.amountOfResource / building.regenerateDelay) * Time.deltaTime;
				
				sResourceIcon.color = Color.Lerp(sResourceIcon.color, new Color(1,1,1,1),0.1f);
				sResourceIcon.transform.localEulerAngles = Vector3.Lerp(sResourceIcon.transform.localEulerAngles, Vector3.zero, 0.15f);
				sResourceIcon.transform.localPosition = Vector3.Lerp(sResourceIcon.transform.localPosition, new Vector3(0, 0.8f, 0), 0.15f);
			}
			else
			{
				// Full: accrual stops and, until the building is clicked, the icon and bar fade
				// toward red.
				isGenerating = false;
			}
		}
		else if(!isGenerating && !wasSelected)
		{
			sResourceIcon.color = Color.Lerp(sResourceIcon.color, Color.red,0.2f);
			sTimeBar.color = Color.Lerp(sTimeBar.color, Color.red, 0.2f);
		}
		//~FX
		if(wasSelected)
		{
			//FX
			sResourceIcon.transform.localPosition = 
			Vector3.Lerp(sResourceIcon.transform.localPosition, 
				new Vector3(sResourceIcon.transform.localPosition.x, 10f, sResourceIcon.transform.localPosition.z), 0.15f);
			
			sResourceIcon.color = Color.Lerp(sResourceIcon.color, sResourceIcon.color * new Color(1,1,1,0),0.15f);
			//~FX
			if(Mathf.RoundToInt(sResourceIcon.transform.localPosition.y) == 10)
			{
				Add();
				Reset();
				isGenerating = true;
				wasSelected = false;
			}
		}
	}
	
	public void Reset()
	{
		// Clears the held amount and restarts the cycle timer; the icon snaps back onto the
		// building, invisible, and fades in while generating.
		cAmount = 0;
		cTime = Time.time;
		sTimeBar.transform.localScale = new Vector3(0,1,1);
		sResourceIcon.transform.position = transform.position;
		sResourceIcon.transform.eulerAngles = Vector3.zero;
		sResourceIcon.color = new Color(1,1,1,0);
	}
	
	
	
	private void Add ()
	{
		if(typeResource == DataManager.ResourceType.Gold)
		{
			// Rounds to the nearest whole unit, so 49.6 pays 50; a resource type other than the
			// three listed adds nothing.
			DataManager.Instance.Gold += Mathf.RoundToInt(cAmount);
		}
		else if(typeResource == DataManager.ResourceType.Rock)
		{
			DataManager.Instance.Rock += Mathf.RoundToInt(cAmount);
		}
		else if(typeResource == DataManager.ResourceType.Wood)
		{
			DataManager.Instance.Wood += Mathf.RoundToInt(cAmount);
		}
	}
	
	protected void OnMouseDown ()
	{
		// Stopping generation and setting wasSelected makes Update collect on the following
		// frames.
		Select = !Select;
		
		isGenerating = false;
		
		wasSelected = true;
		
		SoundStorage.Instance.PlayEffect(pickUpSound, gameObject);
		
		DataStorage.Instance.SelectedBuilding = this;
	}


	public void Upgrade ()
	{
		SoundStorage.Instance.PlayMobile("upgrade", gameObject, SoundStorage.SoundType.Effects, false);
		upgradeEffect.enableEmission = true;
		upgradeEffect.gameObject.SetActive(true);
		audio.Play();
		
		// Enable goes off before IsUpgrading, because disabling clears the highlight and
		// IsUpgrading turns it back on for the upgrade.
		Enable = false;
		cTime = Time.time;

		_upgradeLevel++;
		// Later generation cycles use the upgraded yield that TDWorkShoop computes.
		building.amountOfResource = building.amountOfResourceUpgrade;
		collectAtUpgrade = true;
		IsUpgrading = true;
	}

	public void ShowArrow ()
	{
		arrow.SetActive(true);
	}

	public void HideArrow ()
	{
		// The Animator is turned off before tweening; the arrow rises to local y 30 in 0.5 s, and
		// iTween then calls CompleteHide on this object by name to deactivate it.
		GetComponent<Animator>().enabled = false;
		iTween.MoveTo(arrow, iTween.Hash("y", 30, "time", 0.5f, "islocal", true, "oncomplete", "CompleteHide", "oncompletetarget", gameObject));
	}

	private void CompleteHide()
	{
		arrow.SetActive(false);
	}
}
