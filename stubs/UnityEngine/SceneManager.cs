// Stand-in for the Unity engine: the one loaded scene and the frame loop that the host drives.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool loaded;

        static IEnumerable<Component> ActiveComponents() =>
            objects.ToList().Where(go => go.activeInHierarchy).SelectMany(go => go.components.ToList());

        /// <summary>Loads the scene built so far: Awake on every active script, in the order they were added.</summary>
        public static void LoadScene()
        {
            loaded = true;
            foreach (var c in ActiveComponents().ToList()) if (c.gameObject.activeInHierarchy) Awaken(c);
        }

        /// <summary>Drops every object; those kept by DontDestroyOnLoad too when all is set.</summary>
        public static void UnloadScene(bool all)
        {
            foreach (var go in objects.ToList())
                if (all || !go.dontDestroyOnLoad) Object.DestroyImmediate(go);
            loaded = false;
        }

        /// <summary>One frame: Start where due, Update, then coroutines, then animators and input move on.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            Time.frameCount++;
            var behaviours = ActiveComponents().OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
            foreach (var b in behaviours) if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
            foreach (var b in objects.ToList().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList())
                foreach (var co in b.coroutines.ToList())
                    if (!co.Advance()) b.coroutines.Remove(co);
            foreach (var a in ActiveComponents().OfType<Animator>()) a.normalizedTime += deltaTime;
            Input.EndFrame();
        }

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
        }

        internal static void OnShown(GameObject go)
        {
            foreach (var shown in go.SelfAndDescendants().Where(g => g.activeInHierarchy))
                foreach (var c in shown.components.ToList())
                {
                    if (loaded) Awaken(c);
                    if (c is Animator a) a.normalizedTime = 0;
                }
        }

        /// <summary>The component's method of that name without parameters, private ones too; null when none.</summary>
        internal static System.Reflection.MethodInfo Method(Component c, string name) =>
            c.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);

        static void Call(MonoBehaviour b, string method)
        {
            var m = Method(b, method);
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
