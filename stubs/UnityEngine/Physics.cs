// Stand-in for the Unity engine: box colliders for ray and sphere queries, rigidbodies that take
// forces, contacts and the camera's rays. Nothing integrates motion: the host moves objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    /// <summary>A box: the object's localScale around its position.</summary>
    public class Collider : Component
    {
        /// <summary>host: contacts with a trigger are delivered as OnTrigger messages.</summary>
        public bool isTrigger;

        internal float[] Low => Corner(-0.5f);
        internal float[] High => Corner(0.5f);

        private float[] Corner(float side)
        {
            Vector3 p = transform.position, s = transform.localScale;
            return new[] { p.x + side * Math.Abs(s.x), p.y + side * Math.Abs(s.y), p.z + side * Math.Abs(s.z) };
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float angularDrag = 0.05f;

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => velocity += Change(new Vector3(x, y, z), mode);

        public void AddTorque(float x, float y, float z) => angularVelocity += Change(new Vector3(x, y, z), ForceMode.Force);

        // Away from the centre, fading to nothing at the radius; the upwards modifier lowers the
        // centre the direction is taken from.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            var distance = Vector3.Distance(position, explosionPosition);
            if (distance >= explosionRadius)
                return;
            var direction = (position - (explosionPosition - new Vector3(0, upwardsModifier, 0))).normalized;
            velocity += Change(direction * (explosionForce * (1 - distance / explosionRadius)), mode);
        }

        public void MovePosition(Vector3 position) => this.position = position;

        private static Vector3 Change(Vector3 force, ForceMode mode) => mode == ForceMode.Impulse ? force : force * 0.02f;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    /// <summary>Made by the host for each contact it reports.</summary>
    public class Collision
    {
        public GameObject gameObject;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        private static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider collider1, Collider collider2) => ignored.Add((collider1, collider2));

        /// <summary>host: whether contacts between the two are not to be delivered.</summary>
        public static bool Ignored(Collider a, Collider b) => ignored.Contains((a, b)) || ignored.Contains((b, a));

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) => Cast(new Ray(origin, direction), distance) != null;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit { collider = Cast(ray, distance) };
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            var centre = new[] { position.x, position.y, position.z };
            return Colliders().Where(c =>
            {
                float[] low = c.Low, high = c.High;
                var squares = Enumerable.Range(0, 3).Sum(i => Math.Pow(centre[i] - Mathf.Clamp(centre[i], low[i], high[i]), 2));
                return squares <= radius * radius;
            }).ToArray();
        }

        private static IEnumerable<Collider> Colliders() => Engine.Live().Select(g => g.collider).Where(c => c != null);

        // The nearest box the ray meets within the distance, leaving out a box that holds its origin.
        private static Collider Cast(Ray ray, float distance)
        {
            var d = ray.direction.normalized;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z }, direction = { d.x, d.y, d.z };
            Collider nearest = null;
            float best = distance;
            foreach (var c in Colliders())
            {
                float[] low = c.Low, high = c.High;
                if (Enumerable.Range(0, 3).All(i => origin[i] >= low[i] && origin[i] <= high[i]))
                    continue;
                float enter = 0, exit = best;
                for (var i = 0; i < 3 && enter <= exit; i++)
                {
                    if (Math.Abs(direction[i]) < 1e-9f)
                    {
                        if (origin[i] < low[i] || origin[i] > high[i])
                            exit = -1;
                        continue;
                    }
                    float a = (low[i] - origin[i]) / direction[i], b = (high[i] - origin[i]) / direction[i];
                    enter = Math.Max(enter, Math.Min(a, b));
                    exit = Math.Min(exit, Math.Max(a, b));
                }
                if (enter <= exit)
                {
                    nearest = c;
                    best = enter;
                }
            }
            return nearest;
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5f;

        // The orthographic view is 2 * orthographicSize high, its width follows the screen's
        // aspect; the ray points along +z.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
            var p = transform.position;
            var origin = new Vector3(p.x + (position.x / Screen.width - 0.5f) * width, p.y + (position.y / Screen.height - 0.5f) * height, p.z);
            return new Ray(origin, new Vector3(0, 0, 1));
        }
    }
}
