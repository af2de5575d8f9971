// Stand-in for Unity (UnityEngine): the value types, maths, time, screen, input, application,
// log and PlayerPrefs members that the game's scripts call. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	/// <summary>Keeps a rotation as Euler angles in degrees.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

		/// <summary>Moves the left edge and keeps the right edge where it was.</summary>
		public float xMin
		{
			get { return x; }
			set { float xMax = x + width; x = value; width = xMax - value; }
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		public static void InitState(int seed) { generator = new System.Random(seed); }

		/// <summary>Whole numbers from min up to, but not including, max.</summary>
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }

		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }

		public static float value { get { return (float)generator.NextDouble(); } }
	}

	public static class Time
	{
		public const float step = 0.02f;
		internal static int frame;

		/// <summary>
		/// Each frame here lasts exactly 0.02 s, and time is the frame count times that, so 50
		/// frames make a second; Unity measures real frame time instead.
		/// </summary>
		public static float deltaTime { get { return step; } }
		public static float time { get { return (float)(frame * (double)step); } }
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, whereas Unity reports the actual display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static bool autorotateToLandscapeLeft;
		public static bool autorotateToLandscapeRight;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
		public static ScreenOrientation orientation;
	}

	public enum KeyCode { None, Escape }

	/// <summary>What the host presses this frame.</summary>
	public static class Input
	{
		public static KeyCode keyDown;
		public static bool mouseDown;
		public static Vector3 mousePosition;

		/// <summary>
		/// Stays true while the field holds the key, whereas Unity's GetKeyDown is true only in the
		/// frame the key went down.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class Application
	{
		internal static bool quitting;
		internal static bool loading;

		public static void Quit() { quitting = true; }
		/// <summary>
		/// Ignores the index and loads nothing, only raising a flag; Unity loads the scene with
		/// that build index.
		/// </summary>
		public static void LoadLevel(int index) { loading = true; }
		public static void OpenURL(string url) { Debug.Log("open URL " + url); }
	}

	public static class Debug
	{
		/// <summary>Lines printed since the host last read them.</summary>
		public static TextWriter output = new StringWriter();

		public static void Log(object message) { output.WriteLine(message); }
	}

	/// <summary>Keeps the keys in the file named by PLAYERPREFS_FILE (default playerprefs.txt).</summary>
	public static class PlayerPrefs
	{
		static string loadedPath;
		static Dictionary<string, string> values = new Dictionary<string, string>();

		static Dictionary<string, string> Values()
		{
			string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			if (string.IsNullOrEmpty(path)) { path = "playerprefs.txt"; }
			if (path != loadedPath)
			{
				loadedPath = path;
				values = new Dictionary<string, string>();
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) { values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\"); }
					}
				}
			}
			return values;
		}

		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity's PlayerPrefs writes to disk on
		/// Save or when the application quits.
		/// </summary>
		static void Set(string key, string value)
		{
			Values()[key] = value;
			Write();
		}

		static void Write()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) { lines.Add(pair.Key + "\t" + pair.Value.Replace("\\", "\\\\").Replace("\n", "\\n")); }
			File.WriteAllLines(loadedPath, lines);
		}

		static string Get(string key) { string value; return Values().TryGetValue(key, out value) ? value : null; }

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			int value;
			return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			float value;
			return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") { return Get(key) ?? defaultValue; }

		public static void DeleteAll()
		{
			Values().Clear();
			Write();
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
