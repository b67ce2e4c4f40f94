// A plain stand-in for the Unity engine: 2D bodies and box colliders, their contacts, layers and raycasts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A box of size times the object's scale around its position.
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = Vector2.one;

        internal Vector2 min => (Vector2)transform.position - extents;
        internal Vector2 max => (Vector2)transform.position + extents;
        /// <summary>
        /// Every collider here, EdgeCollider2D and PolygonCollider2D included, is an axis-aligned
        /// box that ignores rotation; in Unity only BoxCollider2D is shaped by size.
        /// </summary>
        Vector2 extents => new Vector2(System.Math.Abs(size.x * transform.localScale.x), System.Math.Abs(size.y * transform.localScale.y)) / 2;

        internal bool overlaps(Collider2D other) =>
            min.x <= other.max.x && other.min.x <= max.x && min.y <= other.max.y && other.min.y <= max.y;

        internal bool contains(Vector2 point) => min.x <= point.x && point.x <= max.x && min.y <= point.y && point.y <= max.y;

        public bool IsTouchingLayers(int layerMask) => enabled && Physics2D.colliders().Any(other =>
            other.gameObject != gameObject && (layerMask & 1 << other.gameObject.layer) != 0 && overlaps(other));
    }

    public class BoxCollider2D : Collider2D { }

    public class EdgeCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        static Dictionary<string, int> layers = new Dictionary<string, int> { ["Default"] = 0, ["UI"] = 5, ["Ground"] = 8 };

        public static int GetMask(params string[] layerNames) => layerNames.Sum(name => 1 << layers[name]);
    }

    public static class Physics2D
    {
        // The pairs of objects in contact, each with its own collider and the other's.
        internal static Dictionary<(GameObject, GameObject), (Collider2D, Collider2D)> contacts = new Dictionary<(GameObject, GameObject), (Collider2D, Collider2D)>();

        internal static IEnumerable<Collider2D> colliders() => Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled);

        /// <summary>
        /// The direction is ignored and the hit is the first collider containing the origin, unlike
        /// Unity, which casts a ray along the direction.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) =>
            new RaycastHit2D { collider = colliders().FirstOrDefault(c => c.contains(origin)) };

        // Gravity acts, bodies move, a body moving down into a solid collider stops on it, then contacts send their messages.
        internal static void step()
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.velocity += new Vector2(0, -9.81f * body.gravityScale * Time.fixedDeltaTime);
                body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                if (body.velocity.y >= 0) continue;
                foreach (Collider2D own in body.gameObject.components.OfType<Collider2D>().Where(c => c.enabled && !c.isTrigger))
                    foreach (Collider2D ground in colliders().Where(g => !g.isTrigger && g.gameObject != body.gameObject
                                 && own.overlaps(g) && body.transform.position.y > g.transform.position.y).ToList())
                    {
                        body.transform.position += new Vector3(0, ground.max.y - own.min.y, 0);
                        body.velocity = new Vector2(body.velocity.x, 0);
                    }
            }
            var now = new Dictionary<(GameObject, GameObject), (Collider2D, Collider2D)>();
            List<Collider2D> all = colliders().ToList();
            foreach (Collider2D a in all)
                foreach (Collider2D b in all)
                    if (a.gameObject != b.gameObject && a.overlaps(b) && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null))
                        now.TryAdd((a.gameObject, b.gameObject), (a, b));
            foreach (var pair in now.Keys.Except(contacts.Keys).ToList())
            {
                var (own, other) = now[pair];
                if (own.isTrigger || other.isTrigger) tell(own.gameObject, "OnTriggerEnter2D", other);
                else tell(own.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
            }
            // Only trigger exits are sent; Unity also sends OnCollisionExit2D when solid colliders
            // part, and stay messages on each step.
            foreach (var pair in contacts.Keys.Except(now.Keys).ToList())
            {
                var (own, other) = contacts[pair];
                if (own.isTrigger || other.isTrigger) tell(own.gameObject, "OnTriggerExit2D", other);
            }
            contacts = now;
        }

        static void tell(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
                if (behaviour.runs) behaviour.send(message, argument);
        }
    }
}
