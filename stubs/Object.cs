// Stand-in for the Unity engine (UnityEngine): scene objects, components and scripts, with only the members that
// the scripts in src/ use. EngineLoop.cs runs their frames.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as the scripts' spawn slots expect.
        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || !Alive(a) && !Alive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var template = (GameObject)original;
            var copy = new GameObject(template.name + "(Clone)") { tag = template.tag };
            // Copies every component after the first, which is the transform the copy already has,
            // by shallow member copy. Child objects are not copied, unlike Unity, which clones the
            // whole hierarchy.
            foreach (var component in template.components.Skip(1))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            EngineLoop.Wake(copy);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // The cast means only a GameObject can be destroyed here, and passing a component
            // throws, whereas Unity removes just that component.
            EngineLoop.destroying.Add((GameObject)obj);
        }

        public static void DestroyObject(Object obj)
        {
            Destroy(obj);
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        internal bool Active
        {
            get { return activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.Active); }
        }

        /// <summary>
        /// Only sets the flag; the Awake of its scripts waits for the next frame's wake pass,
        /// whereas Unity calls Awake during SetActive.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                EngineLoop.Call(script, methodName);
            }
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.objects.FirstOrDefault(o => o.Active && o.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return EngineLoop.objects.FirstOrDefault(o => o.Active && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.Run(this, routine);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeLater(methodName, time));
        }

        IEnumerator InvokeLater(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            EngineLoop.Call(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;

        public void DetachChildren()
        {
            foreach (var child in EngineLoop.objects.Where(o => ReferenceEquals(o.transform.parent, this)))
            {
                child.transform.parent = null;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotationY = 32,
        FreezeRotation = 112
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
