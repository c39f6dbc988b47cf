// Stand-in for the Unity engine: the scene and the frame that the engine runs for the scripts, with
// Start, Update, LateUpdate and the 2D trigger check.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Empties the scene and releases Jump.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            touching.Clear();
            Input.jumpHeld = false;
        }

        public static void Frame()
        {
            var live = objects.ToList();
            foreach (var script in Scripts(live).Where(script => !script.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in Scripts(live)) Call(script, "Update");
            foreach (var script in Scripts(live)) Call(script, "LateUpdate");
            CheckTriggers();
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
        }

        static List<MonoBehaviour> Scripts(List<GameObject> live) =>
            live.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Call(MonoBehaviour script, string method, params object[] args) =>
            script.GetType()
                .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>
        /// Calls OnTriggerEnter2D on an object with a Rigidbody2D and a collider when its bounds begin
        /// to meet another active object's collider.
        /// </summary>
        static void CheckTriggers()
        {
            var colliders = objects.Where(o => o.activeSelf)
                .Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var meeting = new HashSet<(Collider2D, Collider2D)>();
            foreach (var own in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
                foreach (var other in colliders)
                {
                    if (other == own || !other.gameObject.activeSelf || !own.bounds.Intersects(other.bounds)) continue;
                    meeting.Add((own, other));
                    if (!touching.Contains((own, other)))
                        foreach (var script in own.gameObject.components.OfType<MonoBehaviour>().ToList())
                            Call(script, "OnTriggerEnter2D", other);
                }
            touching = meeting;
        }
    }
}
