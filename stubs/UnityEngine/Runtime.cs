// Stand-in for Unity's runtime classes that the scripts call: Application, PlayerPrefs (in memory),
// Debug (to standard error), Time, Mathf, Vector3, Ray, TextAsset, Resources, WaitForSeconds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = "";

		public static bool isPlaying
		{
			// This is always true here, whereas in Unity it is false in the editor outside play
			// mode.
			get { return true; }
		}

		// Done at the start of the next Engine.Frame.
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		// No browser here: the URL is printed.
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values = new Dictionary<string, object>();

		public static void SetInt(string key, int value)
		{
			_values[key] = value;
		}

		public static int GetInt(string key)
		{
			object value;
			return _values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetFloat(string key, float value)
		{
			_values[key] = value;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return _values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			_values[key] = value;
		}

		public static string GetString(string key)
		{
			object value;
			return _values.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static bool HasKey(string key)
		{
			return _values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			_values.Remove(key);
		}

		public static void DeleteAll()
		{
			_values.Clear();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.Error.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Mathf
	{
		public static int CeilToInt(float f)
		{
			return (int)Math.Ceiling(f);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 back
		{
			get { return new Vector3(0, 0, -1); }
		}

		public static Vector3 operator *(Vector3 v, float f)
		{
			return new Vector3(v.x * f, v.y * f, v.z * f);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public static class Resources
	{
		// Prefabs are art, not in this repository: a blank object, outside the scene, named path.
		public static Object Load(string path)
		{
			// A path with no asset still yields an object here, where Unity returns null.
			return new GameObject(path, false);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}
