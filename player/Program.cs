using System;
using System.Globalization;
using UnityEngine;

/// Does the Unity player's part: creates the objects the first scene holds, runs frames and prints
/// the screen's labels.
public static class Program
{
	public static void Main()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		new GameObject("EventManager").AddComponent<EventManager>();
		EngineLoop.Run(3f);
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			Console.WriteLine(label.name + ": " + label.text);
	}
}
