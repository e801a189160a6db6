using UnityEngine;

/// <summary>
/// This script makes it possible to drag items from and to the specified storage container (by index).
/// This script would go on each item slot inside the storage container.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index into the storage; every slot in the container needs its own value.
	/// </summary>
	public int slot = 0;

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item)
	{
		// With no storage, the same item is returned unchanged and nothing is stored.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
