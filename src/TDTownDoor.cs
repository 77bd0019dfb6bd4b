/*
 * Reacts to creeps reaching the town gate: it shakes the door, damages the creep through
 * MakeDamage and plays a hit sound.
 */
using UnityEngine;

public class TDTownDoor : MonoBehaviour
{
	public Transform door;

	private void Start()
	{
		// Hides the trigger volume's mesh; the collider still catches creeps.
		renderer.enabled = false;
	}

	private void OnTriggerEnter (Collider trigger)
	{
		if(trigger.tag == "Creep")
		{
			TDCreep creep = trigger.GetComponent<TDCreep>();
			if(creep.mobType == DataStorage.MobType.Mob)
			{
				iTween.ShakeRotation(door.gameObject, iTween.Hash("amount", new Vector3(10,3,3), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			}
			else
			{
				// Boss creeps shake the door twice as hard.
				iTween.ShakeRotation(door.gameObject, iTween.Hash("amount", new Vector3(20,6,6), "time", 0.5f, "easetype", iTween.EaseType.easeInBounce));
			}
			creep.MakeDamage();
			SoundStorage.Instance.PlayEffect("town_door_hit", gameObject);
		}
	}
}
