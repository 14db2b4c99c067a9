// Stand-in for the Unity engine's Resources folder: Resources.Load reads 001_Community/Resources,
// copied next to the build output; a .bytes file loads as a TextAsset. The project's prefabs are the
// objects the host (player or test) puts in Resources.prefabs under their path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes;
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources
	{
		public static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			if (prefabs.TryGetValue(path, out Object prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".bytes");
			if (!File.Exists(file)) return null;
			return new TextAsset { name = Path.GetFileName(path), bytes = File.ReadAllBytes(file) };
		}
	}
}
