// Stand-in for the Unity engine: colliders, Rigidbody, Collision, RaycastHit and Physics, with the physics step and
// the contacts that one frame runs. Boxes only, with no rotation or scale.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        /// <summary>The box's lower bound on an axis: the object's position plus center, less half the size.</summary>
        internal float Min(int axis)
        {
            return transform.position[axis] + center[axis] - Math.Abs(size[axis]) * 0.5f;
        }

        internal float Max(int axis)
        {
            return transform.position[axis] + center[axis] + Math.Abs(size[axis]) * 0.5f;
        }

        /// <summary>How far the boxes overlap on an axis; negative where a gap lies between them.</summary>
        internal float Overlap(BoxCollider other, int axis)
        {
            return Math.Min(Max(axis), other.Max(axis)) - Math.Max(Min(axis), other.Min(axis));
        }
    }

    /// <summary>
    /// Unity's CharacterController is a capsule that blocks and touches other colliders. Here it
    /// has no shape, and Physics uses only BoxColliders, so it takes part in nothing.
    /// </summary>
    public class CharacterController : Collider
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
    }

    public class Collision
    {
        internal Collision(GameObject other)
        {
            gameObject = other;
        }

        public GameObject gameObject { get; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        private const float Gravity = -9.81f;
        private const float ContactDistance = 0.02f;
        private static HashSet<(BoxCollider, BoxCollider)> _contacts = new HashSet<(BoxCollider, BoxCollider)>();

        /// <summary>The nearest enabled collider that the ray meets within maxDistance, leaving out those that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default(RaycastHit);
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            foreach (BoxCollider box in Boxes())
            {
                float near = 0f;
                float far = float.MaxValue;
                bool holds = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    holds &= origin[axis] >= box.Min(axis) && origin[axis] <= box.Max(axis);
                    float step = direction[axis] / length;
                    if (step == 0f)
                    {
                        far = origin[axis] < box.Min(axis) || origin[axis] > box.Max(axis) ? -1f : far;
                        continue;
                    }
                    float t1 = (box.Min(axis) - origin[axis]) / step;
                    float t2 = (box.Max(axis) - origin[axis]) / step;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (!holds && near <= far && near <= maxDistance && (hit.collider is null || near < hit.distance))
                {
                    hit = new RaycastHit { collider = box, distance = near };
                }
            }
            return !(hit.collider is null);
        }

        /// <summary>Gravity, a move by velocity, then a push out of each solid box of other objects along the axis of least overlap.</summary>
        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                Vector3 velocity = body.velocity;
                // Gravity acts on every Rigidbody here, with no useGravity, mass or isKinematic as
                // in Unity.
                velocity.y += Gravity * deltaTime;
                Transform transform = body.transform;
                Vector3 position = transform.position;
                transform.position = new Vector3(position.x + velocity.x * deltaTime, position.y + velocity.y * deltaTime, position.z + velocity.z * deltaTime);
                // Only the body's own solid boxes are pushed out; Unity also counts colliders on
                // child objects.
                foreach (BoxCollider own in body.GetComponents<BoxCollider>().Where(Solid))
                {
                    foreach (BoxCollider other in Boxes().Where(b => Solid(b) && !IsWithin(b.transform, transform)))
                    {
                        int axis = Enumerable.Range(0, 3).OrderBy(a => own.Overlap(other, a)).First();
                        float least = own.Overlap(other, axis);
                        if (own.Overlap(other, (axis + 1) % 3) <= 0f || own.Overlap(other, (axis + 2) % 3) <= 0f || least <= 0f)
                        {
                            continue;
                        }
                        position = transform.position;
                        position[axis] += own.Min(axis) + own.Max(axis) < other.Min(axis) + other.Max(axis) ? -least : least;
                        transform.position = position;
                        velocity[axis] = 0f;
                    }
                }
                body.velocity = velocity;
            }
        }

        /// <summary>Starts and ends the contacts of box pairs, one of which has a Rigidbody on itself or a parent.</summary>
        internal static void Contacts()
        {
            List<BoxCollider> boxes = Boxes();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i];
                    BoxCollider b = boxes[j];
                    if (a.gameObject != b.gameObject && (HasBody(a) || HasBody(b)) && Enumerable.Range(0, 3).All(axis => a.Overlap(b, axis) >= -ContactDistance - 1e-5f))
                    {
                        now.Add((a, b));
                    }
                }
            }
            HashSet<(BoxCollider, BoxCollider)> before = _contacts;
            _contacts = now;
            foreach ((BoxCollider a, BoxCollider b) in now.Where(p => !before.Contains(p)))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                    Engine.Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                }
            }
            // Exits are sent only for solid pairs. There is no OnTriggerExit, which Unity sends,
            // and no Stay message of either kind.
            foreach ((BoxCollider a, BoxCollider b) in before.Where(p => !now.Contains(p) && !p.Item1.isTrigger && !p.Item2.isTrigger))
            {
                Engine.Send(a.gameObject, "OnCollisionExit", new Collision(b.gameObject));
                Engine.Send(b.gameObject, "OnCollisionExit", new Collision(a.gameObject));
            }
        }

        internal static void Clear()
        {
            _contacts.Clear();
        }

        private static List<BoxCollider> Boxes()
        {
            return Engine.Live<BoxCollider>().Where(b => b.enabled).ToList();
        }

        private static bool Solid(BoxCollider box)
        {
            return box.enabled && !box.isTrigger;
        }

        private static bool IsWithin(Transform transform, Transform root)
        {
            return transform == root || !(transform.parent is null) && IsWithin(transform.parent, root);
        }

        private static bool HasBody(BoxCollider box)
        {
            for (Transform t = box.transform; !(t is null); t = t.parent)
            {
                if (!(t.GetComponent<Rigidbody>() is null))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
