// Stand-in for the Unity engine: UnityEngine.Object, the base of scene objects and components.
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static T Instantiate<T>(T original) where T : Object => (T)original.Clone();

        internal virtual Object Clone() => (Object)MemberwiseClone();

        public static void DestroyImmediate(Object o)
        {
            if (o is GameObject go)
            {
                go.SetActive(false);
                foreach (var child in go.transform.children.ToList()) DestroyImmediate(child.gameObject);
                foreach (var c in go.components) c.destroyed = true;
                SceneManager.objects.Remove(go);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            // Marks any object, even a child, while Unity applies this only to root objects.
            if (go != null) go.dontDestroyOnLoad = true;
        }
    }
}
