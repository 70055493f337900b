// Stand-in for the Unity player loop and scene loading. Not a Unity API: the host (example/ and
// the tests) registers the scenes, runs frames and delivers messages through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int pendingScene = -1;
        static bool loading;

        internal static Scene activeScene;
        public static int frameCount { get; private set; }
        /// <summary>Frames are 1/60 s long.</summary>
        public static float time => frameCount / 60f;
        /// <summary>Every object of the loaded scenes, active or not.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        /// <summary>A new launch: every object goes, saved preferences are read again, the scenes
        /// are registered in build order with the code that builds each, and scene 0 loads.</summary>
        public static void Begin(IEnumerable<(string name, Action build)> buildOrder)
        {
            foreach (GameObject go in objects)
                Kill(go);
            objects.Clear();
            routines.Clear();
            toDestroy.Clear();
            frameCount = 0;
            PlayerPrefs.Reload();
            scenes = buildOrder.ToList();
            Load(0);
        }

        /// <summary>A template that frames do not run and Find does not see; Instantiate copies it.</summary>
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            objects.Remove(go);
            return go;
        }

        /// <summary>One frame: Start then Update on the scripts of active objects, coroutines, then
        /// pending destroys and a pending scene load.</summary>
        public static void RunFrame()
        {
            frameCount++;
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour mb in scripts)
            {
                if (!mb.started && Runs(mb))
                {
                    Awake(mb);
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (MonoBehaviour mb in scripts)
                if (mb.started && Runs(mb))
                    Call(mb, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (frameCount >= r.frame && time + 0.0001f >= r.until)
                    Step(r);
            }
            FlushDestroys();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        static bool Runs(MonoBehaviour mb) => mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy;

        internal static void Register(GameObject go)
        {
            go.scene = activeScene;
            objects.Add(go);
        }

        internal static GameObject Find(Func<GameObject, bool> match) =>
            objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && match(o));

        /// <summary>Awake runs when a script's object is active: at once, or at the end of a scene
        /// load so that the scene's fields are set first.</summary>
        internal static void AwakeAll(GameObject go)
        {
            if (loading || !go.activeInHierarchy || !objects.Contains(go))
                return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                Awake(mb);
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.awoken)
                return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && m.GetParameters().Length == args.Length)
                m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        // yield return null resumes next frame; WaitForSeconds once that much frame time has passed.
        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount + 1;
            r.until = r.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null)
                toDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            foreach (Object obj in toDestroy.ToList())
            {
                if (obj is GameObject go)
                    objects.Where(o => Under(o, go)).ToList().ForEach(Kill);
                else
                    obj.destroyed = true;
            }
            toDestroy.Clear();
            objects.RemoveAll(o => o.destroyed);
        }

        static bool Under(GameObject go, GameObject root)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.gameObject == root)
                    return true;
            return false;
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
        }

        internal static void LoadScene(int index) => pendingScene = index;

        internal static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.name == name);
            if (index < 0)
                Debug.LogError($"Scene '{name}' couldn't be loaded because it has not been added to the build settings");
            else
                pendingScene = index;
        }

        // Objects not kept with DontDestroyOnLoad (themselves or a parent) go, then the new scene is built.
        static void Load(int index)
        {
            foreach (GameObject go in objects)
            {
                GameObject root = go;
                while (root.transform.parent != null)
                    root = root.transform.parent.gameObject;
                if (!root.kept)
                    Kill(go);
            }
            objects.RemoveAll(o => o.destroyed);
            activeScene = new Scene { name = scenes[index].name, buildIndex = index };
            loading = true;
            scenes[index].build();
            loading = false;
            foreach (GameObject go in objects.ToList())
                AwakeAll(go);
            FlushDestroys();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>Loads happen at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
        public static Scene GetActiveScene() => Engine.activeScene;
    }
}
