/*
 * A single dispatcher, made on first read of Instance, maps each EventID to a list of owner and
 * callback pairs. RegisterListener appends to that list, PostEvent calls the list's callbacks in
 * order of registration with the posted parameter, and RemoveListener drops one owner's pairs for
 * one event. The extension methods let a MonoBehaviour register or remove listeners under itself
 * and post through the same dispatcher.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DemoObserver
{
    /// <summary>
    /// Keeps the listeners of each event with the object that registered them, so an object can
    /// remove its own listeners of one event.
    /// </summary>
    public class EventDispatcher
    {
        private static EventDispatcher m_Instance;

        private readonly Dictionary<EventID, List<KeyValuePair<object, Action<object>>>> m_Listeners =
            new Dictionary<EventID, List<KeyValuePair<object, Action<object>>>>();

        public static EventDispatcher Instance
        {
            get
            {
                // Only the first read creates the dispatcher; later reads return that same one.
                if (m_Instance == null)
                {
                    m_Instance = new EventDispatcher();
                }
                return m_Instance;
            }
        }

        public void RegisterListener(object owner, EventID eventID, Action<object> callback)
        {
            if (!m_Listeners.ContainsKey(eventID))
            {
                m_Listeners[eventID] = new List<KeyValuePair<object, Action<object>>>();
            }
            // Duplicates are not checked, so registering the same owner and callback twice makes
            // the callback run twice per post.
            m_Listeners[eventID].Add(new KeyValuePair<object, Action<object>>(owner, callback));
        }

        public void PostEvent(EventID eventID, object param = null)
        {
            List<KeyValuePair<object, Action<object>>> listeners;
            if (!m_Listeners.TryGetValue(eventID, out listeners))
            {
                return;
            }
            // A listener may add or remove listeners while the event runs, so a copy is walked.
            foreach (var listener in listeners.ToArray())
            {
                // Listeners of destroyed objects are dropped instead of called.
                UnityEngine.Object unityOwner = listener.Key as UnityEngine.Object;
                // Unity's overloaded == is true for a destroyed object, and the is check keeps
                // plain C# owners, which this test never drops.
                if (listener.Key is UnityEngine.Object && unityOwner == null)
                {
                    listeners.Remove(listener);
                    continue;
                }
                listener.Value(param);
            }
        }

        public void RemoveListener(object owner, EventID eventID)
        {
            List<KeyValuePair<object, Action<object>>> listeners;
            if (m_Listeners.TryGetValue(eventID, out listeners))
            {
                // Owners are compared by reference; the owner's listeners of other events stay.
                listeners.RemoveAll(l => l.Key == owner);
            }
        }
    }

    public static class EventDispatcherExtension
    {
        public static void RegisterListener(this MonoBehaviour owner, EventID eventID, Action<object> callback)
        {
            EventDispatcher.Instance.RegisterListener(owner, eventID, callback);
        }

        /// <summary>
        /// The owner is not used: every listener of the event is called, whoever posts.
        /// </summary>
        public static void PostEvent(this MonoBehaviour owner, EventID eventID, object param = null)
        {
            EventDispatcher.Instance.PostEvent(eventID, param);
        }

        public static void RemoveListener(this MonoBehaviour owner, EventID eventID)
        {
            EventDispatcher.Instance.RemoveListener(owner, eventID);
        }
    }
}
