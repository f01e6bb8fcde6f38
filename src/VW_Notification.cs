/*
 * Carries one message: the posting component, the notification name, and an optional payload that
 * the two-argument constructor leaves null.
 */
using UnityEngine;

public class VW_Notification
{
    public Component sender;
    public string name;
    public object data;

    public VW_Notification(Component aSender, string aName)
    {
        this.sender = aSender;
        this.name = aName;
        this.data = null;
    }

    public VW_Notification(Component aSender, string aName, object aData)
    {
        this.sender = aSender;
        this.name = aName;
        this.data = aData;
    }


}
