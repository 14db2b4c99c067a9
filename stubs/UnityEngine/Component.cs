// Stand-in for the Unity engine's Component, Behaviour, MonoBehaviour and Transform: the hierarchy,
// coroutines and Invoke handed to the frame loop (EngineLoop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject go;
		internal bool awoken;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		internal void Attach(GameObject owner)
		{
			go = owner;
			owner.components.Add(this);
		}

		internal void Wake()
		{
			if (awoken) return;
			awoken = true;
			EngineLoop.Call(this, "Awake");
		}

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (value == enabledField) return;
				enabledField = value;
				if (awoken && gameObject.activeInHierarchy) EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return EngineLoop.StartCoroutine(this, methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) { return EngineLoop.StartCoroutine(this, methodName, value); }
		public void StopCoroutine(string methodName) { EngineLoop.StopCoroutine(this, c => c.name == methodName); }
		public void StopCoroutine(IEnumerator routine) { EngineLoop.StopCoroutine(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { EngineLoop.StopCoroutine(this, c => c == routine); }

		public void Invoke(string methodName, float time) { EngineLoop.Invoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		Transform mParent;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// Rotation is a plain field that is never combined with the parent's, unlike Unity, where
		/// Transform.rotation is the world rotation derived through the parents.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get { return mParent; } set { SetParent(value); } }

		public Transform root { get { return mParent == null ? this : mParent.root; } }

		public int childCount { get { return children.Count; } }

		public Vector3 position
		{
			// The world position here is the sum of the local positions up the chain; Unity also
			// applies each parent's rotation and scale, so the results differ once a parent is
			// rotated or scaled.
			get { return mParent == null ? localPosition : mParent.position + localPosition; }
			set { localPosition = mParent == null ? value : value - mParent.position; }
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		/// <summary>
		/// When worldPositionStays is true, this stub keeps only the position; Unity also keeps the
		/// world rotation and scale.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (mParent != null) mParent.children.Remove(this);
			mParent = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) position = world;
			if (was != gameObject.activeInHierarchy) gameObject.Propagate(!was);
		}

		public Transform GetChild(int index) { return children[index]; }

		public void DetachChildren() { foreach (Transform child in children.ToArray()) child.SetParent(null); }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
