// Stand-in for the LocalNotification plug-in (Android local push): keeps the scheduled notifications and logs them.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
    public enum NotificationExecuteMode
    {
        Inexact
    }

    public class Scheduled
    {
        public int id;
        public long delay;
        public string title;
        public string message;
    }

    public static List<Scheduled> Notifications = new List<Scheduled>();

    /// <summary>
    /// Colour, sound, vibration, lights, icon and mode are ignored; nothing is shown, only kept and
    /// logged.
    /// </summary>
    public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon, NotificationExecuteMode executeMode)
    {
        Notifications.RemoveAll(n => n.id == id);
        Notifications.Add(new Scheduled { id = id, delay = delay, title = title, message = message });
        Debug.Log(string.Format("LocalNotification {0} in {1} s: {2} / {3}", id, delay, title, message));
    }

    public static void CancelNotification(int id)
    {
        Notifications.RemoveAll(n => n.id == id);
    }
}
