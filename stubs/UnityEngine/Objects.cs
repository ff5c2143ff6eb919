// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// No == is overridden here, so a destroyed object still differs from null, unlike Unity, where
    /// it compares equal to null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);

        /// <summary>
        /// Because of the cast, a Component argument throws here, unlike Unity, which removes just
        /// that component.
        /// </summary>
        public static void Destroy(Object obj, float t) => Engine.destroys.Add(((GameObject)obj, t));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && (transform.parent == null ? !prefab : transform.parent.gameObject.inScene);
        internal bool live => inScene && activeInHierarchy;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

        /// <summary>
        /// Any tag string works here, and an unknown one gives an empty array, unlike Unity, which
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        // The engine's log.
        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        // Setting a parent keeps the world position and rotation, as Unity does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 p = parent.rotation.inverse * (value - parent.position), s = parent.lossyScale;
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.inverse * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        // Degrees from 0 to 360 around x, y and z, the angles that Quaternion.Euler takes back.
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = forward, r = rotation * new Vector3(1, 0, 0), u = rotation * Vector3.up;
                Vector3 a = new Vector3(MathF.Asin(Math.Clamp(-f.y, -1f, 1f)), MathF.Atan2(f.x, f.z), MathF.Atan2(r.y, u.y)) * (180 / MathF.PI);
                return new Vector3((a.x + 360) % 360, (a.y + 360) % 360, (a.z + 360) % 360);
            }
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }
}
