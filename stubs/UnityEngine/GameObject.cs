// Stand-in for Unity's UnityEngine.GameObject: components, activity, tag and layer, Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, asset; // activeSelf; a prefab root, kept out of the scene
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            Attach(typeof(Transform));
            Engine.objects.Add(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform._parent is null ? !asset : transform._parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == self) return;
            bool was = activeInHierarchy;
            self = value;
            Engine.Activity(this, was);
        }

        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// Matches the name alone; Unity treats a name containing '/' as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// An undefined tag gives an empty array here; Unity throws for a tag not defined in the
        /// Tag Manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string t) => Engine.objects.Where(g => g.tag == t && g.activeInHierarchy).ToArray();

        // Adds without RequireComponent, defaults or Awake (Instantiate copies fields first). A Transform
        // type replaces the present Transform in its place in the hierarchy (a UI object's RectTransform).
        internal Component Attach(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            if (c is Transform tr)
            {
                if (transform != null) { tr.Take(transform); comps[0] = tr; }
                else comps.Add(tr);
                return transform = tr;
            }
            comps.Add(c);
            if (c is Behaviour b) Engine.behs.Add(b);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (t.IsInstanceOfType(transform)) return transform;
            Component c = Attach(t);
            SerializedFields.Defaults(c, 0);
            if (c is Behaviour b) Engine.Wake(b);
            return c;
        }

        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type t) => comps.FirstOrDefault(t.IsInstanceOfType);
        public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>()
        {
            var l = new List<T>();
            Collect(l);
            return l.ToArray();
        }
        void Collect<T>(List<T> l)
        {
            if (!activeInHierarchy) return;
            l.AddRange(comps.OfType<T>());
            foreach (Transform c in transform.children) c.gameObject.Collect(l);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T c) return c;
            return default;
        }

        /// <summary>
        /// A method name that no component has is ignored silently here; Unity by default logs an
        /// error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in comps.ToArray()) Engine.Send(c, methodName);
        }
    }
}
