// Stand-in for Unity's UnityEngine.EventSystems: EventTrigger and the pointer event data it passes.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerClick = 4 }

    public class EventSystem : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventTrigger : MonoBehaviour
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

        // What a click on this object does (the host's "tap"): runs the PointerClick entries.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            foreach (Entry e in triggers)
                if (e.eventID == EventTriggerType.PointerClick) e.callback.Invoke(eventData);
        }
    }
}
