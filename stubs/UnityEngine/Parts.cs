// Stand-in for the Unity engine: GUI, sound, camera, renderer and animation. Nothing is drawn or
// heard; each keeps what the scripts drew, played or set, to be read back.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        // What this frame drew: the text and its rectangle on the screen, after GUI.matrix.
        public static readonly List<(string text, Rect rect)> drawn = new List<(string text, Rect rect)>();
        public static int depth;
        public static GUISkin skin;
        public static Matrix4x4 matrix;

        public static void Box(Rect position, string text, GUIStyle style) =>
            drawn.Add((text, new Rect(position.x * matrix.scale.x + matrix.position.x, position.y * matrix.scale.y + matrix.position.y,
                position.width * matrix.scale.x, position.height * matrix.scale.y)));

        // Nothing clicks here.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Box(position, text, style);
            return false;
        }
    }

    public class GUISkin : Object { }

    public class GUIStyle { }

    public class AudioClip : Object { }

    public class AnimationClip : Object { }

    public class AudioSource : Component
    {
        public float pitch = 1;
        public bool isPlaying;
        public string played = "";

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played += clip.name + " ";
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Animation : Component
    {
        public AnimationClip clip;
        public string playing;

        public void Play() => playing = clip.name;
        public void Play(string animation) => playing = animation;
    }
}
