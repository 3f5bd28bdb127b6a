// A plain stand-in of a device's local notifications for this project.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    /// <summary>A notification the device was asked to show after its delay.</summary>
    public class Notification
    {
        public TimeSpan delay;
        public string title;
        public string message;
        public Color color;
        public NotificationIcon icon;
    }

    /// <summary>Records each scheduled notification.</summary>
    public static class NotificationManager
    {
        public static readonly List<Notification> Sent = new List<Notification>();

        /// <summary>Returns the notification's id.</summary>
        public static int SendWithAppIcon(TimeSpan delay, string message, string title, Color color, NotificationIcon smallIcon)
        {
            Sent.Add(new Notification { delay = delay, title = title, message = message, color = color, icon = smallIcon });
            Console.WriteLine("[Notification] " + title + ": " + message + " in " + (int)delay.TotalSeconds + "s");
            return Sent.Count;
        }
    }
}
