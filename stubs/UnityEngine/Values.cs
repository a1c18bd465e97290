// Stand-in for the Unity engine: its plain value types and the static settings that the scripts read.
using System;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    // A rotation is kept as its Euler angles: enough for the one-axis turns that the scripts make.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
    }

    // Translation and scale only: the GUI matrices that the scripts set have no rotation.
    public struct Matrix4x4
    {
        public Vector3 position, scale;
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) => new Matrix4x4 { position = pos, scale = s };
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString() => $"({x:F0}, {y:F0}, {width:F0}, {height:F0})";
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        public static Vector3 acceleration;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed defaults that only the host or the tests change; Unity reports the real
        /// screen size.
        /// </summary>
        public static int width = 1280, height = 720;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, Landscape = LandscapeLeft }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // The scene to load is kept for the host, which builds it once this frame has ended the current one.
    public static class Application
    {
        public static string levelToLoad;
        public static void LoadLevel(string name) => levelToLoad = name;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
