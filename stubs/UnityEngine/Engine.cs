// Stand-in for the Unity engine: its value types and services, with only the members the game calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 left => new Vector3(-1, 0, 0);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

		public static Color white => new Color(1, 1, 1, 1);
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => value < 0 ? 0 : value > 1 ? 1 : value;
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at a sixtieth of a second in this stub, whereas Unity gives the measured time of
		/// the last frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
	}

	/// <summary>The host's window size, set by the host.</summary>
	public static class Screen
	{
		/// <summary>
		/// Writable fields here, unlike Unity, where Screen.width and Screen.height are read-only.
		/// </summary>
		public static int width = 1920, height = 1080;
	}

	/// <summary>Values kept in a file in the working folder, one "key=value" a line.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";

		/// <summary>
		/// Each call reads, and each SetString rewrites, a text file in the working folder, unlike
		/// Unity, which keeps these values in per-platform storage.
		/// </summary>
		static Dictionary<string, string> Load() => File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static string GetString(string key, string defaultValue) => Load().TryGetValue(key, out var value) ? value : defaultValue;

		public static void SetString(string key, string value)
		{
			var values = Load();
			values[key] = value;
			File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float value => (float)random.NextDouble();

		public static int Range(int min, int max) => random.Next(min, max);
	}

	public abstract class PropertyAttribute : Attribute
	{
	}

	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string header)
		{
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = Color.white;
	}

	public class Text : Component
	{
		public string text { get; set; }
	}

	public class GridLayoutGroup : Component
	{
		public Vector2 cellSize, spacing;
	}
}
