// Stand-in for the Unity engine's Application (scene loading records the scene name and drops the
// objects not kept by DontDestroyOnLoad; scenes are not written), Input that a test or the player
// sets, KeyCode and SystemInfo.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Backspace, Escape, D, J, LeftShift, RightShift, LeftControl }

	public static class Input
	{
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
	}

	public static class Application
	{
		internal static string pendingLevel;

		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { pendingLevel = name; }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}
}
