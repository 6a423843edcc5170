// Stand-in for the game engine (not the engine): frame time, screen, touch and key input, platform,
// log, PlayerPrefs (kept in a file, so progress outlives the process) and JsonUtility (handed on to
// System.Text.Json, public fields).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		public static float fixedDeltaTime
		{
			get { return 0.02f; }
		}
	}

	public static class Screen
	{
		public static int width = 720;

		public static int height = 1280;
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public TouchPhase phase;

		public Vector2 position;
	}

	public enum KeyCode
	{
		None,
		Escape
	}

	/// <summary>
	/// What the device reports for the current frame; the host sets it before the frame runs.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static KeyCode keyDown;

		public static int touchCount
		{
			get { return Input.touches.Length; }
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return Input.keyDown == key;
		}
	}

	public enum RuntimePlatform
	{
		LinuxPlayer,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static void Quit()
		{
			EngineLoop.bQuit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// The file that holds the preferences.
		/// </summary>
		public static string path = "PlayerPrefs.json";

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return PlayerPrefs.Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = PlayerPrefs.Load();
			prefs[key] = value;
			File.WriteAllText(PlayerPrefs.path, JsonSerializer.Serialize(prefs));
		}

		private static Dictionary<string, string> Load()
		{
			if (!File.Exists(PlayerPrefs.path))
			{
				return new Dictionary<string, string>();
			}
			return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PlayerPrefs.path));
		}
	}

	public static class JsonUtility
	{
		private static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), JsonUtility.options);
		}

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, JsonUtility.options);
		}
	}
}
