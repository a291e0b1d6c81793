// Stand-in for Unity's engine (UnityEngine): the built-in components the scripts use. There is no
// physics simulation and no rendering: the host reports contacts, renderers only keep their values,
// and a sound that plays prints its object's name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        // Blank placeholder art: a sprite is only its name.
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Behaviour
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public bool emitting = true;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Engine.Live().OfType<Camera>().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public void Play()
        {
            if (!mute)
            {
                Console.WriteLine("Sound: " + name);
            }
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        float enabledAt;

        void OnEnable()
        {
            enabledAt = Time.time;
        }

        public bool IsAlive(bool withChildren)
        {
            return Time.time < enabledAt + duration;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        // The host's report that two colliders touch. Each side's scripts get OnTriggerEnter2D when
        // either collider is a trigger, else OnCollisionEnter2D. False when the contact can't happen.
        public static bool Contact(Collider2D a, Collider2D b)
        {
            if (!Engine.Running(a) || !Engine.Running(b) || ignored.Contains((a, b)))
            {
                return false;
            }
            bool trigger = a.isTrigger || b.isTrigger;
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                object argument = trigger ? other : new Collision2D { gameObject = other.gameObject };
                foreach (Component c in self.gameObject.components.ToArray())
                {
                    Engine.Send(c, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", argument);
                }
            }
            return true;
        }
    }
}
