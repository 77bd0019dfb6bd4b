/*
 * Its OnDrawGizmos is empty, so nothing is drawn in the editor.
 */
using UnityEngine;

public class ObjDrawGizmo : MonoBehaviour {
	
	void OnDrawGizmos () {
	}
}
