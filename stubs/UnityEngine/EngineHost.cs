// Stand-in for the Unity player's own loop: the host side that Unity keeps to itself. It runs
// frames, delivers clicks and mouse presses, keeps prefabs and the save folder. These are the only
// members here that Unity does not have.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Action> posted = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;

        // The folder behind Application.persistentDataPath and PlayerPrefs.
        public static string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp");

        public static bool QuitRequested;

        // An object outside the scene: its scripts wake only in its instances.
        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name);
            go.prefab = true;
            return go;
        }

        // A prefab that Resources.Load<GameObject>(path) finds.
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefabs[path] = prefab;
        }

        // Runs one frame of the given length: Start, Update, coroutines, tweens, then pending Destroys.
        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (Action a in posted.ToList())
            {
                posted.Remove(a);
                a();
            }
            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live.Where(b => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy))
            {
                Send(b, "Update");
            }
            // A routine started in this frame has run to its first yield already.
            foreach (Coroutine c in coroutines.Where(c => c.startFrame < frame).ToList())
            {
                c.Step(Time.deltaTime);
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            Input.down = Input.up = false;
            foreach (Object o in pendingDestroy.ToList())
            {
                DestroyNow(o);
            }
            pendingDestroy.Clear();
            frame++;
        }

        // Runs frames of 1/20 s for the given time.
        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - 0.001f; t += 0.05f)
            {
                RunFrame(0.05f);
            }
        }

        // A tap on the named button: it reaches the button only when it is active in the hierarchy
        // and no disabled GraphicRaycaster stands above it.
        public static bool Click(string name)
        {
            UI.Button button = objects.Where(o => o.name == name && o.InScene && o.activeInHierarchy)
                .Select(o => o.GetComponent<UI.Button>()).FirstOrDefault(b => b != null);
            if (button == null)
            {
                return false;
            }
            for (Transform t = button.transform; t != null; t = t.parent)
            {
                UI.GraphicRaycaster r = t.GetComponent<UI.GraphicRaycaster>();
                if (r != null && !r.enabled)
                {
                    return false;
                }
            }
            button.onClick.Invoke();
            return true;
        }

        public static void MouseDown()
        {
            Input.down = true;
        }

        public static void MouseUp()
        {
            Input.up = true;
        }

        // Empties the scene and the engine's state, as a new start of the player does.
        public static void Clear()
        {
            foreach (GameObject o in objects.ToList())
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            prefabs.Clear();
            posted.Clear();
            DG.Tweening.DOTween.Clear();
            AndroidJavaObject.Reset();
            Time.timeScale = 1;
            Input.down = Input.up = false;
            QuitRequested = false;
        }

        internal static void Post(Action action)
        {
            posted.Add(action);
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.InScene && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(b => b.awoken && b.enabled && !b.destroyed).ToList();
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
                }
                messages[(b.GetType(), message)] = m;
            }
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs what a script throws and goes on with the frame.
                Debug.LogError(e.InnerException);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (!(o is GameObject go))
            {
                // An asset, such as a texture or a sprite
                o.destroyed = true;
                return;
            }
            go.transform.parentTransform?.children.Remove(go.transform);
            go.transform.parentTransform = null;
            foreach (GameObject g in go.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList())
            {
                g.destroyed = true;
                g.components.ForEach(x => x.destroyed = true);
                objects.Remove(g);
            }
        }
    }
}
