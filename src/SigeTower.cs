/*
 * Drives a siege tower that aims at creeps and fires pooled bombs on a cooldown. HandleAttackEnemy
 * turns the head toward the target and, while cTime is zero, takes a bomb from poolAmmo or
 * instantiates the prefab. Shoot then places the bomb at the muzzle, copies range, damage and
 * pools into it and activates it. LateUpdate resets cTime after fireRate.current seconds, and
 * HandleTowerDestroy unsubscribes both handlers.
 */
using UnityEngine;

public class SigeTower : TDTower
{
	/// <summary>
	/// Time of the last shot, or zero when the tower is ready to fire.
	/// </summary>
	private float	cTime;

	void	Awake ()
	{
		base.Awake ();
		this.tower = DataStorage.Instance.TowerSige;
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
		// Xoay head của tower
		this.headRotateOnY.eulerAngles = new Vector3 (0, Quaternion.LookRotation (creep.triggerPoint - this.transform.position).eulerAngles.y, 0);
		// Pitches the head toward the target's trigger point after the yaw has been set.
		this.headRotateOnX.LookAt (creep.triggerPoint);
		Debug.DrawLine (headTriggerPoint.transform.position, creep.origin.position);

		// bắn ra đạn
		if (this.cTime == 0)
		{
			Transform	ammo;
			if (this.poolAmmo.Length == 0)
			{
				ammo = Instantiate(this.prefabAmmo) as Transform;
			}
			else
			{
				ammo = this.poolAmmo.New();
			}
			// Recording the shot time blocks further shots until LateUpdate clears it.
			this.cTime = Time.time;
			this.Shoot (creep, ammo.GetComponent<Bomb> ());
		}
	}

	private void	Shoot (TDCreep _creep, Bomb _bomb)
	{
		GameObject soundEffObj = this.poolSoundEff.NewSoundGO (headTriggerPoint.position);

		SoundStorage.Instance.PlayEffect ("shoot_bomb", soundEffObj);

		_bomb.transform.position = headTriggerPoint.position;
		_bomb.transform.rotation = headTriggerPoint.rotation;
		// Unlike the fireball, the bomb also receives the tower's current range.
		_bomb.range = this.tower.skill.range.current;
		_bomb.poolAmmo = this.poolAmmo;
		_bomb.poolEff = this.poolEff;
		_bomb.damage = this.tower.skill.damage.current;
		_bomb.target = _creep;
		_bomb.gameObject.SetActive (true);
	}

	void	HandleTowerDestroy (TDTower tower)
	{
		this.AttackEnemy -= new attackEnemy (this.HandleAttackEnemy);
		this.TowerDestroy -= new towerDestroy (this.HandleTowerDestroy);
	}
	
	void	LateUpdate ()
	{
		// shoot tốc độ
		if (this.cTime > 0f && tower.skill.fireRate.current + this.cTime < Time.time)
		{
			// For example, with fireRate 2 and a shot at 5.0, the tower is ready on the first
			// frame after 7.0.
			this.cTime = 0;
		}

	
	}
}
