using UnityEngine;

/// <summary>
/// SigeTower's projectile: on impact it hits every live creep within range.
/// </summary>
public class Bomb : Ammo
{
	/// <summary>
	/// In the tower's range units: 100 to a world unit, whole units only, as TDTower.SetRange.
	/// </summary>
	public int range;

	protected override void Impact()
	{
		foreach (Collider c in Physics.OverlapSphere(transform.position, range / 100, 1024))
		{
			TDCreep creep = c.GetComponent<TDCreep>();
			if (creep != null && creep.isAlive) creep.Hit(damage);
		}
	}
}
