// Replacement for the NGUI widgets the table scripts use (not NGUI): labels, sprites, atlas, image
// button, checkbox and NGUITools.RandomRange. Nothing is drawn; the host's screen reads their state.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    /// <summary>Gradient colours and outline colour of the text.</summary>
    public Color bColor = new Color(1, 1, 1, 1);
    public Color eColor = new Color(1, 1, 1, 1);
    public Color effectColor = new Color(0, 0, 0, 1);
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UISlicedSprite : UISprite { }

public class UIAtlas : MonoBehaviour { }

public class UIImageButton : MonoBehaviour { }

/// <summary>A click toggles the box and tells the receiver, by sending it the function's name.</summary>
public class UICheckbox : MonoBehaviour
{
    public bool isChecked;
    public GameObject eventReceiver;
    public string functionName;

    void OnClick()
    {
        isChecked = !isChecked;
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName);
    }
}

public static class NGUITools
{
    /// <summary>A whole number from min to max, both ends included.</summary>
    public static int RandomRange(int min, int max)
    {
        return Random.Range(min, max + 1);
    }
}
