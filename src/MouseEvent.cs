/**
* MouseEvent using Raycast method
*/

using UnityEngine;

/// <summary>
/// OnMouseDown needs a collider on this object. The prefab needs a Rigidbody, or AddForce throws.
/// </summary>
public class MouseEvent : MonoBehaviour {
	
	// Make sure you have a collider on the object
	
	// Declare a public object that will be the game object you wish to spawn
	public Transform ballPrefab;
	/// <summary>
	/// Holds only the latest ball. Earlier ones stay in the scene untracked.
	/// </summary>
	private Transform ball;
	
	void Start() {}
	
	// Add the OnMouseDown function - this function is called the moment the mouse clicks our game object
	void OnMouseDown()
	{
		// Create a new instance of our prefab and assing it to the ball gameObject
		ball = Instantiate(ballPrefab,
		                    transform.position + new Vector3(0,1,0),
		                    transform.rotation) as Transform;
		
		// Here you define what happens with your bullet - use the variable "ball" to refer to the prefabs instantiate object
		ball.rigidbody.AddForce(transform.forward*5, ForceMode.Impulse);
	}
}
