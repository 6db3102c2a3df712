// Part of the Unity engine stand-in: the one scene. Keeps the scene objects and behaviours in
// creation order and sends the lifecycle messages (Awake, OnEnable, Start, OnDisable, OnDestroy).
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal static class Scene
    {
        private struct PendingDestroy
        {
            public Object target;
            public float due;
        }

        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Behaviour> s_PendingStart = new List<Behaviour>();
        private static readonly List<PendingDestroy> s_PendingDestroy = new List<PendingDestroy>();
        private static int s_AssetDepth;

        private sealed class AssetScope : IDisposable
        {
            public void Dispose()
            {
                s_AssetDepth--;
            }
        }

        // While open, new GameObjects are assets: not in the scene, no messages.
        public static IDisposable BuildingAssets()
        {
            s_AssetDepth++;
            return new AssetScope();
        }

        public static void OnCreated(GameObject go)
        {
            go.m_InScene = s_AssetDepth == 0;
            if (go.m_InScene)
            {
                s_Objects.Add(go);
            }
        }

        public static void OnComponentAdded(Component c)
        {
            if (!c.gameObject.m_InScene)
            {
                return;
            }
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
            }
            if (c is Behaviour b && c.gameObject.activeInHierarchy)
            {
                Activate(b);
            }
        }

        // Puts a hierarchy built as assets (a clone) into the scene, then wakes it if active.
        public static void Enter(GameObject root)
        {
            foreach (GameObject go in Subtree(root))
            {
                go.m_InScene = true;
                s_Objects.Add(go);
                foreach (Component c in go.m_Components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        s_Behaviours.Add(mb);
                    }
                }
            }
            if (root.activeInHierarchy)
            {
                OnHierarchyActiveChanged(root, true);
            }
        }

        public static void OnHierarchyActiveChanged(GameObject go, bool nowActive)
        {
            if (!go.m_InScene || go.m_Destroyed)
            {
                return;
            }
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b && !b.m_Destroyed)
                {
                    if (nowActive)
                    {
                        Activate(b);
                    }
                    else
                    {
                        Deactivate(b, true);
                    }
                }
                // A message may have changed the state; the later components follow the current one.
                if (go.activeInHierarchy != nowActive)
                {
                    return;
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf && go.activeInHierarchy == nowActive)
                {
                    OnHierarchyActiveChanged(child.gameObject, nowActive);
                }
            }
        }

        public static void OnEnabledChanged(Behaviour b)
        {
            if (b.gameObject == null || !b.gameObject.m_InScene || !b.gameObject.activeInHierarchy || !b.m_Awoken)
            {
                return;
            }
            if (b.enabled)
            {
                Activate(b);
            }
            else
            {
                Deactivate(b, false);
            }
        }

        private static void Activate(Behaviour b)
        {
            if (!b.m_Awoken)
            {
                b.m_Awoken = true;
                Messages.Send(b, "Awake");
                if (b.m_Destroyed || !b.gameObject.activeInHierarchy)
                {
                    return;
                }
            }
            if (b.enabled && !b.m_Live)
            {
                b.m_Live = true;
                if (!b.m_Started && !s_PendingStart.Contains(b))
                {
                    s_PendingStart.Add(b);
                }
                Messages.Send(b, "OnEnable");
            }
        }

        // Unity stops coroutines when the object is deactivated, not when the behaviour is disabled.
        private static void Deactivate(Behaviour b, bool objectDeactivated)
        {
            if (b.m_Live)
            {
                b.m_Live = false;
                Messages.Send(b, "OnDisable");
            }
            if (objectDeactivated && b is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
            }
        }

        // Start runs once, before the first Update, for behaviours that are enabled and active.
        public static void RunStarts()
        {
            Behaviour[] pending = s_PendingStart.ToArray();
            foreach (Behaviour b in pending)
            {
                if (b.m_Destroyed)
                {
                    s_PendingStart.Remove(b);
                    continue;
                }
                if (!b.m_Live || b.m_Started)
                {
                    continue;
                }
                s_PendingStart.Remove(b);
                b.m_Started = true;
                object result = Messages.Send(b, "Start");
                if (result is System.Collections.IEnumerator routine && b is MonoBehaviour mb)
                {
                    mb.StartCoroutine(routine);
                }
            }
        }

        public static void RunUpdates(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && mb.m_Live && !mb.m_Destroyed)
                {
                    Messages.Send(mb, message);
                }
            }
        }

        // For OnApplicationQuit/Focus/Pause: every behaviour that woke up and still exists.
        public static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Awoken && !mb.m_Destroyed)
                {
                    Messages.Send(mb, message, args);
                }
            }
        }

        public static void QueueDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new PendingDestroy { target = obj, due = Time.time + Math.Max(0f, delay) });
        }

        /// <summary>
        /// Pending destroys run after the end-of-frame coroutines (see Host.Frame), so an object
        /// destroyed during the frame still exists when a WaitForEndOfFrame coroutine resumes,
        /// unlike Unity, which destroys it before rendering and so before WaitForEndOfFrame.
        /// </summary>
        public static void RunDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                List<Object> due = new List<Object>();
                for (int i = s_PendingDestroy.Count - 1; i >= 0; i--)
                {
                    if (s_PendingDestroy[i].due <= Time.time)
                    {
                        due.Insert(0, s_PendingDestroy[i].target);
                        s_PendingDestroy.RemoveAt(i);
                    }
                }
                if (due.Count == 0)
                {
                    break;
                }
                foreach (Object o in due)
                {
                    DestroyNow(o);
                }
            }
            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
        }

        public static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                // The component is removed even when another component on the object requires it,
                // unlike Unity, which refuses to remove a component that a RequireComponent
                // attribute depends on and logs an error.
                DestroyComponent(c);
                c.gameObject.m_Components.Remove(c);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyGameObject(GameObject root)
        {
            List<GameObject> all = Subtree(root);
            if (root.m_InScene)
            {
                foreach (GameObject go in all)
                {
                    foreach (Component c in go.m_Components.ToArray())
                    {
                        if (c is Behaviour b && !b.m_Destroyed)
                        {
                            Deactivate(b, true);
                        }
                    }
                }
            }
            foreach (GameObject go in all)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    DestroyComponent(c);
                }
                go.m_Destroyed = true;
            }
            root.transform.SetParentRaw(null);
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Destroyed)
            {
                return;
            }
            if (c is Behaviour b && c.gameObject.m_InScene)
            {
                Deactivate(b, false);
                if (b.m_Awoken)
                {
                    Messages.Send(b, "OnDestroy");
                }
            }
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                Invoker.Cancel(mb, null);
            }
            s_PendingStart.Remove(c as Behaviour);
            c.m_Destroyed = true;
        }

        public static List<GameObject> Subtree(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            Stack<Transform> stack = new Stack<Transform>();
            stack.Push(root.transform);
            while (stack.Count > 0)
            {
                Transform t = stack.Pop();
                list.Add(t.gameObject);
                for (int i = t.m_Children.Count - 1; i >= 0; i--)
                {
                    stack.Push(t.m_Children[i]);
                }
            }
            return list;
        }

        // Live scene root objects in creation order.
        public static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed && go.transform.parent == null)
                {
                    roots.Add(go);
                }
            }
            return roots;
        }

        public static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        public static GameObject FindActiveByName(string name)
        {
            if (name.Contains("/"))
            {
                // Leading slashes are dropped and the first name must match a root object, so
                // "Monster/Arm" finds nothing under a Monster that has a parent, unlike Unity,
                // which, without a leading slash, also accepts a Monster that has a parent.
                string trimmed = name.TrimStart('/');
                int slash = trimmed.IndexOf('/');
                string first = slash < 0 ? trimmed : trimmed.Substring(0, slash);
                foreach (GameObject root in Roots())
                {
                    if (root.name == first && root.activeInHierarchy)
                    {
                        Transform t = slash < 0 ? root.transform : root.transform.Find(trimmed.Substring(slash + 1));
                        if (t != null && t.gameObject.activeInHierarchy)
                        {
                            return t.gameObject;
                        }
                    }
                }
                return null;
            }
            foreach (GameObject go in s_Objects)
            {
                if (!go.m_Destroyed && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        // Destroys every scene object now (with messages) and forgets all pending work.
        public static void Clear()
        {
            foreach (GameObject root in Roots())
            {
                DestroyNow(root);
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_PendingStart.Clear();
            s_PendingDestroy.Clear();
        }
    }
}
