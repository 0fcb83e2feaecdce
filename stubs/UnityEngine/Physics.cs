// A plain stand-in of the Unity engine: the orthographic camera and 2D physics with circle colliders only.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active Camera on an object tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public float aspect => Screen.width / (float)Screen.height;

        // Screen.height pixels span 2 x orthographicSize; the screen centre is the camera's position.
        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(transform.position.x + (p.x - Screen.width / 2f) * UnitsPerPixel,
            transform.position.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3((p.x - transform.position.x) / UnitsPerPixel + Screen.width / 2f,
            (p.y - transform.position.y) / UnitsPerPixel + Screen.height / 2f, 0);
    }

    public struct ContactFilter2D
    {
        public bool useTriggers;
    }

    public class Collider2D : Behaviour
    {
        internal virtual float Radius => 0;
        internal Vector2 Centre => transform.position;

        public bool OverlapPoint(Vector2 point) => (point - Centre).magnitude <= Radius;

        /// <summary>Writes the other colliders that overlap this one into results, up to its length; returns their count.</summary>
        public int OverlapCollider(ContactFilter2D filter, Collider2D[] results)
        {
            Collider2D[] found = Physics2D.Colliders()
                .Where(c => c != this && (c.Centre - Centre).magnitude < c.Radius + Radius).Take(results.Length).ToArray();
            found.CopyTo(results, 0);
            return found.Length;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics2D
    {
        internal static Collider2D[] Colliders() => Engine.FindActive<Collider2D>().Where(c => c.enabled).ToArray();

        /// <summary>
        /// Every collider met by the segment from origin along the normalised direction for distance, one holding
        /// the origin included, nearest first.
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector2 d = direction.normalized;
            return Colliders().Select(c =>
            {
                Vector2 toCentre = c.Centre - origin;
                float along = Vector2.Dot(toCentre, d);
                float offSquared = toCentre.magnitude * toCentre.magnitude - along * along;
                float inside = c.Radius * c.Radius - offSquared;
                float entry = toCentre.magnitude <= c.Radius ? 0 : along - (float)Math.Sqrt(Math.Max(inside, 0));
                bool hit = inside >= 0 && entry >= 0 && entry <= distance;
                return new RaycastHit2D { collider = hit ? c : null, distance = entry };
            }).Where(h => h.collider != null).OrderBy(h => h.distance).ToArray();
        }
    }
}
