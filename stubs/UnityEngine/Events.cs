// Stand-in for Unity's UnityEngine.Events: UnityEvent with runtime and persistent (scene-wired) listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    // Persistent listeners are the ones the scene wires as the inspector would (AddPersistentListener):
    // serialized, so Instantiate copies them; runtime ones are not, and only they can be removed, as in
    // Unity. Invoke calls persistent ones first, on a copy, so listeners added or removed during a call
    // take effect on the next call.
    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<UnityAction> persistent = new List<UnityAction>();
        List<UnityAction> calls = new List<UnityAction>();
        public void AddPersistentListener(UnityAction call) => persistent.Add(call);
        public int GetPersistentEventCount() => persistent.Count;
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke()
        {
            foreach (UnityAction a in persistent.ToArray()) a();
            foreach (UnityAction a in calls.ToArray()) a();
        }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        [SerializeField] List<UnityAction<T0>> persistent = new List<UnityAction<T0>>();
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddPersistentListener(UnityAction<T0> call) => persistent.Add(call);
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public void RemoveListener(UnityAction<T0> call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in persistent.ToArray()) a(arg0);
            foreach (UnityAction<T0> a in calls.ToArray()) a(arg0);
        }
    }
}
