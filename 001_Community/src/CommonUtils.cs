using System.Collections.Generic;
using UnityEngine;

public static class CommonUtils<T>
{
	/// <summary>
	/// Adds every component of type T on root and under it to list, in hierarchy order.
	/// </summary>
	public static List<T> FindAll(List<T> list, Transform root)
	{
		list.AddRange(root.gameObject.GetComponentsInChildren<T>(true));
		return list;
	}
}
