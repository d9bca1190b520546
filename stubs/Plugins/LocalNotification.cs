// Stand-in for the device's local-notification plug-in: a plain device service that records and logs
// each scheduled notification; nothing is ever delivered.
using System.Collections.Generic;
using UnityEngine;

public class LocalNotification
{
    public class Notification
    {
        public int id;
        public long delay;
        public string title;
        public string message;
    }

    // The notifications scheduled and not cancelled, oldest first.
    public static List<Notification> Scheduled = new List<Notification>();

    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, string bigIcon = "")
    {
        Scheduled.Add(new Notification { id = id, delay = delay, title = title, message = message });
        Debug.Log("LocalNotification: scheduled " + id + " in " + delay + " s: " + title + " - " + message);
    }

    public static void CancelNotification(int id)
    {
        Scheduled.RemoveAll(n => n.id == id);
        Debug.Log("LocalNotification: cancelled " + id);
    }
}
