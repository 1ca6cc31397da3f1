// Stand-in for UnityEngine.Physics2D, RaycastHit2D, Collider2D and CircleCollider2D (Unity engine):
// a ray of zero length hits the enabled circle collider under the point.
namespace UnityEngine
{
    public static class Physics2D
    {
        /// <summary>
        /// This stub ignores direction and hits only circles containing the origin; Unity casts an
        /// unlimited ray along direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (var go in UnityHost.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (var circle in go.GetComponents<CircleCollider2D>())
                {
                    Vector2 centre = (Vector2)circle.transform.position + circle.offset;
                    if (circle.enabled && Vector2.Distance(centre, origin) <= circle.radius)
                    {
                        return new RaycastHit2D { collider = circle };
                    }
                }
            }
            return new RaycastHit2D();
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }
}
