using UnityEngine;

/// <summary>
/// Attachment point example. Should work with anything from character bodies all the way to equipment effects.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// For the sake of easier inspector editing, store the specific item slot this attachment point represents.
	/// Other scripts can pick up the right object based on this value and instantiate the desired prefab here.
	/// </summary>

	public InvBaseItem.Slot slot = InvBaseItem.Slot.None;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to this attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
#if UNITY_EDITOR
			if (Application.isPlaying == false)
			{
				if (mChild != null)
					DestroyImmediate(mChild);
			}
			else
#endif
			{
				if (mChild != null) Destroy(mChild);
			}
			
			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = GameObject.Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform c = mChild.transform;
				c.parent = t;
				c.localPosition = Vector3.zero;
				c.localRotation = Quaternion.identity;
				c.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
