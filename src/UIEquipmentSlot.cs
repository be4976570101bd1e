using UnityEngine;

/// <summary>
/// Sample implementation of an item slot that works with InvEquipment class.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Whatever item is currently in the equipment.
	/// </summary>

	override protected InvGameItem observedItem
	{
		get
		{
			// With no equipment assigned the slot reads as empty.
			if (equipment != null) return equipment.GetItem(slot);
			return null;
		}
	}

	/// <summary>
	/// Swap the item in the equipment slot.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// With no equipment assigned, the incoming item is handed back unchanged.
		if (equipment != null)
		{
			return equipment.Replace(slot, item);
		}
		return item;
	}
}
