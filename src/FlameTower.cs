/*
 * Drives a flame tower that aims at creeps and fires pooled fireballs on a cooldown. Start hooks
 * HandleAttackEnemy and HandleTowerDestroy onto the base TDTower events, and HandleTowerDestroy
 * removes both again. Each attack turns the head toward the creep and, when cTime is zero, takes a
 * fireball and hands it to Shoot. LateUpdate clears cTime once the fire rate has elapsed.
 */
using System;
using UnityEngine;

public class FlameTower : TDTower
{
	/// <summary>
	/// Time of the last shot, or zero when the tower may fire again.
	/// </summary>
	private float	cTime;

	private void	Awake ()
	{
		base.Awake ();
		this.tower = DataStorage.Instance.TowerFlame;
	}

	// Use this for initialization
	protected void	Start ()
	{
		this.name = "Tower_" + this.tower.type.ToString () + "_" + this.ID;

		this.AttackEnemy += new attackEnemy (this.HandleAttackEnemy);
		this.TowerDestroy += new towerDestroy (this.HandleTowerDestroy);
		base.Start ();
	}

	void	HandleAttackEnemy (TDCreep creep)
	{
		// Fire-type creeps are skipped entirely: the head does not turn and nothing is shot.
		if (creep.type == TDCreep.Type.Fire)
		{
			return ;
		}

		// Xoay head của tower
		this.headRotateOnY.eulerAngles = new Vector3 (0, Quaternion.LookRotation (creep.triggerPoint - this.transform.position).eulerAngles.y, 0);
		// Pitches the head toward the target after the yaw has been set from the horizontal
		// direction.
		this.headRotateOnX.LookAt (creep.triggerPoint);
		Debug.DrawLine (headTriggerPoint.transform.position, creep.origin.position);

		// bắn ra đạn
		if (this.cTime == 0)
		{
			Transform	ammo;
			// An empty pool means a new fireball is instantiated from the prefab.
			if (this.poolAmmo.Length == 0)
			{
				ammo = Instantiate(this.prefabAmmo) as Transform;
			}
			else
			{
				ammo = this.poolAmmo.New();
			}
			this.cTime = Time.time;
			this.Shoot (creep, ammo.GetComponent<FireBall> ());
		}
	}


	void	HandleTowerDestroy (TDTower tower)
	{
		this.AttackEnemy -= new attackEnemy (this.HandleAttackEnemy);
		this.TowerDestroy -= new towerDestroy (this.HandleTowerDestroy);
	}

	private void	Shoot (TDCreep _creep, FireBall _fireBall)
	{
		GameObject soundEffObj = this.poolSoundEff.NewSoundGO (headTriggerPoint.position);

		SoundStorage.Instance.PlayEffect ("shoot_fire", soundEffObj);
		
		_fireBall.transform.position = headTriggerPoint.position;
		_fireBall.transform.rotation = headTriggerPoint.rotation;
		_fireBall.poolAmmo = this.poolAmmo;
		_fireBall.poolEff = this.poolEff;
		// Damage is copied from the tower's current skill value at the moment of the shot.
		_fireBall.damage = this.tower.skill.damage.current;
		_fireBall.target = _creep;
		_fireBall.gameObject.SetActive (true);
	}

	void	LateUpdate ()
	{
		// shoot tốc độ
		if (this.cTime > 0f && tower.skill.fireRate.current + this.cTime < Time.time)
		{
			// For example, with fireRate.current at 1.5 and a shot at 10.0, the tower is ready
			// again on the first frame after 11.5.
			this.cTime = 0;
		}
	}
}
