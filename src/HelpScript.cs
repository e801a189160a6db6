/*
 * Moves a transform and all its descendants onto the layer named 2d or 3d by recursing through its
 * children; the layer numbers are looked up by name once, in static fields.
 */
using UnityEngine;

public class LayerHelper
{
    public LayerHelper()
    { }

    private static int Layer2d = LayerMask.NameToLayer("2d");
    private static int Layer3d = LayerMask.NameToLayer("3d");

    public static void SetLayer(Transform transform, bool is2d)
    {
        int lay = Layer3d;
		if (is2d)
        {
            lay = Layer2d;
        }
        transform.gameObject.layer = lay;

        int childnum = transform.GetChildCount();
        if (childnum > 0)
        {
            for (int i = 0; i < childnum; i++)
            {
                SetLayer(transform.GetChild(i), is2d);
            }
        }
    }
}


public class Playsate
{
    public byte playindex;
	public byte sate;
    public Playsate()
    {}
}
