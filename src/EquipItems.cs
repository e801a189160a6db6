using UnityEngine;

/// <summary>
/// Simple example script that will equip all of the IDed items onto the specified object's inventory.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			// Adds InvEquipment if the object does not have one yet.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();
			// Integer Random.Range excludes the upper bound, so qualities 0 to 11 are picked.
			var maxQualityIndex = 12;

			foreach (var id in itemIDs)
			{
				var baseItem = InvDatabase.FindByID(id);

				if (baseItem != null)
				{
					var item = new InvGameItem(id, baseItem);
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQualityIndex);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// Runs once: the script removes itself even when no IDs are set.
		Destroy(this);
	}
}
