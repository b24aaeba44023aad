// Stand-in for the Unity engine: colliders with real ray-box and ray-sphere intersection in
// world space, navigation over walkable boxes that a scene builder registers, and an Animator
// that keeps its parameters. No simulation.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField] private bool m_enabled = true;
        public bool enabled { get { return m_enabled; } set { m_enabled = value; } }

        internal abstract bool Raycast(Ray ray, out float distance);

        // Intersects in the collider's local space, so that its scale and rotation count.
        internal static bool LocalRay(Transform t, Ray ray, out Vector3 origin, out Vector3 direction)
        {
            origin = t.InverseTransformPoint(ray.origin);
            direction = t.InverseTransformPoint(ray.origin + ray.direction) - origin;
            return direction.sqrMagnitude > 0;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Raycast(Ray ray, out float distance)
        {
            distance = 0;
            Vector3 o, d;
            if (!LocalRay(transform, ray, out o, out d)) return false;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
            float[] lo = { center.x - size.x / 2, center.y - size.y / 2, center.z - size.z / 2 };
            float[] hi = { center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < lo[i] || os[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
                tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
                tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
            }
            distance = tMin;
            return tMax >= tMin && tMin >= 0;
        }
    }

    public sealed class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool Raycast(Ray ray, out float distance)
        {
            distance = 0;
            Vector3 o, d;
            if (!LocalRay(transform, ray, out o, out d)) return false;
            Vector3 m = o - center;
            float a = Vector3.Dot(d, d), b = Vector3.Dot(m, d), c = Vector3.Dot(m, m) - radius * radius;
            float disc = b * b - a * c;
            if (disc < 0) return false;
            distance = (-b - Mathf.Sqrt(disc)) / a;
            return distance >= 0;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Component c in Engine.AllComponents)
            {
                float d;
                if (c is Collider col && !col.m_destroyed && col.enabled && col.gameObject.activeInHierarchy && !col.gameObject.isAsset
                    && col.Raycast(ray, out d) && d <= maxDistance)
                    hits.Add(new RaycastHit { point = ray.GetPoint(d), distance = d, collider = col });
            }
            return hits.ToArray();
        }
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored and read back here, while Unity sets and reads only parameters the
        /// controller defines and warns about any other name.
        /// </summary>
        public void SetFloat(string name, float value) { m_floats[name] = value; }
        public float GetFloat(string name) { float v; return m_floats.TryGetValue(name, out v) ? v : 0; }
        /// <summary>A trigger is a bool parameter that stays set, as until a transition consumes it.</summary>
        public void SetTrigger(string name) { m_bools[name] = true; }
        public bool GetBool(string name) { bool v; return m_bools.TryGetValue(name, out v) && v; }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
        public float distance;
        public bool hit;
    }

    public struct NavMeshTriangulation
    {
        public Vector3[] vertices;
        public int[] indices;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        static readonly List<Bounds> s_areas = new List<Bounds>();

        struct Bounds { public Vector3 min, max; }

        /// <summary>Stand-in-only: registers a walkable box, as baked scene data would hold it.</summary>
        public static void AddWalkableArea(Vector3 center, Vector3 size)
        {
            s_areas.Add(new Bounds { min = center - size * 0.5f, max = center + size * 0.5f });
        }

        internal static void Reset() { s_areas.Clear(); }

        public static NavMeshTriangulation CalculateTriangulation()
        {
            List<Vector3> v = new List<Vector3>();
            List<int> i = new List<int>();
            foreach (Bounds b in s_areas)
            {
                int n = v.Count;
                v.Add(new Vector3(b.min.x, b.min.y, b.min.z)); v.Add(new Vector3(b.max.x, b.min.y, b.min.z));
                v.Add(new Vector3(b.max.x, b.min.y, b.max.z)); v.Add(new Vector3(b.min.x, b.min.y, b.max.z));
                i.AddRange(new[] { n, n + 1, n + 2, n, n + 2, n + 3 });
            }
            return new NavMeshTriangulation { vertices = v.ToArray(), indices = i.ToArray() };
        }

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity), distance = float.PositiveInfinity };
            // The area mask is ignored, so every registered box counts, unlike Unity, which
            // samples only the areas the mask selects.
            foreach (Bounds b in s_areas)
            {
                Vector3 p = new Vector3(Mathf.Clamp(sourcePosition.x, b.min.x, b.max.x), b.min.y, Mathf.Clamp(sourcePosition.z, b.min.z, b.max.z));
                float d = Vector3.Distance(p, sourcePosition);
                if (d <= maxDistance && d < hit.distance) hit = new NavMeshHit { position = p, distance = d, hit = true };
            }
            return hit.hit;
        }
    }

    public sealed class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        private bool m_hasPath;
        public Vector3 destination { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            m_hasPath = true;
            // Always reports success and keeps no path over the walkable boxes, while Unity
            // returns false when the request fails and moves the agent along a computed path.
            return true;
        }

        public float remainingDistance { get { return m_hasPath ? Vector3.Distance(transform.position, destination) : 0; } }

        // Moves straight toward the destination.
        internal void Step(float deltaTime)
        {
            if (!m_hasPath || isStopped) return;
            Vector3 to = destination - transform.position;
            float step = speed * deltaTime;
            // Stopping distance is ignored here, so the agent always goes on to the exact
            // destination, whereas Unity's agent stops within stoppingDistance.
            transform.position = to.magnitude <= step ? destination : transform.position + to.normalized * step;
        }
    }
}
