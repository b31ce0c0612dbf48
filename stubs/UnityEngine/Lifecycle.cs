// Stand-in for the Unity engine: the player's internal bookkeeping (not Unity API, all internal):
// the scene's object lists, Awake/OnEnable/Start/OnDisable/OnDestroy, destroys at the end of the
// frame, scene switches, script messages found by reflection, and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        // Scene objects (never assets), in creation order.
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> Colliders = new List<Collider>();
        internal static readonly List<Animation> Animations = new List<Animation>();
        internal static readonly List<AudioSource> AudioSources = new List<AudioSource>();

        // True while a scene's build action runs: Awake/OnEnable wait until it is over.
        internal static bool Deferred;

        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();
        static bool s_Dirty;

        internal static void Register(GameObject go)
        {
            if (!go.m_IsAsset)
            {
                Objects.Add(go);
            }
        }

        internal static void Register(Component c)
        {
            if (c.m_IsAsset) return;
            if (c is MonoBehaviour mb)
            {
                Behaviours.Add(mb);
            }
            else if (c is Collider col)
            {
                Colliders.Add(col);
            }
            else if (c is Animation anim)
            {
                Animations.Add(anim);
            }
            else if (c is AudioSource src)
            {
                AudioSources.Add(src);
            }
        }

        internal static bool IsLive(GameObject go) => !go.m_IsAsset && !Deferred && !go.m_Destroyed && !go.m_Dying;

        // Brings the components' Awake/OnEnable/OnDisable state in line with the object's.
        internal static void Refresh(GameObject go, bool recursive)
        {
            if (!IsLive(go)) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!c.m_Destroyed && ReferenceEquals(c.m_GameObject, go))
                {
                    c.RefreshState(active && go.activeInHierarchy);
                }
            }
            if (recursive)
            {
                foreach (Transform child in go.m_Transform.m_Children.ToArray())
                {
                    Refresh(child.m_GameObject, true);
                }
            }
        }

        internal static void QueueStart(MonoBehaviour mb) => s_StartQueue.Add(mb);

        internal static void RunStarts()
        {
            while (s_StartQueue.Count > 0)
            {
                MonoBehaviour[] batch = s_StartQueue.ToArray();
                s_StartQueue.Clear();
                Array.Sort(batch, (a, b) => a.m_InstanceID.CompareTo(b.m_InstanceID));
                foreach (MonoBehaviour mb in batch)
                {
                    if (!mb.m_Started && mb.IsActiveAndEnabled)
                    {
                        mb.m_Started = true;
                        Messages.Send(mb, "Start");
                    }
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (Object.IsNull(obj) || IsAsset(obj)) return;
            double due = t > 0f ? Time.s_Time + t : double.NegativeInfinity;
            s_DestroyQueue.Add(new KeyValuePair<Object, double>(obj, due));
        }

        // The end-of-frame destroys (and the delayed ones that are due).
        internal static void RunDestroys()
        {
            while (true)
            {
                List<Object> due = new List<Object>();
                for (int i = 0; i < s_DestroyQueue.Count; i++)
                {
                    if (s_DestroyQueue[i].Value <= Time.s_Time + 1e-6)
                    {
                        due.Add(s_DestroyQueue[i].Key);
                        s_DestroyQueue.RemoveAt(i--);
                    }
                }
                if (due.Count == 0) break;
                foreach (Object o in due)
                {
                    DestroyNow(o);
                }
            }
            Compact();
        }

        static bool IsAsset(Object obj)
        {
            if ((obj is GameObject || obj is Component) && obj.m_IsAsset)
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return true;
            }
            return false;
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj) || IsAsset(obj)) return;
            if (obj is GameObject go)
            {
                DestroyTree(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c.m_Dying || (c.m_GameObject != null && c.m_GameObject.m_Dying)) return;
                c.m_Dying = true;
                c.OnDestroyed();
                c.m_Destroyed = true;
                c.m_GameObject?.m_Components.Remove(c);
                s_Dirty = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        static void DestroyTree(GameObject root)
        {
            if (root.m_Dying) return;
            List<GameObject> tree = new List<GameObject>();
            Collect(root.m_Transform, tree);
            foreach (GameObject go in tree)
            {
                go.m_Dying = true;
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed)
                    {
                        c.OnDestroyed();
                    }
                }
            }
            foreach (GameObject go in tree)
            {
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
                go.m_Destroyed = true;
            }
            Transform parent = root.m_Transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(root.m_Transform);
                root.m_Transform.m_Parent = null;
            }
            s_Dirty = true;
        }

        static void Collect(Transform t, List<GameObject> into)
        {
            into.Add(t.m_GameObject);
            foreach (Transform child in t.m_Children)
            {
                Collect(child, into);
            }
        }

        internal static void Compact()
        {
            if (!s_Dirty) return;
            s_Dirty = false;
            Objects.RemoveAll(o => o.m_Destroyed);
            Behaviours.RemoveAll(o => o.m_Destroyed);
            Colliders.RemoveAll(o => o.m_Destroyed);
            Animations.RemoveAll(o => o.m_Destroyed);
            AudioSources.RemoveAll(o => o.m_Destroyed);
        }

        // Destroys the scene (all but DontDestroyOnLoad roots), builds the new one, then wakes it.
        internal static void SwitchScene(Action build)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_DontDestroy)
                {
                    DestroyNow(go);
                }
            }
            Compact();
            Deferred = true;
            try
            {
                build?.Invoke();
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
            finally
            {
                Deferred = false;
            }
            foreach (GameObject go in Objects.ToArray())
            {
                Refresh(go, false);
            }
        }
    }

    // Script messages (Awake, Update, OnTriggerEnter, SendMessage targets...): found by name on
    // the script's class and its bases, public or private, with 0 or 1 parameter.
    internal static class Messages
    {
        const BindingFlags Flags =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Cache =
            new Dictionary<Type, Dictionary<string, MethodInfo>>();

        internal static MethodInfo Find(Type type, string name)
        {
            if (!s_Cache.TryGetValue(type, out Dictionary<string, MethodInfo> byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                s_Cache[type] = byName;
            }
            if (byName.TryGetValue(name, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            byName[name] = found;
            return found;
        }

        internal static bool Has(MonoBehaviour mb, string name) => Find(mb.GetType(), name) != null;

        // Calls the message; false when the script has no such method. Exceptions go to the log.
        internal static bool TryCall(MonoBehaviour mb, string name, object arg, out object result)
        {
            result = null;
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) return false;
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (arg == null)
                {
                    arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                }
                else if (!pt.IsInstanceOfType(arg))
                {
                    Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name
                        + ": wrong argument type " + arg.GetType().Name);
                    return true;
                }
                args = new[] { arg };
            }
            try
            {
                result = m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Engine.LogException(e);
            }
            return true;
        }

        // Calls the message; a method returning IEnumerator is started as a coroutine.
        internal static bool Send(MonoBehaviour mb, string name, object arg = null)
        {
            if (!TryCall(mb, name, arg, out object result)) return false;
            if (result is IEnumerator routine && !mb.m_Destroyed)
            {
                Coroutines.Start(mb, routine, null);
            }
            return true;
        }

        // To every script on the object, enabled or not.
        internal static bool SendToObject(GameObject go, string name, object arg)
        {
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_Destroyed)
                {
                    any |= Send(mb, name, arg);
                }
            }
            return any;
        }
    }

    // Instantiate: a deep copy of an object tree and of its components' serialised fields.
    internal static class Cloner
    {
        const BindingFlags Flags =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source == null)
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(source.m_Transform, null, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);
            }
            if (position.HasValue)
            {
                root.m_Transform.m_LocalPosition = position.Value;
                root.m_Transform.localRotation = rotation.Value;
            }
            Lifecycle.Refresh(root, true);
            return map[original];
        }

        static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map,
            List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject srcGo = src.m_GameObject;
            GameObject go = new GameObject(srcGo.name);
            go.m_ActiveSelf = srcGo.m_ActiveSelf;
            go.layer = srcGo.layer;
            go.tag = srcGo.tag;
            Transform t = go.m_Transform;
            t.m_LocalPosition = src.m_LocalPosition;
            t.m_LocalRotation = src.m_LocalRotation;
            t.m_LocalScale = src.m_LocalScale;
            if (parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
            }
            map[srcGo] = go;
            map[src] = t;
            foreach (Component c in srcGo.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.m_Children)
            {
                CloneTree(child, t, map, pairs);
            }
            return go;
        }

        static FieldInfo[] SerializedFields(Type t)
        {
            if (!s_Fields.TryGetValue(t, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType))
                    {
                        list.Add(f);
                    }
                }
                fields = list.ToArray();
                s_Fields[t] = fields;
            }
            return fields;
        }

        static bool IsSerializable(Type t)
        {
            // Any value type counts here, so fields holding plain structs without [Serializable]
            // are copied too, whereas Unity serialises only built-in types and [Serializable]
            // structs.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            return IsPlainSerializable(t);
        }

        // A [Serializable] class or struct of the game's own (not a framework collection).
        static bool IsPlainSerializable(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface
                && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in SerializedFields(t))
                {
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type vt = value.GetType();
            if (vt.IsPrimitive || vt.IsEnum || value is string) return value;
            if (value is Array array && vt.GetArrayRank() == 1)
            {
                Array copy = Array.CreateInstance(vt.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(vt);
                foreach (object item in (IList)value)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            // Plain classes nested deeper than eight levels are not copied: the clone keeps
            // sharing the original's object, whereas Unity stops serialising at its depth limit of
            // ten and warns.
            if (depth < 8 && IsPlainSerializable(vt))
            {
                object copy = vt.IsValueType ? value
                    : vt.GetConstructor(Flags & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
                        ? Activator.CreateInstance(vt, true)
                        : RuntimeHelpers.GetUninitializedObject(vt);
                CopyFields(value, copy, vt, map, depth + 1);
                return copy;
            }
            return value;
        }
    }
}
