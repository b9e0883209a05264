// Stand-in for the Unity engine: the host's side of it (not a Unity API).
// The host (host/) builds the scenes and the prefab templates through these hooks and runs the frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Builds the root objects of the named scene (called by LoadFirstScene and at the end of the
        // frame after SceneManager.LoadScene). While it runs, AddComponent defers the filling of
        // inspector references and Awake until it returns, so the host may set fields first.
        public static Action<string> SceneBuilder;

        // Returns a new template (see NewTemplate) for Resources.Load("Prefabs/" + name), or null.
        // The engine calls it once per name and keeps the template.
        public static Func<string, GameObject> PrefabBuilder;

        // Game time per frame.
        public static float DeltaTime = 0.02f;

        // The scene now loaded.
        public static string CurrentScene { get { return World.currentScene; } }

        // The scene's root objects (active or not), in creation order.
        public static IList<GameObject> Roots { get { return World.roots.ToArray(); } }

        // Empties the world: objects, prefab cache, coroutines, tweens, time 0; PlayerPrefs are
        // dropped from memory and read again from the file on first use.
        public static void Reset() { World.Reset(); }

        // Builds the first scene at once.
        public static void LoadFirstScene(string name) { World.SwitchScene(name); }

        // One frame: time += DeltaTime; Start for components not yet started; Update; coroutines and
        // tweens whose time has come; then the end of the frame: Destroy takes effect, then a pending
        // scene load (roots not kept by DontDestroyOnLoad are destroyed, SceneBuilder builds the next).
        public static void Frame() { World.Frame(); }

        // A detached object, not in the scene, for a prefab template or a prefab held in a field:
        // its components never wake; objects parented under it are detached too.
        public static GameObject NewTemplate(string name) { return new GameObject(name, false) { isTemplate = true }; }

        // Exceptions thrown by scripts inside engine calls (Awake, Start, Update, coroutines, tween callbacks,
        // ExecuteEvents); each is also printed to standard error, as Unity logs them and goes on. Reset clears it.
        public static IList<Exception> Errors { get { return World.errors; } }
    }
}
