// Stand-in for Unity's player loop, which the real engine keeps out of its API: the scene that the host
// (the example, the tests) lays out, and the frames it runs. Not Unity's code.
using System.Linq;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroying = new List<Object>();

        // A prefab: an object the scene does not hold.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        public static void Clear()
        {
            objects.Clear();
            destroying.Clear();
        }

        // Once the whole scene is laid out.
        public static void Awake() => objects.ToList().ForEach(Awake);

        internal static void Awake(GameObject o)
        {
            foreach (var b in Behaviours(o))
            {
                b.Send("Awake");
                b.Send("Main");
            }
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Input.NextFrame();
            var live = objects.SelectMany(Behaviours).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            live.ForEach(b => b.Send("Update"));
            live.ForEach(b => b.Send("OnGUI"));
            foreach (var o in destroying)
            {
                o.destroyed = true;
                if (o is GameObject g && objects.Remove(g)) g.components.ForEach(c => c.destroyed = true);
                else if (o is Component c) c.gameObject.components.Remove(c);
            }
            destroying.Clear();
        }

        static IEnumerable<MonoBehaviour> Behaviours(GameObject o) => o.components.OfType<MonoBehaviour>().ToList();
    }
}
