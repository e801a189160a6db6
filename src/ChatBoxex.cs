/*
 * Shows a chat bubble for a seat from any code, through the inspector array that Awake copies into
 * a static field; bad indices are ignored.
 */
using UnityEngine;

public class ChatBoxex : MonoBehaviour
{
    private const float ShowTime = 10.0f;

    public UIGameTip[] ChatBox;
    private static UIGameTip[] staticChatBox;
    
    void Awake()
    {
        staticChatBox = ChatBox;
    }

    public static void ShowChatBox(int index, string msg)
    {
        if (index < staticChatBox.Length && staticChatBox[index] != null)
        {
            staticChatBox[index].ShowTip(msg, ShowTime);
        }
    }   
}
