using UnityEngine;

/// <summary>
/// Clickable UI item. Its caption is the TextMesh of a child.
/// </summary>
public class Button2D : GameObject2D
{
	public delegate void clickHandler(Button2D btn);

	public enum Tags
	{
		Story, Survival, Helper, Quit, Next, Refresh
	}

	public event clickHandler Click;
	public Tags Tag;

	private bool enable = true;

	/// <summary>
	/// On: white sprite and the collider on; off: grey sprite and the collider off. The getter
	/// gives the flag last set, whatever the collider's state.
	/// </summary>
	public bool Enable
	{
		get { return enable; }
		set
		{
			enable = value;
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			if (sprite != null) sprite.color = value ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
			BoxCollider2D box = GetComponent<BoxCollider2D>();
			if (box != null) box.enabled = value;
		}
	}

	public string Text
	{
		get { return Caption().text; }
		set { Caption().text = value; }
	}

	private TextMesh Caption()
	{
		foreach (Transform child in transform)
		{
			TextMesh mesh = child.GetComponent<TextMesh>();
			if (mesh != null) return mesh;
		}
		return null;
	}

	void OnMouseDown()
	{
		if (Click != null) Click(this);
	}
}
