// Stand-in for the Unity engine's GameObject: components, active state with Awake/OnEnable/OnDisable
// in the engine's order, SendMessage by reflection (a coroutine method is started as one) and the
// scene finders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool pending;
		internal bool keepOnLoad;
		readonly Transform mTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			mTransform = new Transform();
			mTransform.Attach(this);
			mTransform.awoken = true;
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelfField && (mTransform.parent == null || mTransform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfField) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (was != activeInHierarchy) Propagate(activeInHierarchy);
		}

		internal void Propagate(bool active)
		{
			if (pending || destroyed) return;
			foreach (Component c in components.ToArray())
			{
				if (active)
				{
					if (!activeInHierarchy) return;
					c.Wake();
					if (c is Behaviour b && b.enabled && activeInHierarchy) EngineLoop.Call(c, "OnEnable");
				}
				else if (c is Behaviour b && b.enabled && c.awoken)
				{
					EngineLoop.StopCoroutines(c);
					EngineLoop.Call(c, "OnDisable");
				}
			}
			foreach (Transform child in mTransform.children.ToArray())
				if (child.gameObject.activeSelf) child.gameObject.Propagate(active);
		}

		internal void Activate()
		{
			foreach (GameObject go in GetComponentsInChildren<Transform>(true).Select(t => t.gameObject)) go.pending = false;
			if (activeInHierarchy) Propagate(true);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			if (!pending && activeInHierarchy)
			{
				c.Wake();
				if (c is Behaviour b && b.enabled && activeInHierarchy) EngineLoop.Call(c, "OnEnable");
			}
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(components.OfType<T>());
			foreach (Transform child in mTransform.children) child.gameObject.Collect(list, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) found |= EngineLoop.Call(c, methodName, value, true);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in all.ToArray())
					if (root.transform.parent == null && root.name == parts[0] && root.activeInHierarchy)
					{
						Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws for a tag that is
		/// not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}
}
