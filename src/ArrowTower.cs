/*
 * An arrow tower that aims at the creep it attacks and shoots one Arrow per fire-rate interval.
 * The arrow is taken from the ammo pool, or instantiated when the pool is empty. cTime holds the
 * time of the last shot. LateUpdate clears cTime after fireRate seconds, and HandleAttackEnemy
 * only fires while cTime is zero.
 */
using UnityEngine;

public class ArrowTower : TDTower {
	
	private float cTime;

    void Awake()
    {
        base.Awake();
	    tower = DataStorage.Instance.TowerArrow;
    }
	
	// Use this for initialization
	void Start () {
        name = "Tower_" + tower.type.ToString() + "_" + this.ID;

        // The handlers are attached before base.Start, and both are removed in HandleTowerDestroy.
        AttackEnemy += new attackEnemy(HandleAttackEnemy);
        TowerDestroy += new towerDestroy(HandleTowerDestroy);
        base.Start();
        
	}
	
    void HandleAttackEnemy(TDCreep creep)
    {
        headRotateOnY.eulerAngles = new Vector3(0, Quaternion.LookRotation(creep.triggerPoint - transform.position).eulerAngles.y, 0);
        headRotateOnX.LookAt(creep.triggerPoint);

        // This draws the aim line in the Scene view only, for debugging.
        Debug.DrawLine(headTriggerPoint.transform.position, creep.triggerPoint);

        // A zero cTime means the cooldown is over, and setting it to Time.time starts the next
        // cooldown.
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
            Shoot(creep, prefabAmmo.GetComponent<Arrow>());
        }
    }

    void HandleTowerDestroy(TDTower tower)
    {
        AttackEnemy -= HandleAttackEnemy;
        TowerDestroy -= HandleTowerDestroy;
    }
	
	void Shoot(TDCreep _creep, Arrow _arrow)
	{
		// The arrow is activated before its position, pools, damage and target are assigned.
		_arrow.gameObject.SetActive(true);

        GameObject aSound = poolSoundEff.NewSoundGO(headTriggerPoint.position);
        SoundStorage.Instance.PlayEffect("shoot_arrow", aSound);
        _arrow.transform.position = headTriggerPoint.position;
        _arrow.transform.rotation = headTriggerPoint.rotation;
        _arrow.poolAmmo = poolAmmo;
        _arrow.poolEff = poolEff;
        
		_arrow.damage = tower.skill.damage.current;
		_arrow.target = _creep;
	}
	//update each frame and reset the fire cooldown
    void LateUpdate() {
		// Example: with fireRate 0.8 and a shot at 3.0, firing becomes possible again once
		// Time.time exceeds 3.8.
		if (cTime > 0 && tower.skill.fireRate.current + cTime < Time.time)
		{
			cTime = 0;
		}

	}
}
