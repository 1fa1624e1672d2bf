// Stand-in engine (not Unity): the host's side (example/ and tests): the scene build list, scene
// loads, frames, taps, pointer, app pause/resume/quit, data path and a full reset between tests.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Adds a scene to the end of the build list (its index is its place in the list).
        /// build creates the scene's objects (new GameObject(cls).AddComponent&lt;Cls&gt;()); wiring
        /// and Awake wait until all exist.</summary>
        public static void AddScene(string name, Action build) => Engine.BuildList.Add((name, build));

        public static void ClearScenes() => Engine.BuildList.Clear();

        /// <summary>For a scene build: the field object named name (`Owner.Field`) is the object
        /// named sameAs, as a scene file points several scripts at one object.</summary>
        public static void Link(string name, string sameAs) => Engine.Links[name] = sameAs;

        /// <summary>Loads the scene at once (the old scene's objects are destroyed).</summary>
        public static void LoadScene(int buildIndex) => Engine.LoadSceneNow(buildIndex);

        public static void LoadScene(string name) => Engine.LoadSceneNow(Engine.SceneIndexOf(name));

        /// <summary>Runs one frame of 1/60 s.</summary>
        public static void Frame() => Engine.Frame();

        /// <summary>Runs round(seconds * 60) frames.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 60.0);
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        /// <summary>Clicks the first active-in-hierarchy GameObject of that name that has an
        /// EventTrigger and takes raycasts (no Graphic of it with raycastTarget off); false when
        /// there is none.</summary>
        public static bool Tap(string name)
        {
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (go.destroyed || go.name != name || !go.activeInHierarchy) continue;
                var graphic = go.GetComponent<UI.Graphic>();
                if (graphic != null && !graphic.raycastTarget) continue;
                var trigger = go.GetComponent<EventTrigger>();
                if (trigger == null) continue;
                trigger.OnPointerClick(new PointerEventData());
                return true;
            }
            return false;
        }

        /// <summary>The first live GameObject of the scene with that name, active or not; null when none.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (!go.destroyed && go.name == name) return go;
            }
            return null;
        }

        /// <summary>A copy of the live GameObjects of the scene.</summary>
        public static IReadOnlyList<GameObject> AllObjects
        {
            get
            {
                var live = new List<GameObject>(Engine.SceneObjects.Count);
                foreach (GameObject go in Engine.SceneObjects)
                {
                    if (!go.destroyed) live.Add(go);
                }
                return live;
            }
        }

        public static string ActiveSceneName => Engine.SceneName;

        /// <summary>OnApplicationFocus(false), then OnApplicationPause(true).</summary>
        public static void Pause()
        {
            Engine.Broadcast(m => m.Focus, false);
            Engine.Broadcast(m => m.Pause, true);
        }

        /// <summary>OnApplicationPause(false), then OnApplicationFocus(true).</summary>
        public static void Resume()
        {
            Engine.Broadcast(m => m.Pause, false);
            Engine.Broadcast(m => m.Focus, true);
        }

        /// <summary>OnApplicationQuit.</summary>
        public static void Quit() => Engine.Broadcast(m => m.Quit, false);

        /// <summary>Input.mousePosition = pos; a press turns GetMouseButtonDown(0) true in the next frame.</summary>
        public static void SetPointer(Vector3 pos, bool pressed)
        {
            Input.mousePosition = pos;
            if (pressed && !Input.pressed) Input.downNextFrame = true;
            Input.pressed = pressed;
        }

        /// <summary>Application.persistentDataPath (PlayerPrefs reload from there).</summary>
        public static string DataPath
        {
            set => Application.persistentDataPath = value;
        }

        public static bool IsEditor
        {
            set => Application.isEditor = value;
        }

        public static RuntimePlatform Platform
        {
            set => Application.platform = value;
        }

        /// <summary>Destroys everything, time 0, clears prefabs, Resources and PlayerPrefs caches,
        /// editor off, Android, 1920x1080, raises the reset hook; keeps the scene list.</summary>
        public static void Reset() => Engine.Reset();
    }
}
