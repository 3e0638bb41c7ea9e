// Stand-in for the Unity engine: objects, components and behaviours. Not the engine, only what the
// game's scripts, the example and the tests call, doing that work for real in a small way.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // False for null and for destroyed objects, as the engine's objects are.
        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        // Takes effect at the end of the frame, or once t seconds of game time have passed.
        public static void Destroy(Object obj, float t = 0) { Engine.destroys.Add((obj, Time.time + t)); }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            // The clone is always made active, unlike Unity, where it keeps the original's active
            // state.
            copy.SetActive(true);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject g in Engine.Active())
                foreach (Component c in g.components)
                    if (type.IsInstanceOfType(c)) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        // This object first, then its parents.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// Matches the whole name only; a name with slashes is not read as a path, unlike Unity.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Active().Find(g => g.name == name); }

        public static GameObject FindGameObjectWithTag(string tag) { return Engine.Active().Find(g => g.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Active().FindAll(g => g.tag == tag).ToArray(); }

        internal GameObject Copy(Transform parent)
        {
            GameObject g = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            g.transform.parent = parent;
            g.transform.position = transform.position;
            g.transform.rotation = transform.rotation;
            foreach (Component c in components)
                if (!(c is Transform)) g.components.Add(c.CopyTo(g));
            foreach (Transform child in transform.children) child.gameObject.Copy(g.transform);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }

        internal Component CopyTo(GameObject g)
        {
            // A shallow copy: fields that point at objects or components of the original still
            // point at them, unlike Unity, which repoints references within the copied hierarchy
            // to the copy.
            Component c = (Component)MemberwiseClone();
            c.gameObject = g;
            if (c is MonoBehaviour b) b.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to the first yield at once; the frame loop resumes it.
        public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }

        public void Invoke(string methodName, float time) { StartCoroutine(InvokeAfter(methodName, time)); }

        IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // World position and rotation only; moving an object moves its children by the same offset.
    public sealed class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Rotating a transform leaves its children's rotation and position unchanged, unlike
        /// Unity.
        /// </summary>
        public Quaternion rotation { get; set; }

        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 offset = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.position += offset;
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }
}
