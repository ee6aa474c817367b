// Stand-in for the engine's player loop, host side: Engine.Step runs one frame at a fixed step
// (time, Start, Update, invokes, coroutines, tweens, trigger boxes, destroys); Engine.Reset empties
// the scene. Not part of the engine's scripting surface.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Due, Rate;
        }

        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<GameObject> toDestroy = new List<GameObject>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Destroys every object and forgets invokes, coroutines, tweens and contacts.</summary>
        public static void Reset()
        {
            foreach (GameObject g in GameObject.all) g.destroyed = true;
            GameObject.all.Clear();
            invokes.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            touching.Clear();
            Input.touches = new Touch[0];
            DG.Tweening.DOTween.tweens.Clear();
            Time.time = 0;
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started && b.gameObject.activeInHierarchy) Send(b, "Update");
            }
            foreach (Invocation i in invokes.ToList())
            {
                if (i.Due > Time.time || !invokes.Contains(i)) continue;
                if (i.Rate < 0) invokes.Remove(i);
                else i.Due += i.Rate;
                Send(i.Owner, i.Method);
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.WakeAt <= Time.time && coroutines.Contains(c)) Resume(c);
            }
            DG.Tweening.DOTween.Update(deltaTime);
            Triggers();
            foreach (GameObject g in toDestroy.ToList()) DestroyNow(g);
            toDestroy.Clear();
        }

        static List<MonoBehaviour> Behaviours() =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>
        /// Unity sends trigger messages only when a Rigidbody2D is involved and a collider is
        /// marked as a trigger, and it runs physics before Update. This stub instead reports every
        /// pair of overlapping boxes, after Update, invokes, coroutines and tweens.
        /// </summary>
        static void Triggers()
        {
            List<BoxCollider2D> boxes = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
                }
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now.Where(p => !touching.Contains(p)).ToList()) Contact(a, b, "OnTriggerEnter2D");
            foreach ((BoxCollider2D a, BoxCollider2D b) in touching.Where(p => !now.Contains(p)).ToList()) Contact(a, b, "OnTriggerExit2D");
            touching = now;
        }

        /// <summary>Each side hears of the other, while both are still in the scene and active.</summary>
        static void Contact(BoxCollider2D a, BoxCollider2D b, string message)
        {
            foreach ((BoxCollider2D self, BoxCollider2D other) in new[] { (a, b), (b, a) })
            {
                if (!self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
                foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, message, other);
            }
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            if (g.activeInHierarchy) g.Propagate(false);
            foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
            GameObject.all.Remove(g);
            invokes.RemoveAll(i => i.Owner.gameObject == g);
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            Send(b, "OnEnable");
        }

        /// <summary>Coroutines stop when their object goes inactive; invokes go on.</summary>
        internal static void Disable(MonoBehaviour b)
        {
            Send(b, "OnDisable");
            coroutines.RemoveAll(c => c.Owner == b);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate) =>
            invokes.Add(new Invocation { Owner = owner, Method = method, Due = Time.time + time, Rate = rate });

        internal static void Resume(Coroutine c)
        {
            if (!c.Routine.MoveNext()) coroutines.Remove(c);
            else c.WakeAt = Time.time + (c.Routine.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal static void Send(MonoBehaviour target, string method, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                info = methods[(type, method)] = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                info?.Invoke(target, info.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs an exception thrown by a script message and carries on with the
                // frame. This stub rethrows it, so the exception ends Step and the run.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
