// Stand-in for the Unity engine: what the host does with it (scenes, frames, input, prefabs, the
// quit flag), and the frame itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float time)> destroys = new List<(GameObject, float)>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly HashSet<Component> started = new HashSet<Component>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static string sceneName;
        internal static int? pendingScene;

        // Whether Application.Quit was called.
        public static bool QuitCalled { get; set; }

        // The active objects of the scene, in the order they were made.
        public static IEnumerable<GameObject> Objects => objects.Where(o => o.live);

        public static void AddScene(int buildIndex, string name, Action build) => scenes[buildIndex] = (name, build);

        // An object kept outside the scene, for Instantiate; so are the children given to it.
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        // The key is down during the next frame only.
        public static void Press(KeyCode key) => Input.down.Add(key);

        public static void Frame()
        {
            List<GameObject> active = Objects.ToList();
            foreach (GameObject o in active)
                foreach (Component c in o.components.ToList())
                    if (o.activeInHierarchy && started.Add(c)) Send(c, "Start");
            foreach (GameObject o in active)
                foreach (Component c in o.components.ToList())
                    if (o.activeInHierarchy) Send(c, "Update");

            var now = new HashSet<(Collider, Collider)>();
            // Objects made during this frame join the next one, after their Start.
            List<Collider> colliders = active.Where(o => o.live).Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
            // Every pair of colliders closer than their radii gets trigger messages here, with no
            // isTrigger flag to check, unlike Unity, which sends them only when at least one of
            // the pair is a trigger.
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    Trigger(a, message, b);
                    Trigger(b, message, a);
                }
            foreach ((Collider a, Collider b) in touching.Where(pair => !now.Contains(pair)))
            {
                Trigger(a, "OnTriggerExit", b);
                Trigger(b, "OnTriggerExit", a);
            }
            touching = now;

            for (int i = destroys.Count - 1; i >= 0; i--)
            {
                destroys[i] = (destroys[i].obj, destroys[i].time - Time.deltaTime);
                if (destroys[i].time > 0.00001f) continue;
                Remove(destroys[i].obj);
                destroys.RemoveAt(i);
            }

            Input.down.Clear();
            if (pendingScene is int index)
            {
                pendingScene = null;
                objects.ForEach(o => o.destroyed = true);
                objects.Clear();
                destroys.Clear();
                started.Clear();
                touching.Clear();
                sceneName = scenes[index].name;
                scenes[index].build();
            }
        }

        static void Trigger(Collider receiver, string message, Collider other)
        {
            if (!receiver.gameObject.live) return;
            foreach (Component c in receiver.gameObject.components.ToList()) Send(c, message, other);
        }

        // Start, Update and the trigger messages are found by name, public or not.
        static void Send(Component c, string message, params object[] args)
        {
            MethodInfo method = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // No enabled flag exists here, so every MonoBehaviour that has the method gets it,
            // unlike Unity, which skips Start and Update on disabled behaviours.
            if (c is MonoBehaviour && method != null)
                method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            o.transform.children.ForEach(child => Remove(child.gameObject));
        }

        // Clones an object with its children: each component a new instance with its public fields
        // copied, references inside the original pointed at their copies.
        internal static GameObject Copy(GameObject original)
        {
            var copies = new Dictionary<object, object>();
            GameObject copy = Clone(original, copies);
            foreach (KeyValuePair<object, object> pair in copies.Where(pair => pair.Key is Component && !(pair.Key is Transform)).ToList())
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    field.SetValue(pair.Value, CopyOf(field.GetValue(pair.Key), copies));
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Skip(1))
                copies[c] = copy.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in original.transform.children)
            {
                Transform childCopy = Clone(child.gameObject, copies).transform;
                childCopy.parent = copy.transform;
                childCopy.localPosition = child.localPosition;
                childCopy.localRotation = child.localRotation;
            }
            return copy;
        }

        static object CopyOf(object value, Dictionary<object, object> copies)
        {
            if (value is Material material) return new Material { color = material.color };
            if (value is List<GameObject> list) return list.Select(o => (GameObject)CopyOf(o, copies)).ToList();
            return value != null && copies.TryGetValue(value, out object copy) ? copy : value;
        }
    }
}
