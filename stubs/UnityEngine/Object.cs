// Stand-in for Unity's UnityEngine.Object: destroyed-is-null, Destroy at end of frame, Instantiate, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool dead;
        public virtual string name { get => _name; set => _name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.dead, bn = b is null || b.dead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.dead;
        public override bool Equals(object o) => o is null ? dead : o is Object x && this == x;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// A Transform is queued here like any other component; Unity refuses to destroy a
        /// Transform and logs an error instead.
        /// </summary>
        public static void Destroy(Object obj) { if (obj) Engine.doomed.Add(obj); }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        /// <summary>
        /// Gathers components only, so T = GameObject finds nothing here, whereas Unity returns the
        /// active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToArray();

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null, false, default, default);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, false, default, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Clone(original, null, true, position, rotation);

        // Copies the whole hierarchy, then the serialized fields of every component, references into the
        // original hierarchy pointing at their clones; Awake runs once all is in place, as in Unity.
        static T Clone<T>(T original, Transform parent, bool place, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            Engine.defer++;
            // Anything but a GameObject or Component fails this cast; Unity also clones other
            // Objects, such as ScriptableObject assets.
            GameObject g = Copy(original as GameObject ?? ((Component)(Object)original).gameObject, map);
            g.name += "(Clone)";
            foreach (var kv in map) if (kv.Key is Component) SerializedFields.CopyFields(kv.Key, kv.Value, map, 0);
            if (parent) g.transform.SetParent(parent, false);
            if (place) { g.transform.position = position; g.transform.rotation = rotation; }
            Engine.EndDefer();
            return (T)map[original];
        }

        static GameObject Copy(GameObject s, Dictionary<Object, Object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, self = s.self };
            map[s] = g;
            foreach (Component c in s.comps)
            {
                Component n = c is Transform && !(c is RectTransform) ? g.transform : g.Attach(c.GetType());
                map[c] = n;
                if (n is Behaviour b) Engine.Wake(b);
            }
            foreach (Transform ch in s.transform.children) Copy(ch.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }
    }

    // What Unity serializes: public or [SerializeField] instance fields; [Serializable] classes, lists, arrays.
    static class SerializedFields
    {
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            // Readonly fields pass this filter and are copied; Unity serializes no readonly
            // fields.
            for (; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        static bool IsClass(Type t) => t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
            && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t);

        // Null serialized fields get what Unity's deserializer would give them.
        internal static void Defaults(object o, int depth)
        {
            foreach (FieldInfo f in Fields(o.GetType()))
            {
                if (f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(o, "");
                else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (IsList(t)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsClass(t) && depth < 7)
                {
                    object v = Activator.CreateInstance(t, true);
                    Defaults(v, depth + 1);
                    f.SetValue(o, v);
                }
            }
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
                if (TryCopy(f.GetValue(from), map, depth, out object v)) f.SetValue(to, v);
        }

        static bool TryCopy(object v, Dictionary<Object, Object> map, int depth, out object r)
        {
            r = v;
            Type t = v?.GetType();
            if (v == null || v is string || t.IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out Object m)) r = m; return true; }
            // Delegate fields are copied here with their target remapped; Unity serializes no
            // delegate fields, so its clone keeps the field's initial value instead.
            if (v is Delegate d)
            {
                if (d.Target is Object to && map.TryGetValue(to, out Object m)) r = Delegate.CreateDelegate(t, m, d.Method);
                return true;
            }
            if (depth > 7) return false;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (TryCopy(a.GetValue(i), map, depth + 1, out object e)) n.SetValue(e, i);
                r = n;
                return true;
            }
            if (IsList(t))
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (object x in (IList)v) n.Add(TryCopy(x, map, depth + 1, out object e) ? e : null);
                r = n;
                return true;
            }
            if (!IsClass(t)) return false;
            r = Activator.CreateInstance(t, true);
            CopyFields(v, r, map, depth + 1);
            return true;
        }
    }
}
