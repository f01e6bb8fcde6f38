/*
 * Posts "on_peak_touch" to the default notification center whenever any collider enters this
 * trigger, which stops the world and ends the run.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class VW_PeakCollisionDetector : MonoBehaviour
{
    VW_NotificationCenter _notificationCenter;

    void Start()
    {
		Input.simulateMouseWithTouches = true;
        _notificationCenter = VW_NotificationCenter.DefaultCenter();
    }

    void OnTriggerEnter()
    {
        _notificationCenter.PostNotification(this, VW_Consts.on_peak_touch);
    }
}
