using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts on an empty scene at time zero; the tests share the engine's static state.
public abstract class EngineTest
{
	protected EngineTest()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		EngineLoop.Reset();
	}

	protected static T Make<T>(string name, bool active = true) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(active);
		return go.AddComponent<T>();
	}

	/// Runs frames until the condition holds, giving the HTTP calls real time to answer.
	protected static void RunUntil(System.Func<bool> done, double seconds = 10)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
			EngineLoop.Frame();
			System.Threading.Thread.Sleep(1);
		}
	}

	protected static Animation MakeAnimation(GameObject go, params string[] clips)
	{
		Animation ani = go.AddComponent<Animation>();
		foreach (string clip in clips) ani.AddClip(new AnimationClip(), clip);
		return ani;
	}
}

/// Records the messages a component sends to its receiver.
public class Receiver : MonoBehaviour
{
	public System.Collections.Generic.List<string> got = new System.Collections.Generic.List<string>();

	void EffectAutoClose() { got.Add("EffectAutoClose"); }
	void NewDigitalNumber() { got.Add("NewDigitalNumber"); }
	void Closed() { got.Add("Closed"); }
}
