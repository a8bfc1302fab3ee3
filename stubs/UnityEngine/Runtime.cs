// Stand-in for Unity's runtime services and value types that the scripts use: Time, Input,
// PlayerPrefs (a key=value file), Debug, Application, audio, Animator, 2D colliders, attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static KeyCode? pressed;
		public static bool GetKeyDown(KeyCode key) => pressed == key;
	}

	// Kept in memory and written by Save to the file named by PLAYERPREFS_FILE, else playerprefs.txt.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(FilePath)
						? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
						: new Dictionary<string, int>();
				return values;
			}
		}

		/// <summary>
		/// The file is read once, at first use, and changes reach it only through Save, unlike
		/// Unity, which also saves preferences when the application quits.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));

		public static void DeleteAll()
		{
			Values.Clear();
			File.Delete(FilePath);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>
	/// OpenURL, LoadLevel and Quit only log here, and Quit also sets Engine.QuitRequested; Unity
	/// opens the page, loads the level or closes the player.
	/// </summary>
	public static class Application
	{
		public static void OpenURL(string url) => Debug.Log("[Application] OpenURL " + url);
		public static void LoadLevel(string name) => Debug.Log("[Application] LoadLevel " + name);

		public static void Quit()
		{
			Debug.Log("[Application] Quit");
			Engine.QuitRequested = true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };

		public static Quaternion Euler(Vector3 degrees)
		{
			double r = Math.PI / 360, cx = Math.Cos(degrees.x * r), sx = Math.Sin(degrees.x * r);
			double cy = Math.Cos(degrees.y * r), sy = Math.Sin(degrees.y * r), cz = Math.Cos(degrees.z * r), sz = Math.Sin(degrees.z * r);
			return new Quaternion
			{
				x = (float)(sx * cy * cz + cx * sy * sz), y = (float)(cx * sy * cz - sx * cy * sz),
				z = (float)(cx * cy * sz - sx * sy * cz), w = (float)(cx * cy * cz + sx * sy * sz)
			};
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound plays here: Play only marks the source as playing when a clip is set, and
		/// PlayOneShot only logs the clip's name.
		/// </summary>
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => Debug.Log("[Sound] " + clip?.name);
	}

	public class Animator : Behaviour { }

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class SpaceAttribute : Attribute
	{
		public SpaceAttribute(float height) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}

namespace UnityEngine.Advertisements
{
	// Unity Ads: the scripts only name the namespace.
	internal static class Advertisement { }
}
