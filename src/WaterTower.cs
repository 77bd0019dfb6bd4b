/*
 * Water tower that aims at the creep reported by AttackEnemy and fires a pooled splash projectile,
 * at most once per fireRate seconds. Awake and Start extend the base versions: the tower data is
 * bound before base.Start runs, and the handlers are removed again when the tower is destroyed.
 */
using UnityEngine;

public class WaterTower : TDTower
{
	private float cTime = 0f;

	private void Awake()
	{
		base.Awake();
		tower = DataStorage.Instance.TowerWater;
	}
	
	protected new void Start()
	{
		name = "Tower_" + tower.type.ToString() + "_" + ID.ToString();

		AttackEnemy += HandleAttackEnemy;
		TowerDestroy += HandleTowerDestroy;
		
		base.Start();
	}

	private void HandleAttackEnemy (TDCreep creep)
	{
		headRotateOnY.eulerAngles = new Vector3(0f, Quaternion.LookRotation(creep.triggerPoint - transform.position).eulerAngles.y, 0f);
		headRotateOnX.LookAt(creep.triggerPoint);
		Debug.DrawLine(headTriggerPoint.transform.position, creep.origin.position);

		// cTime is zero only when the tower is ready to fire. LateUpdate clears it once fireRate
		// has passed, so with fireRate 1.5 and a shot at 10.0 it clears after 11.5.
		if(cTime == 0f)
		{
			Transform ammoTransform;

			if(poolAmmo.Length == 0)
			{
				ammoTransform = Instantiate(prefabAmmo) as Transform;
			}
			else
			{
				ammoTransform = poolAmmo.New();
			}

			cTime = Time.time;
			Shoot(creep, ammoTransform.GetComponent<Splash>());
		}
	}

	private void Shoot (TDCreep _creep, Splash _splash)
	{
		GameObject go = poolSoundEff.NewSoundGO(headTriggerPoint.position);
		SoundStorage.Instance.PlayEffect("shoot_water", go);

		_splash.transform.position = headTriggerPoint.position;
		_splash.transform.rotation = headTriggerPoint.rotation;
		_splash.poolAmmo = poolAmmo;
		_splash.poolEff = poolEff;
		_splash.damage = tower.skill.damage.current;
		_splash.target = _creep;
		_splash.gameObject.SetActive(true);
	}

	private void HandleTowerDestroy (TDTower tower)
	{
		AttackEnemy -= HandleAttackEnemy;
		TowerDestroy -= HandleTowerDestroy;
	}

	private void LateUpdate ()
	{
		if(cTime > 0f)
			if(tower.skill.fireRate.current + cTime < Time.time)
			{
				cTime = 0f;
			}
	}

}
