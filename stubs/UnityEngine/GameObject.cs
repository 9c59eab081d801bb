// Stand-in for the Unity engine: GameObject, with name, tag, activity, components and lookups.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroyOnLoad;
        bool active = true;
        public Transform transform { get; private set; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            SceneManager.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) SceneManager.OnShown(this);
            if (was && !activeInHierarchy)
                foreach (var go in SelfAndDescendants())
                    foreach (var b in go.components.OfType<MonoBehaviour>()) b.StopAllCoroutines();
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (SceneManager.loaded && activeInHierarchy) SceneManager.Awaken(c);
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in transform.children)
                foreach (var go in child.gameObject.SelfAndDescendants()) yield return go;
        }

        /// <summary>A name, or a "Parent/Child" path; sees active objects only.</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            foreach (var go in SceneManager.objects.ToList())
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                var t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--) t = t.parent;
                if (i < 0) return go;
            }
            return null;
        }

        /// <summary>
        /// An undefined tag gives an empty array in this stub, unlike Unity, which throws a
        /// UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            SceneManager.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();

        public void SendMessage(string methodName)
        {
            foreach (var c in components.ToList())
            {
                // A missing method is skipped silently here, whereas Unity's default SendMessage
                // logs an error when nothing receives it.
                SceneManager.Method(c, methodName)?.Invoke(c, null);
            }
        }

        internal override Object Clone()
        {
            var copy = new GameObject(name + "(Clone)") { tag = tag, active = active };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            foreach (var c in components)
            {
                var cc = (Component)c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
            }
            foreach (var child in transform.children.ToList())
                ((GameObject)child.gameObject.Clone()).transform.SetParent(copy.transform);
            foreach (var c in copy.components) if (SceneManager.loaded && copy.activeInHierarchy) SceneManager.Awaken(c);
            return copy;
        }
    }
}
