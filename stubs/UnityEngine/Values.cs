// Stand-in of the Unity engine, so that the game's scripts build and run off Unity: values, the
// engine's static services and the plain components. Only what the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Tab, Alpha1, Alpha2, Alpha3, Alpha4, C, E, I, P, V }
	public enum CursorLockMode { None, Locked }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero;
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public override string ToString() { return "(" + x + ", " + y + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero, one = new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static bool operator ==(Vector3 a, Vector3 b) { return Distance(a, b) < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 v && this == v; }
		public override int GetHashCode() { return HashCode.Combine(x, y, z); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		/// <summary>
		/// A negative maxDistanceDelta gives current in this stub, since Lerp clamps t to 0,
		/// whereas Unity's MoveTowards then moves away from the target.
		/// </summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			float distance = Distance(current, target);
			return distance <= maxDistanceDelta ? target : Lerp(current, target, maxDistanceDelta / distance);
		}
	}

	/// <summary>
	/// Quaternion has no components in this stub, so identity and every rotation are one empty
	/// value; Unity's Quaternion holds x, y, z and w, with identity (0, 0, 0, 1).
	/// </summary>
	public struct Quaternion
	{
		public static Quaternion identity;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color operator +(Color x, Color y) { return new Color(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a); }
		public static Color operator -(Color x, Color y) { return new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a); }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	/// <summary>
	/// deltaTime is the host's frame length, scaled by timeScale.
	/// </summary>
	public static class Time
	{
		public static float deltaTime, timeScale = 1;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.Held.Contains(key) || Host.Down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Host.Down.Contains(key); }
	}

	/// <summary>
	/// Kept in memory for the run; a missing key, or one of the other type, reads 0.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> keys = new Dictionary<string, object>();
		public static bool HasKey(string key) { return keys.ContainsKey(key); }
		public static int GetInt(string key) { return keys.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return keys.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static void SetInt(string key, int value) { keys[key] = value; }
		public static void SetFloat(string key, float value) { keys[key] = value; }
	}

	public static class Application
	{
		public static int loadedLevel;
		/// <summary>
		/// Loads at the end of the frame.
		/// </summary>
		public static void LoadLevel(int index) { Host.levelToLoad = index; }
		public static void Quit() { Host.Running = false; }
	}

	/// <summary>
	/// The project's four quality levels.
	/// </summary>
	public static class QualitySettings
	{
		public static string[] names = { "Low", "Medium", "High", "Ultra" };
		internal static int level;
		public static int GetQualityLevel() { return level; }
		public static void IncreaseLevel() { level = Math.Min(level + 1, names.Length - 1); }
		public static void DecreaseLevel() { level = Math.Max(level - 1, 0); }
	}

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// <summary>
	/// No sound is played: timesPlayed counts the calls to Play.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public int timesPlayed;
		public void Play() { timesPlayed++; }
	}

	/// <summary>
	/// Nothing is drawn: isVisible is what the host sets.
	/// </summary>
	public class Renderer : Component
	{
		public bool isVisible;
		public Material material = new Material();
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Sprite : Object { }
	public class Collider : Component { }
}
