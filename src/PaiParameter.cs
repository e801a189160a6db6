/*
 * Shared base for table components: per-seat KeyPoint anchors, the seat count of four, and RGBA
 * colour pairs that score labels use for winner and loser text.
 */
using UnityEngine;

using ClientSocket;

public class PaiParameter : MonoBehaviour
{
    public Transform[] KeyPoint;
    public static int cnPlayerNum = 4;
    public static Color32 Wfcol = new Color32(255, 255, 0, 255);
    public static Color32 Wbcol = new Color32(255, 73, 0, 255);
    public static Color32 Lfcol = new Color32(0, 191, 255, 255);
    public static Color32 Lbcol = new Color32(2, 0, 255, 255);
    public static Color32 Eff_fcol = new Color32(255, 230, 0, 255);
    public static Color32 Eff_bcol = new Color32(255, 0, 0, 255);
    public static Color32 newcolor = new Color32(255, 255, 255, 255);
}
