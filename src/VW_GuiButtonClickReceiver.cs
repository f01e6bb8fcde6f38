/*
 * Posts the notification named by Action when its collider is clicked; an empty Action posts
 * nothing.
 */
using UnityEngine;

public class VW_GuiButtonClickReceiver : MonoBehaviour
{
    public string Action = string.Empty;

    void OnMouseDown()
    {
        if (string.IsNullOrEmpty(Action)) return;
              
        VW_NotificationCenter.DefaultCenter().PostNotification(this, Action);
    }
}
