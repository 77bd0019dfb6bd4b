using UnityEngine;

/// <summary>
/// Script used to fill the item in the specified storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// Inventory slot is an item containing an inventory. In this case the equipment, but could have been a backpack or bank.
	/// </summary>

	public UIItemStorage storage;

	/// <summary>
	/// For sake of example, let's make it be adjustable in the editor as well.
	/// </summary>

	public int slot;

	/// <summary>
	/// Report the item that the slot is observing.
	/// </summary>

	protected override InvGameItem observedItem
	{
		// With no storage linked, the slot shows nothing.
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	/// <summary>
	/// Actually replace the item in the slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage, the offered item comes back unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
