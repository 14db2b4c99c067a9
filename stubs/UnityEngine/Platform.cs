// Stand-in for the Unity engine's Application (scene loading records the scene name and drops the
// objects not kept by DontDestroyOnLoad; scenes are not written), Input (keys, touches, mouse) that a
// test or the player sets, KeyCode, PlayerPrefs in memory and SystemInfo.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Backspace, Escape, Space, A, D, E, F, J, Q, R, S, W, LeftShift, RightShift, LeftControl }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		public static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButtonDown(int button) { return mouseButtonsDown.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouseButtonsUp.Contains(button); }
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		/// <summary>
		/// A key stays down here until the host removes it from keysDown, unlike Unity, where
		/// GetKeyDown is true only in the frame the key was pressed.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Application
	{
		internal static string pendingLevel;

		public static string loadedLevelName { get; internal set; } = "";

		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

		public static void LoadLevel(string name) { pendingLevel = name; }

		public static AsyncOperation LoadLevelAsync(string name) { return Load(name, false); }

		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Load(name, true); }

		static AsyncOperation Load(string name, bool additive)
		{
			var operation = new AsyncOperation { level = name, additive = additive };
			loading.Add(operation);
			return operation;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only, unlike Unity, which saves PlayerPrefs to disk.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}
}
