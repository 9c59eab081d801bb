// Stand-in for the Unity engine: the camera, 2D colliders and the point raycast that finds a tapped object.
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Camera
    {
        /// <summary>The one camera; it maps screen to world 1:1.</summary>
        public static readonly Camera main = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = position };
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public class Collider2D : Behaviour
    {
        /// <summary>The box's width and height, centred on the object's position.</summary>
        public Vector2 size = new Vector2(1, 1);

        internal bool Holds(Vector2 p)
        {
            var c = transform.position;
            return System.Math.Abs(p.x - c.x) <= size.x / 2 && System.Math.Abs(p.y - c.y) <= size.y / 2;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        /// <summary>The enabled collider of an active object holding the point: nearest the camera, then smallest.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = SceneManager.objects.ToList()
                .Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.Holds(origin))
                .OrderBy(c => c.transform.position.z).ThenBy(c => c.size.x * c.size.y)
                .FirstOrDefault();
            return new RaycastHit2D { collider = hit };
        }
    }
}
