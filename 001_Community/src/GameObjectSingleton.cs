/*
 * Instance returns the cached T, otherwise finds one in the scene, otherwise creates one. Awake
 * makes the newest instance current, and OnDestroy clears the cache only when the cached instance
 * is the one being destroyed.
 */
using UnityEngine;

public class GameObjectSingleton<T> : MonoBehaviour where T : GameObjectSingleton<T>
{
	public static T _inst;

	public static T Instance
	{
		get
		{
			if (_inst == null)
			{
				_inst = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _inst;
		}
	}

	protected virtual void Awake()
	{
		_inst = (T)this;
		OnAttached();
	}

	protected virtual void OnDestroy()
	{
		if (_inst == this)
		{
			_inst = null;
		}
	}

	protected virtual void OnAttached()
	{
	}
}
