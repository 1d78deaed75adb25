using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delivers named notifications by message to the components that observe them; observers
/// receive them through methods with the same name.
/// </summary>
public class NotificationCentre
{
    private static Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        observers[name].Add(observer);
    }

    /// <summary>
    /// Observers destroyed since they registered (a level was loaded) are dropped; one on an
    /// inactive object gets nothing, as with any message.
    /// </summary>
    public static void PostNotification(Component aSender, string aName)
    {
        if (!observers.ContainsKey(aName))
        {
            return;
        }
        Notification notification = new Notification(aSender, aName);
        observers[aName].RemoveAll(observer => observer == null);
        foreach (Component observer in observers[aName].ToArray())
        {
            if (observer != null)
            {
                observer.SendMessage(aName, notification, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
