// Stand-in for the Unity engine: the running scene, what is in it, activation messages and destruction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        /// <summary>Scene objects in creation order (destroyed ones are dropped at the end of a frame).</summary>
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        /// <summary>Scripts of scene objects in the order they were added.</summary>
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        /// <summary>Components whose type overrides Component.EngineFrame.</summary>
        internal static readonly List<Component> s_FrameComponents = new List<Component>();
        internal static readonly List<Collider> s_Colliders = new List<Collider>();
        internal static bool s_Running;
        /// <summary>Roots taken out of the scene by MakeAsset (destroyed by Clear too).</summary>
        private static readonly List<GameObject> s_Assets = new List<GameObject>();

        private static readonly List<Object> s_PendingDestroy = new List<Object>();
        private static readonly HashSet<Object> s_PendingSet = new HashSet<Object>(ReferenceEqualityComparer.Instance);
        private static readonly Dictionary<Type, bool> s_HasEngineFrame = new Dictionary<Type, bool>();

        internal static bool InScene(GameObject go) { return !go.m_Destroyed && !go.m_IsAsset; }

        internal static void Clear()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            foreach (GameObject root in s_Assets) MarkDestroyed(root);
            s_Assets.Clear();
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_FrameComponents.Clear();
            s_Colliders.Clear();
            s_PendingDestroy.Clear();
            s_PendingSet.Clear();
            s_Running = false;
        }

        // ---- registration ----

        internal static void RegisterGameObject(GameObject go)
        {
            s_Objects.Add(go);
        }

        /// <summary>A component joined a live object: it is listed, and at run time a script of an
        /// active object gets Awake and OnEnable at once.</summary>
        internal static void ComponentAdded(Component c)
        {
            RegisterComponent(c);
            MonoBehaviour mb = c as MonoBehaviour;
            GameObject go = c.m_GameObject;
            if (mb != null && s_Running && InScene(go) && go.activeInHierarchy) Wake(mb);
        }

        internal static void RegisterComponent(Component c)
        {
            if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
            if (c is Collider) s_Colliders.Add((Collider)c);
            if (HasEngineFrame(c.GetType())) s_FrameComponents.Add(c);
        }

        private static bool HasEngineFrame(Type t)
        {
            bool has;
            if (!s_HasEngineFrame.TryGetValue(t, out has))
            {
                MethodInfo m = t.GetMethod("EngineFrame", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                has = m != null && m.DeclaringType != typeof(Component);
                s_HasEngineFrame[t] = has;
            }
            return has;
        }

        /// <summary>Takes a hierarchy out of the scene: it gets no messages and is not found.</summary>
        internal static void MakeAsset(GameObject root)
        {
            MarkAsset(root.transform);
            s_Assets.Add(root);
            s_Objects.RemoveAll(go => go.m_IsAsset);
            s_Behaviours.RemoveAll(c => c.m_GameObject.m_IsAsset);
            s_FrameComponents.RemoveAll(c => c.m_GameObject.m_IsAsset);
            s_Colliders.RemoveAll(c => c.m_GameObject.m_IsAsset);
        }

        private static void MarkAsset(Transform t)
        {
            t.m_GameObject.m_IsAsset = true;
            foreach (Transform child in t.m_Children) MarkAsset(child);
        }

        // ---- activation ----

        /// <summary>Awake (once), then OnEnable when enabled.</summary>
        private static void Wake(MonoBehaviour mb)
        {
            GameObject go = mb.m_GameObject;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_EnableSent && !mb.m_Destroyed && go.activeInHierarchy)
            {
                mb.m_EnableSent = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour mb)
        {
            if (!mb.m_EnableSent) return;
            mb.m_EnableSent = false;
            Messages.Call(mb, "OnDisable");
        }

        /// <summary>The scene starts: Awake and OnEnable for each active object built so far, in
        /// creation order.</summary>
        internal static void Start()
        {
            if (s_Running) return;
            s_Running = true;
            foreach (GameObject go in s_Objects.ToArray())
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb == null || mb.m_Destroyed || !InScene(go) || !go.activeInHierarchy) continue;
                    Wake(mb);
                }
            }
        }

        internal static void ActiveInHierarchyChanged(GameObject go, bool active)
        {
            if (!s_Running || !InScene(go)) return;
            if (active) ActivateTree(go);
            else DeactivateTree(go, true);
        }

        private static void ActivateTree(GameObject go)
        {
            if (go.m_Destroyed || !go.m_ActiveSelf) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed) Wake(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                if (!go.activeInHierarchy) return;
                ActivateTree(child.m_GameObject);
            }
        }

        private static void DeactivateTree(GameObject go, bool root)
        {
            if (go.m_Destroyed || (!root && !go.m_ActiveSelf)) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                Sleep(mb);
                Coroutines.StopAll(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                DeactivateTree(child.m_GameObject, false);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            GameObject go = mb.m_GameObject;
            if (!s_Running || go == null || mb.m_Destroyed || !InScene(go)) return;
            if (mb.m_Enabled)
            {
                if (mb.m_Awoken && go.activeInHierarchy) Wake(mb);
            }
            else Sleep(mb);
        }

        // ---- destruction ----

        internal static void DestroyLater(Object obj)
        {
            if (s_PendingSet.Add(obj)) s_PendingDestroy.Add(obj);
        }

        /// <summary>End of frame: what Destroy was asked for goes now.</summary>
        internal static void FlushDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                s_PendingSet.Clear();
                foreach (Object o in batch)
                    if (!o.m_Destroyed) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject)
            {
                GameObject go = (GameObject)obj;
                bool live = s_Running && InScene(go) && go.activeInHierarchy;
                if (live) DisableTree(go);
                if (s_Running && InScene(go)) SendOnDestroy(go);
                Transform parent = go.m_Transform.m_Parent;
                if (parent != null) parent.m_Children.Remove(go.m_Transform);
                go.m_Transform.m_Parent = null;
                MarkDestroyed(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not allowed; destroy its GameObject instead.");
            }
            else if (obj is Component)
            {
                Component c = (Component)obj;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Sleep(mb);
                    if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
                    Coroutines.StopAll(mb);
                    Coroutines.CancelInvokes(mb);
                }
                c.m_Destroyed = true;
                if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        private static void DisableTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed) Sleep(mb);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) DisableTree(child.m_GameObject);
        }

        private static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed && mb.m_Awoken) Messages.Call(mb, "OnDestroy");
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                SendOnDestroy(child.m_GameObject);
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            foreach (Component c in go.m_Components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Coroutines.StopAll(mb);
                    Coroutines.CancelInvokes(mb);
                }
                c.m_Destroyed = true;
            }
            foreach (Transform child in go.m_Transform.m_Children) MarkDestroyed(child.m_GameObject);
        }

        /// <summary>Drops destroyed objects from the lists (end of frame).</summary>
        internal static void Compact()
        {
            s_Objects.RemoveAll(o => o.m_Destroyed);
            s_Behaviours.RemoveAll(o => o.m_Destroyed);
            s_FrameComponents.RemoveAll(o => o.m_Destroyed);
            s_Colliders.RemoveAll(o => o.m_Destroyed);
        }

        // ---- finding ----

        internal static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            bool wantObjects = typeof(GameObject).IsAssignableFrom(type);
            // Only GameObjects and components of scene objects are searched, so asking for Object
            // itself or for an asset type such as Material gives an empty array here, whereas
            // Unity also returns loaded objects of those types.
            bool wantComponents = typeof(Component).IsAssignableFrom(type);
            foreach (GameObject go in s_Objects)
            {
                if (!InScene(go) || !go.activeInHierarchy) continue;
                if (wantObjects) found.Add(go);
                else if (wantComponents)
                {
                    foreach (Component c in go.m_Components)
                        if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
                }
            }
            Object[] result = (Object[])Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result[i] = found[i];
            return result;
        }

        internal static GameObject FindGameObject(string name)
        {
            foreach (GameObject go in s_Objects)
            {
                // Names are compared whole, so a name containing '/' matches only an object with
                // exactly that name; Unity's GameObject.Find reads '/' as a path through the
                // hierarchy.
                if (InScene(go) && go.activeInHierarchy && go.name == name) return go;
            }
            return null;
        }
    }
}
