/*
 * Turns a Space key press, or a mouse press on this object's collider, into an on_screen_click
 * notification on the shared default notification center.
 */
using UnityEngine;

public class VW_ClickReceiver : MonoBehaviour
{
    VW_NotificationCenter _notificationCenter;

    // Use this for initialization
    void Start ()
	{
	    // Lets touches raise mouse events, so taps also reach OnMouseDown.
	    Input.simulateMouseWithTouches = true;
        _notificationCenter = VW_NotificationCenter.DefaultCenter();
    }
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Space))
	        _notificationCenter.PostNotification(this, VW_Consts.on_screen_click);
	}

    void OnMouseDown()
    {
        _notificationCenter.PostNotification(this, VW_Consts.on_screen_click);
    }
}
