/*
 * Posts "on_peak_pass" to the default notification center each time any collider enters this
 * object's trigger, without checking which collider it is.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class VW_PassDetector : MonoBehaviour
{
    VW_NotificationCenter _notificationCenter;

    void Start()
    {
		Input.simulateMouseWithTouches = true;
        _notificationCenter = VW_NotificationCenter.DefaultCenter();
    }

    void OnTriggerEnter()
    {
        _notificationCenter.PostNotification(this, VW_Consts.on_peak_pass);
    }
}
