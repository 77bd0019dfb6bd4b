/**
 * Look at Camera
 * 
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour {
	
	/// <summary>
	/// Faces the main camera every frame, so a camera tagged MainCamera must exist.
	/// </summary>
	void Update() {
		transform.LookAt( Camera.main.transform );
	}
}
