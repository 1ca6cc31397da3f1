// Stand-in for the Unity engine's player loop (Unity engine): the life cycle (Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy), Invoke, coroutines, Destroy, Instantiate and scene loads.
// This is the host's entry, which no file of src calls: Frame/Step run the loop, Reset clears it,
// RegisterPrefab and RegisterScene fill the registries that Resources and SceneManager read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Of the life cycle, only Awake, OnEnable, Start, Update, OnDisable and OnDestroy are ever
    /// called, found by name as parameterless methods; unlike Unity, LateUpdate, FixedUpdate and
    /// other messages never run. A coroutine waits only on WaitForSeconds, a nested enumerator or
    /// another Coroutine. Any other yielded value, including Unity's WaitUntil or
    /// WaitForEndOfFrame, just waits one frame.
    /// </summary>
    public static class UnityHost
    {
        private class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<string> errors = new List<string>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static int sceneToLoad = -1;
        private static GameObject prefabRoot;

        /// <summary>Where Debug.Log lines go; the console unless set.</summary>
        public static Action<string> log = Console.WriteLine;

        /// <summary>Every Debug.LogError and every exception a game call threw, in order.</summary>
        public static IReadOnlyList<string> Errors { get { return errors; } }

        /// <summary>Every live GameObject, in creation order.</summary>
        public static List<GameObject> Objects { get { return objects.FindAll(o => !o.isDestroyed); } }

        /// <summary>The inactive root that prefab templates live under, so they never wake.</summary>
        public static Transform PrefabRoot
        {
            get
            {
                if (prefabRoot == null)
                {
                    prefabRoot = new GameObject("Prefabs");
                    prefabRoot.SetActive(false);
                    prefabRoot.keptOnLoad = true;
                }
                return prefabRoot.transform;
            }
        }

        public static void RegisterPrefab(string path, GameObject template)
        {
            template.transform.SetParent(PrefabRoot, false);
            prefabs[path] = template;
        }

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        /// <summary>Runs frames of frameSeconds until seconds of unscaled time have passed.</summary>
        public static void Step(float seconds, float frameSeconds = 1f / 30f)
        {
            for (float done = 0f; done < seconds - 1e-6f; done += frameSeconds)
            {
                Frame(Math.Min(frameSeconds, seconds - done));
            }
        }

        /// <summary>One frame: starts, updates, invokes, coroutines, tweens, destroys, scene load.</summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            foreach (var b in behaviours.ToArray())
            {
                if (!b.started && !b.isDestroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
            }
            foreach (var b in behaviours.ToArray())
            {
                if (b.started && !b.isDestroyed && b.isActiveAndEnabled) Call(b, "Update");
            }
            RunInvokes();
            RunCoroutines();
            DG.Tweening.DOTween.Step(Time.deltaTime);
            RunDestroys();
            if (sceneToLoad >= 0) LoadScene();
        }

        /// <summary>Clears every object, registry, timer and tween, for tests.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                if (go.transform.parent == null) DestroyNow(go);
            }
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            prefabs.Clear();
            scenes.Clear();
            errors.Clear();
            prefabRoot = null;
            sceneToLoad = -1;
            Time.time = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            DG.Tweening.DOTween.Clear();
        }

        internal static void Output(string line)
        {
            log?.Invoke(line);
        }

        internal static void LoadSceneAtFrameEnd(int index)
        {
            sceneToLoad = index;
        }

        private static void LoadScene()
        {
            int index = sceneToLoad;
            sceneToLoad = -1;
            foreach (var go in objects.ToArray())
            {
                if (!go.isDestroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
            }
            objects.RemoveAll(o => o.isDestroyed);
            if (scenes.TryGetValue(index, out var build)) build();
            else Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
        }

        #region life cycle
        private static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        private static object Call(MonoBehaviour b, string name)
        {
            var method = FindMethod(b.GetType(), name);
            if (method == null) return null;
            try
            {
                return method.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        private static void Wake(MonoBehaviour b)
        {
            if (b.isDestroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                behaviours.Add(b);
                Call(b, "Awake");
            }
            if (b.enabled && !b.isDestroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour b && b.gameObject.activeInHierarchy) Wake(b);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour b && b.awoken && b.gameObject.activeInHierarchy)
            {
                Call(b, b.enabled ? "OnEnable" : "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (isActive && !wasActive) Activate(go);
            if (!isActive && wasActive) Deactivate(go);
        }

        private static void Activate(GameObject go)
        {
            foreach (var component in go.components.ToArray())
            {
                if (component is MonoBehaviour b && go.activeInHierarchy) Wake(b);
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
            }
        }

        private static void Deactivate(GameObject go)
        {
            foreach (var component in go.components.ToArray())
            {
                if (component is MonoBehaviour b && b.awoken)
                {
                    StopCoroutines(b);
                    if (b.enabled) Call(b, "OnDisable");
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
            }
        }
        #endregion

        #region destroy
        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void RunDestroys()
        {
            foreach (var pair in destroys.ToArray())
            {
                if (pair.Value > Time.time) continue;
                destroys.Remove(pair);
                if (pair.Key is GameObject go) DestroyNow(go);
                else if (pair.Key is Component c && !(c is Transform)) DestroyComponent(c);
            }
            objects.RemoveAll(o => o.isDestroyed);
        }

        private static void DestroyNow(GameObject go)
        {
            if (go.isDestroyed) return;
            bool wasActive = go.activeInHierarchy;
            foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (var component in go.components.ToArray())
            {
                if (component is MonoBehaviour b && b.awoken && !b.isDestroyed)
                {
                    if (wasActive && b.enabled) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                component.isDestroyed = true;
            }
            go.isDestroyed = true;
            var parent = go.transform.parent;
            if (parent != null) parent.children.Remove(go.transform);
            behaviours.RemoveAll(b => b.isDestroyed);
        }

        private static void DestroyComponent(Component component)
        {
            if (component.isDestroyed) return;
            if (component is MonoBehaviour b && b.awoken)
            {
                if (b.isActiveAndEnabled) Call(b, "OnDisable");
                Call(b, "OnDestroy");
            }
            component.isDestroyed = true;
            component.gameObject.components.Remove(component);
            behaviours.RemoveAll(x => x.isDestroyed);
        }
        #endregion

        #region invoke and coroutines
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            if (FindMethod(owner.GetType(), method) == null)
            {
                Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeCall { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }

        private static void RunInvokes()
        {
            var due = invokes.FindAll(i => i.time <= Time.time + 1e-5f);
            due.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (var call in due)
            {
                if (!invokes.Contains(call)) continue;
                if (call.owner.isDestroyed)
                {
                    invokes.Remove(call);
                    continue;
                }
                if (call.repeat > 0f) call.time += call.repeat;
                else invokes.Remove(call);
                Call(call.owner, call.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines)
            {
                if (c.owner == owner) c.stopped = true;
            }
        }

        private static void Advance(Coroutine c)
        {
            while (true)
            {
                bool moved;
                try
                {
                    moved = c.stack.Peek().MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                        return;
                    }
                    continue;
                }
                object current = c.stack.Peek().Current;
                if (current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                c.waitingOn = current;
                c.resumeTime = current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
                c.resumeFrame = Time.frameCount + 1;
                return;
            }
        }

        private static void RunCoroutines()
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done || c.stopped || c.owner.isDestroyed) continue;
                if (c.waitingOn is Coroutine other && !other.done && !other.stopped) continue;
                if (Time.frameCount < c.resumeFrame || Time.time + 1e-5f < c.resumeTime) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done || c.stopped || c.owner.isDestroyed);
        }
        #endregion

        #region instantiate
        internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from) SerializedCopy.CopyFields(from, pair.Value, map);
            }
            if (parent == null || worldPositionStays)
            {
                copy.transform.localPosition = source.transform.position;
                copy.transform.localEulerAngles = source.transform.eulerAngles;
            }
            copy.transform.SetParent(parent, worldPositionStays);
            copy.SetActive(source.activeSelf);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, true);
            copy.SetActive(false);
            map[source] = copy;
            if (source.transform is RectTransform) copy.SetTransform(new RectTransform());
            map[source.transform] = copy.transform;
            foreach (var component in source.components)
            {
                if (component is Transform || component.isDestroyed) continue;
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                if (child.gameObject.activeSelf) childCopy.SetActive(true);
            }
            return copy;
        }
        #endregion
    }
}
