// Stand-in for Unity's UnityEngine.Object, GameObject, Component, MonoBehaviour and Transform (Unity is not
// here): only the members the game's scripts call, plus AddComponent for the host that lays out a scene.
using System;
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        // A copy of a prefab in the scene, named NAME(Clone), its components' fields copied.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var prefab = (GameObject)original;
            var copy = new GameObject(prefab.name + "(Clone)") { tag = prefab.tag, layer = prefab.layer };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // Shallow copies in this stub: child objects are not copied and fields pointing into
            // the prefab keep pointing at it, where Unity copies the hierarchy and redirects them;
            // a non-GameObject original throws.
            foreach (var c in prefab.components.Where(c => c is not Transform))
                copy.components.Add(c.CopyTo(copy));
            Engine.Awake(copy);
            return copy;
        }

        // Gone at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroying.Add(obj);
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public AudioSource audio => GetComponent<AudioSource>();
        public GUIText guiText => GetComponent<GUIText>();

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public AudioSource audio => gameObject.audio;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public Component GetComponent(Type type) => gameObject.GetComponent(type);

        internal Component CopyTo(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Unity's messages: the method of that name, if the script has one; an exception is logged and the frame goes on.
        internal void Send(string message)
        {
            try
            {
                // Only public methods are found here, whereas Unity also calls private Awake,
                // Start or Update.
                GetType().GetMethod(message, Type.EmptyTypes)?.Invoke(this, null);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Parent rotation and scale are ignored here, and assigning parent keeps localPosition, so
        /// the child moves; Unity's parent setter keeps the world position.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Along its own axes.
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }
}
