/*
 * Controls a defence tower from construction through targeting to upgrade and removal. Build
 * places it on a cell and runs ConstructTower, which charges the level's resources, reveals the
 * building steps one by one and only then enables the tower. While enabled, Update scans for
 * creeps each frame, and assigning Enemy raises AttackEnemy for subclasses to shoot. Upgrade and
 * Destroy disable the tower and run timed coroutines; the Destroy path frees the cell and destroys
 * the object. SetRange is reached only through ShowRange and computes the scan radius, so
 * ShowRange must be set before the tower is enabled.
 */
using UnityEngine;
using System.Collections;


public class TDTower : MonoBehaviour
{
	public DataStorage.Tower tower;
	public event TDTower.towerBuild TowerBuild;
	public event TDTower.towerFinishConstruction TowerFinishConstruction;
	public event TDTower.towerDestroy TowerDestroy;
	public event TDTower.attackEnemy AttackEnemy;
    public DataStorage.TowerType type;
    public TDCreep.Type[] exceptions;
    public static int towerCount = 0;
	public int ID = -1;

	public Transform[] buildingSteps = new Transform[5];
	public SpriteRenderer icon;
	public Transform range;

	public AudioClip buildBaseSound;
	public AudioClip buildHeadSound;
	public ParticleSystem buildEff;
	public TDBuildBarTime buildTimeBar;

	public Transform headRotateOnY;
	public Transform headRotateOnX;
	public Transform headTriggerPoint;
	public Transform prefabAmmo;

	public LevelManager managerRef;

	private float dist;
	private Ray ray;
	private RaycastHit hit;
	private Vector3 originOffset;
	private int rangeInUnits;
	/// <summary>
	/// Bit masks for layers 9 and 10; the creep scan in Update uses creepMask.
	/// </summary>
	private int cellMask = 512;
	private int creepMask = 1024;
	private TDCell busyCell;

	private bool _isActive = false;
	public bool Select
	{
		get{return ShowRange;}
		set{ShowRange = value;}
	}
	public bool Enable
	{
		get{return _isActive;}
		// The collider gates OnMouseDown, so a tower that is being built, upgraded or removed
		// cannot be selected.
		set{ _isActive = value; collider.enabled = value; }
	}
	public bool ShowRange
	{
		get{return range.renderer.enabled;}
		// Setting either value recomputes the range radius and the range disc's scale first.
		set{SetRange();	range.renderer.enabled = value;}
	}

	private bool _enemyInRange = false;
	public bool EnemyInRange
	{
		get{return _enemyInRange;}
		set{_enemyInRange = value;}
	}

	private TDCreep _enemy;
	public TDCreep Enemy
	{
		get{return  _enemy;}
		set 
		{
			_enemy = value;
			// This is set every frame a creep is found, so AttackEnemy fires each frame and
			// handlers must rate-limit their shots; a null from GetCreep clears EnemyInRange.
			if(value != null)
			{
				EnemyInRange = true;
				AttackEnemy(value);
			}
			else
			{
				EnemyInRange = false;
			}
		}
	}

	private Collider[] _allCreeps = new Collider[0];
	public Collider[] allCreeps
	{
		get{return _allCreeps;}
		set{_allCreeps = value;}
	}

	private int upgradeLevel = 0;
	public int UpgradeLevel
	{
		get{return upgradeLevel;}
		set{upgradeLevel = value;}
	}

	protected ObjectPool poolAmmo;
	protected ObjectPool poolEff;
	protected ObjectPool poolSoundEff;

	public void Build(TDCell cell)
	{
		DataStorage.Instance.SelectedTower = this;
		for (int i = 0; i < buildingSteps.Length ; i++)
		{
			buildingSteps[i].gameObject.SetActive(false);
		}
		Enable = false;
		transform.position = cell.transform.position;
		// Kept so that DestroyTower can reactivate this cell.
		busyCell = cell;
		if(TowerBuild != null)TowerBuild(this);
		StartCoroutine("ConstructTower");
	}

	public void Destroy ()
	{
		Enable = false;
		TowerDestroy(this);

		StartCoroutine("DestroyTower");
	}

	public void Upgrade ()
	{
		Enable = false;
		StartCoroutine("UpgradeTower");
	}

	public void Stop ()
	{
		Enable = false;
	}
	
	protected void Awake()
	{
		// Static, so it counts every tower instance created.
		towerCount++;

		ID = DataStorage.Instance.ID;

		managerRef = GameObject.FindWithTag("LevelManager").GetComponent<LevelManager>();
	}
	
	protected void Start()
	{
		Enable = false;
		dist = Vector3.Distance(transform.position, Camera.main.transform.position);// если всё таки придётся про зуммить камеру, то выполнять при каждом перезуме
		
		// The ammo pool is the child of the ammo pool root that is named after this tower's type.
		poolAmmo = managerRef.poolAmmoRef.transform.FindChild(type.ToString()).GetComponent<ObjectPool>();
		poolEff = managerRef.poolEffRef.GetComponent<ObjectPool>();
		poolSoundEff = managerRef.poolSoundEffRef.GetComponent<ObjectPool>();
	}

	private void Update()
	{
		if(Enable)
		{
			// The radius is rangeInUnits from SetRange, and the sphere is centred half a unit off
			// the tower's position on X and Z.
			Collider[] colliderCreeps = Physics.OverlapSphere(transform.position + new Vector3(0.5f, 0f, 0.5f), rangeInUnits, creepMask);
			
			if(colliderCreeps.Length > 0)
			{
				Enemy = GetCreep(colliderCreeps);
			}
			else
			{
				if(type != DataStorage.TowerType.Ice)
				{
					// Non-Ice heads swing halfway back to rest each frame while no creep is in
					// range.
					headRotateOnX.localRotation = Quaternion.Slerp (headRotateOnX.localRotation, Quaternion.identity, 0.5f);
				}
				EnemyInRange = false;
			}
		}
	}

	private IEnumerator ConstructTower ()
	{
		DataStorage.Instance.CurrentLevel.resource.gold -= tower.resource.gold;
		DataStorage.Instance.CurrentLevel.resource.rock -= tower.resource.rock;
		DataStorage.Instance.CurrentLevel.resource.wood -= tower.resource.wood;
	
		SoundStorage.Instance.PlayEffect(buildBaseSound, transform.FindChild("base").gameObject, true);
		buildTimeBar.ShowUpgradeBar(tower.skill.timeToBuild);

		// Each step is shown for an equal share of the build time: 10 s over 5 steps is 2 s each.
		float delay = (float)tower.skill.timeToBuild / (float)buildingSteps.Length;
		for (int i = 0; i < buildingSteps.Length ; i++)
		{
			// The previous step is hidden only for steps 1 to 3, so the build ends with steps 3
			// and 4 both shown.
			if(i > 0 && i < buildingSteps.Length-1)
			{
				buildingSteps[i-1].gameObject.SetActive(false);
			}
			buildingSteps[i].gameObject.SetActive(true);
			yield return new WaitForSeconds(delay);
		}
		SoundStorage.Instance.PlayEffect(buildHeadSound, transform.FindChild("base").gameObject);
		if(TowerFinishConstruction != null)TowerFinishConstruction(this);
		// This also computes rangeInUnits, which the scan in Update needs once Enable is set.
		ShowRange = false;
		Enable = true;
	}

	private IEnumerator DestroyTower ()
	{
		if(DataStorage.Instance._selectedTowerEnum.TowerTD == this) DataStorage.Instance._selectedTowerEnum.IsSet = false;
		buildTimeBar.ShowDowngradeBar(tower.skill.timeToBuild);
		
		float delay = (float)tower.skill.timeToBuild / (float)buildingSteps.Length;
		// Runs the steps in reverse, showing the one below before hiding the current one, so all
		// are hidden after about timeToBuild.
		for (int i = buildingSteps.Length - 1; i >= 0 ; i--)
		{
			yield return new WaitForSeconds(delay);
			if(i > 0)
			{
				buildingSteps[i-1].gameObject.SetActive(true);
			}
			buildingSteps[i].gameObject.SetActive(false);
		}
		busyCell.ActivateCell = true;
		DestroyImmediate(gameObject);
	}

	private IEnumerator UpgradeTower ()
	{
		ShowRange = false;
		float delay = tower.skill.timeToBuild;
		buildTimeBar.ShowUpgradeBar(delay);
		// Step 4 sinks to local y -0.6 over half the time and rises back over the other half.
		iTween.MoveTo(buildingSteps[4].gameObject, iTween.Hash("y", -0.6f, "time", delay / 2,"islocal", true));
		
		yield return new WaitForSeconds(delay / 2);
		
		iTween.MoveTo(buildingSteps[4].gameObject, iTween.Hash("y", 0, "time", delay / 2, "islocal", true));
		
		yield return new WaitForSeconds(delay / 2);
		tower.upgradeLevel++;
		upgradeLevel++;
		// Recomputes the range after the upgrade and shows it.
		ShowRange = true;
		Enable = true;
	}

	private void OnMouseDown()
	{
		if(!Enable) return;
		DataStorage.Instance.SelectedTower = this;
	}

	private void SetRange ()
	{
		originOffset = new Vector3(transform.localScale.x/2, transform.localPosition.y, transform.localScale.z/2);
		// Integer division: a range of 350 gives 3 units and a range disc 6 units wide.
		rangeInUnits = tower.skill.range.current/100;
		range.localScale = new Vector3(rangeInUnits*2, 0.01f, rangeInUnits*2);
	}
	
	private void OnDrawGizmos ()
	{
		Gizmos.color = Color.black;
		Gizmos.DrawWireSphere(transform.position + originOffset, rangeInUnits);
	}

	private TDCreep GetCreep (Collider[] colliderCreeps)
	{
		// The first collider's creep is the starting pick, with no attack-type check. A later
		// creep replaces it only if it has a lower ID and a matching attack type, or if the tower
		// attacks Both. With IDs 7, 3 and 5, all matching, 3 is chosen.
		TDCreep creep = colliderCreeps[0].GetComponent<TDCreep>();
		int id = creep.ID;
		allCreeps = colliderCreeps;
		foreach (var c in colliderCreeps)
		{
			TDCreep tempCreep = c.GetComponent<TDCreep>();
			if(tempCreep.ID < id)
			{
				if(tower.skill.attack == tempCreep.creep.attack || tower.skill.attack == DataStorage.AttackType.Both )
				{
					creep = tempCreep;
					id = tempCreep.ID;
				}
			}
		}
		// If the pick's type is in exceptions, null is returned rather than another creep.
		if(exceptions.Length > 0 && creep != null)
		{
			foreach (var e in exceptions)
			{
				if(creep != null)
					if(creep.type == e)
					{
						creep = null;
						break;
					}
			}
		}
		return creep;
	}

	private void HighlightBase (bool state)
	{
		if(state)
		{
			// A Lerp with t = 1 returns its second colour, so true gives red and false gives
			// white.
			buildingSteps[3].renderer.material.color = Color.Lerp(Color.white, Color.red, 1);
		} 
		else 
		{
			buildingSteps[3].renderer.material.color = Color.Lerp(Color.red, Color.white, 1);
		}
	}

	public delegate void towerBuild(TDTower tower);
	public delegate void towerFinishConstruction(TDTower tower);
	public delegate void towerDestroy(TDTower tower);
	public delegate void attackEnemy(TDCreep creep);
}
