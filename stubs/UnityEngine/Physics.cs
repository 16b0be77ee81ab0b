// A stand-in for the Unity engine, not Unity: box colliders, rays, triggers, the top-down camera and
// the navigation agent, with no rendering.
using System.Collections.Generic;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger { get; set; }

        internal abstract Vector3 min { get; }

        internal abstract Vector3 max { get; }
    }

    /// <summary>
    /// An axis-aligned box around the object's position.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = new Vector3(1, 1, 1);

        internal override Vector3 min
        {
            // Rotation is ignored; Unity's box turns with the object's rotation.
            get { return transform.position + center - size / 2; }
        }

        internal override Vector3 max
        {
            get { return transform.position + center + size / 2; }
        }
    }

    public struct Ray
    {
        public Ray(Vector3 _Origin, Vector3 _Direction)
        {
            origin = _Origin;
            direction = _Direction.normalized;
        }

        public Vector3 origin { get; }

        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }

        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> m_Overlaps = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// The nearest hit on any active collider, triggers included.
        /// </summary>
        public static bool Raycast(Ray _Ray, out RaycastHit _Hit)
        {
            _Hit = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (Collider collider in Engine.Live<Collider>())
            {
                float enter = 0;
                float exit = float.MaxValue;
                for (int i = 0; i < 3; ++i)
                {
                    float origin = _Ray.origin[i];
                    float direction = _Ray.direction[i];
                    if (direction == 0)
                    {
                        if (origin < collider.min[i] || origin > collider.max[i])
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    float near = (collider.min[i] - origin) / direction;
                    float far = (collider.max[i] - origin) / direction;
                    enter = System.MathF.Max(enter, System.MathF.Min(near, far));
                    exit = System.MathF.Min(exit, System.MathF.Max(near, far));
                }
                // A ray that starts inside a box hits it at its origin, since enter stays 0,
                // whereas Unity does not report a collider that contains the ray's origin.
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    _Hit.point = _Ray.origin + _Ray.direction * enter;
                    _Hit.collider = collider;
                }
            }
            return nearest < float.MaxValue;
        }

        /// <summary>
        /// A trigger overlapping another object's collider sends OnTriggerEnter to both objects on
        /// the first frame of the overlap, OnTriggerStay after.
        /// </summary>
        internal static void SendTriggers()
        {
            List<Collider> colliders = Engine.Live<Collider>();
            HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; ++i)
            {
                for (int j = i + 1; j < colliders.Count; ++j)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    // No Rigidbody is needed and no OnTriggerExit is ever sent; Unity needs a
                    // Rigidbody on one of the two objects and sends OnTriggerExit when they part.
                    if (a.gameObject == b.gameObject || (!a.isTrigger && !b.isTrigger) || !Overlap(a, b))
                    {
                        continue;
                    }
                    string message = m_Overlaps.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                    overlaps.Add((a, b));
                    Engine.SendToObject(a.gameObject, message, b);
                    Engine.SendToObject(b.gameObject, message, a);
                }
            }
            m_Overlaps = overlaps;
        }

        private static bool Overlap(Collider _A, Collider _B)
        {
            for (int i = 0; i < 3; ++i)
            {
                if (_A.max[i] <= _B.min[i] || _B.max[i] <= _A.min[i])
                {
                    return false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Top-down and orthographic, one screen pixel one world unit.
    /// </summary>
    public class Camera : Component
    {
        /// <summary>
        /// The first active camera, or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                List<Camera> cameras = Engine.Live<Camera>();
                return cameras.Count > 0 ? cameras[0] : null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 _Position)
        {
            return transform.position + new Vector3(_Position.x, -_Position.z, _Position.y);
        }

        public Ray ScreenPointToRay(Vector3 _Position)
        {
            return new Ray(transform.position + new Vector3(_Position.x, 0, _Position.y), new Vector3(0, -1, 0));
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// Moves its object toward the destination over the ground (x and z, y kept) by speed a second,
    /// stopping on it.
    /// </summary>
    public class NavMeshAgent : Component
    {
        private Vector3 m_Destination;
        private bool m_HasDestination;

        /// <summary>
        /// Starts at 0, so an agent whose speed is never set stays put; Unity's agent defaults to
        /// 3.5.
        /// </summary>
        public float speed { get; set; }

        public bool SetDestination(Vector3 _Target)
        {
            m_Destination = _Target;
            m_HasDestination = true;
            // Always true, with a straight path; Unity's agent follows the baked NavMesh.
            return true;
        }

        internal void Move(float _DeltaTime)
        {
            if (!m_HasDestination)
            {
                return;
            }
            Vector3 position = transform.position;
            Vector3 toGo = new Vector3(m_Destination.x - position.x, 0, m_Destination.z - position.z);
            float step = speed * _DeltaTime;
            transform.position = toGo.magnitude <= step ? new Vector3(m_Destination.x, position.y, m_Destination.z) : position + toGo.normalized * step;
        }
    }
}
