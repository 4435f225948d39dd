// Stand-in of the engine's renderers and output devices: sprites, cameras, animators, sounds and
// particles. Sprites and clips are named blank placeholders; each output prints one line.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main =>
            Engine.SceneObjects().Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Console.WriteLine($"[animator] {gameObject.name}: {name}");
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Console.WriteLine($"[audio] play {gameObject.name}{(clip == null ? "" : ": " + clip.name)}");
        public void Stop() => Console.WriteLine($"[audio] stop {gameObject.name}");
    }

    public class ParticleSystem : Component
    {
        public void Play() => Console.WriteLine($"[particles] {gameObject.name}");
    }
}
