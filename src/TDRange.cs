/*
 * Destroys its own GameObject on Awake, so it never persists in play.
 */
using UnityEngine;

public class TDRange : MonoBehaviour {

	public void Awake()
	{
		Destroy(gameObject);
	}	
}
