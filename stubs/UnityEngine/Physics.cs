// Stand-in for Unity's Physics raycasts and colliders: rays against BoxCollider bounds; no simulation.
namespace UnityEngine
{
    /// <summary>Raycasts against every active, enabled BoxCollider; the nearest hit wins.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                Bounds b = box.bounds;
                float distance;
                // As in Unity, a ray that starts inside a collider does not hit it.
                if (!box.enabled || b.Contains(ray.origin) || !b.IntersectRay(ray, out distance) || distance > maxDistance)
                {
                    continue;
                }
                if (!found || distance < hitInfo.distance)
                {
                    hitInfo.collider = box;
                    hitInfo.distance = distance;
                    hitInfo.point = ray.GetPoint(distance);
                    found = true;
                }
            }
            return found;
        }
    }

    /// <summary>Base of the 3D colliders: world bounds and an enabled switch.</summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;

        public abstract Bounds bounds { get; }
    }

    /// <summary>A box of size around center, in the object's local space.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>The world axis-aligned box around the scaled, rotated local box.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 e = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                Quaternion q = transform.rotation;
                Vector3 ax = q * new Vector3(e.x, 0f, 0f), ay = q * new Vector3(0f, e.y, 0f), az = q * new Vector3(0f, 0f, e.z);
                Vector3 extents = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                    Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
                return new Bounds(transform.TransformPoint(center), extents * 2f);
            }
        }
    }

    /// <summary>Base of the 2D colliders (no 2D physics runs here).</summary>
    public class Collider2D : Behaviour
    {
    }

    /// <summary>A 2D box; only its size is read.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    /// <summary>A 2D collision report, as sent to OnCollisionEnter2D.</summary>
    public class Collision2D
    {
        public Collider2D collider;

        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }
}
