using UnityEngine;

/// <summary>
/// Generic equipment slot should work with anything. Just connect it to the appropriate inventory and specify the equipment type to describe
/// where it goes and what kind of items it will accept as equipment. For an example on how to create a character doll, see 'UIEquipmentDoll'.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// Inventory slot is an item containing an inventory. In this case the equipment, but could have been a backpack or bank.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// It's best to specify the slot that the script will represent in the inspector.
	/// </summary>

	public InvBaseItem.Slot slot;

	/// <summary>
	/// Report the item that the slot is observing.
	/// </summary>

	protected override InvGameItem observedItem
	{
		// With no equipment linked, the slot reports an empty item.
		get { return (equipment != null) ? equipment.GetItem(slot) : null; }
	}

	/// <summary>
	/// Actually replace the item in the slot.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without equipment, the offered item is returned unchanged and nothing is stored.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
