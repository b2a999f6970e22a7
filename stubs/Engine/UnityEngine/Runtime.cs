// Stand-in for the Unity engine: the frame loop, Awake/Start, coroutines, deferred Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal int frame;
        internal bool stopped;
        internal bool finished;
    }

    internal static class Runtime
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        /// <summary>Work of the other stand-ins that runs once a frame (tweens, ads).</summary>
        internal static readonly List<Action> frameUpdates = new List<Action>();
        internal static readonly List<Exception> exceptions = new List<Exception>();
        internal static int frameCount;

        /// <summary>Ends the play session: every object of the scene is destroyed.</summary>
        internal static void Reset()
        {
            // No OnDestroy runs for these objects, where Unity calls it on each awoken script as
            // play mode ends.
            roots.ToList().ForEach(o => DestroyNow(o));
            pendingStart.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            frameUpdates.Clear();
            exceptions.Clear();
            frameCount = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            PlayerPrefs.Reset();
            DG.Tweening.DOTween.running.Clear();
            AnyThinkAds.Api.AdService.Reset();
        }

        /// <summary>Calls a parameterless method by name, looking through the base classes, and reports what it throws.</summary>
        internal static object Call(object target, string method)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { return m.Invoke(target, null); }
                catch (TargetInvocationException e) { Report(e.InnerException); return null; }
            }
            return null;
        }

        internal static void Report(Exception e)
        {
            exceptions.Add(e);
            Debug.LogException(e);
        }

        internal static void Awake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.awoken) return;
            mb.awoken = true;
            pendingStart.Add(mb);
            // Only Awake runs; OnEnable and OnDisable, which Unity calls as a script or its object
            // becomes active or inactive, are never called here.
            Call(mb, "Awake");
        }

        /// <summary>After an object's active state or parent changed: pending Awakes run, or its coroutines stop.</summary>
        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (!wasActive && now)
            {
                foreach (GameObject o in Tree(go).Where(o => o.activeInHierarchy).ToList())
                    foreach (Component c in o.components.ToList()) Awake(c);
            }
            else if (wasActive && !now)
            {
                StopCoroutines(c => !c.owner.gameObject.activeInHierarchy);
            }
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject o in Tree(child.gameObject)) yield return o;
        }

        internal static IEnumerable<GameObject> SceneObjects(bool activeOnly) =>
            roots.ToList().SelectMany(Tree).Where(o => !o.destroyed && (!activeOnly || o.activeInHierarchy));

        /// <summary>
        /// Unity's GameObject.Find: a name anywhere in the scene, or a path from the roots; active objects only.
        /// A path part may be written Name[n] for the n-th active child of that name, as the host shows them.
        /// </summary>
        internal static GameObject Find(string path)
        {
            if (!path.Contains('/') && !path.EndsWith("]")) return SceneObjects(true).FirstOrDefault(o => o.name == path);
            IEnumerable<GameObject> level = roots.ToList();
            GameObject found = null;
            foreach (string part in path.TrimStart('/').Split('/'))
            {
                string name = part;
                int index = 0;
                int bracket = part.LastIndexOf('[');
                if (bracket > 0 && part.EndsWith("]") && int.TryParse(part.Substring(bracket + 1, part.Length - bracket - 2), out index))
                    name = part.Substring(0, bracket);
                found = level.Where(o => o.name == name && o.activeInHierarchy).Skip(index).FirstOrDefault();
                if (found == null) return null;
                level = found.transform.children.Select(c => c.gameObject).ToList();
            }
            return found;
        }

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, root = routine, methodName = methodName };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(which).ToList()) c.stopped = true;
        }

        /// <summary>Runs a coroutine to its next yield, entering nested enumerators at once.</summary>
        static void Advance(Coroutine c)
        {
            while (true)
            {
                if (c.stopped) { c.finished = true; return; }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Report(e); c.finished = true; return; }
                if (c.stopped) { c.finished = true; return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { c.finished = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = y;
                c.frame = frameCount;
                if (y is WaitForSeconds wait) c.resumeAt = Time.time + wait.seconds;
                return;
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.time >= c.resumeAt;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.finished;
                // Any other value, null included, waits until a later frame; Unity resumes a
                // WaitForEndOfFrame before the same frame ends.
                default: return frameCount > c.frame;
            }
        }

        #endregion

        /// <summary>One frame: pending Starts, the other stand-ins' work, due coroutines, then deferred Destroys.</summary>
        internal static void Frame(float deltaTime)
        {
            // No script's Update or LateUpdate is ever called here, unlike Unity, which calls them
            // on each active, enabled script every frame.
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            for (int i = 0; i < pendingStart.Count; i++)
            {
                MonoBehaviour mb = pendingStart[i];
                if (mb.destroyed || mb.enabled && mb.gameObject.activeInHierarchy)
                {
                    pendingStart.RemoveAt(i--);
                    if (!mb.destroyed) Call(mb, "Start");
                }
            }
            foreach (Action update in frameUpdates.ToList())
            {
                try { update(); }
                catch (Exception e) { Report(e); }
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.stopped = true;
                if (!c.stopped && !c.finished && Ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.stopped || c.finished);
            foreach (Object o in pendingDestroy.ToList()) DestroyNow(o, true);
            pendingDestroy.Clear();
        }

        #region Destroy and Instantiate

        internal static void Destroy(Object obj)
        {
            if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        /// <summary>A Destroy during play first calls OnDestroy on the awoken scripts that go; the end of a play session does not.</summary>
        static void DestroyNow(Object obj, bool inPlay = false)
        {
            if (obj.destroyed) return;
            if (inPlay)
                foreach (Component c in obj is GameObject g ? Tree(g).SelectMany(o => o.components).ToList() : new List<Component> { (Component)obj })
                    if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            // A Transform is removed like any other component here, where Unity refuses to destroy
            // it.
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject go = (GameObject)obj;
            foreach (GameObject o in Tree(go).ToList())
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
        }

        /// <summary>Copies an object and its children with their components and fields; references inside the copy point into the copy.</summary>
        internal static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.inScene = true;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            else roots.Add(copy);
            ActiveChanged(copy, false);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false) { active = source.active, tag = source.tag };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>Values, strings and object references are copied; other fields (events, lists) start fresh.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields are copied as well, while Unity copies only public or
                    // [SerializeField] ones; Unity also copies the lists and arrays that this copy
                    // leaves fresh.
                    if (f.IsNotSerialized) continue;
                    object value = f.GetValue(from);
                    if (value is Object o) f.SetValue(to, map.TryGetValue(o, out Object mapped) ? mapped : o);
                    else if (f.FieldType.IsValueType || f.FieldType == typeof(string)) f.SetValue(to, value);
                }
            }
        }

        #endregion
    }
}
