// Stand-in for the Unity engine: the built-in components that the scripts use. Nothing is drawn or heard:
// a sound that starts or stops is printed as a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(Vector3 force) { velocity += force / mass * Engine.Step; }
    }

    // A trigger box of its object's world scale about its position.
    public class Collider : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        bool playing;

        public void Play()
        {
            playing = true;
            Console.WriteLine("sound: " + gameObject.name);
        }

        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + gameObject.name); }

        public void Stop()
        {
            if (playing) Console.WriteLine("sound stops: " + gameObject.name);
            playing = false;
        }
    }

    public class Light : Component
    {
        public float intensity = 1;
        public float range = 10;
    }

    public class LensFlare : Component
    {
        public float brightness = 1;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
    }

    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class Canvas : Component { }
}
