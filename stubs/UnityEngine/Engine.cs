// Stand-in for the Unity engine, which can't run here: the objects, components and frame that the
// game's scripts and the start call, worked out in memory. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Copies a GameObject (name, tag, children) under parent.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only the name, the tag and the child objects are copied, and the name gets no
            // "(Clone)" suffix; each copy holds just a fresh Transform, unlike Unity, which clones
            // every component of the original.
            GameObject source = (GameObject)(Object)original;
            GameObject copy = new GameObject(source.name) { tag = source.tag };
            copy.transform.parent = parent;
            copy.transform.position = parent.position + source.transform.localPosition;
            foreach (Transform child in source.transform)
            {
                Instantiate(child.gameObject, copy.transform);
            }
            return (T)(Object)copy;
        }

        /// <summary>
        /// Removes the GameObject at the end of this frame, or t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            // The cast accepts only a GameObject, so passing a component throws
            // InvalidCastException here; Unity would remove just that component.
            Engine.destroys.Add(((GameObject)obj, Engine.now + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T[] FindObjectsOfType<T>(bool includeInactive = false)
        {
            return Engine.objects.Where(o => includeInactive || o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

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
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            // The name is matched whole against every object, so a path such as "a/b" finds
            // nothing here; Unity walks the hierarchy when the name contains a slash.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// This object's components first, then its children's, depth first, in order.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            // Inactive children are included here; Unity's GetComponentsInChildren skips inactive
            // objects unless asked to include them.
            return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition { get; private set; }

        /// <summary>
        /// Setting the parent keeps the world position, as the engine does.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform root => parent == null ? this : parent.root;

        public Transform Find(string childName)
        {
            return children.FirstOrDefault(c => c.name == childName);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    /// <summary>
    /// The engine's frame, which the start runs one call at a time, and the scenes' objects.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float due)> destroys = new List<(GameObject, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static float now;
        internal static string activeScene = "";
        internal static string sceneToLoad;

        /// <summary>
        /// Creates the objects of the scene named, once the old ones are gone.
        /// </summary>
        public static Action<string> buildScene;

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.started))
            {
                if (behaviour.gameObject.activeInHierarchy && objects.Contains(behaviour.gameObject))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
            {
                source.Advance(deltaTime);
            }
            Triggers();
            foreach (var destroy in destroys.Where(d => d.due <= now).ToList())
            {
                destroys.Remove(destroy);
                Remove(destroy.obj);
            }
            if (sceneToLoad != null)
            {
                objects.Where(o => !o.transform.root.gameObject.kept).ToList().ForEach(Remove);
                activeScene = sceneToLoad;
                sceneToLoad = null;
                buildScene(activeScene);
            }
            Input.mouseButtonUp = false;
        }

        /// <summary>
        /// Colliders are unit boxes around their objects; two that begin to overlap each get
        /// OnTriggerEnter with the other.
        /// </summary>
        static void Triggers()
        {
            // Any two colliders can trigger here, with no Rigidbody or trigger flag needed, and
            // only OnTriggerEnter is sent, never OnTriggerStay or OnTriggerExit, unlike Unity.
            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            HashSet<(Collider, Collider)> overlapping = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Vector3 a = colliders[i].transform.position, b = colliders[j].transform.position;
                    if (Math.Abs(a.x - b.x) < 1 && Math.Abs(a.y - b.y) < 1 && Math.Abs(a.z - b.z) < 1)
                    {
                        overlapping.Add((colliders[i], colliders[j]));
                        if (!touching.Contains((colliders[i], colliders[j])))
                        {
                            SendAll(colliders[i], "OnTriggerEnter", colliders[j]);
                            SendAll(colliders[j], "OnTriggerEnter", colliders[i]);
                        }
                    }
                }
            }
            touching = overlapping;
        }

        static void SendAll(Component target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, argument);
            }
        }

        /// <summary>
        /// Calls the script's method of that name, private ones too, as the engine does.
        /// </summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, arguments);
        }

        /// <summary>
        /// No OnDestroy is sent to the scripts removed here, unlike Unity.
        /// </summary>
        static void Remove(GameObject obj)
        {
            obj.transform.parent?.children.Remove(obj.transform);
            foreach (Transform part in obj.transform.GetComponentsInChildren<Transform>())
            {
                objects.Remove(part.gameObject);
            }
        }
    }
}
