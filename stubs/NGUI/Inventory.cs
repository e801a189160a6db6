// Replacement for the NGUI inventory classes that the NGUI example scripts use (not NGUI): items,
// databases, equipment with attachment points, storage and item slots.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InvBaseItem
{
    public enum Slot { None, Weapon, Shield, Body, Head, Hands, Feet, Trinket }

    public int id16;
    public string name;
    public Slot slot;
    public int minItemLevel = 1;
    public int maxItemLevel = 50;
    /// <summary>The prefab shown at the attachment point of the item's slot.</summary>
    public GameObject attachment;
}

public class InvGameItem
{
    public enum Quality { Poor, Common, Plain, Fine, Good, Solid, Keen, Rare, Choice, Grand, Heroic, Mythic }

    public readonly int id;
    public readonly InvBaseItem baseItem;
    public Quality quality = Quality.Plain;
    public int itemLevel = 1;

    public InvGameItem(int id, InvBaseItem baseItem)
    {
        this.id = id;
        this.baseItem = baseItem;
    }

    public override string ToString()
    {
        return quality + " " + baseItem.name + " (level " + itemLevel + ")";
    }
}

/// <summary>A database of base items; every database in the scene is listed once it has woken.</summary>
public class InvDatabase : MonoBehaviour
{
    static readonly List<InvDatabase> loaded = new List<InvDatabase>();

    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static List<InvDatabase> list
    {
        get { return loaded.Where(d => d.gameObject.activeInHierarchy).ToList(); }
    }

    void Awake()
    {
        loaded.Add(this);
    }

    public static InvBaseItem FindByID(int id)
    {
        return list.SelectMany(d => d.items).FirstOrDefault(i => i.id16 == id);
    }
}

/// <summary>What a character wears, one item a slot; the item's prefab is attached at the point of its slot.</summary>
public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    public InvGameItem Equip(InvGameItem item)
    {
        return Replace(item.baseItem.slot, item);
    }

    /// <summary>Puts the item in the slot and gives back the one it held; an item of another slot is given back.</summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        if (item != null && item.baseItem.slot != slot) return item;
        InvGameItem previous = GetItem(slot);
        equipped[slot] = item;
        foreach (InvAttachmentPoint point in Points(transform))
        {
            if (point.slot == slot) point.Attach(item != null ? item.baseItem.attachment : null);
        }
        return previous;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot)
    {
        InvGameItem item;
        return equipped.TryGetValue(slot, out item) ? item : null;
    }

    static IEnumerable<InvAttachmentPoint> Points(Transform t)
    {
        InvAttachmentPoint point = t.GetComponent<InvAttachmentPoint>();
        if (point != null) yield return point;
        for (int i = 0; i < t.childCount; i++)
        {
            foreach (InvAttachmentPoint p in Points(t.GetChild(i))) yield return p;
        }
    }
}

/// <summary>A container of item places, by index.</summary>
public class UIItemStorage : MonoBehaviour
{
    readonly Dictionary<int, InvGameItem> items = new Dictionary<int, InvGameItem>();

    public InvGameItem GetItem(int slot)
    {
        InvGameItem item;
        return items.TryGetValue(slot, out item) ? item : null;
    }

    public InvGameItem Replace(int slot, InvGameItem item)
    {
        InvGameItem previous = GetItem(slot);
        items[slot] = item;
        return previous;
    }
}

/// <summary>A place that shows an item; a click swaps the item in hand with the place's item.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
    public static InvGameItem itemInHand;

    protected abstract InvGameItem observedItem { get; }

    protected abstract InvGameItem Replace(InvGameItem item);

    void OnClick()
    {
        itemInHand = Replace(itemInHand);
    }
}
