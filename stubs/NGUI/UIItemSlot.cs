// Stands in for NGUI's inventory example class UIItemSlot: a clickable slot that swaps its item
// with the one the cursor holds (written from the game's callers; not NGUI's source).
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>Shows the observed item's name (empty when the slot is empty).</summary>
	public TextMesh label;

	/// <summary>The item the cursor holds, shared by every slot.</summary>
	static InvGameItem mDraggedItem;

	protected abstract InvGameItem observedItem { get; }

	/// <summary>Puts the item in the slot and returns what comes out: the previous item, or the
	/// item itself when the slot refuses it.</summary>
	protected abstract InvGameItem Replace(InvGameItem item);

	/// <summary>A click swaps the held item with the slot's (picks up, puts down or exchanges).</summary>
	public void OnClick()
	{
		InvGameItem held = mDraggedItem;
		InvGameItem back = Replace(held);
		if (held != null && back == held)
		{
			Debug.Log("\"" + held.name + "\" doesn't fit in this slot");
			return;
		}
		mDraggedItem = back;
	}

	protected virtual void Update()
	{
		if (label == null) return;
		InvGameItem item = observedItem;
		string text = item != null ? item.name : "";
		if (label.text != text) label.text = text;
	}
}
