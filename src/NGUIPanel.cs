/*
 * Marks the object's position in the editor with a tiny red wire sphere.
 */
using UnityEngine;

public class NGUIPanel : MonoBehaviour {
	
	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, 0.01f);
	}
}
