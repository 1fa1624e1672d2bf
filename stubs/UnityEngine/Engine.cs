// Stand-in engine (not Unity): the core behind Object, GameObject and Host: the scene's objects,
// components added and wired as a scene file would, Unity's messages found by reflection,
// coroutines, the frame loop, end-of-frame destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a single-threaded imitation of Unity's player loop: components are made by reflection,
    /// their null serialized object fields filled with generated objects, messages found by name
    /// and cached per type, coroutines stepped once a frame, and destroys and scene loads applied
    /// at frame end. Unlike Unity, time advances a fixed 1/60 s per frame, and OnEnable, OnDisable
    /// and OnDestroy are never sent, since only Awake, Start, Update and the three application
    /// messages are looked up.
    /// </summary>
    internal static class Engine
    {
        internal const float DeltaTime = 1f / 60f;
        internal static double TimeNow;
        internal static int FrameCount;

        /// <summary>Every live GameObject of the loaded scene (prefabs are not here).</summary>
        internal static readonly List<GameObject> SceneObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Object> DestroyQueue = new List<Object>();
        internal static readonly List<(string file, int frame)> Screenshots = new List<(string, int)>();
        internal static readonly List<(string name, Action build)> BuildList = new List<(string, Action)>();
        /// <summary>Field object names that a scene build linked to another object (Host.Link).</summary>
        internal static readonly Dictionary<string, string> Links = new Dictionary<string, string>();
        /// <summary>The objects a scene build made itself, before wiring.</summary>
        internal static readonly HashSet<GameObject> PlacedObjects = new HashSet<GameObject>();
        internal static string SceneName = string.Empty;

        private static readonly Assembly StubsAssembly = typeof(Object).Assembly;
        private static List<Component> batch;
        private static int requestedScene = -1;
        private static readonly List<AsyncOperation> requestedOperations = new List<AsyncOperation>();

        private static readonly Predicate<GameObject> DeadObject = o => o.destroyed;
        private static readonly Predicate<MonoBehaviour> DeadBehaviour = b => b.destroyed;
        private static readonly Predicate<Coroutine> DoneCoroutine = c => c.done;

        // ---------------------------------------------------------------- messages

        /// <summary>Unity's messages of a MonoBehaviour type (private ones too, also on base classes).</summary>
        internal sealed class Messages
        {
            public MethodInfo Awake, Start, Update, Pause, Focus, Quit;
        }

        private static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();
        private static readonly Type[] BoolArgument = { typeof(bool) };

        private static Messages MessagesOf(Type type)
        {
            if (!messageCache.TryGetValue(type, out Messages m))
            {
                m = new Messages
                {
                    Awake = FindMessage(type, "Awake", Type.EmptyTypes),
                    Start = FindMessage(type, "Start", Type.EmptyTypes),
                    Update = FindMessage(type, "Update", Type.EmptyTypes),
                    Pause = FindMessage(type, "OnApplicationPause", BoolArgument),
                    Focus = FindMessage(type, "OnApplicationFocus", BoolArgument),
                    Quit = FindMessage(type, "OnApplicationQuit", Type.EmptyTypes),
                };
                messageCache[type] = m;
            }
            return m;
        }

        private static MethodInfo FindMessage(Type type, string name, Type[] parameters)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t.Assembly != StubsAssembly; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, flags, null, parameters, null);
                if (m != null) return m;
            }
            return null;
        }

        private static Action MakeCall(MonoBehaviour target, MethodInfo method)
        {
            if (method == null) return null;
            if (method.ReturnType == typeof(void)) return (Action)Delegate.CreateDelegate(typeof(Action), target, method);
            if (typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
                return () => target.StartCoroutine((IEnumerator)Call(target, method, null));
            return () => Call(target, method, null);
        }

        private static object Call(MonoBehaviour target, MethodInfo method, object argument)
        {
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        /// <summary>Sends a message to every awake behaviour of an active object.</summary>
        internal static void Broadcast(Func<Messages, MethodInfo> pick, bool argument)
        {
            MonoBehaviour[] all = Behaviours.ToArray();
            foreach (MonoBehaviour b in all)
            {
                if (b.destroyed || !b.awoken || !b.owner.activeInHierarchy) continue;
                MethodInfo m = pick(b.messages);
                if (m != null) Call(b, m, argument);
            }
        }

        // ---------------------------------------------------------------- components

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first required type is honoured, while Unity's RequireComponent can
                // name up to three.
                if (require.m_Type0 != null && go.GetComponent(require.m_Type0) == null) AddComponent(go, require.m_Type0);
            }
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;

            var component = (Component)Activator.CreateInstance(type, true);
            component.owner = go;
            go.components.Add(component);
            if (go.isPrefab) return component;

            if (component is MonoBehaviour behaviour)
            {
                behaviour.messages = MessagesOf(type);
                behaviour.startCall = MakeCall(behaviour, behaviour.messages.Start);
                behaviour.updateCall = MakeCall(behaviour, behaviour.messages.Update);
                Behaviours.Add(behaviour);
            }
            if (batch != null)
            {
                batch.Add(component);
            }
            else
            {
                Wire(component);
                Awake(component);
            }
            return component;
        }

        private static void Awake(Component component)
        {
            if (component is MonoBehaviour b && !b.awoken && !b.destroyed)
            {
                b.awoken = true;
                if (b.messages.Awake != null) Call(b, b.messages.Awake, false);
            }
        }

        /// <summary>Runs create with wiring and Awake deferred: all its components are wired, then
        /// all Awake in order (as Unity loads a scene or instantiates a prefab).</summary>
        private static void RunBatch(Action create)
        {
            if (batch != null)
            {
                create();
                return;
            }
            var added = new List<Component>();
            batch = added;
            try
            {
                create();
                for (int i = 0; i < added.Count; i++) Wire(added[i]);
            }
            finally
            {
                batch = null;
            }
            for (int i = 0; i < added.Count; i++) Awake(added[i]);
        }

        internal static GameObject Instantiate(GameObject original)
        {
            // Copies only the root's position, scale, rotation and size and adds fresh components
            // of the same types in order; their field values and the children are not copied,
            // unlike Unity, which clones the whole hierarchy with its serialized values, so the
            // clone's null fields are then wired as for a new object.
            var clone = new GameObject(original.name + "(Clone)");
            var from = (RectTransform)original.transform;
            var to = (RectTransform)clone.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.localEulerAngles = from.localEulerAngles;
            to.sizeDelta = from.sizeDelta;
            Component[] components = original.components.ToArray();
            RunBatch(() =>
            {
                for (int i = 0; i < components.Length; i++)
                {
                    Type type = components[i].GetType();
                    if (components[i] is Transform || components[i].destroyed) continue;
                    // A component already added through RequireComponent is not added twice.
                    if (CountOf(clone, type) < CountOf(components, i + 1, type)) clone.AddComponent(type);
                }
            });
            return clone;
        }

        private static int CountOf(GameObject go, Type type)
        {
            int n = 0;
            foreach (Component c in go.components) if (c.GetType() == type) n++;
            return n;
        }

        private static int CountOf(Component[] components, int length, Type type)
        {
            int n = 0;
            for (int i = 0; i < length; i++) if (components[i].GetType() == type) n++;
            return n;
        }

        // ---------------------------------------------------------------- inspector wiring

        private static readonly Dictionary<Type, FieldInfo[]> wireCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Fills the null serialized fields of Unity object types as a scene file would.</summary>
        private static void Wire(Component component)
        {
            Type type = component.GetType();
            if (type.Assembly == StubsAssembly || component.destroyed) return;
            GameObject owner = component.gameObject;
            // Unlike Unity, where an unassigned reference stays null, each null field gets an
            // object made by MakeFor, and a null array field gets four generated elements.
            foreach (FieldInfo field in WireFields(type))
            {
                Type fieldType = field.FieldType;
                if (fieldType.IsArray)
                {
                    Type elementType = fieldType.GetElementType();
                    var array = (Array)field.GetValue(component);
                    if (array == null)
                    {
                        array = Array.CreateInstance(elementType, 4);
                        field.SetValue(component, array);
                    }
                    for (int i = 0; i < array.Length; i++)
                    {
                        if (array.GetValue(i) == null)
                            array.SetValue(MakeFor(elementType, field.Name + "[" + i + "]", owner, true), i);
                    }
                }
                else if (field.GetValue(component) == null)
                {
                    field.SetValue(component, MakeFor(fieldType, field.Name, owner, false));
                }
            }
        }

        private static FieldInfo[] WireFields(Type type)
        {
            if (wireCache.TryGetValue(type, out FieldInfo[] fields)) return fields;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t.Assembly != StubsAssembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    Type valueType = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                    if (typeof(Object).IsAssignableFrom(valueType)) list.Add(f);
                }
            }
            fields = list.ToArray();
            wireCache[type] = fields;
            return fields;
        }

        /// <summary>The object a scene would hold in field fieldName of a component on owner.</summary>
        private static Object MakeFor(Type type, string fieldName, GameObject owner, bool arrayElement)
        {
            string childName = owner.name + "." + fieldName;
            if (type == typeof(GameObject))
            {
                // A single field named Prefab plus a name, such as PrefabEnemy, is loaded from
                // Resources as Enemy; Unity would need it assigned in the scene.
                if (!arrayElement && fieldName.Length > 6 && fieldName.StartsWith("Prefab", StringComparison.Ordinal))
                    return Resources.Load<GameObject>(fieldName.Substring(6));
                return Placed(childName) ?? NewChild(childName, owner);
            }
            if (type == typeof(Sprite)) return Sprite.Placeholder(fieldName);
            if (type == typeof(Texture2D)) return new Texture2D(256, 256) { name = fieldName };
            if (type == typeof(AudioClip)) return new AudioClip(fieldName);
            if (!typeof(Component).IsAssignableFrom(type)) return null;
            if (type == typeof(Transform) || type == typeof(RectTransform)) return (Placed(childName) ?? NewChild(childName, owner)).transform;
            // A single MonoBehaviour field takes the first instance of that type already in the
            // scene, else a new one on a child; Unity leaves such a field null when unassigned.
            if (!arrayElement && type.Assembly != StubsAssembly && typeof(MonoBehaviour).IsAssignableFrom(type))
            {
                Component inScene = FindInScene(type);
                if (inScene != null) return inScene;
            }
            if (type.IsAbstract || type.ContainsGenericParameters) return null;
            GameObject placed = Placed(childName);
            if (placed != null) return placed.GetComponent(type) ?? placed.AddComponent(type);
            return NewChild(childName, owner).AddComponent(type);
        }

        /// <summary>The scene build's own object for that field: one it placed under that name
        /// (such as one that starts inactive), or the object the name is linked to; null when
        /// there is none.</summary>
        private static GameObject Placed(string name)
        {
            bool linked = Links.TryGetValue(name, out string target);
            if (linked) name = target;
            foreach (GameObject go in SceneObjects)
            {
                if (!go.destroyed && go.name == name && (linked || PlacedObjects.Contains(go))) return go;
            }
            return null;
        }

        private static GameObject NewChild(string name, GameObject owner)
        {
            var go = new GameObject(name);
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        private static Component FindInScene(Type type)
        {
            foreach (GameObject go in SceneObjects)
            {
                if (go.destroyed) continue;
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, lastFrame = FrameCount };
            co.stack.Add(routine);
            Coroutines.Add(co);
            Run(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            for (int i = 0; i < Coroutines.Count; i++)
            {
                if (Coroutines[i].owner == (object)owner) Coroutines[i].done = true;
            }
        }

        private static void Resume(Coroutine co)
        {
            object waitFor = co.waitFor;
            if (waitFor != null)
            {
                if (waitFor is WaitForSeconds)
                {
                    // Time here is frame count over 60, so WaitForSeconds(0.5) yielded in frame 10
                    // resumes in frame 40, where Unity's real frame times vary; the 1e-6 keeps
                    // rounding in the summed 1/60 steps from adding a frame.
                    if (TimeNow + 1e-6 < co.waitUntil) return;
                }
                else if (waitFor is Coroutine other)
                {
                    if (!other.done) return;
                }
                else if (waitFor is AsyncOperation operation)
                {
                    if (!operation.isDone) return;
                }
                co.waitFor = null;
            }
            Run(co);
        }

        /// <summary>Steps the routine up to its next yield that waits.</summary>
        private static void Run(Coroutine co)
        {
            List<IEnumerator> stack = co.stack;
            while (!co.done)
            {
                IEnumerator top = stack[stack.Count - 1];
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch
                {
                    // The exception leaves through StartCoroutine or Frame, whereas Unity logs it,
                    // stops only that coroutine and goes on with the frame.
                    co.done = true;
                    throw;
                }
                if (co.done) return;
                if (!more)
                {
                    stack.RemoveAt(stack.Count - 1);
                    if (stack.Count == 0)
                    {
                        co.done = true;
                        ResumeWaitingOn(co);
                    }
                    continue;
                }
                object yielded = top.Current;
                switch (yielded)
                {
                    case null:
                        return;
                    case WaitForSeconds wait:
                        co.waitFor = wait;
                        co.waitUntil = TimeNow + wait.seconds;
                        return;
                    case Coroutine other:
                        if (other.done) continue;
                        co.waitFor = other;
                        return;
                    case IEnumerator inner:
                        stack.Add(inner);
                        continue;
                    case AsyncOperation operation:
                        if (operation.isDone) continue;
                        co.waitFor = operation;
                        return;
                    default:
                        return; // anything else: the next frame
                }
            }
        }

        /// <summary>A routine that yielded a finished coroutine goes on at once, as in Unity.</summary>
        private static void ResumeWaitingOn(Coroutine finished)
        {
            for (int i = 0; i < Coroutines.Count; i++)
            {
                Coroutine co = Coroutines[i];
                if (co.done || co.waitFor != finished) continue;
                co.waitFor = null;
                co.lastFrame = FrameCount;
                Run(co);
            }
        }

        // ---------------------------------------------------------------- destroy

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                Transform t = go.transform;
                Transform[] children = t.children.ToArray();
                foreach (Transform child in children) DestroyNow(child.gameObject);
                Component[] components = go.components.ToArray();
                foreach (Component c in components) DestroyComponent(c);
                go.destroyed = true;
                t.parentTransform?.children.Remove(t);
            }
            else if (obj is Component c)
            {
                if (c is Transform) return;
                DestroyComponent(c);
                c.owner.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour b) StopCoroutines(b);
            c.destroyed = true;
        }

        private static void FlushDestroys()
        {
            if (DestroyQueue.Count == 0) return;
            for (int i = 0; i < DestroyQueue.Count; i++) DestroyNow(DestroyQueue[i]);
            DestroyQueue.Clear();
            SceneObjects.RemoveAll(DeadObject);
            Behaviours.RemoveAll(DeadBehaviour);
            Coroutines.RemoveAll(DoneCoroutine);
        }

        /// <summary>Destroys every object of the scene and stops every coroutine.</summary>
        private static void UnloadAll()
        {
            GameObject[] all = SceneObjects.ToArray();
            foreach (GameObject go in all) DestroyNow(go);
            SceneObjects.Clear();
            Behaviours.Clear();
            foreach (Coroutine co in Coroutines) co.done = true;
            Coroutines.Clear();
            DestroyQueue.Clear();
        }

        // ---------------------------------------------------------------- scenes

        internal static int SceneIndexOf(string name)
        {
            for (int i = 0; i < BuildList.Count; i++)
            {
                if (BuildList[i].name == name) return i;
            }
            throw new ArgumentException("Scene '" + name + "' is not in the build list (Host.AddScene).");
        }

        internal static void RequestScene(int index, AsyncOperation operation)
        {
            if (index < 0 || index >= BuildList.Count) throw new ArgumentException("No scene " + index + " in the build list.");
            requestedScene = index;
            if (operation != null) requestedOperations.Add(operation);
        }

        /// <summary>Destroys the old scene's objects, builds the new one (all objects, then all
        /// wired, then all Awake in order).</summary>
        internal static void LoadSceneNow(int index)
        {
            if (index < 0 || index >= BuildList.Count) throw new ArgumentException("No scene " + index + " in the build list.");
            UnloadAll();
            SceneName = BuildList[index].name;
            Links.Clear();
            PlacedObjects.Clear();
            RunBatch(() =>
            {
                BuildList[index].build();
                PlacedObjects.UnionWith(SceneObjects);
            });
            FlushDestroys();
        }

        // ---------------------------------------------------------------- frame

        /// <summary>One frame of 1/60 s: Start, Update, coroutines, AfterUpdate hooks, then
        /// screenshots, destroys and a scene load asked for during the frame.</summary>
        internal static void Frame()
        {
            FrameCount++;
            TimeNow += 1.0 / 60.0;
            Input.downThisFrame = Input.downNextFrame;
            Input.downNextFrame = false;

            int count = Behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour b = Behaviours[i];
                if (b.started || b.destroyed || !b.enabled || !b.owner.activeInHierarchy) continue;
                b.started = true;
                b.startCall?.Invoke();
            }
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour b = Behaviours[i];
                if (!b.started || b.updateCall == null || b.destroyed || !b.enabled || !b.owner.activeInHierarchy) continue;
                b.updateCall();
            }

            int coroutineCount = Coroutines.Count;
            bool anyDone = false;
            for (int i = 0; i < coroutineCount; i++)
            {
                Coroutine co = Coroutines[i];
                if (!co.done && co.lastFrame != FrameCount)
                {
                    co.lastFrame = FrameCount;
                    Resume(co);
                }
                anyDone |= co.done;
            }
            if (anyDone) Coroutines.RemoveAll(DoneCoroutine);

            EngineHooks.RaiseAfterUpdate(DeltaTime);

            Input.downThisFrame = false;
            WriteScreenshots();
            FlushDestroys();
            if (requestedScene >= 0)
            {
                int index = requestedScene;
                AsyncOperation[] operations = requestedOperations.ToArray();
                requestedScene = -1;
                requestedOperations.Clear();
                // The load happens at the end of the frame that asked for it and the async
                // operations finish right after, where Unity spreads an async load over several
                // frames.
                LoadSceneNow(index);
                foreach (AsyncOperation operation in operations) operation.isDone = true;
            }
        }

        // A 1x1 transparent PNG.
        private static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        private static void WriteScreenshots()
        {
            for (int i = Screenshots.Count - 1; i >= 0; i--)
            {
                if (Screenshots[i].frame >= FrameCount) continue;
                // Writes a fixed blank image instead of capturing the screen, and only once the
                // requested frame has passed.
                File.WriteAllBytes(Path.Combine(Application.persistentDataPath, Screenshots[i].file), BlankPng);
                Screenshots.RemoveAt(i);
            }
        }

        /// <summary>Destroys everything and puts the engine back to its start state (keeps the build list).</summary>
        internal static void Reset()
        {
            batch = null;
            UnloadAll();
            TimeNow = 0;
            FrameCount = 0;
            requestedScene = -1;
            requestedOperations.Clear();
            Screenshots.Clear();
            Links.Clear();
            PlacedObjects.Clear();
            SceneName = string.Empty;
            Resources.ClearCache();
            PlayerPrefs.ClearCache();
            Application.isEditor = false;
            Application.platform = RuntimePlatform.Android;
            Screen.SetResolution(1920, 1080, false);
            Input.Reset();
            EngineHooks.RaiseReset();
        }
    }
}
