// Stand-in for the engine's own part (UnityEngine): the player loop that lets frames pass, the
// pointer that clicks, and copying objects. The example and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame advances exactly 0.02 seconds, unlike Unity's frame time, which varies.
        /// </summary>
        public const float frameTime = 1f / 50;
        public static float time { get; private set; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour b, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static bool building;

        // Lets the frames of so many seconds pass.
        public static void Run(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / frameTime); n > 0; n--) Frame();
        }

        // One frame: Starts, Updates, Invokes, tweens, then the Destroys asked for.
        public static void Frame()
        {
            time += frameTime;
            foreach (var b in behaviours.ToList())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (var b in behaviours.ToList())
            {
                if (b.live && b.started) Send(b, "Update");
            }
            foreach (var i in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(i);
                if (!i.b.destroyed) Send(i.b, i.method);
            }
            DOTween.Step(frameTime);
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                Kill(o);
            }
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(g => g.destroyed);
        }

        // A pointer click: every click handler on an active object whose Graphic takes rays.
        public static void Click(GameObject go)
        {
            var graphic = go.GetComponent<Graphic>();
            // There is no raycast, so only this object's own handlers run and it needs no Graphic
            // or collider to be hit. Unity's EventSystem instead hits the topmost target under the
            // pointer and passes the click to the nearest ancestor that has a handler.
            if (go.destroyed || !go.activeInHierarchy || (graphic is not null && !graphic.raycastTarget)) return;
            foreach (var h in go.components.OfType<IPointerClickHandler>().ToList())
            {
                if (h is not Behaviour b || b.live) h.OnPointerClick(new PointerEventData());
            }
        }

        // Unloads the scene: every object is gone, as when the game is closed.
        public static void Reset()
        {
            // No OnDisable or OnDestroy is sent, unlike when Unity unloads a scene.
            foreach (var g in objects.Where(g => !g.asset))
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.RemoveAll(g => !g.asset);
            behaviours.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            DOTween.tweens.Clear();
        }

        internal static List<GameObject> Tree(GameObject go)
        {
            var list = new List<GameObject> { go };
            foreach (var c in go.transform.children.ToList()) list.AddRange(Tree(c.gameObject));
            return list;
        }

        // Awake, OnEnable and OnDisable as each script's object becomes active or inactive.
        internal static void Refresh(GameObject go)
        {
            if (building || go.asset) return;
            foreach (var g in Tree(go))
            {
                bool active = g.activeInHierarchy && !g.destroyed;
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    if (active && !b.awake)
                    {
                        b.awake = true;
                        Send(b, "Awake");
                    }
                    bool on = active && b.enabled && !b.destroyed;
                    if (on != b.live)
                    {
                        b.live = on;
                        Send(b, on ? "OnEnable" : "OnDisable");
                    }
                }
            }
        }

        static void Send(Behaviour b, string message)
        {
            // An IEnumerator Start is called, but its steps never run, unlike Unity, which runs it
            // as a coroutine.
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            var go = o as GameObject;
            var comps = go is null ? new List<Component> { (Component)o } : Tree(go).SelectMany(g => g.components).ToList();
            foreach (var b in comps.OfType<Behaviour>().Where(b => b.live))
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            // Only OnDisable has been sent; Unity also sends OnDestroy.
            comps.ForEach(c => c.destroyed = true);
            if (go is null)
            {
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            Tree(go).ForEach(g => g.destroyed = true);
            go.transform.parent?.children.Remove(go.transform);
        }

        // Instantiate: the object with its children and scripts; public fields are copied, and
        // references into the original's tree point at the copies.
        internal static GameObject Clone(GameObject original, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            building = true;
            var copy = CopyTree(original, map);
            foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform))
            {
                // Only public fields are copied, unlike Instantiate, which copies every serialized
                // field, private [SerializeField] ones included.
                foreach (var f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                }
                if (pair.Key is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
            }
            building = false;
            copy.transform.SetParent(parent, worldPositionStays);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            // The copy keeps the source's name, whereas Unity adds "(Clone)" to the root's name.
            var copy = new GameObject(source.name);
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => c is not Transform))
            {
                map[c] = copy.AddComponent(c.GetType());
            }
            foreach (var child in source.transform.children)
            {
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var mapped)) return mapped;
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
