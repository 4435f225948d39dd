// Stand-in of the tween library: the position shake and its completion, run once a frame by the
// engine stand-in's tween hook.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        class Shake
        {
            public Transform target;
            public Vector3 start;
            public float duration, strength, elapsed;
            public bool fadeOut;
        }

        static readonly List<Shake> shakes = new List<Shake>();
        static bool hooked;

        /// <summary>Moves the transform by a random offset within strength each frame, back to its start at the end.</summary>
        public static void DOShakePosition(this Transform target, float duration, float strength, int vibrato,
            float randomness, bool snapping, bool fadeOut)
        {
            if (!hooked) { Engine.tweens += Tick; hooked = true; }
            shakes.Add(new Shake { target = target, start = target.localPosition, duration = duration, strength = strength, fadeOut = fadeOut });
        }

        /// <summary>Ends the running shakes of the transform at once, back where they started.</summary>
        public static void DOComplete(this Transform target)
        {
            foreach (Shake s in shakes.FindAll(s => s.target == target)) End(s);
        }

        static void End(Shake s)
        {
            if (s.target != null) s.target.localPosition = s.start;
            shakes.Remove(s);
        }

        static void Tick()
        {
            foreach (Shake s in shakes.ToArray())
            {
                s.elapsed += Time.deltaTime;
                if (s.target == null || s.elapsed >= s.duration) { End(s); continue; }
                float power = s.fadeOut ? s.strength * (1 - s.elapsed / s.duration) : s.strength;
                s.target.localPosition = s.start + new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0);
            }
        }
    }
}
