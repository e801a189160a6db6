using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Simple example script that will equip a random item onto the inventory of the object it's attached to.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Draws only from the first database.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		// The upper bound is excluded, so qualities 0 to 11 are picked.
		var maxQualityIndex = 12;

		// Select a random item
		var itemIndex = Random.Range(0, items.Count);
		var itemTemplate = items[itemIndex];

		// Create an item using the selected template
		var gameItem = new InvGameItem(itemIndex, itemTemplate);
		
		// Set some random quality on this item
		gameItem.quality = (InvGameItem.Quality)Random.Range(0, maxQualityIndex);
		gameItem.itemLevel = NGUITools.RandomRange(itemTemplate.minItemLevel, itemTemplate.maxItemLevel);

		// Equip this item
		equipment.Equip(gameItem);
	}
}
