using UnityEngine;

/// <summary>
/// Base of the 2D UI items: active state, position in the parent's plane and size in pixels.
/// </summary>
public class GameObject2D : MonoBehaviour
{
	public int itemWidth;
	public int itemHeight;
	public float pixelsPerUnit = 100f;

	private Vector3 startPosition3D;

	public bool Active
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

	/// <summary>
	/// The localPosition the item had when it woke.
	/// </summary>
	public Vector3 StartPosition3D
	{
		get { return startPosition3D; }
	}

	public Vector2 StartPosition
	{
		get { return new Vector2(startPosition3D.x, startPosition3D.y); }
	}

	/// <summary>
	/// x and y of localPosition; setting it keeps z.
	/// </summary>
	public Vector2 Position
	{
		get { return new Vector2(transform.localPosition.x, transform.localPosition.y); }
		set { transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z); }
	}

	public float Width
	{
		get { return itemWidth; }
	}

	public float Height
	{
		get { return itemHeight; }
	}

	protected void Awake()
	{
		startPosition3D = transform.localPosition;
	}
}
