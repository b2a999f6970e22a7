// Stand-in for the Unity engine: prefabs and the scene in the views' plain text format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// One object a line, two spaces of indent a level: <c>Name: Type, Type @field (inactive)</c>.
    /// Types are engine or game classes by name. A public or [SerializeField] field of a component in the same
    /// file binds to the object named after the field after @, else to the object whose name equals the
    /// field's name (case ignored): the object itself, or its component of the field's type.
    /// [HideInInspector] fields are not bound. "(inactive)" makes the object start inactive.
    /// </summary>
    internal static class Views
    {
        static Dictionary<string, Type> componentTypes;

        internal static List<GameObject> Build(string[] lines, string source, bool inScene)
        {
            List<GameObject> roots = new List<GameObject>();
            List<GameObject> path = new List<GameObject>();
            List<(GameObject go, string[] fields)> all = new List<(GameObject, string[])>();
            foreach (string line in lines)
            {
                string text = line.Trim();
                if (text.Length == 0 || text.StartsWith("#")) continue;
                int depth = (line.Length - line.TrimStart(' ').Length) / 2;
                string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                string[] fields = words.Where(w => w.StartsWith("@")).Select(w => w.Substring(1)).ToArray();
                string[] declaration = string.Join(" ", words.Where(w => !w.StartsWith("@") && w != "(inactive)")).Split(':');

                GameObject go = new GameObject(declaration[0].Trim(), false) { active = !words.Contains("(inactive)") };
                if (declaration.Length > 1)
                    foreach (string typeName in declaration[1].Split(',').Select(t => t.Trim()))
                    {
                        Component c = (Component)Activator.CreateInstance(ComponentType(typeName, source), true);
                        c.gameObject = go;
                        go.components.Add(c);
                    }
                path.RemoveRange(depth, path.Count - depth);
                if (depth == 0) roots.Add(go);
                else
                {
                    go.transform.parentTransform = path[depth - 1].transform;
                    path[depth - 1].transform.children.Add(go.transform);
                }
                path.Add(go);
                all.Add((go, fields));
            }
            foreach (var (go, _) in all)
                foreach (Component c in go.components) Bind(c, all, source);
            if (inScene)
            {
                foreach (GameObject root in roots)
                {
                    root.inScene = true;
                    Runtime.roots.Add(root);
                }
                foreach (GameObject root in roots) Runtime.ActiveChanged(root, false);
            }
            return roots;
        }

        static void Bind(Component c, List<(GameObject go, string[] fields)> all, string source)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool shown = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    bool objectField = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType);
                    if (!shown || !objectField || f.IsDefined(typeof(HideInInspector))) continue;
                    GameObject target = all.FirstOrDefault(o => o.fields.Contains(f.Name, StringComparer.OrdinalIgnoreCase)).go
                        ?? all.FirstOrDefault(o => string.Equals(o.go.name, f.Name, StringComparison.OrdinalIgnoreCase)).go;
                    if (target == null) continue;
                    object value = f.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(f.FieldType);
                    if (value == null) Debug.LogWarning($"{source}: {target.name} has no {f.FieldType.Name} for {t.Name}.{f.Name}");
                    else f.SetValue(c, value);
                }
            }
        }

        static Type ComponentType(string name, string source)
        {
            if (componentTypes == null)
            {
                componentTypes = new Dictionary<string, Type>();
                foreach (Type t in Engine.ScriptAssemblies().Prepend(typeof(Component).Assembly).SelectMany(a => a.GetTypes()))
                    if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) componentTypes.TryAdd(t.Name, t);
            }
            if (componentTypes.TryGetValue(name, out Type type)) return type;
            throw new InvalidDataException($"{source}: no component type {name}");
        }
    }
}
