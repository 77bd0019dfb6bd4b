using UnityEngine;

/// <summary>
/// A tower's projectile. While active it flies to its target's triggerPoint, hits on arrival and
/// goes back to poolAmmo; when the target dies first it goes back with no hit.
/// </summary>
public class Ammo : MonoBehaviour
{
	public ObjectPool poolAmmo;
	public ObjectPool poolEff;
	public int damage;
	public TDCreep target;
	/// <summary>
	/// Units per second.
	/// </summary>
	public float speed = 10f;

	void Update()
	{
		if (target == null || !target.isAlive)
		{
			poolAmmo.Add(transform);
			return;
		}
		Vector3 point = target.triggerPoint;
		float step = speed * Time.deltaTime;
		float dist = Vector3.Distance(transform.position, point);
		if (dist - step <= 0.1f)
		{
			transform.position = point;
			Impact();
			poolAmmo.Add(transform);
		}
		else
		{
			transform.LookAt(point);
			transform.position += (point - transform.position) * (step / dist);
		}
	}

	protected virtual void Impact()
	{
		target.Hit(damage);
	}
}
