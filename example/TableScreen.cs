/*
 * Turns the scene into lines of text and resolves the same text paths back to objects. Print walks
 * every root depth first, skips inactive subtrees, and writes a line for each component that has
 * something to show. A card, or a button together with its children, folds into a single line.
 * Walk adds the same #i suffix that Find parses, so a path copied from the screen finds its object
 * again. The shared playsShown counter makes each Print list only the sounds started since the
 * previous one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The screen as text: each visible label's text, sprite's name, button, card's value, camera and table
/// colour, the sounds playing, what played since the last screen, and the inventory's items. Paths name
/// objects by name, with #i for the i-th of the children that share a name.
/// </summary>
public static class TableScreen
{
    /// <summary>
    /// How many entries of EngineHost.Plays earlier Prints have already listed.
    /// </summary>
    static int playsShown;

    /// <summary>
    /// Each part of the path picks, among the current candidates, the index-th object with that
    /// name, in child order; the index is 0 without #. E.g. "Bipai/play1/zdpai/desk_2". A missing
    /// object throws ArgumentException, and a non-numeric index throws from int.Parse.
    /// </summary>
    public static GameObject Find(string path)
    {
        IEnumerable<GameObject> candidates = EngineHost.Roots;
        GameObject go = null;
        foreach (string part in path.Split('/'))
        {
            int hash = part.IndexOf('#');
            string name = hash < 0 ? part : part.Substring(0, hash);
            int index = hash < 0 ? 0 : int.Parse(part.Substring(hash + 1));
            go = candidates.Where(g => g.name == name).ElementAtOrDefault(index);
            if (go == null) throw new ArgumentException("no object " + path);
            // The child list is read lazily on the next pass. That happens while the next Where
            // runs, before go is replaced, so it still lists the children of this part's object.
            candidates = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject);
        }
        return go;
    }

    public static string Print()
    {
        var sb = new StringBuilder();
        sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "---- screen at {0:F2} s", UnityEngine.Time.time));
        Walk(EngineHost.Roots.ToList(), "", sb);
        sb.AppendLine("item in hand: " + Describe(UIItemSlot.itemInHand));
        foreach (string play in EngineHost.Plays.Skip(playsShown)) sb.AppendLine("played: " + play);
        playsShown = EngineHost.Plays.Count;
        return sb.ToString();
    }

    static void Walk(List<GameObject> objects, string parentPath, StringBuilder sb)
    {
        // Cards in the order they lie, along the row.
        foreach (GameObject go in objects.OrderBy(o => o.GetComponent<Pk>() != null ? o.transform.localPosition.z : 0))
        {
            if (!go.activeInHierarchy) continue;
            string path = parentPath + go.name;
            // The suffix is added only when names repeat. Its index counts same-named siblings in
            // child order, not sorted order, which matches Find.
            if (objects.Count(o => o.name == go.name) > 1) path += "#" + objects.Where(o => o.name == go.name).ToList().IndexOf(go);
            List<GameObject> children = Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToList();
            Pk pk = go.GetComponent<Pk>();
            Collider collider = go.GetComponent<Collider>();
            // A card is one line; its pai children are not walked.
            if (pk != null)
            {
                sb.AppendLine(path + ": card " + Card(pk));
                continue;
            }
            // A collider with a Label child counts as a button and prints as one line. E.g. chec:
            // button "…" [ ] [butt] shows the checkbox state, then the first child sprite, marked
            // faded when its alpha is below 1.
            if (collider != null && children.Any(c => c.name == "Label"))
            {
                UILabel label = children.First(c => c.name == "Label").GetComponent<UILabel>();
                UISprite back = children.Select(c => c.GetComponent<UISprite>()).FirstOrDefault(s => s != null);
                UICheckbox box = go.GetComponent<UICheckbox>();
                sb.AppendLine(path + ": button \"" + label.text + "\"" + (box != null ? (box.isChecked ? " [x]" : " [ ]") : "")
                    + (back != null ? " [" + back.spriteName + (back.color.a < 1 ? ", faded" : "") + "]" : "")
                    + (collider.enabled ? "" : " (off)")
                    + string.Concat(go.GetComponents<Component>().Select(c => Describe(c)).Where(d => d != null).Select(d => ", " + d)));
                continue;
            }
            foreach (Component c in go.GetComponents<Component>())
            {
                string line = Describe(c);
                if (line != null) sb.AppendLine(path + ": " + line);
            }
            Walk(children, path + "/", sb);
        }
    }

    static string Describe(Component c)
    {
        switch (c)
        {
            case UILabel label:
                // Hidden when disabled, empty, or given a label colour with alpha 0.
                return label.enabled && label.text.Length > 0 && label.bColor.a > 0 ? "\"" + label.text + "\"" : null;
            case UISprite sprite:
                Vector3 at = sprite.transform.position;
                return sprite.enabled && sprite.spriteName.Length > 0
                    ? "[" + sprite.spriteName + "]" + (at.x != 0 || at.y != 0 ? string.Format(CultureInfo.InvariantCulture, " at ({0:F0}, {1:F0})", at.x, at.y) : "") : null;
            case AudioSource audio:
                return audio.isPlaying ? string.Format(CultureInfo.InvariantCulture, "sound {0} playing, volume {1:F2}", audio.clip.name, audio.volume) : null;
            case Camera cam:
                return "camera " + (cam.enabled ? "on" : "off") + ", clear " + cam.clearFlags
                    + (cam.replacementShader != null ? ", shader " + cam.replacementShader.name : "")
                    + string.Format(CultureInfo.InvariantCulture, ", size {0:F1}, field of view {1:F0}", cam.orthographicSize, cam.fieldOfView);
            case Renderer renderer:
                // The cast to Color32 prints the colour as 0–255 channels.
                return renderer.material != null ? "colour " + (Color32)renderer.material.color : null;
            case InvAttachmentPoint point:
                return point.transform.childCount > 0 ? "attached " + point.transform.GetChild(0).name : null;
            case InvEquipment equipment:
                return "equipped: " + string.Join(", ", Enum.GetValues(typeof(InvBaseItem.Slot)).Cast<InvBaseItem.Slot>()
                    .Where(s => equipment.GetItem(s) != null).Select(s => s + " = " + equipment.GetItem(s)));
            case UIEquipmentSlot slot:
                return "slot " + slot.slot + ": " + Describe(slot.equipment.GetItem(slot.slot));
            case UIStorageSlot slot:
                return "storage " + slot.slot + ": " + Describe(slot.storage.GetItem(slot.slot));
            default:
                return null;
        }
    }

    /// <summary>
    /// A card: its rank and suit when face up, else "(back)"; and its state.
    /// </summary>
    public static string Card(Pk pk)
    {
        // Rotating the card's up vector shows which way the face points. Turned 180° about x, up.y
        // is -1 and the card prints "(back)".
        Vector3 up = pk.pai.localRotation * new Vector3(0, 1, 0);
        string text = up.y < 0 ? "(back)" : pk.RealVal == 0 ? "(blank)" : CardName(pk.RealVal);
        if (pk.PaiCheck != PaiCheckType.No_check) text += " " + pk.PaiCheck;
        if (pk.tmp_col.enabled && pk.tmp_col.color.a > 0) text += " dim";
        return text;
    }

    public static string CardName(int realVal)
    {
        string[] ranks = { "?", "?", "2", "3", "4", "5", "6", "7", "8", "9", "10", "J", "Q", "K", "A", "2" };
        // The low 5 bits give the rank and the next 4 give the suit. E.g. 46: 46 & 31 = 14 gives
        // "A", and (46 >> 5) & 15 = 1 gives ♦, so "A♦". Ranks 0, 1 and 16 or more print "?". Only
        // suits 1, 2, 4 and 8 are named.
        int rank = realVal & 0x1F;
        int suit = (realVal >> 5) & 0x0F;
        string suits = suit == 1 ? "♦" : suit == 2 ? "♣" : suit == 4 ? "♥" : suit == 8 ? "♠" : "?";
        return (rank < ranks.Length ? ranks[rank] : "?") + suits;
    }

    public static string Describe(object value)
    {
        // A null value, e.g. an empty hand or slot, prints as "nothing".
        if (value == null) return "nothing";
        if (value is TextAsset text) return "text \"" + text.text.Trim() + "\"";
        if (value is Texture texture) return "texture " + texture.name;
        return value.ToString();
    }
}
