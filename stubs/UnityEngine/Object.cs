// Stand-in for the Unity engine (not Unity's code): objects, game objects, components and
// transforms, with copying, destroying and finding as the game's scripts rely on them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        /// <summary>
        /// A destroyed object equals null, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            var aGone = a is null || a.destroyed;
            var bGone = b is null || b.destroyed;
            if (aGone || bGone)
            {
                return aGone && bGone;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        /// <summary>
        /// Copies the whole object with its children and components into the loaded scene; fields
        /// of the copies that pointed inside the original point at the copy's counterparts.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var root = RootOf(original);
            var copy = CloneTree(root, null, map);
            copy.name = root.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in map.Values.OfType<Component>())
            {
                Remap(component, map);
            }
            World.Activated(copy);
            return (T) map[original];
        }

        private static GameObject RootOf(Object original) =>
            original as GameObject ?? ((Component) original).gameObject;

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.activeSelf = original.activeSelf;
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component) component.MemberwiseClone();
                clone.destroyed = false;
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children.ToList())
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                     BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(component);
                    if (value is Object reference && map.TryGetValue(reference, out var counterpart))
                    {
                        field.SetValue(component, counterpart);
                    }
                    else if (value is Object[] array && array.Any(o => o is not null && map.ContainsKey(o)))
                    {
                        var copy = (Object[]) array.Clone();
                        for (var i = 0; i < copy.Length; i++)
                        {
                            if (copy[i] is not null && map.TryGetValue(copy[i], out var element))
                            {
                                copy[i] = element;
                            }
                        }
                        field.SetValue(component, copy);
                    }
                }
            }
        }

        public static void Destroy(Object obj) => World.Destroy(obj, 0f);

        public static void Destroy(Object obj, float t) => World.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Object =>
            World.ActiveObjects().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            World.Register(this);
        }

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy =>
            activeSelf && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (value)
            {
                World.Activated(this);
            }
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            World.Activated(this);
            return component;
        }

        public static GameObject Find(string name) => World.ActiveObjects().FirstOrDefault(go => go.name == name);

        public static GameObject FindGameObjectWithTag(string tag) =>
            World.ActiveObjects().FirstOrDefault(go => go.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            World.ActiveObjects().Where(go => go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Calls the named method after that much game time, unless the object is gone by then.
        /// </summary>
        public void Invoke(string methodName, float time) => World.Invoke(this, methodName, time);

        public bool IsInvoking(string methodName) => World.IsInvoking(this, methodName);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null
                ? value
                : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 localEulerAngles => localRotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        /// <summary>
        /// A direct child by name, or null.
        /// </summary>
        public Transform FindChild(string name) =>
            children.FirstOrDefault(child => !child.destroyed && child.gameObject.name == name);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
