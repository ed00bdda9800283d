// Stand-in for the Unity engine, not the engine (see README.md): the value types, static services,
// attributes, assets and engine components that the game's scripts call.
using System;
using System.Globalization;
using System.Text;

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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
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
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal * (1 / (float)Math.Sqrt(Vector3.Dot(inNormal, inNormal)));
            distance = -Vector3.Dot(normal, inPoint);
        }

        /// <summary>Distance along the ray to the plane; false when parallel or behind the origin.</summary>
        public bool Raycast(Ray ray, out float enter)
        {
            float along = Vector3.Dot(ray.direction, normal);
            enter = along == 0 ? 0 : -(Vector3.Dot(ray.origin, normal) + distance) / along;
            return along != 0 && enter > 0;
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>Excludes the maximum; returns min when the range is empty.</summary>
        public static int Range(int min, int max) => min < max ? random.Next(min, max) : min;

        /// <summary>Includes both ends.</summary>
        public static float Range(float min, float max) => min + (max - min) * random.Next(16777217) / 16777216f;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Input
    {
        /// <summary>The pointer in screen pixels, set by the player's mouse command.</summary>
        public static Vector3 mousePosition;
    }

    public static class Screen
    {
        /// <summary>
        /// This stub has plain writable fields that start at 800 by 600. In Unity, Screen.width and
        /// Screen.height are read-only properties that report the actual window.
        /// </summary>
        public static int width = 800;
        public static int height = 600;
    }

    public static class Time
    {
        /// <summary>
        /// This stub gives every frame a fixed 0.02 seconds. In Unity, deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }

    public class CreateAssetMenu : Attribute
    {
        public string menuName { get; set; }
    }

    public class HideInInspector : Attribute { }

    public class SerializeField : Attribute { }

    public class TextArea : Attribute { }

    public class Tooltip : Attribute
    {
        /// <summary>
        /// This stub drops the text. Unity's Tooltip and Range attributes keep their arguments in
        /// fields.
        /// </summary>
        public Tooltip(string tooltip) { }
    }

    public class Range : Attribute
    {
        public Range(float min, float max) { }
    }

    /// <summary>Orthographic: a screen point maps through orthographicSize and the screen's aspect, and looks along +z.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float aspect = (float)Screen.width / Screen.height;
            var offset = new Vector3((pos.x / Screen.width * 2 - 1) * orthographicSize * aspect, (pos.y / Screen.height * 2 - 1) * orthographicSize, 0);
            return new Ray(transform.position + offset, new Vector3(0, 0, 1));
        }
    }

    /// <summary>The speaker: playing writes the source's name to the player's output.</summary>
    public class AudioSource : Component
    {
        public float volume = 1;
        public void Play() => Player.Out.WriteLine("♪ " + name);
    }

    public class Canvas : Component
    {
        public int sortingOrder;
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) => bytes = Encoding.UTF8.GetBytes(text);
        public byte[] bytes { get; }
    }

    public class WaitForEndOfFrame { }
}
