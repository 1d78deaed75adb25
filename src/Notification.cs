/*
 * Holds one posted notification: the sending component, its name and optional Hashtable data,
 * which stays null with the two-argument constructor.
 */
using System.Collections;

internal class Notification
{
    public UnityEngine.Component sender;
    public string               name;
    public Hashtable            data;
	
    public Notification(UnityEngine.Component aSender, string aName)
    {
        sender = aSender;
        name = aName;
    }
	
    public Notification(UnityEngine.Component aSender, string aName, Hashtable aData)
    {
        sender = aSender;
        name = aName;
        data = aData;
    }
}
