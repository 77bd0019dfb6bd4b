/*
 * Keeps pooled objects as children of this transform: Add parks them here, New detaches the first
 * child without activating it, and the sound variants reuse or create children.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour {
	public int Length {
		get {
			return transform.childCount;
		}
	}
	
	public void Add(Transform _obj) {
		_obj.parent = transform;
		
		_obj.gameObject.SetActive(false);
	}
	
	public void Add(Transform _obj, bool _active) {
		_obj.parent = transform;
		
		if (_obj.gameObject.activeSelf != _active)
			_obj.gameObject.SetActive(_active);
	}
	
	public Transform New() {
		// Throws on an empty pool, as there is no child 0.
		Transform obj = transform.GetChild(0);
		
		obj.parent = null;
		
		return obj;
	}
	
	public GameObject NewSoundGO() {
		if (Length > 0)
			return transform.GetChild(0).gameObject;
		
		return new GameObject{transform = {parent = transform}};
	}
	
	public GameObject NewSoundGO(Vector3 _pos) {
		if (Length > 0) {
			foreach (Transform obj in transform) {
				// Each child needs an AudioSource; otherwise a new child named soundEff is made.
				if(!obj.audio.isPlaying) {
					obj.position = _pos;
					return obj.gameObject;
				}
			}
		}
		
		return new GameObject{name = "soundEff", transform = {parent = transform, position = _pos}};
	}
}
