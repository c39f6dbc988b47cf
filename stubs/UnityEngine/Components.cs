// Stand-in for the Unity engine: colliders, bodies, art, text, and an animator and audio source that
// write to the console what a screen and a speaker would show and play.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        /// <summary>Set by the host: the unscaled extent around the object's position.</summary>
        public Vector3 size = new Vector3(1, 1, 0);

        public Bounds bounds
        {
            get
            {
                var scale = transform.localScale;
                return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
            }
        }
    }

    public class PolygonCollider2D : Collider2D { }

    public class Rigidbody2D : Component { }

    public class SpriteRenderer : Component { }

    public class AudioClip : Object { }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            Console.WriteLine($"{gameObject.name} animator: {name} = {value}");
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Console.WriteLine($"{gameObject.name} animator: trigger {name}");
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake, loop, isPlaying;
        public float volume = 1, pitch = 1, panStereo;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play()
        {
            isPlaying = true;
            Sound(clip);
        }

        public void PlayOneShot(AudioClip clip) => Sound(clip);

        void Sound(AudioClip sound)
        {
            played.Add(sound);
            Console.WriteLine($"{gameObject.name} plays {sound.name} at volume {volume:F2}");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
