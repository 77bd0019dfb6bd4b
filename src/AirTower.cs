/*
 * An air tower that turns its head toward each creep it attacks and fires at most one Rocket per
 * fire-rate interval. The rocket comes from the ammo pool, or is newly instantiated when the pool
 * is empty. The AttackEnemy event drives HandleAttackEnemy. cTime records the time of the last
 * shot, and LateUpdate resets it to zero once fireRate seconds have passed, which allows the next
 * shot.
 */
using UnityEngine;

public class AirTower : TDTower {
	
	private float cTime;

    private void Awake()
    {
        base.Awake();
	    tower = DataStorage.Instance.TowerAir;
    }

	protected void Start()
	{
        name = "Tower_" + tower.type.ToString() + "_" + this.ID;
        // Both handlers are attached before base.Start runs, and HandleTowerDestroy detaches them
        // again.
        AttackEnemy += new attackEnemy(HandleAttackEnemy);
        TowerDestroy += new towerDestroy(HandleTowerDestroy);
        base.Start();
	}

    void HandleAttackEnemy(TDCreep creep)
    {
        // The Y pivot takes only the yaw toward the creep, while the X pivot looks straight at the
        // target point to add the pitch.
        headRotateOnY.eulerAngles = new Vector3(0, Quaternion.LookRotation(creep.triggerPoint - transform.position).eulerAngles.y, 0);
        headRotateOnX.LookAt(creep.triggerPoint);

        // Zero means the tower is ready to fire, and storing Time.time starts the cooldown that
        // LateUpdate measures.
        if (cTime == 0)
        {
            Transform prefabAmmo;
            if (poolAmmo.Length == 0)
            {
                prefabAmmo = Instantiate(this.prefabAmmo) as Transform;
            }
            else
            {
                prefabAmmo = poolAmmo.New();
            }
            cTime = Time.time;
            Shoot(creep, prefabAmmo.GetComponent<Rocket>());
        }
    }

    void HandleTowerDestroy(TDTower tower)
    {
        AttackEnemy -= HandleAttackEnemy;
        TowerDestroy -= HandleTowerDestroy;
    }
	
	void Shoot(TDCreep _creep, Rocket _rocket)
	{
        GameObject rSound = poolSoundEff.NewSoundGO(headTriggerPoint.position);
        SoundStorage.Instance.PlayEffect("shoot_rocket", rSound);
        _rocket.transform.position = headTriggerPoint.position;
        _rocket.transform.rotation = headTriggerPoint.rotation;
        // The rocket receives both pools, so it can return itself and spawn its impact effect from
        // them.
        _rocket.poolAmmo = poolAmmo;
        _rocket.poolEff = poolEff;
		_rocket.damage = tower.skill.damage.current;
		_rocket.target = _creep;
        _rocket.gameObject.SetActive(true);
	}
	//update each frame and reset the fire cooldown
    void LateUpdate() {
		// Example: with fireRate 1.5 and a shot at 10.0, cTime stays set until Time.time passes
		// 11.5.
		if (cTime > 0 && tower.skill.fireRate.current + cTime < Time.time)
		{
			cTime = 0;
		}

	}

}
