/*
 * Routes notifications by name: observers register for a name, and each post hands a new
 * VW_Notification to every observer registered under it, by calling the observer's method of that
 * name through SendMessage. One instance is made on first use and reached through DefaultCenter.
 */
using UnityEngine;
using System.Collections;

public class VW_NotificationCenter : MonoBehaviour
{
    private static VW_NotificationCenter defaultCenter;
    private Hashtable notifications = new Hashtable();

    public static VW_NotificationCenter DefaultCenter()
    {
        if (!defaultCenter)
        {
            GameObject singleton = new GameObject("NotificationCenter");
            defaultCenter = singleton.AddComponent<VW_NotificationCenter>();
            DontDestroyOnLoad(defaultCenter);
        }
        return defaultCenter;
    }

    public void AddObserver(Component observer, string name)
    {
        if (notifications[name] == null)
        {
            notifications[name] = new ArrayList();
        }
        ((ArrayList)notifications[name]).Add(observer);
    }

    public void PostNotification(Component aSender, string aName)
    {
        ArrayList observers = (ArrayList)notifications[aName];
        if (observers == null) return;

        // Indexed, so that a handler may post again while this post is delivered.
        for (int i = 0; i < observers.Count; i++)
        {
            ((Component)observers[i]).gameObject.SendMessage(aName, new VW_Notification(aSender, aName));
        }
    }
}
