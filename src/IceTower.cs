/*
 * Runs a frost tower that freezes creeps in range instead of shooting, and shows a looping
 * particle effect while it attacks. Start subscribes to the attack, destroy and
 * construction-finished events. Finishing construction spawns the effect above the tower, plays a
 * sound and adds the effect to poolEff. LateUpdate plays the effect while an enemy is in range and
 * the tower is enabled, and stops it otherwise.
 */
using System;
using UnityEngine;

public class IceTower : TDTower
{
	private float	cTime;
	public ParticleSystem attackEffPrefab;
	ParticleSystem effect;
	/// <summary>
	/// Head spin speed in degrees per second, scaled by frame time.
	/// </summary>
	private int rotSpeed = 1000;
	/// <summary>
	/// Height of the effect above the tower, which is also shifted 0.5 on X and Z.
	/// </summary>
	private float heightOffset = 1.6f;

	void	Awake () {
		base.Awake ();
		this.tower = DataStorage.Instance.TowerIce;

		
	}

	// Use this for initialization
	protected void	Start () {
		this.name = "Tower_" + this.tower.type.ToString () + "_" + this.ID;

		this.AttackEnemy += new attackEnemy (this.HandleAttackEnemy);
		this.TowerDestroy += new towerDestroy (this.HandleTowerDestroy);
		this.TowerFinishConstruction += this.HandleTowerFinishConstruction;

		base.Start ();

	}

	void HandleTowerFinishConstruction (TDTower tower)
	{
		this.effect = UnityEngine.Object.Instantiate (this.attackEffPrefab, transform.position + new Vector3 (0.5f, heightOffset, 0.5f), Quaternion.identity) as ParticleSystem;
		this.effect.playOnAwake = true;

		GameObject soundEffObj = this.poolSoundEff.NewSoundGO (this.effect.transform.position);
		
		SoundStorage.Instance.PlayEffect ("shoot_ice", soundEffObj);
		
		this.poolEff.Add (this.effect.transform, true);
	}


	
	void	HandleAttackEnemy (TDCreep creep)
	{
		// At 60 frames per second this turns the head about 16.7 degrees on each attack frame.
		this.headRotateOnY.Rotate(Vector3.up * Time.deltaTime * rotSpeed);
		this.headTriggerPoint.LookAt(creep.origin, Vector3.up);
		
		// Every collider in allCreeps is frozen, not only the creep passed to this handler.
		foreach (Collider col in this.allCreeps)
		{
			// đóng băng tất cả các creep đang còn nằm trong tầm với
			col.GetComponent<TDCreep>().Freeze();
		}
	}
	
	
	void	HandleTowerDestroy (TDTower tower)
	{
		
		if (this.effect != null)
		{
			// The effect is destroyed only if construction finished and created it.
			Destroy (this.effect);
		}
		this.AttackEnemy -= new attackEnemy (this.HandleAttackEnemy);
		this.TowerDestroy -= new towerDestroy (this.HandleTowerDestroy);
	}



	void LateUpdate ()
	{
		// shoot tốc độ
		if (this.cTime > 0f && tower.skill.fireRate.current + this.cTime < Time.time)
		{
			this.cTime = 0;
		}
		if (this.EnemyInRange && this.Enable)
		{
			if (!this.effect.isPlaying)
			{
				this.effect.Play ();
			}
		}
		else
		{
			if ((this.effect != null) && (this.effect.isPlaying))
			{
				this.effect.Stop ();
			}
		}
	}
}
