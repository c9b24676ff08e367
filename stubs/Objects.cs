// A plain stand-in for the engine's object model: only what the scripts call. It is not the engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies a GameObject: name, tag, active state, scale and its components with their field values.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // Unlike Unity, this copy ignores the rotation argument, copies no child objects, and
            // clones components member by member, so arrays and lists in their fields stay shared
            // with the original.
            GameObject source = original as GameObject;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                copy.components.Add(c.Clone(copy));
            copy.transform.localScale = source.transform.localScale;
            copy.transform.position = position;
            return copy as T;
        }

        /// <summary>Takes a GameObject out of the scene, or a Component off its object, now or after t scaled seconds.</summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // Unity delays destruction to the end of the frame; this stub destroys at once when t
            // is 0.
            if (t > 0)
            {
                Engine.Later(t, () => Destroy(obj));
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                Engine.objects.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
        }

        public static T FindObjectOfType<T>() where T : Object => Engine.Active().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>Active objects only, as in the engine.</summary>
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);

        /// <summary>Calls the method on each component, passing value when the method takes a parameter.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message no component handles is skipped silently here, whereas Unity's default
            // SendMessage logs an error.
            foreach (Component c in components.ToList())
                Engine.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone(GameObject owner)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.awoken = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the method after that many scaled seconds, unless the behaviour is gone.</summary>
        public void Invoke(string methodName, float time) => Engine.Later(time, () =>
        {
            if (this != null)
                Engine.Call(this, methodName);
        });
    }

    public class Transform : Component
    {
        internal Transform parent;
        public Vector3 localPosition, eulerAngles;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position here is only the sum of local positions up the parents; Unity also
            // applies their rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parent == null ? Vector3.one : parent.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent = p;
            position = world;
        }
    }
}
