// Stand-in for the Unity engine (UnityEngine.EventSystems): the pointer handler interfaces, event data,
// EventTrigger, and Pointer, the one entry the host uses to press, release and click an object as a finger.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components: active means active in the hierarchy and enabled.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        /// <summary>The object that took the press (set by Pointer once a down handler received it).</summary>
        public GameObject pointerPress;
    }

    public enum EventTriggerType { PointerDown, PointerUp, PointerClick }

    /// <summary>Calls the entries whose event matches (scenes use it for hold buttons).</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        [Serializable]
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            if (triggers == null) return;
            foreach (Entry e in triggers.ToArray())
                if (e != null && e.eventID == id && e.callback != null) e.callback.Invoke(eventData);
        }

        public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
        public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
    }

    /// <summary>
    /// The host's finger. Each call sends its event to the handlers on the target, or if it has none,
    /// on the nearest parent that has one; only active and enabled components receive it. A handler
    /// that throws is logged and the others still run. Each returns whether some handler received it.
    /// </summary>
    public static class Pointer
    {
        public static bool Press(GameObject target) { return Down(target, NewData(target)); }

        public static bool Release(GameObject target) { return Up(target, NewData(target)); }

        /// <summary>A tap: press, release and click. True when any of the three was received.</summary>
        public static bool Click(GameObject target)
        {
            PointerEventData data = NewData(target);
            bool down = Down(target, data);
            bool up = Up(target, data);
            bool click = Send<IPointerClickHandler>(target, data, h => h.OnPointerClick(data)) != null;
            return down || up || click;
        }

        static bool Down(GameObject target, PointerEventData data)
        {
            GameObject taker = Send<IPointerDownHandler>(target, data, h => h.OnPointerDown(data));
            if (taker != null) data.pointerPress = taker;
            return taker != null;
        }

        static bool Up(GameObject target, PointerEventData data)
        {
            return Send<IPointerUpHandler>(target, data, h => h.OnPointerUp(data)) != null;
        }

        static PointerEventData NewData(GameObject target)
        {
            PointerEventData data = new PointerEventData();
            if (target != null)
            {
                Vector3 p = target.transform.position;
                data.position = new Vector2(p.x, p.y);
            }
            return data;
        }

        /// <summary>Runs the handlers of the first object up the hierarchy that has some; returns that object.</summary>
        static GameObject Send<T>(GameObject target, PointerEventData data, Action<T> call) where T : class, IEventSystemHandler
        {
            if (target == null) return null;
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> handlers = Handlers<T>(t.gameObject);
                if (handlers.Count == 0) continue;
                foreach (T h in handlers)
                {
                    try { call(h); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return t.gameObject;
            }
            return null;
        }

        static List<T> Handlers<T>(GameObject go) where T : class, IEventSystemHandler
        {
            List<T> found = new List<T>();
            if (!go.activeInHierarchy) return found;
            foreach (Component c in go.GetComponents<Component>())
            {
                T h = c as T;
                if (h == null) continue;
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                found.Add(h);
            }
            return found;
        }
    }
}
