// A plain stand-in of the Unity engine: animator, audio, sprite and rect components; no renderer and no sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>Not in Unity: the trigger set last.</summary>
        public int lastTrigger;
        /// <summary>Not in Unity: the animation event that the clip started by a trigger ends with, set by the host.</summary>
        public Dictionary<int, string> clipEndEvents = new Dictionary<int, string>();

        public static int StringToHash(string name) => name.Aggregate(17, (h, c) => h * 31 + c);

        public void SetTrigger(int id)
        {
            lastTrigger = id;
            if (clipEndEvents.TryGetValue(id, out string function))
                foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList())
                    b.Send(function);
        }
    }

    public class AudioClip : Object { }

    /// <summary>Prints what it plays instead of playing it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine($"AudioSource.Play: {clip?.name} at {time} s");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine($"AudioSource.Stop: {clip?.name}");
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class RectTransform : Component
    {
        public enum Axis { Horizontal, Vertical }

        public Rect rect;

        public void SetSizeWithCurrentAnchors(Axis axis, float size) =>
            rect.size = axis == Axis.Vertical ? new Vector2(rect.size.x, size) : new Vector2(size, rect.size.y);
    }
}
