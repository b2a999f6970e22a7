// Stand-in for the Unity engine: what the host calls to play the scene, run frames, tap and read the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The data folder (Application.persistentDataPath): setting UNITY_DATA_PATH, else ./data.</summary>
        public static string DataPath => Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.GetFullPath("data");

        /// <summary>Exceptions thrown by the game's code and caught by the engine, as Unity logs them.</summary>
        public static IReadOnlyList<Exception> Exceptions => Runtime.exceptions;

        static List<(FieldInfo field, object value)> initialStatics;

        /// <summary>
        /// Starts a fresh play session, as entering play mode does: the static fields of the game's scripts and of
        /// the engine go back to the values their types started with, then the scene is loaded and awoken.
        /// </summary>
        public static void Play(string scenePath)
        {
            if (initialStatics == null)
            {
                initialStatics = new List<(FieldInfo, object)>();
                foreach (Type type in ScriptAssemblies().Append(typeof(Engine).Assembly).SelectMany(a => a.GetTypes()).Where(t => !t.IsGenericTypeDefinition))
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) initialStatics.Add((f, f.GetValue(null)));
                }
            }
            else
            {
                foreach (var (field, value) in initialStatics) field.SetValue(null, value);
            }
            Runtime.Reset();
            Views.Build(File.ReadAllLines(scenePath), scenePath, true);
        }

        /// <summary>Runs one frame after the given game time has passed.</summary>
        public static void Step(float deltaTime) => Runtime.Frame(deltaTime);

        /// <summary>An active object by path from the scene roots; a part may be Name[n], as Show writes it.</summary>
        public static GameObject Find(string path) => Runtime.Find(path);

        /// <summary>A user's tap: pointer down, up and click, each to the first object from this one up that takes it.</summary>
        public static bool Click(string path)
        {
            GameObject go = Find(path);
            if (go == null) return false;
            PointerEventData data = new PointerEventData(EventSystem.current)
            {
                position = go.transform.position,
                pointerCurrentRaycast = new RaycastResult { gameObject = go },
            };
            Send(go, data, ExecuteEvents.pointerDownHandler);
            Send(go, data, ExecuteEvents.pointerUpHandler);
            Send(go, data, ExecuteEvents.pointerClickHandler);
            return true;
        }

        static void Send<T>(GameObject go, BaseEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (ExecuteEvents.Execute(t.gameObject, data, function)) return;
        }

        /// <summary>Every active object's path, as Click takes it, with its text, image, fill, toggle and button.</summary>
        public static string Show()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject root in Runtime.roots.ToList()) ShowTree(root, Runtime.roots, "", screen);
            return screen.ToString();
        }

        static void ShowTree(GameObject go, IEnumerable<GameObject> siblings, string parentPath, StringBuilder screen)
        {
            if (!go.activeInHierarchy) return;
            List<GameObject> namesakes = siblings.Where(o => o.name == go.name && o.activeInHierarchy).ToList();
            string path = parentPath + go.name + (namesakes.Count > 1 ? $"[{namesakes.IndexOf(go)}]" : "");
            screen.Append(path);
            if (go.GetComponent<Text>() is Text text) screen.Append($"  \"{Regex.Replace(text.text ?? "", "<[^>]*>", "")}\"");
            if (go.GetComponent<Image>() is Image image)
            {
                if (image.sprite != null) screen.Append("  image=" + image.sprite.name);
                if (image.fillAmount < 1) screen.Append($"  fill={image.fillAmount:0.00}");
            }
            if (go.GetComponent<Slider>() is Slider slider) screen.Append($"  fill={slider.value / slider.maxValue:0.00}");
            if (go.GetComponent<Toggle>() is Toggle toggle) screen.Append(toggle.isOn ? "  toggle=on" : "  toggle=off");
            if (go.GetComponent<Button>() is Button button && button.enabled) screen.Append("  button");
            screen.AppendLine();
            List<GameObject> children = go.transform.children.Select(c => c.gameObject).ToList();
            foreach (GameObject child in children) ShowTree(child, children, path + "/", screen);
        }

        static List<Assembly> scripts;

        /// <summary>The game's script assemblies beside the build: those that hold MonoBehaviours.</summary>
        internal static List<Assembly> ScriptAssemblies()
        {
            if (scripts != null) return scripts;
            scripts = new List<Assembly>();
            foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                try
                {
                    Assembly a = Assembly.LoadFrom(file);
                    if (a != typeof(Engine).Assembly && a.GetReferencedAssemblies().Any(r => r.Name == "Engine")
                        && a.GetTypes().Any(t => typeof(MonoBehaviour).IsAssignableFrom(t)))
                        scripts.Add(a);
                }
                catch (Exception) { }
            }
            return scripts;
        }
    }
}
