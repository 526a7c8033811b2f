/*
 * Delivers named notices to observers registered per name. Each observer's method of the same name
 * receives the Notification through SendMessage.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Delivers named notices to the observers' methods of that name; destroyed observers are skipped.</summary>
public class NotificationCenter
{
    public class Notification
    {
        public Component sender;
        public string name;
    }

    static NotificationCenter defaultCenter = new NotificationCenter();
    Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

    public static NotificationCenter DefaultCenter { get { return defaultCenter; } }

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name))
        {
            observers[name] = new List<Component>();
        }
        // An observer registered twice under one name is kept once.
        if (!observers[name].Contains(observer))
        {
            observers[name].Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        List<Component> list;
        if (!observers.TryGetValue(name, out list))
        {
            return;
        }
        // Observers that have been destroyed compare equal to null and are dropped before
        // delivery.
        list.RemoveAll(observer => observer == null);
        var note = new Notification { sender = sender, name = name };
        // The loop runs over a copy, so changes to the list during delivery do not affect it.
        foreach (var observer in list.ToArray())
        {
            // Observers without a matching method are passed over without an error.
            observer.SendMessage(name, note, SendMessageOptions.DontRequireReceiver);
        }
    }
}
