// Stand-in for UnityEngine's scene objects: Object, GameObject, Component, MonoBehaviour, Transform.
// Plain: nothing is drawn, and a parent's scale is not passed on to its children. Engine.cs runs the
// scripts; a new GameObject is part of the one scene until Engine.MakePrefab takes it out.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Clones the object with its children and their components into the scene; a field that
        /// points into the original tree points to the matching part of the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            GameObject copy = clone(original, null, map, made);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in made)
            {
                for (System.Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value != null && map.TryGetValue(value, out object mapped))
                        {
                            f.SetValue(c, mapped);
                        }
                    }
                }
            }
            foreach (Component c in made)
            {
                Engine.awake(c);
            }
            return copy;
        }

        private static GameObject clone(GameObject original, Transform parent, Dictionary<object, object> map, List<Component> made)
        {
            // The copy keeps the original's name; Unity adds "(Clone)" to an instantiated object's
            // name.
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.m_active = original.m_active;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.m_components)
            {
                if (c is Transform)
                {
                    continue;
                }
                // MemberwiseClone copies every field, private or not, and shares lists and arrays
                // with the original; Unity copies only serialized fields and gives the clone its
                // own arrays and lists.
                Component part = c.copy();
                part.m_gameObject = copy;
                copy.m_components.Add(part);
                map[c] = part;
                made.Add(part);
            }
            foreach (Transform child in original.transform.m_children.ToArray())
            {
                clone(child.gameObject, copy.transform, map, made);
            }
            return copy;
        }

        /// <summary>
        /// Takes the object and its children out of the scene at the end of the frame, or t seconds later.
        /// </summary>
        public static void Destroy(GameObject obj, float t = 0f)
        {
            Engine.destroy(obj, t);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal bool m_active = true;
        internal readonly List<Component> m_components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.m_gameObject = this;
            m_components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity's SetActive also calls OnEnable or OnDisable on the
            // object's scripts.
            m_active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.m_gameObject = this;
            m_components.Add(c);
            Engine.awake(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in m_components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        // The finds see active objects only, as in Unity.
        public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name && o.activeInHierarchy); }
        /// <summary>
        /// A tag that is not defined finds nothing here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray(); }

        /// <summary>
        /// Calls the named method, public or private, on every script of this object that has it; the
        /// value is passed when the method takes a parameter.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
            {
                foreach (Component c in m_components.ToArray())
                {
                    if (c is MonoBehaviour script)
                    {
                        Engine.invoke(script, methodName, value);
                    }
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }

        public T GetComponent<T>() where T : class
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>() where T : class
        {
            // Inactive objects are searched too; Unity's GetComponentInParent skips them unless
            // includeInactive is set.
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal Component copy()
        {
            Component c = (Component)MemberwiseClone();
            if (c is MonoBehaviour script)
            {
                script.m_started = false;
            }
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool m_started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.startCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        private Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// A new parent keeps the world position and rotation, as in Unity.
        /// </summary>
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (m_parent != null)
                {
                    m_parent.m_children.Remove(this);
                }
                m_parent = value;
                if (value != null)
                {
                    value.m_children.Add(this);
                }
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition; }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }

        /// <summary>
        /// Turns about an axis of the object's own space.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
        public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
    }
}
