// A stand-in for the Unity engine's 2D physics: bodies move by their velocity and boxes report their overlaps.
// No gravity and no solving.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        private static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        // The first active collider on a layer of the mask within radius of the point.
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                Vector2 center = box.transform.position;
                float dx = Math.Max(Math.Abs(point.x - center.x) - box.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - center.y) - box.size.y / 2, 0);
                if ((layerMask & 1 << box.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius)
                {
                    return box;
                }
            }
            return null;
        }

        // The engine's physics step: moves each body, then tells both objects of each pair of boxes, one of them
        // on a body, that their overlap begins, goes on or stops.
        public static void Simulate(float step)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                body.transform.position += body.velocity * step;
            }

            BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
            var touching = new HashSet<(BoxCollider2D, BoxCollider2D)>(
                from a in boxes
                from b in boxes
                where a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                    && Overlap(a, b)
                select (a, b));

            foreach (var (self, other) in touching)
            {
                bool before = contacts.Contains((self, other));
                if (self.isTrigger || other.isTrigger)
                {
                    self.gameObject.SendMessage(before ? "OnTriggerStay2D" : "OnTriggerEnter2D", other);
                }
                else if (!before)
                {
                    self.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
                }
            }
            foreach (var (self, other) in contacts.Except(touching).Where(pair => pair.Item1.isTrigger || pair.Item2.isTrigger))
            {
                self.gameObject.SendMessage("OnTriggerExit2D", other);
            }
            contacts = touching;
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position;
            Vector3 pb = b.transform.position;
            return Math.Abs(pa.x - pb.x) * 2 < a.size.x + b.size.x && Math.Abs(pa.y - pb.y) * 2 < a.size.y + b.size.y;
        }
    }
}
