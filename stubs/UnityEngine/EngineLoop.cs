// Stand-in for the Unity player's frame loop, driven by the player and the tests: Start once,
// FixedUpdate/Update/LateUpdate, Invoke, coroutines and Destroy in the engine's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class WaitForFixedUpdate : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		internal string level;
		internal bool additive;
		public bool isDone;
		public float progress;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal IEnumerator routine;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal float waitUntil;

		internal bool Ready()
		{
			if (wait is WaitForSeconds) return Time.time >= waitUntil;
			if (wait is Coroutine c) return c.done;
			if (wait is AsyncOperation a) return a.isDone;
			// Any yield that is not one of the three types above resumes at the next frame's
			// coroutine pass, so WaitForFixedUpdate acts like yield null here, unlike Unity, which
			// resumes it after the physics step.
			return Time.frameCount > waitFrame;
		}

		internal void Step()
		{
			while (stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				if (!top.MoveNext())
				{
					stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				wait = current;
				waitFrame = Time.frameCount;
				if (current is WaitForSeconds w) waitUntil = Time.time + w.seconds;
				return;
			}
			done = true;
		}
	}

	public static class EngineLoop
	{
		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>();
		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
		static float fixedTime;

		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started)
				{
					b.started = true;
					MethodInfo start = Method(b.GetType(), "Start", false);
					if (start != null && Run(start, b, null) is IEnumerator routine) b.StartCoroutine(routine);
				}
			Time.deltaTime = Time.fixedDeltaTime;
			while (fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "FixedUpdate");
			}
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.due > Time.time || !invokes.Contains(i)) continue;
				invokes.Remove(i);
				if (i.target != null) Call(i.target, i.method);
			}
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready()) c.Step();
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in Behaviours()) if (b.started) Call(b, "LateUpdate");
			foreach (var pair in destroys.ToArray())
				if (pair.Value <= Time.time && destroys.Remove(pair.Key)) DestroyNow(pair.Key);
			Input.keysDown.Clear();
			Input.keysUp.Clear();
			Input.mouseButtonsDown.Clear();
			Input.mouseButtonsUp.Clear();
			if (Application.pendingLevel != null) LoadLevel();
			foreach (AsyncOperation a in Application.loading.ToArray()) LoadLevel(a);
		}

		static void LoadLevel()
		{
			Application.loadedLevelName = Application.pendingLevel;
			Application.pendingLevel = null;
			// Only the old root objects are destroyed here and nothing of the new scene is
			// created, unlike Unity, which loads the named scene's objects.
			DestroyNow(GameObject.all.Where(go => go.transform.parent == null && !go.keepOnLoad).ToArray());
		}

		static void LoadLevel(AsyncOperation a)
		{
			Application.loading.Remove(a);
			if (!a.additive)
			{
				Application.pendingLevel = a.level;
				LoadLevel();
			}
			// The operation finishes in the frame it was queued in, and an additive load adds no
			// objects, unlike Unity, which loads the scene's content.
			a.progress = 1f;
			a.isDone = true;
		}

		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			for (float t = 0; t < seconds; t += deltaTime) Frame(deltaTime);
		}

		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null) DestroyNow(go);
			GameObject.all.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			Time.time = Time.deltaTime = fixedTime = 0f;
			Time.frameCount = 0;
			Application.loadedLevelName = "";
			Application.pendingLevel = null;
			Application.loading.Clear();
			PlayerPrefs.DeleteAll();
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && b.awoken && !b.destroyed && b.enabled && go.activeInHierarchy) yield return b;
		}

		internal static MethodInfo Method(Type type, string name, bool withArgument)
		{
			if (methods.TryGetValue((type, name, withArgument), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (withArgument ? 1 : 0));
			return methods[(type, name, withArgument)] = found;
		}

		/// <summary>A message's method returning IEnumerator runs as a coroutine, as the engine's SendMessage does.</summary>
		internal static bool Call(Component target, string name, object value = null, bool message = false)
		{
			MethodInfo m = value != null ? Method(target.GetType(), name, true) ?? Method(target.GetType(), name, false) : Method(target.GetType(), name, false) ?? Method(target.GetType(), name, true);
			if (m == null) return false;
			if (Run(m, target, m.GetParameters().Length == 1 ? new[] { value } : null) is IEnumerator routine && message) ((MonoBehaviour)target).StartCoroutine(routine);
			return true;
		}

		static object Run(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, object value)
		{
			MethodInfo m = Method(owner.GetType(), name, value != null) ?? Method(owner.GetType(), name, !(value != null));
			Coroutine c = StartCoroutine(owner, (IEnumerator)Run(m, owner, m.GetParameters().Length == 1 ? new[] { value } : null));
			if (c != null) c.name = name;
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour owner, Func<Coroutine, bool> match)
		{
			foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner) && match(c)).ToArray())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(Component owner)
		{
			foreach (Coroutine c in coroutines.Where(c => ReferenceEquals(c.owner, owner)).ToArray())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		internal static void Invoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.target, target) && i.method == method);
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			float due = Time.time + delay;
			if (!destroys.TryGetValue(obj, out float before) || due < before) destroys[obj] = due;
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			// A Transform passed here is ignored without a message, unlike Unity, which logs an
			// error when a Transform component is destroyed.
			if (obj is GameObject go) DestroyNow(new[] { go });
			else if (obj is Component c && !(c is Transform))
			{
				Remove(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
		}

		/// <summary>The trees go as a scene's objects do: every component's OnDisable and OnDestroy run
		/// while the hierarchy still stands, then the objects are taken out.</summary>
		static void DestroyNow(IEnumerable<GameObject> roots)
		{
			var gone = new List<GameObject>();
			foreach (GameObject root in roots) if (!root.destroyed) Collect(root, gone);
			var active = gone.ToDictionary(g => g, g => g.activeInHierarchy);
			foreach (GameObject go in gone)
				foreach (Component c in go.components.ToArray()) if (!c.destroyed && !(c is Transform)) Remove(c, active[go]);
			foreach (GameObject go in gone)
			{
				go.transform.parent?.children.Remove(go.transform);
				GameObject.all.Remove(go);
				go.transform.destroyed = go.destroyed = true;
			}
		}

		static void Collect(GameObject go, List<GameObject> gone)
		{
			gone.Add(go);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, gone);
		}

		static void Remove(Component c, bool active)
		{
			if (c is Behaviour b && b.enabled && active && c.awoken) Call(c, "OnDisable");
			if (c.awoken) Call(c, "OnDestroy");
			StopCoroutines(c);
			invokes.RemoveAll(i => ReferenceEquals(i.target, c));
			c.destroyed = true;
		}
	}
}
